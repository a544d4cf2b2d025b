/*
 * Places backend-bound Thrift messages inside a client-to-gateway ForwardMessage and extracts
 * datagrams from gateway-to-client ForwardMessages. Wrapping serializes the inner message to
 * datagram bytes, records the target server and a forward type, and rewrites the caller's category
 * and type through ref parameters. Unwrapping parses the enveloped bytes into a Datagram. Both
 * return null when the message is not of their kind, so the caller keeps the original message
 * unchanged.
 */
using bridetia.klp.protocol;
using bridetia.klp.protocol.client_to_user_gateway;
using bridetia.klp.protocol.user_gateway_to_client;

using Thrift;
using Thrift.Protocol;
using Thrift.Transport;

namespace KLP
{
    public static class MessageWrapper
    {
        /// <summary>
        /// category and type are in/out parameters. For a backend-bound message they come back as
        /// the client-to-gateway forward pair; otherwise they are untouched.
        /// </summary>
        public static TBase WrappingForwardMessage(
                ref short category, ref short type, TBase thrift)
        {
            if (!isToBackendMessage(category, type))
            {
                return null;
            }

            // The inner datagram is built from the original category and type, before they are
            // overwritten below.
            Datagram datagram = Serializer.Serialize(category, type, thrift);
            var message = new bridetia.klp.protocol.client_to_user_gateway.ForwardMessage();
            message.Server_type = EnumConverter.ToThriftServer(category);
            message.Enveloped_message = Datagram.Serialize(datagram);

            ForwardType? forwardType = ForwardType(category, type);
            // With a null forward type, Forward_type is not assigned here.
            if (forwardType != null)
            {
                message.Forward_type = forwardType.Value;
            }

            // outter.
            category = (short)bridetia.klp.protocol.MessageCategory.kClientToUserGateway;
            type = (short)(bridetia.klp.protocol.client_to_user_gateway.MessageType.kForwardMessage);

            return message;
        }

        public static Datagram UnwrappingForwardMessage(
                short category, short type, TBase thriftMessage)
        {
            // Only this check makes the cast below land on a gateway-to-client ForwardMessage.
            if (!isForwardMessageFromUserGateway(category, type))
            {
                return null;
            }

            var forwardMessage = thriftMessage as bridetia.klp.protocol.user_gateway_to_client.ForwardMessage;
            return Datagram.Deserialize(forwardMessage.Enveloped_message, forwardMessage.Enveloped_message.Length);
        }
        
        /// <summary>
        /// type is not consulted: every message in the four listed categories is wrapped.
        /// </summary>
        public static bool isToBackendMessage(short category, short type)
        {
            return (category == (short)bridetia.klp.protocol.MessageCategory.kClientToLobby ||
                   category == (short)bridetia.klp.protocol.MessageCategory.kClientToRoom ||
                   category == (short)bridetia.klp.protocol.MessageCategory.kClientToWebGateway ||
                   category == (short)bridetia.klp.protocol.MessageCategory.kClientToFriends);
        }

        public static bool isForwardMessageFromUserGateway(short category, short type)
        {
            return (category == (short)bridetia.klp.protocol.MessageCategory.kUserGatewayToClient &&
                   type == (short)bridetia.klp.protocol.user_gateway_to_client.MessageType.kForwardMessage);
        }
        
        /// <summary>
        /// Friends requests are chosen by type: update, add and remove friends are multicast; user
        /// and friend location requests are anycast; any other friends type gives null. Every
        /// non-friends category is anycast.
        /// </summary>
        public static ForwardType? ForwardType(short category, short type)
        {
            if (category == (short)bridetia.klp.protocol.MessageCategory.kClientToFriends)
            {
                var messageType = EnumConverter.GetEnum<bridetia.klp.protocol.client_to_friends.MessageType>(type);
                switch( messageType )
                {
                    case bridetia.klp.protocol.client_to_friends.MessageType.kReqUpdateFriends:
                    case bridetia.klp.protocol.client_to_friends.MessageType.kReqAddFriends:
                    case bridetia.klp.protocol.client_to_friends.MessageType.kReqRemoveFriends:
                        return bridetia.klp.protocol.ForwardType.kMulticast;
                    case bridetia.klp.protocol.client_to_friends.MessageType.kReqUserLocations:
                    case bridetia.klp.protocol.client_to_friends.MessageType.kReqFriendLocations:
                        return bridetia.klp.protocol.ForwardType.kAnycast;
                    default:
                        return null;
                };
            }

            return bridetia.klp.protocol.ForwardType.kAnycast;
        }
    }
}
