namespace KLP
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// The game's side of the library: it connects, queues messages for the sender thread, and
    /// hands the events of the network threads to the game's handlers when the game calls
    /// Update, on the game's own thread.
    /// </summary>
    public class KLPClient
    {
        private SocketConditionManager socketConditionManager;
        private SocketConnectionManager socketConnectionManager;
        private KLPLogger logger = new KLPLogger();
        private Queue<IMessage> messageQueue = new Queue<IMessage>();
        private Queue<KLPEvent> eventQueue = new Queue<KLPEvent>();
        private List<PtpEventHandler<KLPEvent>> eventHandlers = new List<PtpEventHandler<KLPEvent>>();
        private ReqLogin lastLogin;
        private long packetSize;
        private int pingKey;
        private int pingInterval = 10000;

        public KLPClient()
        {
            this.socketConditionManager = new SocketConditionManager(this);
            this.socketConnectionManager = new SocketConnectionManager(this.socketConditionManager, this);
        }

        public KLPLogger Logger
        {
            get { return this.logger; }
        }

        public SocketConditionManager SocketConditionManager
        {
            get { return this.socketConditionManager; }
        }

        /// <summary>
        /// Bytes sent so far.
        /// </summary>
        public long PacketSize
        {
            get { return Interlocked.Read(ref this.packetSize); }
        }

        /// <summary>
        /// Milliseconds without a frame from the server after which Update sends a ping.
        /// </summary>
        public int PingInterval
        {
            get { return this.pingInterval; }
            set { this.pingInterval = value; }
        }

        public bool Connect(string[] ipList, int port)
        {
            this.socketConditionManager.Alive();
            return this.socketConnectionManager.TryConnect(ipList, port);
        }

        public void Reconnect(string ip, int port)
        {
            this.socketConnectionManager.TryReconnect(ip, port);
        }

        public void Close(bool graceful)
        {
            this.socketConnectionManager.TryClose(graceful);
        }

        /// <summary>
        /// Queues the message for the sender thread. The last login is kept for Auth.
        /// </summary>
        public void Send(IMessage message)
        {
            lock (this.messageQueue)
            {
                if (message is ReqLogin)
                {
                    this.lastLogin = (ReqLogin)message;
                }
                this.messageQueue.Enqueue(message);
                Monitor.PulseAll(this.messageQueue);
            }
        }

        public void Pause(double pauseTime)
        {
            PauseResumeSender.SendPause(pauseTime, this);
        }

        public void Resume()
        {
            PauseResumeSender.SendResume(this);
        }

        /// <summary>
        /// The handler is held weakly: it does not keep its target alive.
        /// </summary>
        public void AddEventHandler(EventHandler<KLPEvent> handler)
        {
            this.eventHandlers.Add(new PtpEventHandler<KLPEvent>(handler));
        }

        /// <summary>
        /// Called once a frame: hands the queued events to the live handlers, dropping those whose
        /// target was collected, and pings a line that has been quiet for PingInterval.
        /// </summary>
        public void Update()
        {
            while (true)
            {
                KLPEvent klpEvent;
                lock (this.eventQueue)
                {
                    if (this.eventQueue.Count == 0)
                    {
                        break;
                    }
                    klpEvent = this.eventQueue.Dequeue();
                }

                foreach (PtpEventHandler<KLPEvent> ptpHandler in this.eventHandlers.ToArray())
                {
                    EventHandler<KLPEvent> handler = ptpHandler.Handler;
                    if (handler == null)
                    {
                        this.eventHandlers.Remove(ptpHandler);
                    }
                    else
                    {
                        handler(this, klpEvent);
                    }
                }
            }

            if (this.socketConditionManager.IsEstablished()
                && Utils.IsExpiredMilliSecondsFromNow(this.socketConditionManager.AliveTime, this.pingInterval))
            {
                // Counted from this ping on, so a quiet line gets one ping each interval.
                this.socketConditionManager.Alive();
                PingPongSender.SendPing(++this.pingKey, DateTime.Now.Ticks, this);
            }
        }

        public void SetLogger(string levelName)
        {
            foreach (KLPLogLevel level in Enum.GetValues(typeof(KLPLogLevel)))
            {
                if (string.Equals(level.ToString(), levelName, StringComparison.OrdinalIgnoreCase))
                {
                    this.logger.Level = level;
                    return;
                }
            }
            this.logger.Warning("Unknown log level " + levelName);
        }

        public void PushEvent(KLPEvent klpEvent)
        {
            lock (this.eventQueue)
            {
                this.eventQueue.Enqueue(klpEvent);
            }
        }

        /// <summary>
        /// Waits for the next queued message. Null once the connection is no longer established;
        /// a graceful close still gets what is queued, then null.
        /// </summary>
        public IMessage SafelyGetMessage()
        {
            lock (this.messageQueue)
            {
                while (true)
                {
                    bool graceful = this.socketConditionManager.IsClosingGraceful();
                    if (!graceful && !this.socketConditionManager.IsEstablished())
                    {
                        return null;
                    }
                    if (this.messageQueue.Count > 0)
                    {
                        return this.messageQueue.Dequeue();
                    }
                    if (graceful)
                    {
                        return null;
                    }
                    // A close does not pulse, so look at the state again now and then.
                    Monitor.Wait(this.messageQueue, 100);
                }
            }
        }

        public void AddPacketSize(int size)
        {
            Interlocked.Add(ref this.packetSize, size);
        }

        /// <summary>
        /// BeginConnect's callback. A refused or replaced socket throws in EndTryConnect, and that
        /// is only logged.
        /// </summary>
        public void ConnectionSuccess(IAsyncResult result)
        {
            try
            {
                this.socketConnectionManager.EndTryConnect(result);
            }
            catch (Exception e)
            {
                this.logger.Debug(e.ToString());
            }
        }

        /// <summary>
        /// Logs in again with the last ReqLogin, after a reconnect.
        /// </summary>
        public void Auth()
        {
            ReqLogin login;
            lock (this.messageQueue)
            {
                login = this.lastLogin;
            }
            if (login != null)
            {
                this.Send(login);
            }
        }
    }
}
