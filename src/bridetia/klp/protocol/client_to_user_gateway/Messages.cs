/*
 * Type codes and Thrift bodies for client traffic to the user gateway: version, login and logout
 * requests, message forwarding, ping and pong, pause and resume notices, and room create, join,
 * random-join and leave requests. Each body writes its fields in ID order, then a stop marker.
 * Value-typed fields are always written, and byte array or string fields only when non-null.
 * Reading loops over fields until the stop marker, keeping a field only when its ID and wire type
 * both match and skipping the rest, so an unknown or mistyped field leaves the property untouched.
 * ReqVersion, ReqLogout and NtfResume carry no fields.
 */
using Thrift.Protocol;

namespace bridetia.klp.protocol.client_to_user_gateway
{
    /// <summary>
    /// The codes run from 1 to 12 without gaps, and the body classes below use the same names
    /// without the k prefix.
    /// </summary>
    public enum MessageType
    {
        kReqVersion = 1,
        kReqLogin = 2,
        kReqLogout = 3,
        kForwardMessage = 4,
        kPong = 5,
        kPing = 6,
        kNtfPause = 7,
        kNtfResume = 8,
        kReqCreateAndJoinRoom = 9,
        kReqJoinRoom = 10,
        kReqRandomJoinRoom = 11,
        kReqLeaveRoom = 12
    }

    public class ReqVersion : TBase
    {
        public void Read(TProtocol iprot)
        {
            // Skipping one struct consumes the whole body, so no field a sender puts in ever
            // reaches this object.
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ReqVersion"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class ReqLogin : TBase
    {
        /// <summary>
        /// Field 1, I32. Like every int field here, it is written even when it is 0, so a reader
        /// cannot tell a 0 from an unset value.
        /// </summary>
        public int Request_key { get; set; }

        public int Ssn { get; set; }

        public int Membership_type { get; set; }

        /// <summary>
        /// Travels as field 4 under the String wire type but is read and written as raw bytes, so
        /// no text decoding is applied.
        /// </summary>
        public byte[] Member_info { get; set; }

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
                // Because ID and type are matched together, a field 2 sent as I64 is skipped and
                // Ssn keeps its old value.
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    this.Request_key = iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    this.Ssn = iprot.ReadI32();
                }
                else if (field.ID == 3 && field.Type == TType.I32)
                {
                    this.Membership_type = iprot.ReadI32();
                }
                else if (field.ID == 4 && field.Type == TType.String)
                {
                    // When field 4 is absent, Member_info stays null on a fresh instance, which
                    // matches what Write leaves out.
                    this.Member_info = iprot.ReadBinary();
                }
                else
                {
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                // ReadFieldEnd runs after both the stored case and the skipped case, closing each
                // field before the next header is read.
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ReqLogin"));
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("ssn", TType.I32, 2));
            oprot.WriteI32(this.Ssn);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("membership_type", TType.I32, 3));
            oprot.WriteI32(this.Membership_type);
            oprot.WriteFieldEnd();
            // A null Member_info leaves field 4 out entirely instead of writing an empty value, so
            // null round-trips as null.
            if (this.Member_info != null)
            {
                oprot.WriteFieldBegin(new TField("member_info", TType.String, 4));
                oprot.WriteBinary(this.Member_info);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class ReqLogout : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ReqLogout"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class ForwardMessage : TBase
    {
        public ServerType Server_type { get; set; }

        public ForwardType Forward_type { get; set; }

        /// <summary>
        /// When this is null, Write leaves field 3 out; after Read it stays null if no field 3
        /// arrived.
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
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    // The cast accepts any integer, so a code with no ServerType name, such as 9,
                    // is stored as it is instead of failing.
                    this.Server_type = (ServerType)iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    // The forwarding mode uses the same unchecked cast: 1 and 2 map to names, and
                    // other values pass through unnamed.
                    this.Forward_type = (ForwardType)iprot.ReadI32();
                }
                else if (field.ID == 3 && field.Type == TType.String)
                {
                    // The enveloped payload is kept as opaque bytes; this class does not parse it.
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
            oprot.WriteFieldBegin(new TField("server_type", TType.I32, 1));
            // The enum is cast back to int so the wire carries its numeric code. A default
            // ForwardMessage writes 0 for both type fields, and 0 names no member.
            oprot.WriteI32((int)this.Server_type);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("forward_type", TType.I32, 2));
            oprot.WriteI32((int)this.Forward_type);
            oprot.WriteFieldEnd();
            if (this.Enveloped_message != null)
            {
                oprot.WriteFieldBegin(new TField("enveloped_message", TType.String, 3));
                oprot.WriteBinary(this.Enveloped_message);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class Pong : TBase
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
                // Timestamp must arrive as I64; an I32 field 1 is skipped, leaving the timestamp
                // at its previous value.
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
            oprot.WriteStructBegin(new TStruct("Pong"));
            oprot.WriteFieldBegin(new TField("timestamp", TType.I64, 1));
            oprot.WriteI64(this.Timestamp);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class Ping : TBase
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
                // Example: if a Pong body is read as a Ping, its field 1 is I64, so it fails the
                // I32 test and is skipped. With no field 2 present, both Ping properties stay 0.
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
            oprot.WriteStructBegin(new TStruct("Ping"));
            // Example: Request_key 4 and Timestamp 1000 are written as field 1 (I32), then field 2
            // (I64), then the stop marker.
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

    public class NtfPause : TBase
    {
        public double Pause_time { get; set; }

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
                // Field 1 is accepted only with the Double wire type. An integer pause time would
                // be skipped, leaving Pause_time at 0.0 on a new instance.
                if (field.ID == 1 && field.Type == TType.Double)
                {
                    this.Pause_time = iprot.ReadDouble();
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
            oprot.WriteStructBegin(new TStruct("NtfPause"));
            oprot.WriteFieldBegin(new TField("pause_time", TType.Double, 1));
            oprot.WriteDouble(this.Pause_time);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class NtfResume : TBase
    {
        public void Read(TProtocol iprot)
        {
            // Reads past the body and keeps nothing, which mirrors the empty struct that Write
            // emits.
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("NtfResume"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class ReqCreateAndJoinRoom : TBase
    {
        public int Request_key { get; set; }

        public int Category_id { get; set; }

        /// <summary>
        /// Field 3 on the wire here, while Room_option is field 5 in ReqRandomJoinRoom, so the same
        /// name does not mean the same ID across messages.
        /// </summary>
        public byte[] Room_option { get; set; }

        public byte[] User_info { get; set; }

        /// <summary>
        /// A body holding only fields 1 and 2 leaves both byte arrays null on a new instance, the
        /// same shape Write produces when they are null.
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
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    this.Category_id = iprot.ReadI32();
                }
                else if (field.ID == 3 && field.Type == TType.String)
                {
                    // Fields 3 and 4 share the String wire type and both hold raw bytes, so only
                    // the ID tells the room option apart from the user info.
                    this.Room_option = iprot.ReadBinary();
                }
                else if (field.ID == 4 && field.Type == TType.String)
                {
                    this.User_info = iprot.ReadBinary();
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
            oprot.WriteStructBegin(new TStruct("ReqCreateAndJoinRoom"));
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("category_id", TType.I32, 2));
            oprot.WriteI32(this.Category_id);
            oprot.WriteFieldEnd();
            // Each optional byte field is guarded on its own: with Room_option null and User_info
            // set, the output is fields 1, 2 and 4, then the stop marker.
            if (this.Room_option != null)
            {
                oprot.WriteFieldBegin(new TField("room_option", TType.String, 3));
                oprot.WriteBinary(this.Room_option);
                oprot.WriteFieldEnd();
            }
            if (this.User_info != null)
            {
                oprot.WriteFieldBegin(new TField("user_info", TType.String, 4));
                oprot.WriteBinary(this.User_info);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class ReqJoinRoom : TBase
    {
        public int Request_key { get; set; }

        public long Room_id { get; set; }

        /// <summary>
        /// User_info is field 3 here, field 4 in ReqCreateAndJoinRoom and field 3 in
        /// ReqRandomJoinRoom.
        /// </summary>
        public byte[] User_info { get; set; }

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
                else if (field.ID == 2 && field.Type == TType.I64)
                {
                    // The room id travels as I64; an I32 field 2 is skipped, and Room_id keeps its
                    // prior value.
                    this.Room_id = iprot.ReadI64();
                }
                else if (field.ID == 3 && field.Type == TType.String)
                {
                    this.User_info = iprot.ReadBinary();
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
            oprot.WriteStructBegin(new TStruct("ReqJoinRoom"));
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("room_id", TType.I64, 2));
            oprot.WriteI64(this.Room_id);
            oprot.WriteFieldEnd();
            if (this.User_info != null)
            {
                oprot.WriteFieldBegin(new TField("user_info", TType.String, 3));
                oprot.WriteBinary(this.User_info);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class ReqRandomJoinRoom : TBase
    {
        public int Request_key { get; set; }

        public int Category_id { get; set; }

        public byte[] User_info { get; set; }

        public string Search_condition { get; set; }

        public byte[] Room_option { get; set; }

        public bool Auto_create { get; set; }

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
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    this.Category_id = iprot.ReadI32();
                }
                else if (field.ID == 3 && field.Type == TType.String)
                {
                    this.User_info = iprot.ReadBinary();
                }
                else if (field.ID == 4 && field.Type == TType.String)
                {
                    // Field 4 is decoded as text by ReadString, while fields 3 and 5, under the
                    // same String wire type, are kept as raw bytes.
                    this.Search_condition = iprot.ReadString();
                }
                else if (field.ID == 5 && field.Type == TType.String)
                {
                    this.Room_option = iprot.ReadBinary();
                }
                else if (field.ID == 6 && field.Type == TType.Bool)
                {
                    // A missing field 6 leaves Auto_create false on a new instance, which is the
                    // same value a sender writes when it does not set it.
                    this.Auto_create = iprot.ReadBool();
                }
                else
                {
                    // Anything outside fields 1 to 6 with their expected types is skipped,
                    // including a known ID that arrives with the wrong type.
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ReqRandomJoinRoom"));
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("category_id", TType.I32, 2));
            oprot.WriteI32(this.Category_id);
            oprot.WriteFieldEnd();
            // Example: Request_key 5 and Category_id 2 with everything else unset give fields 1, 2
            // and 6 (false), then the stop marker. A reader gets null for User_info,
            // Search_condition and Room_option.
            if (this.User_info != null)
            {
                oprot.WriteFieldBegin(new TField("user_info", TType.String, 3));
                oprot.WriteBinary(this.User_info);
                oprot.WriteFieldEnd();
            }
            if (this.Search_condition != null)
            {
                oprot.WriteFieldBegin(new TField("search_condition", TType.String, 4));
                oprot.WriteString(this.Search_condition);
                oprot.WriteFieldEnd();
            }
            if (this.Room_option != null)
            {
                oprot.WriteFieldBegin(new TField("room_option", TType.String, 5));
                oprot.WriteBinary(this.Room_option);
                oprot.WriteFieldEnd();
            }
            // Auto_create is a bool value, so it is written even when false, unlike the three
            // nullable fields above it.
            oprot.WriteFieldBegin(new TField("auto_create", TType.Bool, 6));
            oprot.WriteBool(this.Auto_create);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class ReqLeaveRoom : TBase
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
                // Only the request key is read. Any other ID is skipped, and ReadFieldEnd still
                // runs after it, so the loop stays aligned on field headers.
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

        /// <summary>
        /// Field 1 is always present, so a leave request whose key was never set still carries a
        /// request key of 0.
        /// </summary>
        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ReqLeaveRoom"));
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
