/*
 * Type codes and Thrift bodies for client requests to the lobby. The classes with fields read by
 * looping over incoming fields until the stop marker, storing a field only when both its ID and
 * its wire type match and skipping anything else. On write they put int fields unconditionally and
 * string fields only when non-null, and they always end with the stop marker. ReqRoomInfoList and
 * ForwardToLobbyContents carry no fields and skip their whole body on read.
 */
using Thrift.Protocol;

namespace bridetia.klp.protocol.client_to_lobby
{
    public enum MessageType
    {
        kReqCategoryList = 1,
        kReqSearchRoom = 2,
        kReqRoomInfoList = 3,
        kForwardToLobbyContents = 4
    }

    public class ReqCategoryList : TBase
    {
        /// <summary>
        /// Field 1 of type I32; a new instance holds 0 until Read or the caller sets it.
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
                // A field 1 that arrives with any type other than I32 falls through to Skip, so
                // Request_key keeps its previous value instead of failing the read.
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    this.Request_key = iprot.ReadI32();
                }
                else
                {
                    // Skip consumes the unknown field's whole value, including nested structs and
                    // lists, so the next ReadFieldBegin lands on a field header.
                    TProtocolUtil.Skip(iprot, field.Type);
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ReqCategoryList"));
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class ReqSearchRoom : TBase
    {
        public int Request_key { get; set; }

        public int Max_room_count { get; set; }

        public int Category_id { get; set; }

        public string Search_condition { get; set; }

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
                // If the same ID shows up twice, its branch assigns again, so the last occurrence
                // wins.
                if (field.ID == 1 && field.Type == TType.I32)
                {
                    this.Request_key = iprot.ReadI32();
                }
                else if (field.ID == 2 && field.Type == TType.I32)
                {
                    this.Max_room_count = iprot.ReadI32();
                }
                else if (field.ID == 3 && field.Type == TType.I32)
                {
                    this.Category_id = iprot.ReadI32();
                }
                else if (field.ID == 4 && field.Type == TType.String)
                {
                    // Field 4 uses the String wire type; when it is absent, Search_condition stays
                    // null on a new instance.
                    this.Search_condition = iprot.ReadString();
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
            oprot.WriteStructBegin(new TStruct("ReqSearchRoom"));
            oprot.WriteFieldBegin(new TField("request_key", TType.I32, 1));
            oprot.WriteI32(this.Request_key);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("max_room_count", TType.I32, 2));
            oprot.WriteI32(this.Max_room_count);
            oprot.WriteFieldEnd();
            oprot.WriteFieldBegin(new TField("category_id", TType.I32, 3));
            oprot.WriteI32(this.Category_id);
            oprot.WriteFieldEnd();
            // Example: Request_key 7, Max_room_count 20, Category_id 3 and a null Search_condition
            // give fields 1 to 3 with field 4 left out, so a reader gets null back. An empty
            // string is still written.
            if (this.Search_condition != null)
            {
                oprot.WriteFieldBegin(new TField("search_condition", TType.String, 4));
                oprot.WriteString(this.Search_condition);
                oprot.WriteFieldEnd();
            }
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class ReqRoomInfoList : TBase
    {
        public void Read(TProtocol iprot)
        {
            // Reading the body as one struct discards any fields in it without looking at them.
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ReqRoomInfoList"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    public class ForwardToLobbyContents : TBase
    {
        public void Read(TProtocol iprot)
        {
            TProtocolUtil.Skip(iprot, TType.Struct);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("ForwardToLobbyContents"));
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }
}
