/*
 * Type code and Thrift body for one client request to the web gateway, which carries a request
 * key, a URL string and an opaque byte payload. Read keeps only fields 1 to 3 with their expected
 * wire types and skips the rest until the stop marker. Write always puts the key and adds the
 * other two fields only when they are non-null.
 */
using Thrift.Protocol;

namespace bridetia.klp.protocol.client_to_web_gateway
{
    public enum MessageType
    {
        kReqBribevelBusinessContents = 1
    }

    public class ReqBribevelBusinessContents : TBase
    {
        public int Request_key { get; set; }

        public string Url { get; set; }

        public byte[] Business_contents_message { get; set; }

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
                else if (field.ID == 2 && field.Type == TType.String)
                {
                    // Fields 2 and 3 share the String wire type: field 2 is decoded as text, and
                    // field 3 is kept as raw bytes.
                    this.Url = iprot.ReadString();
                }
                else if (field.ID == 3 && field.Type == TType.String)
                {
                    this.Business_contents_message = iprot.ReadBinary();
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
            oprot.WriteStructBegin(new TStruct("ReqBribevelBusinessContents"));
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            // Example: with Url set and Business_contents_message null, the output is fields 1 and
            // 2, then the stop marker, and a reader ends up with a null payload.
            if (this.Url != null)
            {
                oprot.WriteFieldBegin(new TField("url", TType.String, 2));
                oprot.WriteString(this.Url);
                oprot.WriteFieldEnd();
            }
            if (this.Business_contents_message != null)
            {
                oprot.WriteFieldBegin(new TField("business_contents_message", TType.String, 3));
                oprot.WriteBinary(this.Business_contents_message);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
