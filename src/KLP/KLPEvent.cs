using System;

namespace KLP
{
    public enum KLPEventType
    {
        Connected,
        Disconnected,
        ErrorConnect,
        ErrorSend,
        ErrorRecv,
        Recv
    }

    /// <summary>
    /// What the game's handlers get: the event's type and its data, the end point for Connected,
    /// the exception for an error, the message for Recv.
    /// </summary>
    public class KLPEvent : EventArgs
    {
        private KLPEventType type;
        private object data;

        public KLPEvent(KLPEventType type, object data)
        {
            this.type = type;
            this.data = data;
        }

        public KLPEventType Type
        {
            get { return this.type; }
        }

        public object Data
        {
            get { return this.data; }
        }
    }

    public static class KLPEventFactory
    {
        public static bool MakeKLPEvent(KLPEventType type, object data, out KLPEvent klpEvent)
        {
            klpEvent = new KLPEvent(type, data);
            return true;
        }
    }
}
