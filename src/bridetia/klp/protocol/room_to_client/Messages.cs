/*
 * Pairs one message code with a class whose Read skips the entire incoming struct and whose Write
 * sends a struct with only the stop marker.
 */
using Thrift.Protocol;

namespace bridetia.klp.protocol.room_to_client
{
    public enum MessageType
    {
        kForwardFromRoomContents = 1
    }

    public class ForwardFromRoomContents : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ForwardFromRoomContents"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
