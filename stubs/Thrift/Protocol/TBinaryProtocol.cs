// Stands in for the old synchronous Apache Thrift C# runtime; written from its callers.
using System;
using System.Text;
using Thrift.Transport;

namespace Thrift.Protocol
{
    /// <summary>
    /// The binary encoding: big-endian integers, field header = type byte + i16 id, stop = one zero
    /// byte, list/set = element type byte + i32 count, map = key type + value type + i32 count,
    /// string/binary = i32 length + bytes (UTF-8 for strings).
    /// </summary>
    public class TBinaryProtocol : TProtocol
    {
        private readonly byte[] buf = new byte[8];

        /// <summary>
        /// Thrift's TBinaryProtocol also has constructors that take strictRead and strictWrite
        /// flags, but this stub has only this one.
        /// </summary>
        public TBinaryProtocol(TTransport trans) : base(trans)
        {
        }

        public override void WriteStructBegin(TStruct struc)
        {
        }

        public override void WriteStructEnd()
        {
        }

        public override void WriteFieldBegin(TField field)
        {
            WriteByte((sbyte)field.Type);
            WriteI16(field.ID);
        }

        public override void WriteFieldEnd()
        {
        }

        public override void WriteFieldStop()
        {
            WriteByte((sbyte)TType.Stop);
        }

        public override void WriteListBegin(TList list)
        {
            WriteByte((sbyte)list.ElementType);
            WriteI32(list.Count);
        }

        public override void WriteListEnd()
        {
        }

        public override void WriteSetBegin(TSet set)
        {
            WriteByte((sbyte)set.ElementType);
            WriteI32(set.Count);
        }

        public override void WriteSetEnd()
        {
        }

        public override void WriteMapBegin(TMap map)
        {
            WriteByte((sbyte)map.KeyType);
            WriteByte((sbyte)map.ValueType);
            WriteI32(map.Count);
        }

        public override void WriteMapEnd()
        {
        }

        public override void WriteBool(bool b)
        {
            WriteByte(b ? (sbyte)1 : (sbyte)0);
        }

        public override void WriteByte(sbyte b)
        {
            buf[0] = (byte)b;
            trans.Write(buf, 0, 1);
        }

        public override void WriteI16(short i16)
        {
            WriteBigEndian((ulong)(ushort)i16, 2);
        }

        public override void WriteI32(int i32)
        {
            WriteBigEndian((ulong)(uint)i32, 4);
        }

        public override void WriteI64(long i64)
        {
            WriteBigEndian((ulong)i64, 8);
        }

        public override void WriteDouble(double d)
        {
            WriteI64(BitConverter.DoubleToInt64Bits(d));
        }

        public override void WriteString(string s)
        {
            WriteBinary(Encoding.UTF8.GetBytes(s));
        }

        public override void WriteBinary(byte[] b)
        {
            WriteI32(b.Length);
            trans.Write(b, 0, b.Length);
        }

        private void WriteBigEndian(ulong value, int size)
        {
            for (int i = size - 1; i >= 0; --i)
            {
                buf[i] = (byte)value;
                value >>= 8;
            }
            trans.Write(buf, 0, size);
        }

        public override TStruct ReadStructBegin()
        {
            return new TStruct();
        }

        public override void ReadStructEnd()
        {
        }

        public override TField ReadFieldBegin()
        {
            TField field = new TField();
            field.Type = (TType)ReadByte();
            if (field.Type != TType.Stop)
            {
                field.ID = ReadI16();
            }
            return field;
        }

        public override void ReadFieldEnd()
        {
        }

        public override TList ReadListBegin()
        {
            TType elementType = (TType)ReadByte();
            return new TList(elementType, ReadSize());
        }

        public override void ReadListEnd()
        {
        }

        public override TSet ReadSetBegin()
        {
            TType elementType = (TType)ReadByte();
            return new TSet(elementType, ReadSize());
        }

        public override void ReadSetEnd()
        {
        }

        public override TMap ReadMapBegin()
        {
            TType keyType = (TType)ReadByte();
            TType valueType = (TType)ReadByte();
            return new TMap(keyType, valueType, ReadSize());
        }

        public override void ReadMapEnd()
        {
        }

        public override bool ReadBool()
        {
            return ReadByte() == 1;
        }

        public override sbyte ReadByte()
        {
            trans.ReadAll(buf, 0, 1);
            return (sbyte)buf[0];
        }

        public override short ReadI16()
        {
            return (short)ReadBigEndian(2);
        }

        public override int ReadI32()
        {
            return (int)ReadBigEndian(4);
        }

        public override long ReadI64()
        {
            return (long)ReadBigEndian(8);
        }

        public override double ReadDouble()
        {
            return BitConverter.Int64BitsToDouble(ReadI64());
        }

        public override string ReadString()
        {
            byte[] bytes = ReadBinary();
            return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
        }

        public override byte[] ReadBinary()
        {
            int size = ReadSize();
            byte[] bytes = new byte[size];
            trans.ReadAll(bytes, 0, size);
            return bytes;
        }

        private int ReadSize()
        {
            int size = ReadI32();
            if (size < 0)
            {
                throw new TProtocolException(TProtocolException.NEGATIVE_SIZE, "Negative length: " + size);
            }
            return size;
        }

        private ulong ReadBigEndian(int size)
        {
            trans.ReadAll(buf, 0, size);
            ulong value = 0;
            for (int i = 0; i < size; ++i)
            {
                value = (value << 8) | buf[i];
            }
            return value;
        }
    }
}
