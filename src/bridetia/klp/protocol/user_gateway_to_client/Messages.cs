/*
 * Defines the codes the user gateway sends to a client, with one struct class per code. Classes
 * with fields decode by looping over field headers until the stop marker, matching each field on
 * both ID and wire type and skipping anything else, so missing fields keep their defaults. Their
 * Write methods emit value-type fields every time, but strings and byte arrays only when they are
 * non-null. AnsVersion, AnsLogout and ErrorForwardMessage carry no fields. Enum-typed fields
 * travel as 32-bit integers cast to and from the enum.
 */
using Thrift.Protocol;

namespace bridetia.klp.protocol.user_gateway_to_client
{
    /// <summary>
    /// GameServer casts these members to short and sends them as the message type. A member's
    /// number, not its name, is what reaches the other side, so existing numbers must stay as they
    /// are when members are added.
    /// </summary>
    public enum MessageType
    {
        kAnsVersion = 1,
        kAnsLogin = 2,
        kAnsLogout = 3,
        kForwardMessage = 4,
        kPing = 5,
        kPong = 6,
        kNtfLeaveRoom = 7,
        kNtfLogout = 8,
        kAnsCreateAndJoinRoom = 9,
        kAnsJoinRoom = 10,
        kAnsRandomJoinRoom = 11,
        kAnsLeaveRoom = 12,
        kNtfLoginComplete = 13,
        kNtfNotice = 14,
        kNtfClientNetLibConfig = 15,
        kErrorForwardMessage = 16
    }

    public class AnsVersion : TBase
    {
        public void Read(TProtocol iprot)
        {
            // Skipping a struct consumes every field and the stop marker, so AnsVersion keeps
            // nothing but still leaves the stream at the next message.
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("AnsVersion"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class AnsLogin : TBase
    {
        public int Request_key { get; set; }

        /// <summary>
        /// Stays null when field 2 is missing. Write then omits field 2, so a null Ip comes back as
        /// null after a round trip, while an empty string is sent as an empty field.
        /// </summary>
        public string Ip { get; set; }

        /// <summary>
        /// Stored as a plain int. Nothing here checks the 0 to 65535 port range, so any 32-bit
        /// value that is read is kept.
        /// </summary>
        public int Port { get; set; }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                // Each branch tests ID and type together. A field 2 sent as I32 matches no branch
                // and is skipped, leaving Ip null.
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    this.Request_key = iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.String)
                {
                    this.Ip = iprot.ReadString();
                }
                else if (field.ID == 3 && field.Type == TType.I32)
                {
                    this.Port = iprot.ReadI32();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("AnsLogin"));
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            if (this.Ip != null)
            {
                oprot.WriteFieldBegin(new TField("ip", TType.String, 2));
                oprot.WriteString(this.Ip);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldBegin(new TField("port", TType.I32, 3));
            oprot.WriteI32(this.Port);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class AnsLogout : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("AnsLogout"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class ForwardMessage : TBase
    {
        /// <summary>
        /// Holds raw bytes that this class neither parses nor checks. It stays null when field 1 is
        /// absent.
        /// </summary>
        public byte[] Enveloped_message { get; set; }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                // Thrift sends binary data under the String wire type, so the test is TType.String
                // while the value is taken with ReadBinary, not ReadString.
                if (field.ID == 1 && field.Type == TType.String)
                {
                    this.Enveloped_message = iprot.ReadBinary();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ForwardMessage"));
            // A null payload drops field 1, so the reader sees an empty struct and keeps
            // Enveloped_message null. An empty array is still written as a field.
            if (this.Enveloped_message != null)
            {
                oprot.WriteFieldBegin(new TField("enveloped_message", TType.String, 1));
                oprot.WriteBinary(this.Enveloped_message);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class Ping : TBase
    {
        public long Timestamp { get; set; }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                // Only an I64 field 1 sets Timestamp. A field 1 sent as I32 is skipped and leaves
                // the value at 0.
                if (field.ID == 1 && field.Type == TType.I64)
                {
                    this.Timestamp = iprot.ReadI64();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("Ping"));
            // Timestamp is written every time, so a value of 0 goes out as field 1 rather than
            // being left out.
            oprot.WriteFieldBegin(new TField("timestamp", TType.I64, 1));
            oprot.WriteI64(this.Timestamp);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class Pong : TBase
    {
        public int Request_key { get; set; }

        public long Timestamp { get; set; }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                // The two fields can come in either order, each matched by its own ID and type.
                // Anything else, such as field 2 sent as I32, is skipped.
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    this.Request_key = iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.I64)
                {
                    this.Timestamp = iprot.ReadI64();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("Pong"));
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("timestamp", TType.I64, 2));
            oprot.WriteI64(this.Timestamp);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class NtfLeaveRoom : TBase
    {
        /// <summary>
        /// The cast in Read does no range check. A number with no RemoveUserReason member is stored
        /// as it is and written back unchanged.
        /// </summary>
        public RemoveUserReason Reason { get; set; }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    this.Reason = (RemoveUserReason)iprot.ReadI32();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("NtfLeaveRoom"));
            oprot.WriteFieldBegin(new TField("reason", TType.I32, 1));
            // Reason is cast to int for the wire. When it was never set it holds the enum's zero
            // value, and Write still sends that 0.
            oprot.WriteI32((int)this.Reason);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class NtfLogout : TBase
    {
        /// <summary>
        /// Encoded like NtfLeaveRoom.Reason: an I32 field 1 cast to the enum without any check.
        /// </summary>
        public RemoveUserReason Reason { get; set; }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    this.Reason = (RemoveUserReason)iprot.ReadI32();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("NtfLogout"));
            oprot.WriteFieldBegin(new TField("reason", TType.I32, 1));
            oprot.WriteI32((int)this.Reason);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class AnsCreateAndJoinRoom : TBase
    {
        /// <summary>
        /// A missing field 1 leaves 0 here, and Write sends that 0 back, so after one round trip an
        /// absent key and a zero key look alike.
        /// </summary>
        public int Request_key { get; set; }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    this.Request_key = iprot.ReadI32();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("AnsCreateAndJoinRoom"));
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class AnsJoinRoom : TBase
    {
        public int Request_key { get; set; }

        /// <summary>
        /// Same decoding as AnsCreateAndJoinRoom. Only the struct name given to WriteStructBegin
        /// differs.
        /// </summary>
        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    this.Request_key = iprot.ReadI32();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("AnsJoinRoom"));
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class AnsRandomJoinRoom : TBase
    {
        public int Request_key { get; set; }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    this.Request_key = iprot.ReadI32();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("AnsRandomJoinRoom"));
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class AnsLeaveRoom : TBase
    {
        public int Request_key { get; set; }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                // An I32 field 1 sets Request_key. If it arrives twice, the last one wins.
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    this.Request_key = iprot.ReadI32();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("AnsLeaveRoom"));
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class NtfLoginComplete : TBase
    {
        /// <summary>
        /// Always written, false included, so the reader gets false both from an explicit false and
        /// from a missing field.
        /// </summary>
        public bool Is_attached { get; set; }

        /// <summary>
        /// Travels as I32 field 2. The cast keeps numbers that match no UserLocation member.
        /// </summary>
        public UserLocation User_location { get; set; }

        /// <summary>
        /// Opaque bytes read with ReadBinary under the String wire type, and omitted on write when
        /// null.
        /// </summary>
        public byte[] Session_info { get; set; }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                // Example: fields 1 = true and 3 = four bytes, with no field 2, give Is_attached
                // true, User_location the enum's zero value and Session_info those four bytes.
                if (field.ID == 1 && field.Type == TType.Bool)
                {
                    this.Is_attached = iprot.ReadBool();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    this.User_location = (UserLocation)iprot.ReadI32();
                }
                else if (field.ID == 3 && field.Type == TType.String)
                {
                    this.Session_info = iprot.ReadBinary();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("NtfLoginComplete"));
            // Fields go out in ID order 1, 2, 3, though Read accepts them in any order.
            oprot.WriteFieldBegin(new TField("is_attached", TType.Bool, 1));
            oprot.WriteBool(this.Is_attached);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("user_location", TType.I32, 2));
            oprot.WriteI32((int)this.User_location);
            oprot.WriteFieldEnd();
            if (this.Session_info != null)
            {
                oprot.WriteFieldBegin(new TField("session_info", TType.String, 3));
                oprot.WriteBinary(this.Session_info);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class NtfNotice : TBase
    {
        /// <summary>
        /// Null on a new instance. Read sets it only from a String field 1.
        /// </summary>
        public string Notice_message { get; set; }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                if (field.ID == 1 && field.Type == TType.String)
                {
                    this.Notice_message = iprot.ReadString();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("NtfNotice"));
            // A null message produces an empty struct, which decodes back to null. An empty string
            // is sent and decodes to an empty string.
            if (this.Notice_message != null)
            {
                oprot.WriteFieldBegin(new TField("notice_message", TType.String, 1));
                oprot.WriteString(this.Notice_message);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class NtfClientNetLibConfig : TBase
    {
        /// <summary>
        /// Kept as free text: neither Read nor Write checks it against any set of levels.
        /// </summary>
        public string Log_level { get; set; }

        public void Read(TProtocol iprot)
        {
            iprot.ReadStructBegin();
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop)
                {
                    break;
                }
                if (field.ID == 1 && field.Type == TType.String)
                {
                    this.Log_level = iprot.ReadString();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("NtfClientNetLibConfig"));
            // Omitted when null, so the receiver's Log_level stays null rather than becoming an
            // empty string.
            if (this.Log_level != null)
            {
                oprot.WriteFieldBegin(new TField("log_level", TType.String, 1));
                oprot.WriteString(this.Log_level);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class ErrorForwardMessage : TBase
    {
        public void Read(TProtocol iprot)
        {
            // Discards the whole struct, so any fields a sender includes are consumed and lost.
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ErrorForwardMessage"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
