/*
 * Converts protocol numbers to enums, and maps a client-to-server category to the backend
 * ServerType that receives it.
 */
using System;
using bridetia.klp.protocol;

namespace KLP
{
    public static class EnumConverter
    {
        public static T GetEnum<T>(int value)
        {
            // Enum.ToObject does not reject undefined numbers, so callers get an unnamed value
            // that matches none of their cases.
            return (T)Enum.ToObject(typeof(T), value);
        }

        /// <summary>
        /// The backend server that a message of this category is forwarded to.
        /// </summary>
        public static ServerType ToThriftServer(short category)
        {
            switch (GetEnum<MessageCategory>(category))
            {
                case MessageCategory.ClientToLobby:
                    return ServerType.kLobby;
                case MessageCategory.ClientToRoom:
                    return ServerType.kRoom;
                case MessageCategory.ClientToWebGateway:
                    return ServerType.kWebGateway;
                case MessageCategory.ClientToFriends:
                    return ServerType.kFriends;
            }
            // ClientToUserGateway and every server-to-client category have no backend here and
            // throw.
            throw new KLPException("No server takes category " + category);
        }
    }
}
