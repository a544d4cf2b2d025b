/*
 * Type code and empty body for forwarding content to a room: ForwardToRoomContents writes a struct
 * with no fields, and on read it skips one whole struct.
 */
using Thrift.Protocol;

namespace bridetia.klp.protocol.client_to_room
{
    public enum MessageType
    {
        kForwardToRoomContents = 1
    }

    public class ForwardToRoomContents : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ForwardToRoomContents"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
