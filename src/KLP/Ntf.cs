/*
 * Defines the answer and notification message types for traffic from the user gateway. NtfMessage
 * carries a type with the category UserGatewayToClient, and its subclasses add each notification's
 * payload as properties. AnsMessage takes both type and category, and AnsLogin adds the address to
 * reconnect to. ClientLogLevel is a private message carrying a log level name. Inside the library,
 * PrivateMessageHandler acts on AnsLogin and ClientLogLevel. Each type exposes a settable
 * RequestKey.
 */
using System;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;
using bridetia.klp.protocol;
using bridetia.klp.protocol.user_gateway_to_client;

namespace KLP
{
    /// <summary>
    /// Base for notifications: the subclass supplies the type, and the category is fixed.
    /// </summary>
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

    /// <summary>
    /// An answer to a request: what it carries is its type and the request's key.
    /// </summary>
    public class AnsMessage : IAnswer, IMessage
    {
        /// <summary>
        /// Unlike NtfMessage, the category is taken from the caller and returned as stored.
        /// </summary>
        public AnsMessage(AnsMessageType type, MessageCategory category)
        {
            this.messageType = type;
            this.messageCategory = category;
        }

        private AnsMessageType messageType;
        private MessageCategory messageCategory;
        private RequestKey requestKey;

        public AnsMessageType MessageType
        {
            get { return this.messageType; }
        }

        public MessageCategory Category
        {
            get { return this.messageCategory; }
        }

        public RequestKey Key
        {
            get { return this.requestKey; }
            set { this.requestKey = value; }
        }
    }

    /// <summary>
    /// The login server's answer: the gateway to reconnect to.
    /// </summary>
    public class AnsLogin : AnsMessage
    {
        public AnsLogin() : base(AnsMessageType.AnsLogin, MessageCategory.UserGatewayToClient)
        { }

        /// <summary>
        /// ip and port are passed to KLPClient.Reconnect when this answer is handled.
        /// </summary>
        public string ip;
        public int port;
    }

    /// <summary>
    /// The server's setting of the library's log level, by name.
    /// </summary>
    public class ClientLogLevel : IMessage, IPrivateMessage
    {
        private RequestKey requestKey;

        /// <summary>
        /// Passed as-is to KLPClient.SetLogger.
        /// </summary>
        public string logLevelString;

        public PrivateMessageType MessageType
        {
            get { return PrivateMessageType.ClientLogLevel; }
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

        /// <summary>
        /// Starts false until set.
        /// </summary>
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

        /// <summary>
        /// Can only be assigned from outside; reading it is limited to this class.
        /// </summary>
        public RemoveUserReason Reason
        {
            set;
            private get;
        }
    }
}
