using System.IO;

namespace KLP
{
/// <summary>
/// The parameterless constructor makes a growable stream. The array constructors view the caller's
/// array from offset 0 without copying, and that view has a fixed size.
/// </summary>
public class NetOrderStream
{ 
    private MemoryStream stream;

    public NetOrderStream()
    {
        this.stream = new MemoryStream();
    }

    public NetOrderStream(byte[] bytes)
        : this(bytes, bytes.Length)
    {
    }

    public NetOrderStream(byte[] bytes, int length)
    {
        this.stream = new MemoryStream(bytes, 0, length);
    }

    public long Length
    {
        get
        {
            return this.stream.Length;
        }
    }

    public long  Position
    {
        get
        {
            return this.stream.Position;
        }
        set
        {
            this.stream.Position = value;
        }
    } 

    /// <summary>
    /// Returns the whole underlying array, which can be longer than Length. For the array
    /// constructors MemoryStream throws UnauthorizedAccessException here. ToArray copies exactly
    /// Length bytes.
    /// </summary>
    public byte[] GetBuffer()
    {
        return this.stream.GetBuffer();
    }

    public byte[] ToArray()
    {
        return this.stream.ToArray();
    }

    public void Write(short value)
    {
        byte[] bytes = BytesConversion.GetNetworkBytes(value);
        this.Write(bytes, bytes.Length);
    }

    public void Write(int value)
    {
        byte[] bytes = BytesConversion.GetNetworkBytes(value);
        this.Write(bytes, bytes.Length);
    }

    public void Write(byte[] bytes, int count)
    {
        this.stream.Write(bytes, 0, count);
    }

    public short ReadInt16()
    {
        short value;
        byte[] bytes = new byte[2];

        this.stream.Read(bytes, 0, bytes.Length);

        value = BytesConversion.GetHostInt16(bytes);
        return value;
    }

    public int ReadInt32()
    {
        int value;
        byte[] bytes = new byte[4];

        this.stream.Read(bytes, 0, bytes.Length);

        value = BytesConversion.GetHostInt32(bytes);
        return value;
    }

    /// <summary>
    /// Returns the number of bytes actually read, which is less than count near the end of the
    /// stream.
    /// </summary>
    public int Read(byte[] buffer, int count)
    {
        return this.stream.Read(buffer, 0, count);
    }
}

}
