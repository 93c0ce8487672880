/*
 * Builds outgoing game packets and reads incoming payloads. Every public Send overload writes a
 * header of two ints, the group ID then the tag ID, followed by up to five raw ints or by a Thrift
 * struct encoded with TBinaryProtocol. It then hands the buffer to the private Send, which
 * forwards it through ForwardRoomContents. GetData and Load read the same encodings back from the
 * stream's current position, so ints must be read in the order they were written. Copy and Clone
 * reuse the Thrift encoding to duplicate a message through a temporary stream.
 */
using KLP;
using DrareVo.Common;
using System;
using System.IO;
using Thrift.Protocol;
using Thrift.Transport;
using UnityEngine;
using Lordedor.Protocol;

public static class GameNetwork
{
    /// <summary>
    /// Gate for outgoing game messages. While it is false, the private Send drops every packet
    /// except the room Init, SitDown and GetRoomInfo tags.
    /// </summary>
    public static bool isGameMsgEnable = false;

    private static void Serialize<T>(MemoryStream stream, T value, Func<T, byte[]> bitConverter)
    {
        var buffer = bitConverter(value);
        stream.Write(buffer, 0, buffer.Length);
    }

    private static void WriteInt32(MemoryStream stream, int value)
    {
        // Each int goes through BytesConversion.GetNetworkBytes, and ReadInt32 reverses it with
        // GetHostInt32, so both ends of a payload must use this pair.
        byte[] bytes = BytesConversion.GetNetworkBytes(value);
        stream.Write(bytes, 0, bytes.Length);
    }

    private static void Serialize(MemoryStream stream, TBase msg)
    {
        // This transport has only an output stream, so the struct is written at the stream's
        // current position, after any header already in it.
        TTransport transport = new TStreamTransport(null, stream);
        TProtocol protocol = new TBinaryProtocol(transport);
        msg.Write(protocol);
    }

    /// <summary>
    /// Returns false only for a null or empty stream. Otherwise it returns true whether or not the
    /// packet was forwarded, so true does not mean the message left while isGameMsgEnable is false.
    /// </summary>
    private static bool Send(MemoryStream stream, GameAdlGroupID groupID, uint tagID)
    {
        if (stream == null)
            return false;

        if (stream.Length == 0)
            return false;

        bool bSend = isGameMsgEnable;
        // With the gate off, tag GAGR_SitDown under GAGID_Room still goes out, while any other
        // room tag is dropped.
        if (groupID == GameAdlGroupID.GAGID_Room)
        {
            if (tagID == (uint)GameAdlGroupRoomTag.GAGR_Init ||
                tagID == (uint)GameAdlGroupRoomTag.GAGR_SitDown ||
                tagID == (uint)GameAdlGroupRoomTag.GAGR_GetRoomInfo)
            {
                bSend = true;  // 강제로 보냄
            }
        }

        if (bSend)
        {
            stream.Position = 0;

            NmSingleton<ForwardRoomContents>.Instance.Request(stream.ToArray());
        }
        return true;
    }

    /// <summary>
    /// Sends a header-only packet of 8 bytes: the group ID, then the tag ID, with no data.
    /// </summary>
    public static bool Send(GameAdlGroupID groupID, uint tagID)
    {
        using (var mem = new MemoryStream())
        {            
            mem.Position = 0;
            // Header
            WriteInt32(mem, (int)groupID);
            WriteInt32(mem, (int)tagID);
            return Send(mem, groupID, tagID);
        }
    }

    /// <summary>
    /// This packet is 12 bytes: group ID, tag ID, then data1. The longer overloads append data2 to
    /// data5 in argument order, up to 28 bytes.
    /// </summary>
    public static bool Send(GameAdlGroupID groupID, uint tagID, int data1)
    {
        using (var mem = new MemoryStream())
        {
            mem.Position = 0;
            // Header
            WriteInt32(mem, (int)groupID);
            WriteInt32(mem, (int)tagID);
            // Data
            WriteInt32(mem, data1);
            return Send(mem, groupID, tagID);
        }
    }

    public static bool Send(GameAdlGroupID groupID, uint tagID, int data1, int data2)
    {
        using (var mem = new MemoryStream())
        {
            mem.Position = 0;
            // Header
            WriteInt32(mem, (int)groupID);
            WriteInt32(mem, (int)tagID);
            // Data
            WriteInt32(mem, data1);
            WriteInt32(mem, data2);
            return Send(mem, groupID, tagID);
        }
    }

    public static bool Send(GameAdlGroupID groupID, uint tagID, int data1, int data2, int data3)
    {
        using (var mem = new MemoryStream())
        {
            mem.Position = 0;
            // Header
            WriteInt32(mem, (int)groupID);
            WriteInt32(mem, (int)tagID);
            // Data
            WriteInt32(mem, data1);
            WriteInt32(mem, data2);
            WriteInt32(mem, data3);
            return Send(mem, groupID, tagID);
        }
    }

    public static bool Send(GameAdlGroupID groupID, uint tagID, int data1, int data2, int data3, int data4)
    {
        using (var mem = new MemoryStream())
        {
            mem.Position = 0;
            // Header
            WriteInt32(mem, (int)groupID);
            WriteInt32(mem, (int)tagID);
            // Data
            WriteInt32(mem, data1);
            WriteInt32(mem, data2);
            WriteInt32(mem, data3);
            WriteInt32(mem, data4);
            return Send(mem, groupID, tagID);
        }
    }
    
    public static bool Send(GameAdlGroupID groupID, uint tagID, int data1, int data2, int data3, int data4, int data5)
    {
        using (var mem = new MemoryStream())
        {
            mem.Position = 0;
            // Header
            WriteInt32(mem, (int)groupID);
            WriteInt32(mem, (int)tagID);
            // Data
            WriteInt32(mem, data1);
            WriteInt32(mem, data2);
            WriteInt32(mem, data3);
            WriteInt32(mem, data4);
            WriteInt32(mem, data5);
            return Send(mem, groupID, tagID);
        }
    }

    /// <summary>
    /// The Thrift struct follows the 8-byte header directly and has no length field of its own.
    /// </summary>
    public static bool Send(GameAdlGroupID groupID, uint tagID, TBase msg)
    {
        using (var mem = new MemoryStream())
        {            
            mem.Position = 0;
            // Header
            WriteInt32(mem, (int)groupID);
            WriteInt32(mem, (int)tagID);
            // Data
            Serialize(mem, msg);
            return Send(mem, groupID, tagID);
        }
    }

    public static void Store(this TBase msg, MemoryStream stream)
    {
        Serialize(stream, msg);
    }

    private static int ReadInt32(MemoryStream stream)
    {
        int readSize = sizeof(int);
        var data = new byte[readSize];
        // The count returned by Read is not checked. If fewer than four bytes remain, the unfilled
        // bytes keep their initial zero before conversion.
        stream.Read(data, 0, readSize);
        return BytesConversion.GetHostInt32(data);
    }

    /// <summary>
    /// Returns false if decoding throws any exception, for example on a truncated stream. The
    /// exception itself is discarded.
    /// </summary>
    private static bool Deserialize<T>(MemoryStream stream, T msg) where T : TBase
    {
        try
        {
            TTransport transport = new TStreamTransport(stream, null);
            TProtocol protocol = new TBinaryProtocol(transport);
            msg.Read(protocol);
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    ///////////////////////////////////////////////////////////////////////////////////
    //
    // GAME GetData
    //
    ///////////////////////////////////////////////////////////////////////////////////
    public static int GetData(MemoryStream stream)
    {
        return ReadInt32(stream);
    }

    /// <summary>
    /// The int overloads always return true. Values come back in the order the matching Send
    /// overload wrote data1 onward.
    /// </summary>
    public static bool GetData(MemoryStream stream, ref int data1)
    {
        data1 = ReadInt32(stream);
        return true;
    }

    public static bool GetData(MemoryStream stream, ref int data1, ref int data2)
    {
        data1 = ReadInt32(stream);
        data2 = ReadInt32(stream);
        return true;
    }

    public static bool GetData(MemoryStream stream, ref int data1, ref int data2, ref int data3)
    {
        data1 = ReadInt32(stream);
        data2 = ReadInt32(stream);
        data3 = ReadInt32(stream);
        return true;
    }

    public static bool GetData(MemoryStream stream, ref int data1, ref int data2, ref int data3, ref int data4)
    {
        data1 = ReadInt32(stream);
        data2 = ReadInt32(stream);
        data3 = ReadInt32(stream);
        data4 = ReadInt32(stream);
        return true;
    }

    public static bool GetData(MemoryStream stream, ref int data1, ref int data2, ref int data3, ref int data4, ref int data5)
    {
        data1 = ReadInt32(stream);
        data2 = ReadInt32(stream);
        data3 = ReadInt32(stream);
        data4 = ReadInt32(stream);
        data5 = ReadInt32(stream);
        return true;
    }

    public static bool GetData(MemoryStream stream, TBase msg)
    {
        return Deserialize<TBase>(stream, msg);
    }

    /// <summary>
    /// Extension form of GetData for a Thrift struct. It reads from the stream's current position
    /// and reports a decoding failure as false.
    /// </summary>
    public static bool Load(this TBase msg, MemoryStream stream)
    {
        return Deserialize<TBase>(stream, msg);
    }

    public static void Copy(this TBase msg, TBase srcMsg)
    {
        using (MemoryStream tmpStream = new MemoryStream())
        {
            Serialize(tmpStream, srcMsg); //! serialize obj to stream
            // The rewind is required: after writing, the position sits at the end, so a read from
            // there would find no bytes.
            tmpStream.Position = 0;
            Deserialize<TBase>(tmpStream, msg);  //! deserialize stream to obj
        }
    }

    /// <summary>
    /// Deep copy through a Thrift round trip. A fresh T from the parameterless constructor is
    /// rebuilt from msg's encoded bytes instead of sharing field objects with it.
    /// </summary>
    public static T Clone<T>(this T msg) where T : TBase, new()
    {
        T newMsg = new T();
        Copy(newMsg, msg);
        return newMsg;
    }
}
