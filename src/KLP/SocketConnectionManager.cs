/*
 * Opens, closes and reopens one TCP socket for a client, each on its own named thread, and records
 * progress in the shared SocketConditionManager. TryConnect shuffles the address list and starts
 * Connecting, which tries each address with a one-second wait. On success it activates the state
 * and builds the MessageSender and MessageReceiver over the socket. TryClose marks the state
 * closing and starts Disconnecting, which stops both and returns to idle. TryReconnect raises a
 * flag that hides the Connected and Disconnected events, closes, then connects again;
 * EndTryConnect, which completes the connect, calls Auth while the flag is set.
 */
namespace KLP
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net.Sockets;
    using System.Threading;

    public class SocketConnectionManager
    {
        private KLPClient client;
        private Thread connectThread;
        private object connectLock = new object();
        private Thread disconnectThread;
        private object disconnectLock = new object();
        /// <summary>
        /// Set by TryReconnect and cleared by EndTryConnect or a failed Connecting; read from
        /// several threads without a lock.
        /// </summary>
        private bool isReconnectFlag = false;
        private MessageReceiver receiver;
        private Thread reconnectThread;
        private object reconnectLock = new object();
        private MessageSender sender;
        private Socket socket;
        private SocketConditionManager socketConditionManager;
        /// <summary>
        /// Milliseconds that Connecting waits on each address before moving to the next.
        /// </summary>
        private const int timeOut = 1000;

        public SocketConnectionManager(SocketConditionManager socketConditionManager, KLPClient client)
        {
            this.socketConditionManager = socketConditionManager;
            this.client = client;
        }

        /// <summary>
        /// Joins the worker threads, then closes the socket if one was made.
        /// ObjectDisposedException means it was closed already, and a failed Shutdown still gets a
        /// Close.
        /// </summary>
        ~SocketConnectionManager()
        {
            if (this.connectThread != null)
            {
                this.connectThread.Join();
            }
            if (this.disconnectThread != null)
            {
                this.disconnectThread.Join();
            }
            if (this.socket != null)
            {
                try
                {
                    this.socket.Shutdown(SocketShutdown.Both);
                    this.socket.Close();
                }
                catch (ObjectDisposedException)
                {
                }
                catch (SocketException)
                {
                    this.socket.Close();
                }
            }
        }

        /// <summary>
        /// Runs on the connect thread with a Pair of address queue and port. It returns at once for
        /// a null argument or an already established state.
        /// </summary>
        private void Connecting(object ipInfo)
        {
            try
            {
                if (ipInfo == null)
                {
                    return;
                }

                if (this.socketConditionManager.IsEstablished())
                {
                    return;
                }

                Pair<Queue<string>, int> pair = ipInfo as Pair<Queue<string>, int>;
                Queue<string> ipQueue = pair.First;
                int port = pair.Second;
                do
                {
                    // A new socket for each address, since the previous one is closed after its
                    // failed attempt.
                    string ip = ipQueue.Dequeue();
                    this.InitializeSocket();
                    IAsyncResult result =
                        this.socket.BeginConnect(ip, port, new AsyncCallback(this.client.ConnectionSuccess),
                            this.socket);
                    // Waits at most timeOut milliseconds. Success is judged by IsCompleted plus a
                    // set RemoteEndPoint, so a connect that finished with an error does not count.
                    result.AsyncWaitHandle.WaitOne(timeOut);
                    if (result.IsCompleted && (this.socket.RemoteEndPoint != null))
                    {
                        // The state turns active before the sender and receiver are built over the
                        // socket.
                        this.socketConditionManager.Activate();
                        KLPEvent klpEvent;
                        if (KLPEventFactory.MakeKLPEvent(KLPEventType.Connected, this.socket.RemoteEndPoint, out klpEvent) &&
                            !this.isReconnectFlag)
                        {
                            this.client.PushEvent(klpEvent);
                        }

                        this.sender = new MessageSender(this.client, this.socketConditionManager, this.socket);
                        this.receiver = new MessageReceiver(this.client, this.socketConditionManager, this.socket);
                        return;
                    }

                    this.client.Logger.Error("Fail connecting");
                    this.socket.Close();
                    // Goes back to idle between tries, which also wakes idle waiters; a
                    // one-millisecond sleep comes before the next address.
                    this.socketConditionManager.Deactivate();
                    Thread.Sleep(1);
                } while (ipQueue.Count > 0);
                // Every address failed, so a TimedOut error goes to the catch below, which pushes
                // ErrorConnect.
                throw new SocketException((int)SocketError.TimedOut);
            }
            catch (Exception exception)
            {
                // A reconnect that fails is over too, so later events are not hidden.
                this.isReconnectFlag = false;
                this.socket.Close();
                this.client.Logger.Trace(exception.ToString());
                KLPEvent klpEvent;
                if (KLPEventFactory.MakeKLPEvent(KLPEventType.ErrorConnect, exception, out klpEvent))
                {
                    this.client.PushEvent(klpEvent);
                }
            }
        }
        /// <summary>
        /// EndConnect throws if the connect failed, ending this method before Auth. Otherwise it
        /// waits for the connect thread to finish, then authenticates a reconnect.
        /// </summary>
        public void EndTryConnect(IAsyncResult result)
        {
            this.socket.EndConnect(result);
            try
            {
                this.connectThread.Join();
            }
            catch (Exception exception)
            {
                this.client.Logger.Fatal(exception.ToString());
            }
            if (this.isReconnectFlag)
            {
                this.client.Auth();
            }
            // Cleared here, or when every address fails, so Connected and Disconnected events
            // stay hidden until a reconnect finishes connecting.
            this.isReconnectFlag = false;
        }

        /// <summary>
        /// The flag and the kReconnect state are set before the thread starts, so the close it
        /// performs pushes no Disconnected event.
        /// </summary>
        public void TryReconnect(string reconnectIp, int port)
        {
                this.isReconnectFlag = true;
                this.socketConditionManager.SetReconnect();
                Pair<string, int> data = new Pair<string, int>(reconnectIp, port);
                this.reconnectThread = new Thread(new ParameterizedThreadStart(this.Reconnecting));
                this.reconnectThread.Priority = ThreadPriority.Highest;
                this.reconnectThread.Name = "KLPReconnectThread";
                this.reconnectThread.Start(data);
        }
        /// <summary>
        /// disconnectLock makes the check and the state change one step, so a second call while
        /// idle or closing only logs instead of starting another thread.
        /// </summary>
        public void TryClose(bool graceful)
        {
            lock (this.disconnectLock)
            {
                if (this.socketConditionManager.IsIdle() || this.socketConditionManager.IsClosing())
                {
                    this.client.Logger.Debug("Already closed");
                }
                else
                {
                    this.client.Logger.Trace("Trying to disconnect the socket");
                    this.socketConditionManager.Deactivating(graceful);
                    try
                    {
                        this.disconnectThread = new Thread(new ThreadStart(this.Disconnecting));
                        this.disconnectThread.Priority = ThreadPriority.Lowest;
                        this.disconnectThread.Name = "KLPDisconnectThread";
                        this.disconnectThread.Start();
                    }
                    catch (ThreadStateException exception)
                    {
                        this.client.Logger.Fatal(exception.ToString());
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// The sender stops before the socket is shut down and the receiver after it; Deactivate
        /// then returns to idle and wakes idle waiters.
        /// </summary>
        private void Disconnecting()
        {
            if (this.socketConditionManager.IsIdle())
            {
                return;
            }

            this.sender.Stop();
            try
            {
                this.socket.Shutdown(SocketShutdown.Both);
                this.socket.Close();
            }
            catch (Exception exception)
            {
                this.client.Logger.Trace(exception.ToString());
            }
            this.receiver.Stop();
            this.socketConditionManager.Deactivate();
            this.client.Logger.Trace("Reconnect Flag : " + this.isReconnectFlag.ToString());

            KLPEvent klpEvent;
            // No Disconnected event is pushed while a reconnect is in progress.
            if (KLPEventFactory.MakeKLPEvent(KLPEventType.Disconnected, null, out klpEvent) && !this.isReconnectFlag)
            {
                this.client.Logger.Debug("[DisConnection] push event -> Disconnect");
                this.client.PushEvent(klpEvent);
            }
        }
        private void InitializeSocket()
        {
            // IPv4 stream socket with Nagle's algorithm off, so small writes are sent without
            // waiting to be coalesced.
            this.socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            this.socket.NoDelay = true;
            this.client.Logger.Trace("block:" + this.socket.Blocking.ToString());
        }
        /// <summary>
        /// Serialized by reconnectLock. It closes without grace and joins the disconnect thread so
        /// the state is idle again. Only then does it connect, since TryConnect refuses any state
        /// but idle.
        /// </summary>
        private void Reconnecting(object ipInfo)
        {
            lock (this.reconnectLock)
            {
                try
                {
                    this.TryClose(false);
                    this.disconnectThread.Join();

                    Pair<string, int> data = ipInfo as Pair<string, int>;
                    string ip = data.First;
                    int port = data.Second;

                    this.TryConnect(ip, port);
                }
                catch (Exception ex)
                {
                    this.client.Logger.Debug(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Rotates by a random count from 0 to Count - 1, keeping the order but changing the first
        /// address. For example, with a, b, c and a count of 2, the queue becomes c, a, b.
        /// </summary>
        private void RandomRotateQueue<T>(ref Queue<T> queue)
        {
            Random rnd = new Random();
            int count = rnd.Next(queue.Count);
            for (int i = 0; i < count; i++)
            {
                queue.Enqueue(queue.Dequeue());
            }
        }

        public bool TryConnect(String ip, int port)
        {
            string[] ips = new string[1];
            ips[0] = ip;
            return TryConnect(ips, port);
        }

        /// <summary>
        /// Returns false for an empty list or a state other than idle. Otherwise it returns true
        /// once the thread is started, or even if starting it fails, which is only logged; the
        /// outcome arrives later as a Connected or ErrorConnect event.
        /// </summary>
        public bool TryConnect(String[] ipList, int port)
        {   
            if (ipList.Length == 0)
            {
                client.Logger.Error("No ip list");
                return false;
            }

            // connectLock makes the idle check and SetConnecting one step for TryConnect callers,
            // so two of them cannot both start a connect thread.
            lock (this.connectLock)
            {
                if (this.socketConditionManager.IsIdle())
                {
                    client.Logger.Trace("Connecting...");

                    Queue<string> ipQueue = new Queue<string>(ipList);

                    RandomRotateQueue<string>(ref ipQueue);

                    Pair<Queue<string>, int> data = new Pair<Queue<string>, int>(ipQueue, port);

                    // Set before starting the thread, since the thread itself can move the state
                    // to active or idle.
                    this.socketConditionManager.SetConnecting();
                    try
                    {
                        connectThread = new Thread(new ParameterizedThreadStart(Connecting));
                        connectThread.Priority = ThreadPriority.Highest;
                        connectThread.Name = "KLPConnectThread";
                        connectThread.Start(data);
                    }
                    catch (Exception e)
                    {
                        client.Logger.Fatal(e.ToString());
                    }
                    return true;
                }
            }

            client.Logger.Error("Can't try to connect. Client is not Idle state");
            return false;
        }
    }
}
