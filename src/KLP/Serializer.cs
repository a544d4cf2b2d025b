using System.IO;
using KLP.Protocol;
using Thrift.Protocol;

namespace KLP
{
    /// <summary>
    /// Puts a Thrift message into a datagram's body and reads an answer back out of one.
    /// </summary>
    public static class Serializer
    {
        public static Datagram Serialize(short category, short type, TBase thrift)
        {
            MemoryStream stream = new MemoryStream();
            thrift.Write(new TProtocol(stream));
            return new Datagram(category, type, stream.ToArray());
        }

        /// <summary>
        /// Null when the category and type name no answer ThriftFactory knows.
        /// </summary>
        public static TBase Deserialize(Datagram datagram)
        {
            TBase thrift = ThriftFactory.AnswerThriftMessage(datagram.Category, datagram.Type);
            if (thrift != null)
            {
                thrift.Read(new TProtocol(new MemoryStream(datagram.GetBody())));
            }
            return thrift;
        }
    }
}
