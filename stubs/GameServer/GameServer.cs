// Stand-in for the game's servers (a game's server is not rebuilt): a login port that answers
// ReqLogin with the gateway's address, and a user gateway that answers each request with the reply
// of the same number, unwraps what the lobby, friends and web gateway would get, answers pings, and
// sends the notices typed on its standard input. It prints every message it receives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using bridetia.klp.protocol;
using MessageCategory = bridetia.klp.protocol.MessageCategory;
using KLP;
using KLP.Protocol;
using Thrift.Protocol;
using client_to_user_gateway = bridetia.klp.protocol.client_to_user_gateway;
using user_gateway_to_client = bridetia.klp.protocol.user_gateway_to_client;

namespace GameServer
{
    public class GameServer
    {
        private const int Key = 3;
        private TcpListener loginListener;
        private TcpListener gatewayListener;
        private List<Socket> gateways = new List<Socket>();
        private List<TBase> received = new List<TBase>();

        public GameServer(int loginPort, int gatewayPort)
        {
            this.loginListener = new TcpListener(IPAddress.Loopback, loginPort);
            this.gatewayListener = new TcpListener(IPAddress.Loopback, gatewayPort);
            this.loginListener.Start();
            this.gatewayListener.Start();
            this.StartThread(this.Accept, this.loginListener);
            this.StartThread(this.Accept, this.gatewayListener);
        }

        public int LoginPort
        {
            get { return ((IPEndPoint)this.loginListener.LocalEndpoint).Port; }
        }

        public int GatewayPort
        {
            get { return ((IPEndPoint)this.gatewayListener.LocalEndpoint).Port; }
        }

        /// <summary>
        /// Every message received so far in the order it came, a ForwardMessage followed by what
        /// it carried.
        /// </summary>
        public List<TBase> Received
        {
            get
            {
                lock (this.received)
                {
                    return new List<TBase>(this.received);
                }
            }
        }

        public static void Main(string[] args)
        {
            GameServer server = new GameServer(int.Parse(args[0]), int.Parse(args[1]));
            Console.WriteLine("login port " + server.LoginPort + ", gateway port " + server.GatewayPort
                + "; type notice TEXT, logout, kick, ping or loglevel LEVEL");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                server.Command(line);
            }
        }

        /// <summary>
        /// Sends a notice to every gateway connection: notice TEXT, logout (then closes), kick,
        /// ping, loglevel LEVEL.
        /// </summary>
        public void Command(string line)
        {
            string[] words = line.Trim().Split(new char[] { ' ' }, 2);
            string argument = words.Length > 1 ? words[1] : "";
            TBase message;
            user_gateway_to_client.MessageType type;
            switch (words[0])
            {
                case "notice":
                    message = new user_gateway_to_client.NtfNotice { Notice_message = argument };
                    type = user_gateway_to_client.MessageType.kNtfNotice;
                    break;
                case "logout":
                    message = new user_gateway_to_client.NtfLogout { Reason = RemoveUserReason.kKicked };
                    type = user_gateway_to_client.MessageType.kNtfLogout;
                    break;
                case "kick":
                    message = new user_gateway_to_client.NtfLeaveRoom { Reason = RemoveUserReason.kKicked };
                    type = user_gateway_to_client.MessageType.kNtfLeaveRoom;
                    break;
                case "ping":
                    message = new user_gateway_to_client.Ping { Timestamp = DateTime.Now.Ticks };
                    type = user_gateway_to_client.MessageType.kPing;
                    break;
                case "loglevel":
                    message = new user_gateway_to_client.NtfClientNetLibConfig { Log_level = argument };
                    type = user_gateway_to_client.MessageType.kNtfClientNetLibConfig;
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    return;
            }

            lock (this.gateways)
            {
                foreach (Socket socket in this.gateways)
                {
                    Send(socket, (short)MessageCategory.kUserGatewayToClient, (short)type, message);
                    if (type == user_gateway_to_client.MessageType.kNtfLogout)
                    {
                        socket.Shutdown(SocketShutdown.Both);
                        socket.Close();
                    }
                }
                if (type == user_gateway_to_client.MessageType.kNtfLogout)
                {
                    this.gateways.Clear();
                }
            }
        }

        private void StartThread(ParameterizedThreadStart body, object argument)
        {
            Thread thread = new Thread(body);
            thread.IsBackground = true;
            thread.Start(argument);
        }

        private void Accept(object listenerObject)
        {
            TcpListener listener = (TcpListener)listenerObject;
            while (true)
            {
                Socket socket = listener.AcceptSocket();
                if (listener == this.gatewayListener)
                {
                    lock (this.gateways)
                    {
                        this.gateways.Add(socket);
                    }
                }
                this.StartThread(this.Serve, socket);
            }
        }

        private void Serve(object socketObject)
        {
            Socket socket = (Socket)socketObject;
            string port = this.PortName(socket);
            try
            {
                byte[] length = new byte[4];
                while (ReadFully(socket, length))
                {
                    byte[] frame = new byte[BytesConversion.GetHostInt32(length)];
                    if (!ReadFully(socket, frame))
                    {
                        break;
                    }
                    this.Handle(socket, port, Datagram.Deserialize(frame, frame.Length));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(port + " connection ended: " + e.Message);
            }
            lock (this.gateways)
            {
                this.gateways.Remove(socket);
            }
            socket.Close();
        }

        private string PortName(Socket socket)
        {
            return ((IPEndPoint)socket.LocalEndPoint).Port == this.LoginPort ? "[login]" : "[gateway]";
        }

        private void Handle(Socket socket, string port, Datagram datagram)
        {
            if (!Obfuscation.IsExceptedObfuscation(datagram.Category, datagram.Type))
            {
                Obfuscation.Deobfuscate(datagram.GetBody(), datagram.GetBody().Length, 0, Key);
            }
            TBase message = this.Record(port, datagram);
            client_to_user_gateway.ForwardMessage forward = message as client_to_user_gateway.ForwardMessage;
            bool wrapped = forward != null;
            if (wrapped)
            {
                datagram = Datagram.Deserialize(forward.Enveloped_message, forward.Enveloped_message.Length);
                message = this.Record(port, datagram);
            }

            short replyCategory = (short)(datagram.Category + 1);
            client_to_user_gateway.ReqLogin login = message as client_to_user_gateway.ReqLogin;
            client_to_user_gateway.Ping ping = message as client_to_user_gateway.Ping;
            if (login != null && port == "[login]")
            {
                Send(socket, replyCategory, datagram.Type, new user_gateway_to_client.AnsLogin
                {
                    Request_key = login.Request_key,
                    Ip = IPAddress.Loopback.ToString(),
                    Port = this.GatewayPort
                });
            }
            else if (login != null)
            {
                Send(socket, replyCategory, (short)user_gateway_to_client.MessageType.kNtfLoginComplete,
                    new user_gateway_to_client.NtfLoginComplete { User_location = UserLocation.kLobby });
            }
            else if (ping != null)
            {
                Send(socket, replyCategory, (short)user_gateway_to_client.MessageType.kPong,
                    new user_gateway_to_client.Pong { Request_key = ping.Request_key, Timestamp = ping.Timestamp });
            }
            else if (message.GetType().Name.StartsWith("Req"))
            {
                TBase reply = ThriftFactory.AnswerThriftMessage(replyCategory, datagram.Type);
                PropertyInfo key = reply.GetType().GetProperty("Request_key");
                if (key != null)
                {
                    key.SetValue(reply, message.GetType().GetProperty("Request_key").GetValue(message, null), null);
                }
                Console.WriteLine(port + " answers " + Describe(reply));
                short replyType = datagram.Type;
                if (wrapped)
                {
                    reply = new user_gateway_to_client.ForwardMessage
                    {
                        Enveloped_message = Datagram.Serialize(Serializer.Serialize(replyCategory, replyType, reply))
                    };
                    replyCategory = (short)MessageCategory.kUserGatewayToClient;
                    replyType = (short)user_gateway_to_client.MessageType.kForwardMessage;
                }
                Send(socket, replyCategory, replyType, reply);
            }
        }

        private TBase Record(string port, Datagram datagram)
        {
            TBase message = ThriftFactory.RequestThriftMessage(datagram.Category, datagram.Type);
            message.Read(new TProtocol(new MemoryStream(datagram.GetBody())));
            Console.WriteLine(port + " " + Describe(message));
            lock (this.received)
            {
                this.received.Add(message);
            }
            return message;
        }

        private static void Send(Socket socket, short category, short type, TBase message)
        {
            Datagram datagram = Serializer.Serialize(category, type, message);
            if (!Obfuscation.IsExceptedObfuscation(category, type))
            {
                Obfuscation.Obfuscate(datagram.GetBody(), datagram.GetBody().Length, 0, Key);
            }
            NetOrderStream stream = new NetOrderStream();
            stream.Write((int)0);
            Datagram.Serialize(datagram, stream);
            stream.Position = 0;
            stream.Write((int)stream.Length - 4);
            socket.Send(stream.ToArray());
        }

        private static bool ReadFully(Socket socket, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int count = socket.Receive(buffer, read, buffer.Length - read, SocketFlags.None);
                if (count == 0)
                {
                    return false;
                }
                read += count;
            }
            return true;
        }

        private static string Describe(object message)
        {
            string text = message.GetType().Name;
            foreach (PropertyInfo property in message.GetType().GetProperties())
            {
                object value = property.GetValue(message, null);
                if (value is byte[])
                {
                    value = BitConverter.ToString((byte[])value);
                }
                else if (value is IEnumerable && !(value is string))
                {
                    value = string.Join(",", ((IEnumerable)value).Cast<object>());
                }
                text += " " + property.Name + "=" + value;
            }
            return text;
        }
    }
}
