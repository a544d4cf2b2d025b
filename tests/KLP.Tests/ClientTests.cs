/*
 * Tests that drive KLPClient end to end against the in-process GameServer, one fresh server and
 * client per test because xUnit builds a new ClientTests instance for each Fact. Every client
 * event is recorded in order by the handler added in the constructor. Events only reach that
 * handler while the test calls client.Update, so WaitFor keeps calling Update until a condition
 * holds. Got reads what the client delivered, and Received reads what the server decoded. LogIn is
 * the shared first step of most tests, and SendAndAnswer checks request and answer pairs in the
 * order they were sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using bridetia.klp.protocol;
using KLP;
using Xunit;
using client_to_friends = bridetia.klp.protocol.client_to_friends;
using client_to_lobby = bridetia.klp.protocol.client_to_lobby;
using client_to_user_gateway = bridetia.klp.protocol.client_to_user_gateway;
using client_to_web_gateway = bridetia.klp.protocol.client_to_web_gateway;

namespace KLP.Tests
{
    /// <summary>
    /// Each job through KLPClient against the stand-in server, started in-process on free ports.
    /// </summary>
    public class ClientTests : IDisposable
    {
        /// <summary>
        /// The client is constructed without connecting; each test connects through LogIn or
        /// Connect.
        /// </summary>
        private GameServer.GameServer server = new GameServer.GameServer(0, 0);
        private KLPClient client = new KLPClient();
        /// <summary>
        /// Kept in arrival order, because several tests assert the exact sequence of event types or
        /// pick an event by its index.
        /// </summary>
        private List<KLPEvent> events = new List<KLPEvent>();

        public ClientTests()
        {
            this.client.AddEventHandler(this.OnEvent);
        }

        /// <summary>
        /// Uses Close(false), unlike the Close(true) in GracefulCloseSendsWhatIsQueuedFirst, so a
        /// test ends without waiting for queued sends.
        /// </summary>
        public void Dispose()
        {
            this.client.Close(false);
        }

        private void OnEvent(object sender, KLPEvent e)
        {
            this.events.Add(e);
        }

        /// <summary>
        /// Polls the condition about every 10 ms for up to 10 seconds and fails the test on
        /// timeout. Each round calls Update so that queued events reach OnEvent and can change the
        /// condition.
        /// </summary>
        private void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                this.client.Update();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Only Recv events count, filtered by the runtime type of their Data and kept in delivery
        /// order, so an index here means the i-th message of that type.
        /// </summary>
        private List<T> Got<T>()
        {
            return this.events.Where(e => e.Type == KLPEventType.Recv).Select(e => e.Data).OfType<T>().ToList();
        }

        /// <summary>
        /// Filters every message the server decoded by its C# type, in the order the server
        /// received them.
        /// </summary>
        private List<T> Received<T>()
        {
            return this.server.Received.OfType<T>().ToList();
        }

        /// <summary>
        /// Connects with a single address to the server's login port. Completion means exactly one
        /// NtfLoginComplete; the first test shows the server got the ReqLogin twice before this
        /// happens.
        /// </summary>
        private void LogIn()
        {
            this.client.Connect(new string[] { "127.0.0.1" }, this.server.LoginPort);
            this.client.Send(new ReqLogin { Key = 41, SSN = 777, MembershipType = (MembershipType)2, MemberInfo = new byte[] { 9, 8 } });
            this.WaitFor(() => this.Got<NtfLoginComplete>().Count == 1);
        }

        /// <summary>
        /// Sends the requests, waits for as many answers, and checks each answer's type and key.
        /// </summary>
        private void SendAndAnswer(params object[] requestsAndAnswerTypes)
        {
            // Arguments alternate between request and expected AnsMessageType, so even indices are
            // requests. For example, four pairs give 8 arguments and count 4.
            for (int i = 0; i < requestsAndAnswerTypes.Length; i += 2)
            {
                this.client.Send((IMessage)requestsAndAnswerTypes[i]);
            }
            int count = requestsAndAnswerTypes.Length / 2;
            // Waits for all answers before checking any. The i-th answer is then matched to the
            // i-th request, so answers must arrive in send order.
            this.WaitFor(() => this.Got<AnsMessage>().Count == count);
            for (int i = 0; i < count; ++i)
            {
                AnsMessage answer = this.Got<AnsMessage>()[i];
                Assert.Equal(requestsAndAnswerTypes[2 * i + 1], answer.MessageType);
                // Both keys are cast to int so that equal keys compare equal whatever integer type
                // each Key property has.
                Assert.Equal((int)((IMessage)requestsAndAnswerTypes[2 * i]).Key, (int)answer.Key);
            }
        }

        [Fact]
        public void LogsInAgainAtTheGatewayTheLoginServerNames()
        {
            this.LogIn();

            List<client_to_user_gateway.ReqLogin> logins = this.Received<client_to_user_gateway.ReqLogin>();
            // Two copies are expected, one at the login port and one at the gateway the test name
            // refers to, and each must carry the same key, SSN, membership type and member info.
            Assert.Equal(2, logins.Count);
            foreach (client_to_user_gateway.ReqLogin login in logins)
            {
                // Object arrays compare element by element with boxed types, so each field must
                // come back as an int equal to the value in ReqLogin.
                Assert.Equal(new object[] { 41, 777, 2 }, new object[] { login.Request_key, login.Ssn, login.Membership_type });
                Assert.Equal(new byte[] { 9, 8 }, login.Member_info);
            }
            Assert.Equal(UserLocation.kLobby, this.Got<NtfLoginComplete>()[0].UserLocation);
            // Exactly Connected then one Recv: moving to the gateway adds no second Connected
            // event, and NtfLoginComplete is the only message handed up.
            Assert.Equal(new List<KLPEventType> { KLPEventType.Connected, KLPEventType.Recv }, this.events.Select(e => e.Type).ToList());
        }

        [Fact]
        public void GatewayRoomRequestsAreAnswered()
        {
            this.LogIn();
            this.SendAndAnswer(
                new ReqCreateAndJoinRoom { Key = 1, CategoryID = 11, RoomOption = new byte[] { 1 }, UserInfo = new byte[] { 2 } }, AnsMessageType.AnsCreateAndJoinRoom,
                new ReqJoinRoom { Key = 2, RoomID = 1L << 40, UserInfo = new byte[] { 3 } }, AnsMessageType.AnsJoinRoom,
                new ReqRandomJoinRoom { Key = 3, CategoryID = 12, SearchCondition = "rank", AutoCreate = false }, AnsMessageType.AnsRandomJoinRoom,
                new ReqLeaveRoom { Key = 4 }, AnsMessageType.AnsLeaveRoom);

            client_to_user_gateway.ReqCreateAndJoinRoom create = this.Received<client_to_user_gateway.ReqCreateAndJoinRoom>().Single();
            // These room requests reach the server as user-gateway messages of their own types;
            // the last assertion of this test checks that none was wrapped in a ForwardMessage.
            Assert.Equal(new object[] { 11, (byte)1, (byte)2 }, new object[] { create.Category_id, create.Room_option[0], create.User_info[0] });
            client_to_user_gateway.ReqJoinRoom join = this.Received<client_to_user_gateway.ReqJoinRoom>().Single();
            // 1L << 40 is 1099511627776, so this checks that the room id keeps bits above 32.
            Assert.Equal(new object[] { 1L << 40, (byte)3 }, new object[] { join.Room_id, join.User_info[0] });
            client_to_user_gateway.ReqRandomJoinRoom random = this.Received<client_to_user_gateway.ReqRandomJoinRoom>().Single();
            Assert.Equal(new object[] { 3, 12, "rank", false }, new object[] { random.Request_key, random.Category_id, random.Search_condition, random.Auto_create });
            Assert.Equal(4, this.Received<client_to_user_gateway.ReqLeaveRoom>().Single().Request_key);
            Assert.Empty(this.Received<client_to_user_gateway.ForwardMessage>());
        }

        [Fact]
        public void LobbyRequestsGoWrappedToTheLobby()
        {
            this.LogIn();
            this.SendAndAnswer(
                new ReqCategoryList { Key = 5 }, AnsMessageType.AnsCategoryList,
                new ReqSearchRoom { Key = 6, MaxRoomCount = 30, CategoryID = 13, SearchCondition = "open" }, AnsMessageType.AnsSearchRoom);

            // Each lobby request reaches the server inside a ForwardMessage marked kLobby, and the
            // server decodes the inner message as a client_to_lobby type.
            Assert.Equal(new List<ServerType> { ServerType.kLobby, ServerType.kLobby }, this.Received<client_to_user_gateway.ForwardMessage>().Select(f => f.Server_type).ToList());
            Assert.Equal(5, this.Received<client_to_lobby.ReqCategoryList>().Single().Request_key);
            client_to_lobby.ReqSearchRoom search = this.Received<client_to_lobby.ReqSearchRoom>().Single();
            Assert.Equal(new object[] { 6, 30, 13, "open" }, new object[] { search.Request_key, search.Max_room_count, search.Category_id, search.Search_condition });
            // The answer is tagged as coming from the lobby, not from the gateway.
            Assert.Equal(MessageCategory.LobbyToClient, this.Got<AnsMessage>()[0].Category);
        }

        [Fact]
        public void FriendsRequestsGoWrappedWithTheirForwardTypes()
        {
            this.LogIn();
            this.SendAndAnswer(
                new ReqAddFriends { Key = 7, Gsns = new List<GSN> { 1001L, 1L << 33 } }, AnsMessageType.AnsAddFriends,
                new ReqFriendLocations { Key = 8 }, AnsMessageType.AnsFriendLocations);

            List<client_to_user_gateway.ForwardMessage> forwards = this.Received<client_to_user_gateway.ForwardMessage>();
            Assert.Equal(new List<ServerType> { ServerType.kFriends, ServerType.kFriends }, forwards.Select(f => f.Server_type).ToList());
            // The two friends requests are forwarded differently: ReqAddFriends as kMulticast and
            // ReqFriendLocations as kAnycast, in send order.
            Assert.Equal(new List<ForwardType> { ForwardType.kMulticast, ForwardType.kAnycast }, forwards.Select(f => f.Forward_type).ToList());
            // 1L << 33 is 8589934592, so the GSN list must keep 64-bit values.
            Assert.Equal(new long[] { 1001L, 1L << 33 }, this.Received<client_to_friends.ReqAddFriends>().Single().Gsns);
            Assert.Equal(8, this.Received<client_to_friends.ReqFriendLocations>().Single().Request_key);
        }

        [Fact]
        public void WebGatewayRequestGoesWrappedToTheWebGateway()
        {
            this.LogIn();
            this.SendAndAnswer(
                new ReqBribevelBusinessContents { Key = 9, URL = "/shop", BusineesContentsMessage = new byte[] { 4, 5 } }, AnsMessageType.AnsBribevelBusinessContents);

            Assert.Equal(ServerType.kWebGateway, this.Received<client_to_user_gateway.ForwardMessage>().Single().Server_type);
            client_to_web_gateway.ReqBribevelBusinessContents request = this.Received<client_to_web_gateway.ReqBribevelBusinessContents>().Single();
            Assert.Equal("/shop", request.Url);
            Assert.Equal(new byte[] { 4, 5 }, request.Business_contents_message);
        }

        [Fact]
        public void NoticesReachTheHandlersAndLogoutEndsTheConnection()
        {
            this.LogIn();
            // The server commands go in order: a notice, a kick that the client sees as
            // NtfLeaveRoom, and a logout that ends the connection.
            this.server.Command("notice Server restarts soon");
            this.server.Command("kick");
            this.server.Command("logout");
            this.WaitFor(() => this.events.Any(e => e.Type == KLPEventType.Disconnected));
            // One more Update after Disconnected is seen, so that any event queued later would be
            // delivered and caught by the Single check below.
            this.client.Update();

            Assert.Equal("Server restarts soon", this.Got<NtfNotice>().Single().NoticeMessage);
            Assert.Single(this.Got<NtfLeaveRoom>());
            Assert.Equal(RemoveUserReason.kKicked, this.Got<NtfLogout>().Single().Reason);
            Assert.Single(this.events, e => e.Type == KLPEventType.Disconnected);
        }

        [Fact]
        public void ServerPingIsAnsweredAndAQuietLineIsPinged()
        {
            this.LogIn();
            // Taken before the ping command, so the Pong timestamp must fall between this and the
            // time of the check.
            long before = DateTime.Now.Ticks;
            this.server.Command("ping");
            this.WaitFor(() => this.Received<client_to_user_gateway.Pong>().Count == 1);
            Assert.InRange(this.Received<client_to_user_gateway.Pong>()[0].Timestamp, before, DateTime.Now.Ticks);
            // No Ping of the client's own has been sent yet; only the server's ping was answered.
            Assert.Empty(this.Received<client_to_user_gateway.Ping>());

            // Lowering the interval makes the client send a Ping once the line has been quiet for
            // that long, with a nonzero timestamp.
            this.client.PingInterval = 200;
            this.WaitFor(() => this.Received<client_to_user_gateway.Ping>().Count == 1);
            Assert.NotEqual(0, this.Received<client_to_user_gateway.Ping>()[0].Timestamp);
        }

        [Fact]
        public void PauseAndResumeAreSent()
        {
            this.LogIn();
            this.client.Pause(12.5);
            this.client.Resume();
            this.WaitFor(() => this.Received<client_to_user_gateway.NtfResume>().Count == 1);

            // The pause time arrives unchanged as 12.5. The last message the server received is
            // NtfResume, so the order Pause then Resume is kept.
            Assert.Equal(12.5, this.Received<client_to_user_gateway.NtfPause>().Single().Pause_time);
            Assert.IsType<client_to_user_gateway.NtfResume>(this.server.Received.Last());
        }

        [Fact]
        public void ServerSetsTheLogLevelByNameAndAnUnknownNameChangesNothing()
        {
            this.LogIn();
            // A lowercase "error" still sets KLPLogLevel.Error, so the name is matched
            // case-insensitively.
            this.server.Command("loglevel error");
            this.WaitFor(() => this.client.Logger.Level == KLPLogLevel.Error);

            this.server.Command("loglevel Verbose");
            this.server.Command("loglevel 1");
            // The server handles commands in order, so once this notice arrives the two loglevel
            // commands before it have been applied. The level is still Error, so neither "Verbose"
            // nor "1" changed it.
            this.server.Command("notice done");
            this.WaitFor(() => this.Got<NtfNotice>().Count == 1);
            Assert.Equal(KLPLogLevel.Error, this.client.Logger.Level);
        }

        [Fact]
        public void GracefulCloseSendsWhatIsQueuedFirst()
        {
            this.LogIn();
            for (int key = 1; key <= 20; ++key)
            {
                this.client.Send(new ReqLeaveRoom { Key = key });
            }
            // Twenty requests are queued before Close(true). The server must still get all of
            // them, keys 1 to 20 in order, and the client must report exactly one Disconnected.
            this.client.Close(true);
            this.WaitFor(() => this.events.Any(e => e.Type == KLPEventType.Disconnected));
            this.WaitFor(() => this.Received<client_to_user_gateway.ReqLeaveRoom>().Count == 20);

            Assert.Equal(Enumerable.Range(1, 20), this.Received<client_to_user_gateway.ReqLeaveRoom>().Select(r => r.Request_key));
            Assert.Single(this.events, e => e.Type == KLPEventType.Disconnected);
        }

        [Fact]
        public void EveryAddressRefusedGivesErrorConnectAndLeavesTheClientFreeToConnect()
        {
            // Both addresses point at a port with no listener. Only a single ErrorConnect event
            // results after both are refused, not one per address.
            this.client.Connect(new string[] { "127.0.0.1", "127.0.0.1" }, FreePort());
            this.WaitFor(() => this.events.Any());
            Assert.Equal(KLPEventType.ErrorConnect, this.events.Single().Type);

            this.LogIn();
            // events[0] is the ErrorConnect, so the later login's Connected comes second.
            Assert.Equal(KLPEventType.Connected, this.events[1].Type);
        }

        /// <summary>
        /// Binds port 0 so the OS picks a free port, reads that port and stops listening, so a
        /// later connect to it is refused.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
