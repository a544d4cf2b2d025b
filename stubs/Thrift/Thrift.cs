// Stand-in for the synchronous Thrift 0.9 C# runtime that the protocol classes were written
// against (the served ApacheThrift package has only the asynchronous API). It holds only what the
// protocol classes and KLP.Serializer call: the binary protocol over a System.IO.Stream.
using System;
using System.IO;
using System.Text;

namespace Thrift.Collections
{
}

namespace Thrift.Transport
{
}

namespace Thrift.Protocol
{
    public enum TType : byte
    {
        Stop = 0,
        Void = 1,
        Bool = 2,
        Byte = 3,
        Double = 4,
        I16 = 6,
        I32 = 8,
        I64 = 10,
        String = 11,
        Struct = 12,
        Map = 13,
        Set = 14,
        List = 15
    }

    public struct TField
    {
        public TField(string name, TType type, short id) : this()
        {
            this.Name = name;
            this.Type = type;
            this.ID = id;
        }

        public string Name { get; set; }

        public TType Type { get; set; }

        public short ID { get; set; }
    }

    public struct TStruct
    {
        public TStruct(string name) : this()
        {
            this.Name = name;
        }

        public string Name { get; set; }
    }

    public struct TList
    {
        public TList(TType elementType, int count) : this()
        {
            this.ElementType = elementType;
            this.Count = count;
        }

        public TType ElementType { get; set; }

        public int Count { get; set; }
    }

    /// <summary>
    /// Thrift's binary protocol: integers in network byte order, a field as its type byte and
    /// 16-bit id, a list as its element type byte and 32-bit count, a string or binary as its
    /// 32-bit length and bytes.
    /// </summary>
    public class TProtocol
    {
        private Stream stream;

        /// <summary>
        /// Unlike Thrift, where TProtocol is abstract and TBinaryProtocol does the binary encoding
        /// over a TTransport, this stub is one concrete class that reads and writes the binary
        /// encoding straight on the given Stream.
        /// </summary>
        public TProtocol(Stream stream)
        {
            this.stream = stream;
        }

        public void WriteStructBegin(TStruct struc)
        {
        }

        public void WriteStructEnd()
        {
        }

        public void WriteFieldBegin(TField field)
        {
            this.WriteByte((byte)field.Type);
            this.WriteBigEndian(field.ID, 2);
        }

        public void WriteFieldEnd()
        {
        }

        public void WriteFieldStop()
        {
            this.WriteByte((byte)TType.Stop);
        }

        public void WriteListBegin(TList list)
        {
            this.WriteByte((byte)list.ElementType);
            this.WriteI32(list.Count);
        }

        public void WriteListEnd()
        {
        }

        public void WriteBool(bool value)
        {
            this.WriteByte((byte)(value ? 1 : 0));
        }

        public void WriteI32(int value)
        {
            this.WriteBigEndian(value, 4);
        }

        public void WriteI64(long value)
        {
            this.WriteBigEndian(value, 8);
        }

        public void WriteDouble(double value)
        {
            this.WriteI64(BitConverter.DoubleToInt64Bits(value));
        }

        public void WriteString(string value)
        {
            this.WriteBinary(Encoding.UTF8.GetBytes(value));
        }

        public void WriteBinary(byte[] value)
        {
            this.WriteI32(value.Length);
            this.stream.Write(value, 0, value.Length);
        }

        /// <summary>
        /// Returns nothing, where Thrift's binary protocol returns an empty TStruct; neither reads
        /// any bytes, so the stream position is the same.
        /// </summary>
        public void ReadStructBegin()
        {
        }

        public void ReadStructEnd()
        {
        }

        public TField ReadFieldBegin()
        {
            TField field = new TField();
            field.Type = (TType)this.ReadByte();
            if (field.Type != TType.Stop)
            {
                field.ID = (short)this.ReadBigEndian(2);
            }
            return field;
        }

        public void ReadFieldEnd()
        {
        }

        public TList ReadListBegin()
        {
            TType elementType = (TType)this.ReadByte();
            return new TList(elementType, this.ReadI32());
        }

        public void ReadListEnd()
        {
        }

        public bool ReadBool()
        {
            return this.ReadByte() != 0;
        }

        public int ReadI32()
        {
            return (int)this.ReadBigEndian(4);
        }

        public long ReadI64()
        {
            return this.ReadBigEndian(8);
        }

        public double ReadDouble()
        {
            return BitConverter.Int64BitsToDouble(this.ReadI64());
        }

        public string ReadString()
        {
            return Encoding.UTF8.GetString(this.ReadBinary());
        }

        public byte[] ReadBinary()
        {
            byte[] bytes = new byte[this.ReadI32()];
            this.ReadFully(bytes);
            return bytes;
        }

        /// <summary>
        /// Internal and returns an unsigned byte here, whereas Thrift's protocol exposes ReadByte
        /// publicly and returns a signed sbyte.
        /// </summary>
        internal byte ReadByte()
        {
            byte[] bytes = new byte[1];
            this.ReadFully(bytes);
            return bytes[0];
        }

        private void WriteByte(byte value)
        {
            this.stream.WriteByte(value);
        }

        private void WriteBigEndian(long value, int size)
        {
            byte[] bytes = new byte[size];
            for (int i = size - 1; i >= 0; --i)
            {
                bytes[i] = (byte)value;
                value >>= 8;
            }
            this.stream.Write(bytes, 0, size);
        }

        internal long ReadBigEndian(int size)
        {
            byte[] bytes = new byte[size];
            this.ReadFully(bytes);
            long value = (bytes[0] & 0x80) != 0 ? -1L : 0L;
            for (int i = 0; i < size; ++i)
            {
                value = (value << 8) | bytes[i];
            }
            return value;
        }

        private void ReadFully(byte[] bytes)
        {
            int read = 0;
            while (read < bytes.Length)
            {
                int count = this.stream.Read(bytes, read, bytes.Length - read);
                if (count <= 0)
                {
                    throw new EndOfStreamException("Thrift message ended early");
                }
                read += count;
            }
        }
    }

    public static class TProtocolUtil
    {
        /// <summary>
        /// Reads past one value of the given type, so a field the reader does not know is passed
        /// over.
        /// </summary>
        public static void Skip(TProtocol prot, TType type)
        {
            switch (type)
            {
                case TType.Bool:
                case TType.Byte:
                    prot.ReadByte();
                    break;
                case TType.I16:
                    prot.ReadBigEndian(2);
                    break;
                case TType.I32:
                    prot.ReadI32();
                    break;
                case TType.I64:
                case TType.Double:
                    prot.ReadI64();
                    break;
                case TType.String:
                    prot.ReadBinary();
                    break;
                case TType.Struct:
                    while (true)
                    {
                        TField field = prot.ReadFieldBegin();
                        if (field.Type == TType.Stop)
                        {
                            break;
                        }
                        Skip(prot, field.Type);
                    }
                    break;
                case TType.List:
                case TType.Set:
                    TList list = prot.ReadListBegin();
                    for (int i = 0; i < list.Count; ++i)
                    {
                        Skip(prot, list.ElementType);
                    }
                    break;
                case TType.Map:
                    TType keyType = (TType)prot.ReadByte();
                    TType valueType = (TType)prot.ReadByte();
                    int count = prot.ReadI32();
                    for (int i = 0; i < count; ++i)
                    {
                        Skip(prot, keyType);
                        Skip(prot, valueType);
                    }
                    break;
                default:
                    throw new InvalidDataException("Unknown Thrift type " + type);
            }
        }
    }
}
