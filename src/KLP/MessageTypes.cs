/*
 * Enums for message categories and message kinds. The category numbers mirror the protocol, so
 * AnswerMessageConverter casts a short to MessageCategory and RequestMessageConverter casts it
 * back. The request, answer and private kinds are numbered from 0 by default and are not wire
 * numbers; the converters map them to protocol types by switch.
 */
namespace KLP
{
    /// <summary>
    /// The protocol's categories with the same numbers, so that one converts to the other by a
    /// cast.
    /// </summary>
    public enum MessageCategory
    {
        ClientToUserGateway = 1,
        UserGatewayToClient = 2,
        ClientToLobby = 3,
        LobbyToClient = 4,
        ClientToRoom = 5,
        RoomToClient = 6,
        ClientToWebGateway = 7,
        WebGatewayToClient = 8,
        /// <summary>
        /// Neither converter has a case for this category.
        /// </summary>
        ContentsToContents = 9,
        ClientToFriends = 10,
        FriendsToClient = 11
    }

    public enum ReqMessageType
    {
        ReqLogin,
        ReqCreateAndJoinRoom,
        ReqJoinRoom,
        ReqRandomJoinRoom,
        ReqLeaveRoom,
        ReqCategoryList,
        ReqSearchRoom,
        ReqAddFriends,
        ReqFriendLocations,
        ReqBribevelBusinessContents
    }

    public enum AnsMessageType
    {
        AnsLogin,
        AnsCreateAndJoinRoom,
        AnsJoinRoom,
        AnsRandomJoinRoom,
        AnsLeaveRoom,
        AnsCategoryList,
        AnsSearchRoom,
        AnsAddFriends,
        AnsFriendLocations,
        AnsBribevelBusinessContents,
        /// <summary>
        /// Notices share AnsMessageType with the answers.
        /// </summary>
        NtfLoginComplete,
        NtfLogout,
        NtfNotice,
        NtfLeaveRoom
    }

    public enum PrivateMessageType
    {
        Ping,
        Pong,
        NtfPause,
        NtfResume,
        ClientLogLevel
    }

    /// <summary>
    /// ReqLogin's value is sent as its plain number through an int cast in RequestMessageConverter.
    /// </summary>
    public enum MembershipType
    {
    }

    public enum ObjectType
    {
    }
}
