using System;
using System.Text;

namespace KLP
{

/// <summary>
/// Bytes that travel as a Thrift binary field. A string converts to its UTF-8 bytes and back, so
/// callers may pass text where a Buffer is expected.
/// </summary>
public class Buffer
{
    private readonly byte[] bytes;

    public Buffer(byte[] bytes)
    {
        this.bytes = bytes != null ? bytes : new byte[0];
    }

    public Buffer(string text)
        : this(text != null ? Encoding.UTF8.GetBytes(text) : null)
    {
    }

    public int Length
    {
        get { return bytes.Length; }
    }

    public byte[] GetBytes()
    {
        return bytes;
    }

    public static implicit operator Buffer(string text)
    {
        return new Buffer(text);
    }

    public static implicit operator Buffer(byte[] bytes)
    {
        return new Buffer(bytes);
    }

    public override string ToString()
    {
        return Encoding.UTF8.GetString(bytes);
    }
}

}
