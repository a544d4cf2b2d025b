/*
 * Handles the library's internal messages by their runtime type. An AnsLogin makes the client
 * reconnect to the address it carries. Anything else is treated as an IPrivateMessage: a Ping
 * reports its timestamp to the SocketConditionManager, and a ClientLogLevel resets the logger.
 * Other private types are ignored.
 */
using System;

namespace KLP
{
    public static class PrivateMessageHandler
    {
        public static void HandlePrivateMessage(IMessage message, KLPClient client)
        {
            Type type = message.GetType();

            // Exact type match: a subclass of AnsLogin would go to the private-message branch
            // instead.
            if(typeof(AnsLogin) == type)
            {
                AnsLogin ansLogin = message as AnsLogin;
                client.Reconnect(ansLogin.ip, ansLogin.port);
            }
            else
            {
                // Every message reaching this branch must implement IPrivateMessage; otherwise the
                // as-cast yields null and reading MessageType throws.
                IPrivateMessage privateMessage = message as IPrivateMessage;

                switch (privateMessage.MessageType)
                {
                    case PrivateMessageType.Ping:
                        {
                            Ping ping = privateMessage as Ping;
                            client.SocketConditionManager.NotifyAliveToServer(ping.TimeStamp);
                        }
                        break;
                    case PrivateMessageType.ClientLogLevel:
                        {
                            ClientLogLevel clientLogLevel = privateMessage as ClientLogLevel;
                            client.SetLogger(clientLogLevel.logLevelString);                      
                        }
                        break;

                    default:
                        break;
                }
            }
        }
    }
}
