/*
 * Maps a protocol answer or notice, identified by its category and type numbers, to a KLP message.
 * ConvertToKLPMessage switches on the category and then on the type, and hands user gateway
 * messages to FromUserGateway. Most answers become a generic AnsMessage built by Answer, which
 * carries only the answer kind, the category and the request key. The login answer and the notices
 * get their own classes with their fields copied. Any other category or type gives null, and a
 * thrift object whose class does not match the type makes its cast throw InvalidCastException.
 */
using Thrift.Protocol;
using friends_to_client = bridetia.klp.protocol.friends_to_client;
using lobby_to_client = bridetia.klp.protocol.lobby_to_client;
using user_gateway_to_client = bridetia.klp.protocol.user_gateway_to_client;
using web_gateway_to_client = bridetia.klp.protocol.web_gateway_to_client;

namespace KLP
{
    public static class AnswerMessageConverter
    {
        /// <summary>
        /// Turns a protocol answer or notice into the KLP message the game or the library handles;
        /// null for the protocol messages that have none.
        /// </summary>
        public static IMessage ConvertToKLPMessage(TBase thrift, short category, short type)
        {
            // Enum.ToObject does not check that the number is defined, so an unknown category such
            // as 99 matches no case and ends in null.
            switch (EnumConverter.GetEnum<MessageCategory>(category))
            {
                case MessageCategory.UserGatewayToClient:
                    // User gateway messages have their own method because many of them need fields
                    // copied, not just a key.
                    return FromUserGateway(thrift, EnumConverter.GetEnum<user_gateway_to_client.MessageType>(type));

                case MessageCategory.LobbyToClient:
                    switch (EnumConverter.GetEnum<lobby_to_client.MessageType>(type))
                    {
                        case lobby_to_client.MessageType.kAnsCategoryList:
                            // The cast assumes the decoder built the class that matches the type.
                            // A mismatch throws instead of returning null.
                            return Answer(AnsMessageType.AnsCategoryList, category, ((lobby_to_client.AnsCategoryList)thrift).Request_key);
                        case lobby_to_client.MessageType.kAnsSearchRoom:
                            return Answer(AnsMessageType.AnsSearchRoom, category, ((lobby_to_client.AnsSearchRoom)thrift).Request_key);
                    }
                    // An unknown lobby type falls through to the null at the end.
                    break;

                case MessageCategory.WebGatewayToClient:
                    // Compares the raw number with the one known type instead of converting to the
                    // enum. The result is the same for a single case.
                    if (type == (short)web_gateway_to_client.MessageType.kAnsBribevelBusinessContents)
                    {
                        return Answer(AnsMessageType.AnsBribevelBusinessContents, category,
                            ((web_gateway_to_client.AnsBribevelBusinessContents)thrift).Request_key);
                    }
                    break;

                case MessageCategory.FriendsToClient:
                    switch (EnumConverter.GetEnum<friends_to_client.MessageType>(type))
                    {
                        case friends_to_client.MessageType.kAnsFriendLocations:
                            return Answer(AnsMessageType.AnsFriendLocations, category, ((friends_to_client.AnsFriendLocations)thrift).Request_key);
                        case friends_to_client.MessageType.kAnsAddFriends:
                            return Answer(AnsMessageType.AnsAddFriends, category, ((friends_to_client.AnsAddFriends)thrift).Request_key);
                    }
                    break;
            }
            // RoomToClient, ContentsToContents and every client-to-server category reach this line
            // and give null.
            return null;
        }

        private static IMessage FromUserGateway(TBase thrift, user_gateway_to_client.MessageType type)
        {
            // Recomputed as a short because Answer takes the category in that form.
            short category = (short)MessageCategory.UserGatewayToClient;
            switch (type)
            {
                case user_gateway_to_client.MessageType.kAnsLogin:
                    {
                        user_gateway_to_client.AnsLogin ans = (user_gateway_to_client.AnsLogin)thrift;
                        // Carries the key, ip and port. MessageHandler keeps this answer within
                        // the library instead of raising a Recv event.
                        AnsLogin login = new AnsLogin();
                        login.Key = ans.Request_key;
                        login.ip = ans.Ip;
                        login.port = ans.Port;
                        return login;
                    }
                case user_gateway_to_client.MessageType.kAnsCreateAndJoinRoom:
                    return Answer(AnsMessageType.AnsCreateAndJoinRoom, category, ((user_gateway_to_client.AnsCreateAndJoinRoom)thrift).Request_key);
                case user_gateway_to_client.MessageType.kAnsJoinRoom:
                    return Answer(AnsMessageType.AnsJoinRoom, category, ((user_gateway_to_client.AnsJoinRoom)thrift).Request_key);
                case user_gateway_to_client.MessageType.kAnsRandomJoinRoom:
                    return Answer(AnsMessageType.AnsRandomJoinRoom, category, ((user_gateway_to_client.AnsRandomJoinRoom)thrift).Request_key);
                case user_gateway_to_client.MessageType.kAnsLeaveRoom:
                    return Answer(AnsMessageType.AnsLeaveRoom, category, ((user_gateway_to_client.AnsLeaveRoom)thrift).Request_key);
                case user_gateway_to_client.MessageType.kNtfLoginComplete:
                    {
                        user_gateway_to_client.NtfLoginComplete ntf = (user_gateway_to_client.NtfLoginComplete)thrift;
                        // The notice carries no request key, so Key keeps its default.
                        return new NtfLoginComplete
                        {
                            IsAttached = ntf.Is_attached,
                            UserLocation = ntf.User_location,
                            SessionInfo = ntf.Session_info
                        };
                    }
                case user_gateway_to_client.MessageType.kNtfLogout:
                    return new NtfLogout { Reason = ((user_gateway_to_client.NtfLogout)thrift).Reason };
                case user_gateway_to_client.MessageType.kNtfNotice:
                    return new NtfNotice { NoticeMessage = ((user_gateway_to_client.NtfNotice)thrift).Notice_message };
                case user_gateway_to_client.MessageType.kNtfLeaveRoom:
                    return new NtfLeaveRoom { Reason = ((user_gateway_to_client.NtfLeaveRoom)thrift).Reason };
                case user_gateway_to_client.MessageType.kPing:
                    // A ping from the server has a timestamp but no key.
                    return new Ping { TimeStamp = ((user_gateway_to_client.Ping)thrift).Timestamp };
                case user_gateway_to_client.MessageType.kPong:
                    {
                        user_gateway_to_client.Pong pong = (user_gateway_to_client.Pong)thrift;
                        // The key copied here is the one the ping carried, which for the client's
                        // own pings is Update's ++pingKey.
                        return new Pong { Key = pong.Request_key, TimeStamp = pong.Timestamp };
                    }
                case user_gateway_to_client.MessageType.kNtfClientNetLibConfig:
                    // The log level text is passed on as it arrived, with no check that it names a
                    // KLPLogLevel.
                    return new ClientLogLevel { logLevelString = ((user_gateway_to_client.NtfClientNetLibConfig)thrift).Log_level };
            }
            // Unknown user gateway types give null, like the other categories.
            return null;
        }

        private static IMessage Answer(AnsMessageType type, short category, int requestKey)
        {
            // The cast is valid because MessageCategory uses the protocol's numbers. For example,
            // category 4 becomes LobbyToClient.
            AnsMessage answer = new AnsMessage(type, (MessageCategory)category);
            answer.Key = requestKey;
            return answer;
        }
    }
}
