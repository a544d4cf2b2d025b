/*
 * Wraps a MemoryStream so that Int16 and Int32 values are written and read in network byte order
 * through BytesConversion. The parameterless form grows as data is written. The array form reads
 * over the first length bytes of an existing buffer and cannot grow past them.
 */
using System;
using System.IO;

namespace KLP
{
    public class NetOrderStream
    {
        MemoryStream stream;

        public NetOrderStream()
        {
            this.stream = new MemoryStream();
        }

        public NetOrderStream(byte[] bytes, int length)
        {
            this.stream = new MemoryStream(bytes, 0, length);
        }

        public long Length
        {
            get
            {
                return this.stream.Length;
            }
        }

        public long Position
        {
            get
            {
                return this.stream.Position;
            }
            set
            {
                this.stream.Position = value;
            }
        }

        /// <summary>
        /// Returns the whole backing array, which can be longer than Length, so callers must bound
        /// use by Length. A stream built over an existing array throws UnauthorizedAccessException
        /// here.
        /// </summary>
        public byte[] GetBuffer()
        {
            return this.stream.GetBuffer();
        }

        public byte[] ToArray()
        {
            return this.stream.ToArray();
        }

        public void Write(Int16 value)
        {
            byte[] bytes = BytesConversion.GetNetworkBytes(value);
            Write(bytes, bytes.Length);
        }

        public void Write(Int32 value)
        {
            byte[] bytes = BytesConversion.GetNetworkBytes(value);
            Write(bytes, bytes.Length);
        }

        public void Write(byte[] bytes, int count)
        {
            this.stream.Write(bytes, 0, count);
        }

        /// <summary>
        /// Throws EndOfStreamException if fewer than two bytes remain; the position has still
        /// advanced past any bytes that were read.
        /// </summary>
        public Int16 ReadInt16()
        {
            byte[] bytes = new byte[2];
            if (stream.Read(bytes, 0, bytes.Length) < bytes.Length)
            {
                throw new EndOfStreamException("Fewer than two bytes left for an Int16");
            }

            return BytesConversion.GetHostInt16(bytes);
        }

        /// <summary>
        /// Fills buffer from index 0 and can return fewer than count bytes near the end of the
        /// stream.
        /// </summary>
        public int Read(byte[] buffer, int count)
        {
            return stream.Read(buffer, 0, count);
        }
    }
}
