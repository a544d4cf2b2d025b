/*
 * Defines the friends-to-client message codes and one struct class per code. AnsFriendLocations
 * and AnsAddFriends carry a request key as I32 field 1: it is read only when both ID and type
 * match, and it is always written. The other three classes keep no fields. They consume any
 * incoming struct whole and write one holding only the stop marker.
 */
using Thrift.Protocol;

namespace bridetia.klp.protocol.friends_to_client
{
    public enum MessageType
    {
        kAnsUserLocations = 1,
        kAnsFriendLocations = 2,
        kAnsUpdateFriends = 3,
        kAnsAddFriends = 4,
        kAnsRemoveFriends = 5
    }

    public class AnsUserLocations : TBase
    {
        public void Read(TProtocol iprot)
        {
            // Skip with TType.Struct reads the struct header, every field and the stop marker, so
            // the next read starts after this message even though nothing is stored.
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("AnsUserLocations"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class AnsFriendLocations : TBase
    {
        public int Request_key { get; set; }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            // Fields may arrive in any order. The loop ends only at the stop marker, and a
            // repeated field 1 overwrites the earlier value.
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                // Both ID and type must match. A field 1 sent as I64, say, falls to the else
                // branch and is skipped, which leaves Request_key at its previous value (0 on a
                // new instance).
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
            oprot.WriteStructBegin(new TStruct("AnsFriendLocations"));
            // Written unconditionally, since an int has no null state. Request_key 42 goes out as
            // I32 field 1 and reads back as 42.
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class AnsUpdateFriends : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("AnsUpdateFriends"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class AnsAddFriends : TBase
    {
        public int Request_key { get; set; }

        public void Read(TProtocol iprot)
        {
            // Decodes like AnsFriendLocations: an I32 field 1 fills Request_key, and anything else
            // is skipped until the stop marker.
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
            oprot.WriteStructBegin(new TStruct("AnsAddFriends"));
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class AnsRemoveFriends : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("AnsRemoveFriends"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
