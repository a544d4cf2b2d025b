/*
 * Named integer codes shared by the KLP messages: message categories, forwarding modes, server
 * kinds, removal reasons and user locations. Every enum here starts at 1, so a zero value, as in a
 * default field, matches no named member.
 */
using Thrift.Protocol;

namespace bridetia.klp.protocol
{
    public enum MessageCategory
    {
        kClientToUserGateway = 1,
        kUserGatewayToClient = 2,
        kClientToLobby = 3,
        kLobbyToClient = 4,
        kClientToRoom = 5,
        kRoomToClient = 6,
        kClientToWebGateway = 7,
        kWebGatewayToClient = 8,
        kContentsToContents = 9,
        kClientToFriends = 10,
        kFriendsToClient = 11
    }

    public enum ForwardType
    {
        kAnycast = 1,
        kMulticast = 2
    }

    public enum ServerType
    {
        kLobby = 1,
        kRoom = 2,
        kWebGateway = 3,
        kFriends = 4
    }

    public enum RemoveUserReason
    {
        kKicked = 1,
        kDuplicateLogin = 2
    }

    public enum UserLocation
    {
        kLobby = 1,
        kRoom = 2
    }
}
