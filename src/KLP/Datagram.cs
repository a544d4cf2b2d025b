namespace KLP
{
    /// <summary>
    /// One message on the wire: Int16 category, Int16 type (network order), then the body, the
    /// message's Thrift encoding. The 4-byte length in front of it belongs to the frame.
    /// </summary>
    public class Datagram
    {
        private short category;
        private short type;
        private byte[] body;

        public Datagram(short category, short type, byte[] body)
        {
            this.category = category;
            this.type = type;
            this.body = body;
        }

        public short Category
        {
            get { return this.category; }
        }

        public short Type
        {
            get { return this.type; }
        }

        /// <summary>
        /// The body array itself, so that obfuscation works on it in place.
        /// </summary>
        public byte[] GetBody()
        {
            return this.body;
        }

        public static void Serialize(Datagram datagram, NetOrderStream stream)
        {
            stream.Write(datagram.category);
            stream.Write(datagram.type);
            stream.Write(datagram.body, datagram.body.Length);
        }

        public static byte[] Serialize(Datagram datagram)
        {
            NetOrderStream stream = new NetOrderStream();
            Serialize(datagram, stream);
            return stream.ToArray();
        }

        /// <summary>
        /// Reads from the stream's position; the body is the rest of the stream.
        /// </summary>
        public static Datagram Deserialize(NetOrderStream stream)
        {
            short category = stream.ReadInt16();
            short type = stream.ReadInt16();
            byte[] body = new byte[stream.Length - stream.Position];
            stream.Read(body, body.Length);
            return new Datagram(category, type, body);
        }

        public static Datagram Deserialize(byte[] bytes, int length)
        {
            return Deserialize(new NetOrderStream(bytes, length));
        }
    }
}
