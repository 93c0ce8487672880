// Stands in for the old synchronous Apache Thrift C# runtime; written from its callers.
namespace Thrift.Transport
{
    public class TTransportException : TException
    {
        public const int UNKNOWN = 0;
        public const int NOT_OPEN = 1;
        public const int END_OF_FILE = 4;

        public TTransportException(int type, string message) : base(message)
        {
            Type = type;
        }

        public int Type { get; private set; }
    }
}
