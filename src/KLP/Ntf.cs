using System;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;
using bridetia.klp.protocol;
using bridetia.klp.protocol.user_gateway_to_client;

namespace KLP
{
    public class NtfMessage : IAnswer, IMessage
    {
        public NtfMessage(AnsMessageType Type)
        {
            this.MessageType_ = Type;
            this.MessageCategory_ = MessageCategory.UserGatewayToClient;
        }

        private AnsMessageType MessageType_;
        private MessageCategory MessageCategory_;
        private RequestKey requestKey;

        public AnsMessageType MessageType
        {
            get { return this.MessageType_; }
        }

        public MessageCategory Category
        {
            get { return MessageCategory.UserGatewayToClient; }
        }

        public RequestKey Key
        {
            get { return this.requestKey; }
            set { this.requestKey = value; }
        }
    }

    public class NtfLoginComplete : NtfMessage
    {
        public NtfLoginComplete() : base(AnsMessageType.NtfLoginComplete)
        { }

        public Boolean IsAttached
        {
            get;
            set;
        }

        public UserLocation UserLocation
        {
            get;
            set;
        }

        public Buffer SessionInfo
        {
            get;
            set;
        }
    }

    public class NtfLogout : NtfMessage
    {
        public NtfLogout() : base(AnsMessageType.NtfLogout)
        { }

        public RemoveUserReason Reason
        {
            get;
            set;
        }
    }

    public class NtfNotice : NtfMessage
    {
        public NtfNotice() : base(AnsMessageType.NtfNotice)
        { }

        public String NoticeMessage
        {
            get;
            set;
        }
    }
    
    public class NtfLeaveRoom : NtfMessage
    {
        public NtfLeaveRoom() : base(AnsMessageType.NtfLeaveRoom)
        { }

        public RemoveUserReason Reason
        {
            set;
            private get;
        }
    }
}
