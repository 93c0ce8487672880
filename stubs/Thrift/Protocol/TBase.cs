// Stands in for the old synchronous Apache Thrift C# runtime; written from its callers.
namespace Thrift.Protocol
{
    /// <summary>A generated struct: reads and writes itself through a protocol.</summary>
    public interface TBase
    {
        void Read(TProtocol iprot);
        void Write(TProtocol oprot);
    }
}
