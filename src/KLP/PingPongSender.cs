/*
 * Defines the Ping and Pong private messages, both in category ClientToUserGateway and each
 * carrying a timestamp, plus a helper that builds them and sends them through KLPClient.Send.
 * SendPing also sets the request key, while SendPong leaves it at its default. When a Ping
 * arrives, PrivateMessageHandler passes its timestamp to the SocketConditionManager.
 */
using System.Net.Sockets;

namespace KLP
{
    public class Ping : IMessage, IPrivateMessage
    {
        MessageCategory messageCategory;
        PrivateMessageType messageType;
        RequestKey requestKey;

		public Ping()
		{
			this.messageCategory = MessageCategory.ClientToUserGateway;
			this.messageType = PrivateMessageType.Ping;
		}

        public PrivateMessageType MessageType
        {
            get
            {
                return this.messageType;
            }
        }

        public MessageCategory Category
        {
            get
            {
                return this.messageCategory;
            }
        }

        public RequestKey Key
        {
            get
            {
                return this.requestKey;
            }
            set
            {
                this.requestKey = value;
            }
        }

        /// <summary>
        /// For an incoming Ping, this value is passed to
        /// SocketConditionManager.NotifyAliveToServer.
        /// </summary>
        public long TimeStamp
        {
            get;
            set;
        }
    }
    
    public class Pong : IMessage, IPrivateMessage
    {
        MessageCategory messageCategory;
        PrivateMessageType messageType;
        RequestKey requestKey;

	    public Pong()
        {
			this.messageCategory = MessageCategory.ClientToUserGateway;
			this.messageType = PrivateMessageType.Pong;
        }

        public PrivateMessageType MessageType
        {
            get
            {
                return this.messageType;
            }
        }

        public MessageCategory Category
        {
            get
            {
                return this.messageCategory;
            }
        }

        public RequestKey Key
        {
            get
            {
                return this.requestKey;
            }
            set
            {
                this.requestKey = value;
            }
        }

        public long TimeStamp
        {
            get;
            set;
        }
    }

    public class PingPongSender
    {
        /// <summary>
        /// Sets both TimeStamp and Key before sending; the caller chooses both values.
        /// </summary>
        public static void SendPing(RequestKey key, long timeStamp, KLPClient client)
        {
            Ping ping = new Ping();
            ping.TimeStamp = timeStamp;
            ping.Key = key;

            client.Send(ping);
        }

        /// <summary>
        /// Takes no key, so the Pong goes out with the default RequestKey.
        /// </summary>
        public static void SendPong(long timeStamp, KLPClient client)
        {
            Pong pong = new Pong();
            pong.TimeStamp = timeStamp;

            client.Send(pong);
        }
    }
}
