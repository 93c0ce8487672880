// Stands in for the old synchronous Apache Thrift C# runtime; written from its callers.
namespace Thrift.Protocol
{
    /// <summary>Malformed or over-long data met while decoding.</summary>
    public class TProtocolException : TException
    {
        public const int UNKNOWN = 0;
        public const int INVALID_DATA = 1;
        public const int NEGATIVE_SIZE = 2;
        public const int DEPTH_LIMIT = 6;

        public TProtocolException(int type, string message) : base(message)
        {
            Type = type;
        }

        public int Type { get; private set; }
    }
}
