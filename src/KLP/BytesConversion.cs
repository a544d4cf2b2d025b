/*
 * Converts Int16 and Int32 values to and from network byte order. Each method pairs BitConverter
 * with HostToNetworkOrder or NetworkToHostOrder, so the bytes are big-endian whatever the
 * machine's own order. For example, Int16 258 becomes {1, 2}.
 */
using System;
using System.Net;

namespace KLP
{
    /// <summary>
    /// Converts between host integers and their network (big-endian) bytes.
    /// </summary>
    public static class BytesConversion
    {
        public static byte[] GetNetworkBytes(Int16 value)
        {
            return BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value));
        }

        public static byte[] GetNetworkBytes(Int32 value)
        {
            return BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value));
        }

        public static Int16 GetHostInt16(byte[] bytes)
        {
            // Reads from index 0 only. Bytes past the first two are ignored, and an array shorter
            // than two bytes makes BitConverter throw ArgumentException.
            return IPAddress.NetworkToHostOrder(BitConverter.ToInt16(bytes, 0));
        }

        public static Int32 GetHostInt32(byte[] bytes)
        {
            return IPAddress.NetworkToHostOrder(BitConverter.ToInt32(bytes, 0));
        }
    }
}
