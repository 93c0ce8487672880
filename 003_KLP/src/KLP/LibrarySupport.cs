using System;

namespace KLP
{

/// <summary>
/// Keys of KLPClient.SetOptions. KeepAliveTimeOut is in seconds; for ShowLogs only the key's
/// presence counts.
/// </summary>
public enum KLPLibraryOptionKeys
{
    KeepAliveTimeOut = 1,
    ShowLogs = 2,
}

public static class Utils
{
    /// <summary>
    /// True once at least milliSeconds have passed since start.
    /// </summary>
    public static bool IsExpiredMilliSecondsFromNow(DateTime start, int milliSeconds)
    {
        return (DateTime.Now - start).TotalMilliseconds >= milliSeconds;
    }
}

/// <summary>
/// Tells the gateway that the application goes to the background and for how long the session
/// should be kept without keep-alive answers, and that it came back.
/// </summary>
public static class PauseResumeSender
{
    public static bool SendPause(double pauseSeconds, KLPClient client)
    {
        NtfPause pause = new NtfPause();
        pause.PauseTime = pauseSeconds;
        return client.Send(pause);
    }

    public static bool SendResume(KLPClient client)
    {
        return client.Send(new NtfResume());
    }
}

/// <summary>
/// Host and network (big-endian) byte order for the frame's integers.
/// </summary>
public static class BytesConversion
{
    public static byte[] GetNetworkBytes(int value)
    {
        return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
    }

    public static byte[] GetNetworkBytes(short value)
    {
        return new byte[] { (byte)(value >> 8), (byte)value };
    }

    /// <summary>
    /// Reads the first 4 bytes.
    /// </summary>
    public static int GetHostInt32(byte[] bytes)
    {
        return (bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3];
    }

    /// <summary>
    /// Reads the first 2 bytes.
    /// </summary>
    public static short GetHostInt16(byte[] bytes)
    {
        return (short)((bytes[0] << 8) | bytes[1]);
    }
}

/// <summary>
/// Wire enums are written as int16 in the frame header.
/// </summary>
public static class EnumConverter
{
    public static short ConvertToInt16<T>(T value) where T : struct, Enum
    {
        return Convert.ToInt16(value);
    }

    public static T GetEnum<T>(short value) where T : struct, Enum
    {
        return (T)Enum.ToObject(typeof(T), value);
    }

    /// <summary>
    /// The backend server a client-to-server category is forwarded to. A category that no backend
    /// serves gives kUserGateway.
    /// </summary>
    public static bridetia.klp.protocol.ServerType ToThriftServer(short category)
    {
        switch ((bridetia.klp.protocol.MessageCategory)category)
        {
            case bridetia.klp.protocol.MessageCategory.kClientToLobby:
                return bridetia.klp.protocol.ServerType.kLobby;
            case bridetia.klp.protocol.MessageCategory.kClientToRoom:
                return bridetia.klp.protocol.ServerType.kRoom;
            case bridetia.klp.protocol.MessageCategory.kClientToWebGateway:
                return bridetia.klp.protocol.ServerType.kWebGateway;
            case bridetia.klp.protocol.MessageCategory.kClientToFriends:
                return bridetia.klp.protocol.ServerType.kFriends;
            default:
                return bridetia.klp.protocol.ServerType.kUserGateway;
        }
    }
}

}
