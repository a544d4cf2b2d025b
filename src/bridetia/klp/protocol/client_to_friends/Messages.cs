/*
 * Type codes and bodies for client requests to the friends service. Each of the three body classes
 * carries no fields. Write emits a struct holding only its stop marker, and Read skips one whole
 * struct, so any fields a sender did include are consumed and dropped.
 */
using Thrift.Protocol;

namespace bridetia.klp.protocol.client_to_friends
{
    public enum MessageType
    {
        kReqUserLocations = 1,
        kReqFriendLocations = 2,
        kReqUpdateFriends = 3,
        kReqAddFriends = 4,
        kReqRemoveFriends = 5
    }

    public class ReqUserLocations : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ReqUserLocations"));
            // The stop marker has to follow the struct begin even when there are no fields, or a
            // reader looping over fields would not find where the body ends.
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class ReqUpdateFriends : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ReqUpdateFriends"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class ReqRemoveFriends : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ReqRemoveFriends"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
