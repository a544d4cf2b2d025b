/*
 * Runs a dedicated highest-priority thread that takes messages from the client, serializes each
 * one into a frame and writes it fully to the socket. A frame starts with a 4-byte network-order
 * length placeholder, which is patched once the datagram has been written after it. A null message
 * from the client ends the loop, and during a graceful close the shared SocketConditionManager is
 * told to finish deactivating. Any exception ends the thread; if the connection is established, it
 * also raises ErrorSend and closes the client.
 */
using System;
using System.Threading;
using System.Net.Sockets;

namespace KLP
{
    public class MessageSender
    {
        private Thread sendThread;
        private KLPClient client;
        private SocketConditionManager conditionManager;

        public MessageSender(KLPClient client, SocketConditionManager conditionManager, Socket socket)
        {
            this.client = client;
            this.conditionManager = conditionManager;
            this.sendThread
                = new Thread(new ParameterizedThreadStart(this.RunSending));
            this.sendThread.Priority = ThreadPriority.Highest;
            this.sendThread.Name = "KLPMessageSendThread";
            this.sendThread.Start(socket);
        }

        ~MessageSender()
        {
            if (this.sendThread != null)
            {
                this.sendThread.Abort();
            }
        }

        public void RunSending(object socketObject)
        {
            Socket socket = socketObject as Socket;
            try
            {
                while (true)
                {
                    Thread.Sleep(1);
                    // A null return is the only way the loop ends without an exception.
                    IMessage message = this.client.SafelyGetMessage();

                    if (message == null)
                    {
                        // Only a graceful close is completed from here; in any other state the
                        // thread simply ends.
                        if (this.conditionManager.IsClosingGraceful())
                        {
                            this.conditionManager.Deactivating(false);
                        }
                        break;
                    }

                    this.client.Logger.Trace("[RunSending] Message : " + message.ToString());

                    Datagram datagram = MessageSerializer.Serialize(message);
                    // A message the serializer cannot map is dropped, and the thread moves on to
                    // the next one.
                    if (datagram == null)
                    {
                        this.client.Logger.Error("Serializing failed");
                        continue;
                    }

                    NetOrderStream NOstream = new NetOrderStream();
                    // Placeholder for the length prefix, overwritten once the datagram size is
                    // known.
                    int littleByteOrderInt32 = 0;
                    NOstream.Write(littleByteOrderInt32);

                    int key = 3;

                    client.Logger.Trace("Blocking? " + socket.Blocking + ", SendTimeout: " + socket.SendTimeout + ", ReceiveTimeout: " + socket.ReceiveTimeout);

                    // Unless the category/type pair is exempt, the body bytes go through the same
                    // key-3 transform that the receive side reverses.
                    if (!Obfuscation.IsExceptedObfuscation(datagram.Category, datagram.Type))
                    {
                        Obfuscation.Obfuscate(datagram.GetBody(), datagram.GetBody().Length, 0, key);
                    }

                    Datagram.Serialize(datagram, NOstream);
                    // The prefix does not count its own 4 bytes: a 100-byte stream gives a length
                    // of 96.
                    int datagramLength = (int)NOstream.Length - 4;
                    // Writing the Int32 after rewinding overwrites the placeholder; the stream is
                    // already longer than 4 bytes, so Length does not change.
                    NOstream.Position = 0;
                    NOstream.Write(datagramLength);
                    // GetBuffer exposes the whole backing array, which can be longer than the
                    // data; passing Length limits the send to the frame itself.
                    Send(socket, NOstream.GetBuffer(), (int)NOstream.Length);
                    this.client.AddPacketSize((int)NOstream.Length);
                }
            }
            catch (Exception e)
            {
                this.client.Logger.Trace(e.ToString());

                if (this.conditionManager.IsEstablished())
                {
                    KLPEvent klpEvent;
                    if (KLPEventFactory.MakeKLPEvent(KLPEventType.ErrorSend, e, out klpEvent) == true)
                    {
                        this.client.PushEvent(klpEvent);
                    }
                    this.client.Close(false);
                }
            }
        }

        /// <summary>
        /// Waits for the send thread, which ends only after a null message or an exception.
        /// </summary>
        public void Stop()
        {
            if (this.sendThread != null)
            {
                this.sendThread.Join();
            }
        }

        /// <summary>
        /// Keeps sending until messageLength bytes starting at buffer[0] are written, each call
        /// resuming at messageLength - remain. A zero-byte send pauses 1 ms before retrying. Socket
        /// exceptions propagate to RunSending.
        /// </summary>
        public void Send(Socket socket, byte[] buffer, int messageLength)
        {
            int remain = messageLength;
            while (remain > 0)
            {
				int sent = socket.Send(buffer, messageLength - remain, remain, SocketFlags.None);
				remain -= sent;

				if (sent == 0)
				{
					Thread.Sleep(1);
				}
				this.client.Logger.Trace("need to send more~~~~~~ remain : " 
										+ remain + ", I want to send this size : " + messageLength);
            }
        }
    }
}
