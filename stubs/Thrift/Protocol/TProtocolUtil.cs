// Stands in for the old synchronous Apache Thrift C# runtime; written from its callers.
namespace Thrift.Protocol
{
    public static class TProtocolUtil
    {
        private const int MaxSkipDepth = 64;

        /// <summary>Reads and drops one value of the given type, nested values included.</summary>
        public static void Skip(TProtocol prot, TType type)
        {
            Skip(prot, type, MaxSkipDepth);
        }

        private static void Skip(TProtocol prot, TType type, int depth)
        {
            if (depth <= 0)
            {
                throw new TProtocolException(TProtocolException.DEPTH_LIMIT, "Nesting too deep");
            }
            switch (type)
            {
                case TType.Bool:
                    prot.ReadBool();
                    break;
                case TType.Byte:
                    prot.ReadByte();
                    break;
                case TType.I16:
                    prot.ReadI16();
                    break;
                case TType.I32:
                    prot.ReadI32();
                    break;
                case TType.I64:
                    prot.ReadI64();
                    break;
                case TType.Double:
                    prot.ReadDouble();
                    break;
                case TType.String:
                    prot.ReadBinary();
                    break;
                case TType.Struct:
                    prot.ReadStructBegin();
                    while (true)
                    {
                        TField field = prot.ReadFieldBegin();
                        if (field.Type == TType.Stop)
                        {
                            break;
                        }
                        Skip(prot, field.Type, depth - 1);
                        prot.ReadFieldEnd();
                    }
                    prot.ReadStructEnd();
                    break;
                case TType.Map:
                    TMap map = prot.ReadMapBegin();
                    for (int i = 0; i < map.Count; i++)
                    {
                        Skip(prot, map.KeyType, depth - 1);
                        Skip(prot, map.ValueType, depth - 1);
                    }
                    prot.ReadMapEnd();
                    break;
                case TType.Set:
                    TSet set = prot.ReadSetBegin();
                    for (int i = 0; i < set.Count; i++)
                    {
                        Skip(prot, set.ElementType, depth - 1);
                    }
                    prot.ReadSetEnd();
                    break;
                case TType.List:
                    TList list = prot.ReadListBegin();
                    for (int i = 0; i < list.Count; i++)
                    {
                        Skip(prot, list.ElementType, depth - 1);
                    }
                    prot.ReadListEnd();
                    break;
                default:
                    throw new TProtocolException(TProtocolException.INVALID_DATA, "Unknown type " + (int)type);
            }
        }
    }
}
