/*
 * Defines one web-gateway-to-client code and its answer class, which carries a request key as I32
 * field 1. Read fills the key only from a field with that ID and type and skips all others. Write
 * always sends it, so a missing key reads as 0.
 */
using Thrift.Protocol;

namespace bridetia.klp.protocol.web_gateway_to_client
{
    public enum MessageType
    {
        kAnsBribevelBusinessContents = 1
    }

    public class AnsBribevelBusinessContents : TBase
    {
        public int Request_key { get; set; }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    this.Request_key = iprot.ReadI32();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("AnsBribevelBusinessContents"));
            // A Request_key of -1 is written and read back as -1, since no sign or range check
            // applies.
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
