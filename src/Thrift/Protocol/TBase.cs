using Thrift.Protocol;

namespace Thrift.Protocol
{
    /// <summary>
    /// Generic base interface for generated Thrift objects.
    /// </summary>
    public interface TBase
    {
        /// <summary>
        /// Fills the object's fields from the protocol stream.
        /// </summary>
        void Read(TProtocol iprot);
        void Write (TProtocol oprot);
    }
} 
