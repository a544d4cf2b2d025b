/*
 * Declares one message code and its class. Read discards a whole incoming struct and keeps no
 * field, and Write emits an empty struct.
 */
using Thrift.Protocol;

namespace bridetia.klp.protocol.contents_to_contents
{
    public enum MessageType
    {
        kForwardToObject = 1
    }

    public class ForwardToObject : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ForwardToObject"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
