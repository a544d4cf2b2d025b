/*
 * Keeps the connection's lifecycle state in one shared ConditionType field and answers questions
 * about it for the connection code. Setters write the field directly, while some queries read it
 * under one of four lock objects. Deactivate and Dispose pulse the idle lock, so threads in
 * WaitCorrectCondition wake when the state turns idle. It also keeps a last-alive timestamp and
 * sends pong replies through PingPongSender.
 */
namespace KLP
{
    using System;
    using System.Threading;
    /// <summary>
    /// Condition Type 
    /// </summary>
    public enum ConditionType
    {
        kIdle = 0,
        kConnecting,
        kActivation,
        kDeactivation,
        kWaitingClose,
        kReconnect
    }

    public class SocketConditionManager
    {
        private object idleLock = new object();
        private object establishLock = new object();
        private object closingLock = new object();
        private object connectingLock = new object();
        /// <summary>
        /// Public, and written by SetCondition without any lock, so the locks below order only the
        /// readers and waiters that take them, not the writers.
        /// </summary>
        public ConditionType condition;
        private KLPClient client;
        /// <summary>
        /// Starts at construction time, so elapsed-time checks count from creation until Alive is
        /// first called.
        /// </summary>
        private DateTime aliveTime = DateTime.Now;

        public SocketConditionManager(KLPClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// When a frame last arrived (see Alive).
        /// </summary>
        public DateTime AliveTime
        {
            get { return this.aliveTime; }
        }

        public void Alive()
        {
            // Uses local clock time, the same clock that Utils.IsExpiredMilliSecondsFromNow
            // compares against.
            this.aliveTime = DateTime.Now;
        }

        /// <summary>
        /// Answers the server's ping with a pong carrying its timestamp.
        /// </summary>
        public void NotifyAliveToServer(long timeStamp)
        {
            PingPongSender.SendPong(timeStamp, this.client);
        }

        public bool IsClosingGraceful()
        {
            return ConditionType.kWaitingClose == this.GetCondition();
        }

        /// <summary>
        /// True while connecting, active or reconnecting; false when idle or in either closing
        /// state.
        /// </summary>
        public bool ActiveCheck()
        {
            bool result = false;
            lock (this.establishLock)
            {
                ConditionType conditionType = this.GetCondition();
                switch (conditionType)
                {
                    case ConditionType.kConnecting:
                    case ConditionType.kActivation:
                    case ConditionType.kReconnect:
                        result = true;
                        break;
                }
                return result;
            }
        }
        /// <summary>
        /// Monitor.PulseAll needs idleLock held, and that is the lock WaitCorrectCondition waits
        /// on, so waiters wake now instead of at their timeout.
        /// </summary>
        public void Deactivate()
        {
            lock (this.idleLock)
            {
                this.SetCondition(ConditionType.kIdle);
                Monitor.PulseAll(this.idleLock);
            }
        }
        /// <summary>
        /// A graceful close becomes kWaitingClose, which IsClosingGraceful and DisconnectCheck
        /// report; otherwise the state becomes kDeactivation. Neither change wakes idle waiters.
        /// </summary>
        public void Deactivating(bool graceful)
        {
            this.SetCondition(!graceful ? ConditionType.kDeactivation : ConditionType.kWaitingClose);
        }
        /// <summary>
        /// True only in kWaitingClose or kReconnect; a non-graceful kDeactivation gives false.
        /// </summary>
        public bool DisconnectCheck()
        {
            bool result = false;
            lock (this.idleLock)
            {
                ConditionType conditionType = this.GetCondition();
                switch (conditionType)
                {
                    case ConditionType.kWaitingClose:
                    case ConditionType.kReconnect:
                        result = true;
                        break;
                }
                return result;
            }

        }
        public ConditionType GetCondition()
        {
            return this.condition;
        }
        /// <summary>
        /// True in either closing state; TryClose uses it with IsIdle to turn a repeated close into
        /// a no-op.
        /// </summary>
        public bool IsClosing()
        {
            ConditionType conditionType = this.GetCondition();
            return ConditionType.kWaitingClose == conditionType || ConditionType.kDeactivation == conditionType;
        }
        public bool IsConnecting()
        {
            return this.GetCondition() == ConditionType.kConnecting;
        }
        public bool IsEstablished()
        {
            bool result = false;
            lock (this.establishLock)
            {
                result = ConditionType.kActivation == this.GetCondition();
            }

            return result;

        }
        public bool IsIdle()
        {
            ConditionType conditionType = this.GetCondition();
            return ConditionType.kIdle == conditionType;
        }

        public void SetConnecting()
        {
            this.SetCondition(ConditionType.kConnecting);
        }

        /// <summary>
        /// Only kIdle can be waited for, and only while not idle already; any other condition
        /// returns false at once.
        /// </summary>
        public bool WaitCorrectCondition(ConditionType condition, int timeout)
        {
            var result = false;
            switch (condition)
            {
                case  ConditionType.kIdle:
                {
                    lock (this.idleLock)
                    {
                        if (!this.IsIdle())
                        {
                            // Monitor.Wait gives up idleLock while blocked, letting Deactivate or
                            // Dispose take it and pulse. It also returns after timeout
                            // milliseconds if no pulse comes.
                            Monitor.Wait(this.idleLock, timeout);
                        }
                        // Read again after waking, so a timeout gives false unless the state
                        // became idle in the meantime by other means.
                        result = this.IsIdle();
                    }
                }
                    break;
            }

            return result;
        }
        public void Activate()
        {
            this.SetCondition(ConditionType.kActivation);
        }
        /// <summary>
        /// A bare write with no pulse: setting kIdle here does not wake threads in
        /// WaitCorrectCondition.
        /// </summary>
        public void SetCondition(ConditionType condition)
        {
            this.condition = condition;
        }
        public void SetReconnect()
        {
            this.SetCondition(ConditionType.kReconnect);
        }
        /// <summary>
        /// Takes each lock in turn so that no holder of any of them sees a state other than idle
        /// afterwards, and wakes the threads waiting for idle.
        /// </summary>
        public void Dispose()
        {
            lock (this.idleLock)
            {
                this.SetCondition(ConditionType.kIdle);
                Monitor.PulseAll(this.idleLock);
            }
            lock (this.establishLock)
                this.SetCondition(ConditionType.kIdle);
            lock (this.closingLock)
                this.SetCondition(ConditionType.kIdle);
            lock (this.connectingLock)
                this.SetCondition(ConditionType.kIdle);
        }
    }
}
