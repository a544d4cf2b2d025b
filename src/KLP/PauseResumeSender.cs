/*
 * Defines the pause and resume notices sent to the user gateway, plus a helper that builds one and
 * hands it to KLPClient.Send. Both are private messages with category ClientToUserGateway.
 * NtfPause carries a pause time, while NtfResume carries nothing beyond its type. The helper
 * leaves each notice's RequestKey at its default.
 */
using System.Net.Sockets;

namespace KLP
{
    public class NtfPause : IMessage, IPrivateMessage
    {
        MessageCategory messageCategory;
        PrivateMessageType messageType;
        RequestKey requestKey;

        /// <summary>
        /// Category and type are fixed here; only PauseTime and Key are settable.
        /// </summary>
        public NtfPause()
        {
            this.messageCategory = MessageCategory.ClientToUserGateway;
            this.messageType = PrivateMessageType.NtfPause;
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
        /// Sent as given; no range or unit is enforced here.
        /// </summary>
        public double PauseTime
        {
            get;
            set;
        }
    }

    public class NtfResume : IMessage, IPrivateMessage
    {
        MessageCategory messageCategory;
        PrivateMessageType messageType;
        RequestKey requestKey;

        public NtfResume()
        {
            this.messageCategory = MessageCategory.ClientToUserGateway;
            this.messageType = PrivateMessageType.NtfResume;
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
    }

	/// <summary>
	/// Stateless: each call builds a new notice, so calls do not share any data.
	/// </summary>
	internal class PauseResumeSender
	{
        /// <summary>
        /// pauseTime is copied onto the notice unchecked before sending.
        /// </summary>
        public static void SendPause(double pauseTime, KLPClient client)
        {
            NtfPause ntf = new NtfPause();
            ntf.PauseTime = pauseTime;
            client.Send(ntf);
        }
        
        public static void SendResume(KLPClient client)
        {
            NtfResume ntf = new NtfResume();
            client.Send(ntf);
        }
    }
}
