namespace KLP
{
    /// <summary>
    /// What every message carries: the category it travels in and the key that pairs a request
    /// with its answer.
    /// </summary>
    public interface IMessage
    {
        MessageCategory Category { get; }

        RequestKey Key { get; set; }
    }

    public interface IRequest
    {
        ReqMessageType MessageType { get; }
    }

    public interface IAnswer
    {
        AnsMessageType MessageType { get; }
    }

    /// <summary>
    /// A message the library handles itself (ping, pong, pause, resume, log level) and does not
    /// hand to the game.
    /// </summary>
    public interface IPrivateMessage
    {
        PrivateMessageType MessageType { get; }
    }
}
