namespace KLP
{
    public static class MessageHandler
    {
        /// <summary>
        /// The login answer and private messages are the library's own business; everything else
        /// reaches the game as a Recv event.
        /// </summary>
        public static void HandleMessage(IMessage message, KLPClient client)
        {
            if (message is AnsLogin || message is IPrivateMessage)
            {
                PrivateMessageHandler.HandlePrivateMessage(message, client);
                return;
            }

            KLPEvent klpEvent;
            if (KLPEventFactory.MakeKLPEvent(KLPEventType.Recv, message, out klpEvent))
            {
                client.PushEvent(klpEvent);
            }
        }
    }
}
