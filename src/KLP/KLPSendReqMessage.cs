/*
 * Groups a message header with one public field for each kind of request the client sends, from
 * login and room requests to friend updates. The request classes come from the imported protocol
 * namespaces, while KLPMessageHeader and ReqFieldMessage are declared here without members.
 */
namespace KLP
{
    using bridetia.klp.protocol.client_to_friends;
    using bridetia.klp.protocol.client_to_lobby;
    using bridetia.klp.protocol.client_to_room;
    using bridetia.klp.protocol.client_to_user_gateway;
    using bridetia.klp.protocol.client_to_web_gateway;
    using bridetia.klp.protocol.contents_to_contents;
    using Thrift.Protocol;

    public class KLPSendReqMessage
    {
        /// <summary>
        /// All fields start null, and nothing in this class ties the header to whichever request
        /// field is filled.
        /// </summary>
        public KLPMessageHeader header;
        public ReqCategoryList reqCategoryList;
        public ReqCreateAndJoinRoom reqCreateAndJoinRoom;
        public ReqFriendLocations reqFriendLocations;
        public ReqJoinRoom reqJoinRoom;
        public ReqLeaveRoom reqLeaveRoom;
        public ReqLogin reqLogin;
        public ReqLogout reqLogout;
        public ReqRandomJoinRoom reqRandomJoinRoom;
        public ReqRoomInfoList reqRoomInfoList;
        public ReqSearchRoom reqSearchRoom;
        public ReqUserLocations reqUserLocations;
        public ReqAddFriends reqAddFriends;
        public ReqUpdateFriends reqUpdateFriends;
        public ReqRemoveFriends reqRemoveFriends;
        public ReqFieldMessage reqFieldMessage;
    }

    public class KLPMessageHeader
    {
    }

    public class ReqFieldMessage
    {
    }
}
