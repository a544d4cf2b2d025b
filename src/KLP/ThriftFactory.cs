/*
 * Turns a numeric message category and type into a new, empty Thrift object of the matching class,
 * returned as TBase for Read or Write. AnswerThriftMessage covers the categories sent to the
 * client, and RequestThriftMessage covers those sent by it. Each converts the category short with
 * EnumConverter, switches to a per-category helper and converts the type short to that category's
 * own MessageType enum; the helper's switch then creates the object. kContentsToContents belongs
 * to both directions and gives ForwardToObject either way. An unmapped category or type gives
 * null, so callers must check for it.
 */
namespace KLP.Protocol
{
    // Not in KLP itself, where KLP's own ReqLogin, NtfLogout, MessageCategory and the like would win
    // over the protocol classes that the using directives below import.
    using System.Runtime.CompilerServices;
    using bridetia.klp.protocol;
    using bridetia.klp.protocol.client_to_friends;
    using bridetia.klp.protocol.client_to_lobby;
    using bridetia.klp.protocol.client_to_room;
    using bridetia.klp.protocol.client_to_user_gateway;
    using bridetia.klp.protocol.client_to_web_gateway;
    using bridetia.klp.protocol.contents_to_contents;
    using bridetia.klp.protocol.friends_to_client;
    using bridetia.klp.protocol.lobby_to_client;
    using bridetia.klp.protocol.room_to_client;
    using bridetia.klp.protocol.user_gateway_to_client;
    using bridetia.klp.protocol.web_gateway_to_client;
    using Thrift.Protocol;
    using client_to_friends = bridetia.klp.protocol.client_to_friends;
    using client_to_lobby = bridetia.klp.protocol.client_to_lobby;
    using client_to_room = bridetia.klp.protocol.client_to_room;
    using client_to_user_gateway = bridetia.klp.protocol.client_to_user_gateway;
    using client_to_web_gateway = bridetia.klp.protocol.client_to_web_gateway;
    using contents_to_contents = bridetia.klp.protocol.contents_to_contents;
    using friends_to_client = bridetia.klp.protocol.friends_to_client;
    using lobby_to_client = bridetia.klp.protocol.lobby_to_client;
    using room_to_client = bridetia.klp.protocol.room_to_client;
    using user_gateway_to_client = bridetia.klp.protocol.user_gateway_to_client;
    using web_gateway_to_client = bridetia.klp.protocol.web_gateway_to_client;

    /// <summary>
    /// Stateless and static: every call builds a new object, so callers never share a returned
    /// instance.
    /// </summary>
    public static class ThriftFactory
    {
        /// <summary>
        /// Handles incoming messages. For example, category kUserGatewayToClient with type kPing
        /// yields a new user_gateway_to_client.Ping. A client-to-server category has no case here
        /// and gives null.
        /// </summary>
        public static TBase AnswerThriftMessage(short category, short type)
        {
            MessageCategory messageCategory = EnumConverter.GetEnum<MessageCategory>(category);
            switch (messageCategory)
            {
                case MessageCategory.kUserGatewayToClient:
                    // The type is converted only after the category is known, since each category
                    // has its own MessageType enum to convert into.
                    user_gateway_to_client.MessageType user_gateway_to_Client_type =
                        EnumConverter.GetEnum<user_gateway_to_client.MessageType>(type);
                    // The helper returns null for a type it has no case for, and that null is
                    // passed straight back.
                    return FromUserGatewayThrift(user_gateway_to_Client_type);

                case MessageCategory.kLobbyToClient:
                    lobby_to_client.MessageType lobby_to_Client_type =
                        EnumConverter.GetEnum<lobby_to_client.MessageType>(type);
                    return FromLobbyThrift(lobby_to_Client_type);

                case MessageCategory.kRoomToClient:
                    room_to_client.MessageType room_to_Client_type =
                        EnumConverter.GetEnum<room_to_client.MessageType>(type);
                    return FromRoomThrift(room_to_Client_type);

                case MessageCategory.kWebGatewayToClient:
                    web_gateway_to_client.MessageType web_gateway_to_Client_type =
                        EnumConverter.GetEnum<web_gateway_to_client.MessageType>(type);
                    return FromWebGatewayThrift(web_gateway_to_Client_type);

                case MessageCategory.kContentsToContents:
                    contents_to_contents.MessageType contents_to_Contents_type =
                        EnumConverter.GetEnum<contents_to_contents.MessageType>(type);
                    return FromContentsToContentsThrift(contents_to_Contents_type);

                case MessageCategory.kFriendsToClient:
                    friends_to_client.MessageType friends_to_Client_type =
                        EnumConverter.GetEnum<friends_to_client.MessageType>(type);
                    return FromFriendsThrift(friends_to_Client_type);
            }

            // Reached for any category without a case above.
            return null;
        }

        /// <summary>
        /// Same mapping as ToContentsToContentsThrift; only kForwardToObject gives an object.
        /// </summary>
        private static TBase FromContentsToContentsThrift(contents_to_contents.MessageType type)
        {
            if (type == contents_to_contents.MessageType.kForwardToObject)
            {
                return new ForwardToObject();
            }
            return null;
        }

        /// <summary>
        /// Only kForwardFromRoomContents is mapped; every other room type gives null.
        /// </summary>
        private static TBase FromRoomThrift(room_to_client.MessageType type)
        {
            if (type == room_to_client.MessageType.kForwardFromRoomContents)
            {
                return new ForwardFromRoomContents();
            }
            return null;
        }

        /// <summary>
        /// Friend replies: user and friend locations, and the answers to update, add and remove
        /// friends. For example, kAnsAddFriends gives a new AnsAddFriends, and other types give
        /// null.
        /// </summary>
        private static TBase FromFriendsThrift(friends_to_client.MessageType type)
        {
            switch (type)
            {
                case friends_to_client.MessageType.kAnsUserLocations:
                    return new AnsUserLocations();

                case friends_to_client.MessageType.kAnsFriendLocations:
                    return new AnsFriendLocations();

                case friends_to_client.MessageType.kAnsUpdateFriends:
                    return new AnsUpdateFriends();

                case friends_to_client.MessageType.kAnsAddFriends:
                    return new AnsAddFriends();

                case friends_to_client.MessageType.kAnsRemoveFriends:
                    return new AnsRemoveFriends();
            }
            return null;
        }

        /// <summary>
        /// Lobby replies for the category list, room search and room info list, plus forwarded
        /// lobby contents. For example, kAnsSearchRoom gives a new AnsSearchRoom.
        /// </summary>
        private static TBase FromLobbyThrift(lobby_to_client.MessageType type)
        {
            switch (type)
            {
                case lobby_to_client.MessageType.kAnsCategoryList:
                    return new AnsCategoryList();

                case lobby_to_client.MessageType.kAnsSearchRoom:
                    return new AnsSearchRoom();

                case lobby_to_client.MessageType.kAnsRoomInfoList:
                    return new AnsRoomInfoList();

                case lobby_to_client.MessageType.kForwardFromLobbyContents:
                    return new ForwardFromLobbyContents();
            }
            return null;
        }

        /// <summary>
        /// Covers version, login and logout answers, room answers, notices, forwarding errors and
        /// messages, ping, pong and the library config notice. For example, kNtfNotice gives a new
        /// NtfNotice, and types not listed give null.
        /// </summary>
        private static TBase FromUserGatewayThrift(user_gateway_to_client.MessageType type)
        {
            switch (type)
            {
                case user_gateway_to_client.MessageType.kAnsVersion:
                    return new AnsVersion();

                case user_gateway_to_client.MessageType.kAnsLogin:
                    return new AnsLogin();

                case user_gateway_to_client.MessageType.kAnsLogout:
                    return new AnsLogout();

                case user_gateway_to_client.MessageType.kErrorForwardMessage:
                    return new ErrorForwardMessage();

                case user_gateway_to_client.MessageType.kAnsCreateAndJoinRoom:
                    return new AnsCreateAndJoinRoom();

                case user_gateway_to_client.MessageType.kAnsJoinRoom:
                    return new AnsJoinRoom();

                case user_gateway_to_client.MessageType.kAnsRandomJoinRoom:
                    return new AnsRandomJoinRoom();

                case user_gateway_to_client.MessageType.kAnsLeaveRoom:
                    return new AnsLeaveRoom();

                case user_gateway_to_client.MessageType.kNtfLeaveRoom:
                    return new NtfLeaveRoom();

                case user_gateway_to_client.MessageType.kNtfLogout:
                    return new NtfLogout();

                case user_gateway_to_client.MessageType.kNtfLoginComplete:
                    return new NtfLoginComplete();

                case user_gateway_to_client.MessageType.kNtfNotice:
                    return new NtfNotice();

                case user_gateway_to_client.MessageType.kForwardMessage:
                    // Qualified because client_to_user_gateway also defines ForwardMessage and
                    // both namespaces are imported, which would make the bare name ambiguous.
                    return new user_gateway_to_client.ForwardMessage();

                case user_gateway_to_client.MessageType.kPing:
                    // Qualified for the same reason as ForwardMessage, since
                    // client_to_user_gateway has its own Ping and Pong.
                    return new user_gateway_to_client.Ping();

                case user_gateway_to_client.MessageType.kPong:
                    return new user_gateway_to_client.Pong();

                case user_gateway_to_client.MessageType.kNtfClientNetLibConfig:
                    return new NtfClientNetLibConfig();
            }
            return null;
        }

        /// <summary>
        /// Only one web gateway reply type is mapped; any other gives null.
        /// </summary>
        private static TBase FromWebGatewayThrift(web_gateway_to_client.MessageType type)
        {
            if (type == web_gateway_to_client.MessageType.kAnsBribevelBusinessContents)
            {
                return new AnsBribevelBusinessContents();
            }
            return null;
        }

        /// <summary>
        /// Handles outgoing messages. It mirrors AnswerThriftMessage over the client-to-server
        /// categories, so a to-client category gives null here.
        /// </summary>
        public static TBase RequestThriftMessage(short category, short type)
        {
            // As on the answer side, the category is converted first to pick which MessageType
            // enum the type short is converted into.
            MessageCategory messageCategory = EnumConverter.GetEnum<MessageCategory>(category);
            switch (messageCategory)
            {
                case MessageCategory.kClientToUserGateway:
                    client_to_user_gateway.MessageType client_to_user_gateway_type =
                        EnumConverter.GetEnum<client_to_user_gateway.MessageType>(type);
                    // As on the answer side, a null from the helper is returned unchanged.
                    return ToUserGatewayThrift(client_to_user_gateway_type);

                case MessageCategory.kClientToLobby:
                    client_to_lobby.MessageType client_to_lobby_type =
                        EnumConverter.GetEnum<client_to_lobby.MessageType>(type);
                    return ToLobbyThrift(client_to_lobby_type);

                case MessageCategory.kClientToRoom:
                    client_to_room.MessageType client_to_room_type =
                        EnumConverter.GetEnum<client_to_room.MessageType>(type);
                    return ToRoomThrift(client_to_room_type);

                case MessageCategory.kClientToWebGateway:
                    client_to_web_gateway.MessageType client_to_web_gateway_type =
                        EnumConverter.GetEnum<client_to_web_gateway.MessageType>(type);
                    return ToWebGatewayThrift(client_to_web_gateway_type);

                case MessageCategory.kContentsToContents:
                    contents_to_contents.MessageType contents_to_contents_type =
                        EnumConverter.GetEnum<contents_to_contents.MessageType>(type);
                    return ToContentsToContentsThrift(contents_to_contents_type);

                case MessageCategory.kClientToFriends:
                    client_to_friends.MessageType client_to_friends_type =
                        EnumConverter.GetEnum<client_to_friends.MessageType>(type);
                    return ToFriendsThrift(client_to_friends_type);
            }

            // Reached for any category without a case above.
            return null;
        }

        /// <summary>
        /// kContentsToContents is shared with the answer side, so this returns the same
        /// ForwardToObject type as FromContentsToContentsThrift.
        /// </summary>
        private static TBase ToContentsToContentsThrift(contents_to_contents.MessageType type)
        {
            if (type == contents_to_contents.MessageType.kForwardToObject)
            {
                return new ForwardToObject();
            }
            return null;
        }

        /// <summary>
        /// Friend requests, matching one for one the replies that FromFriendsThrift creates.
        /// </summary>
        private static TBase ToFriendsThrift(client_to_friends.MessageType type)
        {
            switch (type)
            {
                case client_to_friends.MessageType.kReqUserLocations:
                    return new ReqUserLocations();

                case client_to_friends.MessageType.kReqFriendLocations:
                    return new ReqFriendLocations();

                case client_to_friends.MessageType.kReqUpdateFriends:
                    return new ReqUpdateFriends();

                case client_to_friends.MessageType.kReqAddFriends:
                    return new ReqAddFriends();

                case client_to_friends.MessageType.kReqRemoveFriends:
                    return new ReqRemoveFriends();
            }
            return null;
        }

        /// <summary>
        /// Lobby requests, pairing with FromLobbyThrift: three requests plus forwarding to lobby
        /// contents.
        /// </summary>
        private static TBase ToLobbyThrift(client_to_lobby.MessageType type)
        {
            switch (type)
            {
                case client_to_lobby.MessageType.kReqCategoryList:
                    return new ReqCategoryList();

                case client_to_lobby.MessageType.kReqSearchRoom:
                    return new ReqSearchRoom();

                case client_to_lobby.MessageType.kReqRoomInfoList:
                    return new ReqRoomInfoList();

                case client_to_lobby.MessageType.kForwardToLobbyContents:
                    return new ForwardToLobbyContents();
            }
            return null;
        }

        /// <summary>
        /// Only forwarding to room contents is mapped for the room category.
        /// </summary>
        private static TBase ToRoomThrift(client_to_room.MessageType type)
        {
            if (type == client_to_room.MessageType.kForwardToRoomContents)
            {
                return new ForwardToRoomContents();
            }
            return null;
        }

        /// <summary>
        /// User gateway requests: version, login, logout, forwarding, ping and pong, pause and
        /// resume notices, and the four room join and leave requests. For example, kNtfPause gives
        /// a new NtfPause, and other types give null.
        /// </summary>
        private static TBase ToUserGatewayThrift(client_to_user_gateway.MessageType type)
        {
            switch (type)
            {
                case client_to_user_gateway.MessageType.kReqVersion:
                    return new ReqVersion();

                case client_to_user_gateway.MessageType.kReqLogin:
                    return new ReqLogin();

                case client_to_user_gateway.MessageType.kReqLogout:
                    return new ReqLogout();

                case client_to_user_gateway.MessageType.kForwardMessage:
                    // Qualified, since user_gateway_to_client has a ForwardMessage too.
                    return new client_to_user_gateway.ForwardMessage();

                // Both Pong and Ping exist in this direction as well, and each is qualified to
                // pick the client_to_user_gateway class.
                case client_to_user_gateway.MessageType.kPong:
                    return new client_to_user_gateway.Pong();

                case client_to_user_gateway.MessageType.kPing:
                    return new client_to_user_gateway.Ping();

                case client_to_user_gateway.MessageType.kNtfPause:
                    return new NtfPause();

                case client_to_user_gateway.MessageType.kNtfResume:
                    return new NtfResume();

                case client_to_user_gateway.MessageType.kReqCreateAndJoinRoom:
                    return new ReqCreateAndJoinRoom();

                case client_to_user_gateway.MessageType.kReqJoinRoom:
                    return new ReqJoinRoom();

                case client_to_user_gateway.MessageType.kReqRandomJoinRoom:
                    return new ReqRandomJoinRoom();

                case client_to_user_gateway.MessageType.kReqLeaveRoom:
                    return new ReqLeaveRoom();
            }

            return null;
        }

        /// <summary>
        /// Only the business-contents request is mapped for the web gateway.
        /// </summary>
        private static TBase ToWebGatewayThrift(client_to_web_gateway.MessageType type)
        {
            if (type == client_to_web_gateway.MessageType.kReqBribevelBusinessContents)
            {
                return new ReqBribevelBusinessContents();
            }

            return null;
        }
    }
}
