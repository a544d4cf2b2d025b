/*
 * Converts between IMessage objects and Datagrams, handling the gateway forwarding envelope in
 * both directions. Serialize maps a message to a Thrift object plus category and type, wraps
 * backend-bound messages into a ForwardMessage (which replaces category and type), and then
 * serializes. Deserialize parses the Thrift body and, if it is a forwarded envelope, calls itself
 * on the inner datagram, one layer per call. Otherwise it converts the body into a client message.
 * Null from any step means the message cannot be handled.
 */
using bridetia.klp.protocol;
using bridetia.klp.protocol.client_to_user_gateway;
using bridetia.klp.protocol.user_gateway_to_client;

using Thrift;
using Thrift.Protocol;
using Thrift.Transport;
using System;

namespace KLP
{
    public static class MessageSerializer
    {
        public static Datagram Serialize(IMessage message)
        {
            TBase thrift = null;
            short category = -1;
            short type = -1;
            if (!RequestMessageConverter.ConvertToThriftMessage(message, out category, out type, out thrift))
            {
                return null;
            }

            TBase wrappedMessage = MessageWrapper.WrappingForwardMessage(ref category, ref type, thrift);
            if (wrappedMessage != null)
            {
                thrift = wrappedMessage;
            }

            return Serializer.Serialize(category, type, thrift);
        }

        public static IMessage Deserialize(Datagram datagram)
        {
            short category = datagram.Category;
            short type = datagram.Type;

            TBase thrift = Serializer.Deserialize(datagram);
            if(thrift == null)
            {
                return null;
            }

            Datagram unwrappedMessage = MessageWrapper.UnwrappingForwardMessage(category, type, thrift);
            if (unwrappedMessage != null)
            {
                return Deserialize(unwrappedMessage);
            }

            return AnswerMessageConverter.ConvertToKLPMessage(thrift, category, type);
        }

    }
}
