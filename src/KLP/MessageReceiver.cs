/*
 * Runs a dedicated highest-priority thread that reads frames from a socket, turns each one into a
 * message and passes it to MessageHandler along with the owning KLPClient. Each frame is a 4-byte
 * length in network byte order, followed by that many bytes read into one reused buffer. The
 * current frame is fully handled before the next read overwrites that buffer. Each complete length
 * header marks the connection alive in the shared SocketConditionManager. Socket errors are judged
 * against that manager's state, and most other failures close the client and end the loop; Stop
 * waits for the thread to finish.
 */
using System;
using System.Threading;
using System.Net.Sockets;
using System.Diagnostics;

namespace KLP
{
    public class MessageReceiver
    {
        private Thread recvThread;
        private KLPClient client;
        private SocketConditionManager conditionManager;
        /// <summary>
        /// Reused for every frame body. Its length of 512000 is the largest message length
        /// accepted.
        /// </summary>
        private byte[] buffer = new byte[512000];

        /// <summary>
        /// The socket is given to the thread as its start argument, so reading can begin before the
        /// constructor returns; client and conditionManager must already be usable.
        /// </summary>
        public MessageReceiver(KLPClient client, SocketConditionManager conditionManager, Socket socket)
        {
            this.client = client;
            this.conditionManager = conditionManager;
            this.recvThread =
                new Thread(new ParameterizedThreadStart(this.RunReceiving));
            this.recvThread.Priority = ThreadPriority.Highest;
            this.recvThread.Name = "KLPMessageReceiveThread";
            this.recvThread.Start(socket);
        }

        ~MessageReceiver()
        {
            if (this.recvThread != null)
            {
                this.recvThread.Abort();
            }
        }

        /// <summary>
        /// Thread body: each pass of the loop reads and dispatches one frame. Peer close, a bad
        /// length, a disposed socket or an unexpected exception ends the loop. A frame that fails
        /// to deserialize is skipped and the next one is read.
        /// </summary>
        public void RunReceiving(object socketObject)
        {
            Socket socket = (Socket)socketObject;
            while (true)
            {
                try
                {
                    Thread.Sleep(1);
                    // length 읽기.
                    byte[] lengthBytes = new byte[4];
                    // Read returns false only when Receive returns 0, which is an orderly shutdown
                    // by the peer. Socket errors other than WouldBlock reach the SocketException
                    // handler below.
                    if (Read(socket, lengthBytes, 4) == false)
                    {
                        client.Logger.Error("The socket closed by peer(host)");
                        client.Close(false);
                        break;
                    }

                    // Refreshed as soon as a header arrives, so liveness follows received traffic
                    // even if the body later fails.
                    conditionManager.Alive();

                    // Network Byte Order -> Host Byte Order
                    int messageLength = BytesConversion.GetHostInt32(lengthBytes);
                    if (0 >= messageLength)
                    {
                        client.Logger.Error("Message length is something wrong, length =< 0");
                        client.Close(false);
                        break;
                    }
                    // Example: a length of 512001 closes the connection, while exactly 512000 is
                    // accepted and fills the whole buffer.
                    if (messageLength > this.buffer.Length)
                    {
                        client.Logger.Error("Message length is something wrong, length > " + this.buffer.Length);
                        client.Close(false);
                        break;
                    }
                    // Reads exactly messageLength bytes into the start of the shared buffer; bytes
                    // left past that point by a longer earlier frame stay in place.
                    if (Read(socket, this.buffer, messageLength) == false)
                    {
                        client.Logger.Error("The socket closed by peer(host)");
                        client.Close(false);
                        break;
                    }

                    // Bounded by messageLength, so leftover bytes from an earlier, longer frame
                    // are never read.
                    NetOrderStream NOstream = new NetOrderStream(this.buffer, messageLength);
                    NOstream.Position = 0;

                    // The same key value that the send path passes, so the body transform below is
                    // the inverse of the one applied before sending.
                    int key = 3;

                    Datagram datagram = Datagram.Deserialize(NOstream);
                    // Three category/type pairs are exempt and arrive untransformed. Every other
                    // datagram has its body bytes run through the reverse transform before
                    // conversion.
                    if (!Obfuscation.IsExceptedObfuscation(datagram.Category, datagram.Type))
                    {
                        this.client.Logger.Trace("[RunReceiving] is not version check message");
                        Obfuscation.Deobfuscate(datagram.GetBody(), datagram.GetBody().Length, 0, key);
                    }
                    // A null result drops only this frame; the connection stays open and the loop
                    // goes on to the next read.
                    IMessage message = MessageSerializer.Deserialize(datagram);
                    if (message == null)
                    {
                        this.client.Logger.Error("Deserializing failed");
                        continue;
                    }

                    this.client.Logger.Trace("[RunReceiving] Message : " + message.ToString());

                    // Runs synchronously on this thread, so a slow handler delays reading of later
                    // frames.
                    MessageHandler.HandleMessage(message, this.client);
                }
                catch (SocketException se)
                {
                    this.client.Logger.Trace("SocketExeption!!! error_code : " + se.SocketErrorCode
                            + ", SocketException String: " + se.ToString());

                    // Socket errors are weighed against the shared connection state: an idle or
                    // closing state ends the loop quietly, and any other state may treat the error
                    // as transient.
                    if (conditionManager.IsIdle())
                    {
                        this.client.Logger.Warning("Client Library is not connected to server");
                        break;
                    }
                    else if (conditionManager.IsClosing())
                    {
                        // ignore exception
                        break;
                    }
                    else
                    {
                        int avail = socket.Available;                    
                        this.client.Logger.Trace("Available: " + avail);

                        // A reset ends the connection, so it is not waited out.
                        if (avail == 0 && se.SocketErrorCode != SocketError.ConnectionReset)
                        {
                            continue;
                        }

                        // Only an established connection reports an ErrorRecv event (when the
                        // factory produces one) and closes the client. In other states nothing is
                        // reported here.
                        if (conditionManager.IsEstablished())
                        {
                            this.client.Logger.Trace(se.ToString());

                            KLPEvent klpEvent;
                            if (KLPEventFactory.MakeKLPEvent(KLPEventType.ErrorRecv, se, out klpEvent) == true)
                            {
                                this.client.PushEvent(klpEvent);
                            }
                            this.client.Close(false);
                        }
                    }
                }
                catch (ObjectDisposedException ode)
                {
                    // Socket calls throw ObjectDisposedException once the socket is disposed; the
                    // client is closed and the loop ends.
                    this.client.Logger.Error(ode.ToString());
                    this.client.Close(false);
                    break;
                }
                catch (Exception e)
                {
                    // Any other exception, including one thrown while deserializing or handling a
                    // message, is reported as ErrorRecv when the factory produces an event. The
                    // client is then closed and the loop ends.
                    this.client.Logger.Debug(e.ToString());
                    KLPEvent klpEvent;
                    if (KLPEventFactory.MakeKLPEvent(KLPEventType.ErrorRecv, e, out klpEvent) == true)
                    {
                        this.client.PushEvent(klpEvent);
                    }
                    this.client.Close(false);
                    break;
                }
            }
        }

        /// <summary>
        /// Blocks until the receive thread exits; it does not end the loop itself. If called from
        /// the receive thread itself, it would never return.
        /// </summary>
        public void Stop()
        {
            if (this.recvThread != null)
            {
                this.recvThread.Join();
            }
        }

        /// <summary>
        /// Keeps receiving until buffer[0..messageLength) is full. The offset messageLength -
        /// remain is the number of bytes already received. For example, with messageLength 10 and a
        /// first Receive of 4, the next call writes at offset 4 and asks for 6. It returns false as
        /// soon as Receive returns 0, leaving partial data behind. WouldBlock is retried and other
        /// socket errors are rethrown.
        /// </summary>
        public bool Read(Socket socket, byte[] buffer, int messageLength)
        {
            int remain = messageLength;
            while (remain > 0)
            {
                try
                {
					int read = socket.Receive(buffer, messageLength - remain, remain, SocketFlags.None);
					if (read == 0)
					{
						return false;
					}
					remain = remain - read;
                }
				catch(SocketException se)
				{
                    this.client.Logger.Trace("SocketExeption!!! error_code : " + se.SocketErrorCode
							+ ", SocketException String: " + se.ToString());

					if (se.SocketErrorCode == SocketError.WouldBlock)
					{
						this.client.Logger.Debug("timeout for Read function");
						continue;
					}
					
					throw se;
				}
            }
			
			return true;
        }
    }
}
