/*
 * Turns an outgoing KLP message into the protocol object, type number and category it is sent
 * with, the reverse of AnswerMessageConverter. Requests are matched first through IRequest and
 * then private messages through IPrivateMessage. Each case casts the message to its class, picks
 * the protocol type and copies the fields across. The bool result only says whether a protocol
 * object was made, so callers must check it before using the out values.
 */
using System.Collections.Generic;
using Thrift.Protocol;
using client_to_friends = bridetia.klp.protocol.client_to_friends;
using client_to_lobby = bridetia.klp.protocol.client_to_lobby;
using client_to_user_gateway = bridetia.klp.protocol.client_to_user_gateway;
using client_to_web_gateway = bridetia.klp.protocol.client_to_web_gateway;

namespace KLP
{
    public static class RequestMessageConverter
    {
        /// <summary>
        /// Turns a KLP request, or the library's own ping, pong, pause and resume, into its
        /// protocol class with the category and type it travels under; false for anything else.
        /// </summary>
        public static bool ConvertToThriftMessage(IMessage message, out short category, out short type, out TBase thrift)
        {
            // The category comes from the message itself and is set before any check, so it holds
            // a value even when the method returns false.
            category = (short)message.Category;
            // These defaults stay when nothing matches. Only thrift decides the result.
            type = -1;
            thrift = null;

            // A message that implements both interfaces takes only the IRequest branch.
            IRequest request = message as IRequest;
            IPrivateMessage privateMessage = message as IPrivateMessage;
            if (request != null)
            {
                // Every ReqMessageType value has a case here.
                switch (request.MessageType)
                {
                    case ReqMessageType.ReqLogin:
                        {
                            // The cast trusts MessageType. A class reporting another class's
                            // MessageType throws InvalidCastException.
                            ReqLogin req = (ReqLogin)message;
                            type = (short)client_to_user_gateway.MessageType.kReqLogin;
                            thrift = new client_to_user_gateway.ReqLogin
                            {
                                Request_key = req.Key,
                                Ssn = req.SSN,
                                Membership_type = (int)req.MembershipType,
                                Member_info = req.MemberInfo
                            };
                        }
                        break;
                    case ReqMessageType.ReqCreateAndJoinRoom:
                        {
                            ReqCreateAndJoinRoom req = (ReqCreateAndJoinRoom)message;
                            type = (short)client_to_user_gateway.MessageType.kReqCreateAndJoinRoom;
                            thrift = new client_to_user_gateway.ReqCreateAndJoinRoom
                            {
                                Request_key = req.Key,
                                Category_id = req.CategoryID,
                                Room_option = req.RoomOption,
                                User_info = req.UserInfo
                            };
                        }
                        break;
                    case ReqMessageType.ReqJoinRoom:
                        {
                            ReqJoinRoom req = (ReqJoinRoom)message;
                            type = (short)client_to_user_gateway.MessageType.kReqJoinRoom;
                            // RoomID is copied as a long, so ids beyond the int range, such as
                            // 900000000001, pass through unchanged.
                            thrift = new client_to_user_gateway.ReqJoinRoom
                            {
                                Request_key = req.Key,
                                Room_id = req.RoomID,
                                User_info = req.UserInfo
                            };
                        }
                        break;
                    case ReqMessageType.ReqRandomJoinRoom:
                        {
                            ReqRandomJoinRoom req = (ReqRandomJoinRoom)message;
                            type = (short)client_to_user_gateway.MessageType.kReqRandomJoinRoom;
                            thrift = new client_to_user_gateway.ReqRandomJoinRoom
                            {
                                Request_key = req.Key,
                                Category_id = req.CategoryID,
                                User_info = req.UserInfo,
                                Search_condition = req.SearchCondition,
                                Room_option = req.RoomOption,
                                Auto_create = req.AutoCreate
                            };
                        }
                        break;
                    // Leave room, category list and friend locations carry only the key, so no
                    // cast is needed.
                    case ReqMessageType.ReqLeaveRoom:
                        type = (short)client_to_user_gateway.MessageType.kReqLeaveRoom;
                        thrift = new client_to_user_gateway.ReqLeaveRoom { Request_key = message.Key };
                        break;
                    case ReqMessageType.ReqCategoryList:
                        type = (short)client_to_lobby.MessageType.kReqCategoryList;
                        thrift = new client_to_lobby.ReqCategoryList { Request_key = message.Key };
                        break;
                    case ReqMessageType.ReqSearchRoom:
                        {
                            ReqSearchRoom req = (ReqSearchRoom)message;
                            type = (short)client_to_lobby.MessageType.kReqSearchRoom;
                            thrift = new client_to_lobby.ReqSearchRoom
                            {
                                Request_key = req.Key,
                                Max_room_count = req.MaxRoomCount,
                                Category_id = req.CategoryID,
                                Search_condition = req.SearchCondition
                            };
                        }
                        break;
                    case ReqMessageType.ReqAddFriends:
                        {
                            ReqAddFriends req = (ReqAddFriends)message;
                            type = (short)client_to_friends.MessageType.kReqAddFriends;
                            client_to_friends.ReqAddFriends add = new client_to_friends.ReqAddFriends();
                            add.Request_key = req.Key;
                            // A null list leaves Gsns unset instead of failing in ConvertAll.
                            // Otherwise each GSN converts to long through the lambda, so {1001,
                            // 1002} becomes a List<long> of the same numbers.
                            if (req.Gsns != null)
                            {
                                add.Gsns = req.Gsns.ConvertAll<long>(gsn => gsn);
                            }
                            thrift = add;
                        }
                        break;
                    case ReqMessageType.ReqFriendLocations:
                        type = (short)client_to_friends.MessageType.kReqFriendLocations;
                        thrift = new client_to_friends.ReqFriendLocations { Request_key = message.Key };
                        break;
                    case ReqMessageType.ReqBribevelBusinessContents:
                        {
                            ReqBribevelBusinessContents req = (ReqBribevelBusinessContents)message;
                            type = (short)client_to_web_gateway.MessageType.kReqBribevelBusinessContents;
                            thrift = new client_to_web_gateway.ReqBribevelBusinessContents
                            {
                                Request_key = req.Key,
                                Url = req.URL,
                                Business_contents_message = req.BusineesContentsMessage
                            };
                        }
                        break;
                }
            }
            else if (privateMessage != null)
            {
                // ClientLogLevel has no case, so converting one returns false.
                switch (privateMessage.MessageType)
                {
                    case PrivateMessageType.Ping:
                        type = (short)client_to_user_gateway.MessageType.kPing;
                        // A ping carries its key, which pairs it with the server's pong, and a
                        // timestamp such as Update's DateTime.Now.Ticks.
                        thrift = new client_to_user_gateway.Ping
                        {
                            Request_key = message.Key,
                            Timestamp = ((Ping)message).TimeStamp
                        };
                        break;
                    case PrivateMessageType.Pong:
                        type = (short)client_to_user_gateway.MessageType.kPong;
                        // A pong reply copies only the timestamp. Its key is not sent.
                        thrift = new client_to_user_gateway.Pong { Timestamp = ((Pong)message).TimeStamp };
                        break;
                    case PrivateMessageType.NtfPause:
                        type = (short)client_to_user_gateway.MessageType.kNtfPause;
                        thrift = new client_to_user_gateway.NtfPause { Pause_time = ((NtfPause)message).PauseTime };
                        break;
                    case PrivateMessageType.NtfResume:
                        type = (short)client_to_user_gateway.MessageType.kNtfResume;
                        // Resume carries no fields, so the type alone says what it is.
                        thrift = new client_to_user_gateway.NtfResume();
                        break;
                }
            }

            // For example, ReqLeaveRoom with key 4 gives kReqLeaveRoom and true, while a
            // ClientLogLevel leaves type at -1 and thrift null and gives false.
            return thrift != null;
        }
    }
}
