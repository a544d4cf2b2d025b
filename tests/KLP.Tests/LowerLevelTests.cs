using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using KLP;
using Thrift.Protocol;
using Xunit;
using client_to_friends = bridetia.klp.protocol.client_to_friends;
using client_to_user_gateway = bridetia.klp.protocol.client_to_user_gateway;
using user_gateway_to_client = bridetia.klp.protocol.user_gateway_to_client;

namespace KLP.Tests
{
    public class LowerLevelTests
    {
        [Fact]
        public void AReaderSkipsTheFieldsItDoesNotKnow()
        {
            MemoryStream stream = new MemoryStream();
            TProtocol protocol = new TProtocol(stream);
            // Four messages of different types are written back to back. Each is read as a
            // ReqLeaveRoom, which keeps only the request key and skips every other field.
            new client_to_user_gateway.ReqRandomJoinRoom { Request_key = 5, Category_id = 2, User_info = new byte[] { 1 }, Search_condition = "s", Auto_create = true }.Write(protocol);
            new client_to_friends.ReqAddFriends { Request_key = 6, Gsns = new List<long> { 1, 2 } }.Write(protocol);
            new client_to_user_gateway.ReqJoinRoom { Request_key = 7, Room_id = 1L << 40 }.Write(protocol);
            new client_to_user_gateway.NtfPause { Pause_time = 1.5 }.Write(protocol);
            stream.Position = 0;

            // NtfPause has no request key, so the fourth read leaves the key at 0. Position equal
            // to Length then shows each read consumed exactly one struct, including its stop byte.
            foreach (int key in new int[] { 5, 6, 7, 0 })
            {
                client_to_user_gateway.ReqLeaveRoom leave = new client_to_user_gateway.ReqLeaveRoom();
                leave.Read(protocol);
                Assert.Equal(key, leave.Request_key);
            }
            Assert.Equal(stream.Length, stream.Position);
        }

        /// <summary>
        /// Against a bare socket, so that the framing and obfuscation rule is checked apart from
        /// the stand-in server, which shares it.
        /// </summary>
        [Fact]
        public void ExceptedMessagesTravelPlainAndTheRestObfuscated()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            KLPClient client = new KLPClient();
            List<KLPEvent> events = new List<KLPEvent>();
            client.AddEventHandler((sender, e) => events.Add(e));
            client.Connect(new string[] { "127.0.0.1" }, ((IPEndPoint)listener.LocalEndpoint).Port);
            Socket socket = listener.AcceptSocket();
            socket.ReceiveTimeout = 10000;
            client.Send(new ReqLeaveRoom { Key = 77 });

            // 16 bytes: a 4-byte length, two 2-byte header values and an 8-byte body. The body is
            // 3 bytes of field header, 4 bytes of i32 key and 1 stop byte.
            byte[] frame = new byte[4 + 4 + 8];
            // Receive may return fewer bytes than asked for, so this loops until the frame is
            // full.
            for (int read = 0; read < frame.Length; )
            {
                read += socket.Receive(frame, read, frame.Length - read, SocketFlags.None);
            }
            byte[] plain = Body(new client_to_user_gateway.ReqLeaveRoom { Request_key = 77 });
            // The length 12 counts the two header shorts plus the 8-byte body, as Frame below also
            // computes it.
            Assert.Equal(new byte[] { 0, 0, 0, 12, 0, 1, 0, 12 }, Slice(frame, 0, 8));
            byte[] body = Slice(frame, 8, 8);
            Assert.NotEqual(plain, body);
            Obfuscation.Deobfuscate(body, body.Length, 0, 3);
            Assert.Equal(plain, body);

            byte[] notice = Body(new user_gateway_to_client.NtfNotice { Notice_message = "hidden" });
            Obfuscation.Obfuscate(notice, notice.Length, 0, 3);
            socket.Send(Frame(15, Body(new user_gateway_to_client.NtfClientNetLibConfig { Log_level = "Fatal" })));
            socket.Send(Frame(14, notice));
            DateTime end = DateTime.Now.AddSeconds(10);
            // Ends at two events or after 10 seconds, with no failure here; the asserts below
            // catch a timeout.
            while (events.Count < 2 && DateTime.Now < end)
            {
                client.Update();
                Thread.Sleep(10);
            }

            Assert.Equal(KLPLogLevel.Fatal, client.Logger.Level);
            // events[0] is Connected and the config message raises no event, so the notice is the
            // second event.
            Assert.Equal("hidden", ((NtfNotice)events[1].Data).NoticeMessage);
            client.Close(false);
            listener.Stop();
        }

        /// <summary>
        /// A message that can't be read, and a reset by the peer, each give ErrorRecv and then
        /// close the client.
        /// </summary>
        [Fact]
        public void AnUnreadableMessageOrAResetIsReportedAndClosesTheClient()
        {
            // Runs the same scenario twice, once with a truncated message and once with a reset,
            // and expects the same event sequence both times.
            foreach (bool reset in new bool[] { false, true })
            {
                TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                KLPClient client = new KLPClient();
                List<KLPEvent> events = new List<KLPEvent>();
                client.AddEventHandler((sender, e) => events.Add(e));
                client.Connect(new string[] { "127.0.0.1" }, ((IPEndPoint)listener.LocalEndpoint).Port);
                Socket socket = listener.AcceptSocket();
                Action<KLPEventType> waitFor = type =>
                {
                    DateTime end = DateTime.Now.AddSeconds(10);
                    while (!events.Exists(e => e.Type == type) && DateTime.Now < end)
                    {
                        client.Update();
                        Thread.Sleep(10);
                    }
                };
                waitFor(KLPEventType.Connected);
                if (reset)
                {
                    // Linger enabled with a zero timeout makes Close send a reset instead of a
                    // normal shutdown.
                    socket.LingerState = new LingerOption(true, 0);
                    socket.Close();
                }
                else
                {
                    // A string field whose 9 bytes never come.
                    socket.Send(Frame(15, new byte[] { 11, 0, 1, 0, 0, 0, 9 }));
                }
                waitFor(KLPEventType.Disconnected);

                Assert.Equal(new List<KLPEventType> { KLPEventType.Connected, KLPEventType.ErrorRecv, KLPEventType.Disconnected }, events.ConvertAll(e => e.Type));
                listener.Stop();
            }
        }

        [Fact]
        public void EqualPairsAreOneKey()
        {
            // The set keeps one element, so two Pairs with equal members must be equal and have
            // equal hash codes.
            Assert.Single(new HashSet<Pair<string, int>> { new Pair<string, int>("a", 1), new Pair<string, int>("a", 1) });
        }

        [Fact]
        public void WaitingForIdleWhenIdleReturnsAtOnce()
        {
            // With a null argument and the kIdle condition, the wait returns true well before its
            // 3000 limit.
            SocketConditionManager manager = new SocketConditionManager(null);
            DateTime start = DateTime.Now;
            Assert.True(manager.WaitCorrectCondition(ConditionType.kIdle, 3000));
            Assert.True(DateTime.Now - start < TimeSpan.FromSeconds(1));
        }

        private static byte[] Body(TBase message)
        {
            // Returns only the serialized body bytes, without the frame header.
            return Serializer.Serialize(0, 0, message).GetBody();
        }

        private static byte[] Frame(short type, byte[] body)
        {
            // The length field counts the two shorts plus the body, so an 8-byte body gives 12.
            // The second value is always 2 here.
            NetOrderStream stream = new NetOrderStream();
            stream.Write(4 + body.Length);
            stream.Write((short)2);
            stream.Write(type);
            stream.Write(body, body.Length);
            return stream.ToArray();
        }

        private static byte[] Slice(byte[] bytes, int offset, int count)
        {
            byte[] slice = new byte[count];
            Array.Copy(bytes, offset, slice, 0, count);
            return slice;
        }

        [Fact]
        public void HandlersOfAnyNameAreCalledAndCollectedOnesDropped()
        {
            KLPClient client = new KLPClient();
            // The first Subscriber is referenced only through the handler, so it becomes
            // collectable before the events are pushed.
            AddHandlerOfCollectedSubscriber(client);
            Subscriber live = new Subscriber();
            client.AddEventHandler(live.Handle);
            GC.Collect();
            GC.WaitForPendingFinalizers();

            client.PushEvent(new KLPEvent(KLPEventType.Recv, "first"));
            client.PushEvent(new KLPEvent(KLPEventType.Recv, "second"));
            client.Update();

            // Both events reach the live subscriber in push order through a handler named Handle,
            // and Update completes despite the collected subscriber.
            Assert.Equal(new object[] { "first", "second" }, live.Got.ConvertAll(e => e.Data));
        }

        /// <summary>
        /// Without inlining, no reference to the new Subscriber remains in the caller's frame, so
        /// the collection can reclaim it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddHandlerOfCollectedSubscriber(KLPClient client)
        {
            client.AddEventHandler(new Subscriber().Handle);
        }

        private class Subscriber
        {
            public List<KLPEvent> Got = new List<KLPEvent>();

            public void Handle(object sender, KLPEvent e)
            {
                this.Got.Add(e);
            }
        }
    }
}
