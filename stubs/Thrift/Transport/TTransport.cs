// Stands in for the old synchronous Apache Thrift C# runtime; written from its callers.
using System;

namespace Thrift.Transport
{
    /// <summary>A byte channel under a protocol.</summary>
    public abstract class TTransport : IDisposable
    {
        public abstract bool IsOpen { get; }

        public abstract void Open();

        public abstract void Close();

        public abstract int Read(byte[] buf, int off, int len);

        /// <summary>Reads exactly len bytes or throws when the data ends first.</summary>
        public virtual int ReadAll(byte[] buf, int off, int len)
        {
            int got = 0;
            while (got < len)
            {
                int ret = Read(buf, off + got, len - got);
                if (ret <= 0)
                {
                    throw new TTransportException(TTransportException.END_OF_FILE,
                        "Cannot read, remote side has closed");
                }
                got += ret;
            }
            return got;
        }

        public abstract void Write(byte[] buf, int off, int len);

        public virtual void Write(byte[] buf)
        {
            Write(buf, 0, buf.Length);
        }

        public virtual void Flush()
        {
        }

        public void Dispose()
        {
            Close();
        }
    }
}
