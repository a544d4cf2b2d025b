/*
 * Defines the lobby-to-client message codes and their struct classes. AnsCategoryList and
 * AnsSearchRoom each carry a single request key as field 1, read only when its wire type is I32
 * and always written. AnsRoomInfoList and ForwardFromLobbyContents keep no fields. They consume
 * any incoming struct whole and write one that holds just the stop marker.
 */
using Thrift.Protocol;

namespace bridetia.klp.protocol.lobby_to_client
{
    public enum MessageType
    {
        kAnsCategoryList = 1,
        kAnsSearchRoom = 2,
        kAnsRoomInfoList = 3,
        kForwardFromLobbyContents = 4
    }

    public class AnsCategoryList : TBase
    {
        /// <summary>
        /// Any int, zero or negative included, round-trips unchanged. A missing field also leaves
        /// 0, so an absent key cannot be told apart from a sent 0.
        /// </summary>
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
                    // An unknown field, for instance a string with ID 2, is consumed by its type
                    // and dropped, so decoding goes on with the next field header.
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            // The output is the header, field 1 and then the stop marker, which is exactly the
            // layout the Read loop above accepts.
            oprot.WriteStructBegin(new TStruct("AnsCategoryList"));
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class AnsSearchRoom : TBase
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
            oprot.WriteStructBegin(new TStruct("AnsSearchRoom"));
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class AnsRoomInfoList : TBase
    {
        public void Read(TProtocol iprot)
        {
            // Consumes the entire incoming struct and keeps no field from it.
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("AnsRoomInfoList"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class ForwardFromLobbyContents : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ForwardFromLobbyContents"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
