/*
 * Defines the outgoing request messages and the RequestKey value type they carry. Each of
 * ReqFriends, ReqGateway, ReqLobby, ReqWebGateway, ReqContents and ReqRoom binds a request to one
 * message category, and a subclass constructor supplies the request type. Concrete requests add
 * their payload as settable properties that start at their defaults. RequestKey wraps an int and
 * converts implicitly in both directions, so an int can be assigned wherever a key is expected.
 */
using System;
using System.Collections.Generic;

namespace KLP
{
    /// <summary>
    /// Friends request listing the GSNs to add; Gsns is null until set.
    /// </summary>
    public class ReqAddFriends : ReqFriends
    {
        public ReqAddFriends() : base(ReqMessageType.ReqAddFriends)
        { }

        public List<GSN> Gsns
        {
            get;
            set;
        }
    }

	/// <summary>
	/// Lobby request that carries nothing beyond its type.
	/// </summary>
	public class ReqCategoryList : ReqLobby
    {
        public ReqCategoryList() : base(ReqMessageType.ReqCategoryList)
        { }
    }

    // 하위 요청 객체
    public class ReqCreateAndJoinRoom : ReqGateway
    {
        /// <summary>
        /// Gateway request; CategoryID, RoomOption and UserInfo stay at their defaults until set.
        /// </summary>
        public ReqCreateAndJoinRoom() : base(ReqMessageType.ReqCreateAndJoinRoom)
        { }

        public CategoryID CategoryID
        {
            get;
            set;
        }

        public Buffer RoomOption
        {
            get;
            set;
        }

        public Buffer UserInfo
        {
            get;
            set;
        }
    }
    
    // 하위 요청 객체
    public class ReqFriendLocations : ReqFriends
    {
        public ReqFriendLocations() : base(ReqMessageType.ReqFriendLocations)
        { }
    }

    /// <summary>
    /// Base for friends requests: the category is fixed to ClientToFriends at construction, and
    /// each subclass constructor passes the request type.
    /// </summary>
    public class ReqFriends : IMessage, IRequest
    {
        public ReqFriends(ReqMessageType Type)
        {
            this.MessageCategory_ = MessageCategory.ClientToFriends;
            this.MessageType_ = Type;
        }

        private ReqMessageType MessageType_;
        private MessageCategory MessageCategory_;
        private RequestKey requestKey;

        public ReqMessageType MessageType
        {
            get { return this.MessageType_; }
        }

        public MessageCategory Category
        {
            get { return this.MessageCategory_; }
        }

        public RequestKey Key
        {
            set { this.requestKey = value; }
            get { return this.requestKey; }
        }
    }

    /// <summary>
    /// Base for requests addressed to the user gateway. Category returns the constant
    /// ClientToUserGateway rather than the stored field; the constructor sets both to the same
    /// value.
    /// </summary>
    public class ReqGateway : IMessage, IRequest
    {
        public ReqGateway(ReqMessageType Type)
        {
            this.MessageCategory_ = MessageCategory.ClientToUserGateway;
            this.MessageType_ = Type;
        }

        private ReqMessageType MessageType_;
        private MessageCategory MessageCategory_;
        private RequestKey requestKey;

        public ReqMessageType MessageType
        {
            get { return this.MessageType_; }
        }

        public MessageCategory Category
        {
            get { return MessageCategory.ClientToUserGateway; }
        }

        public RequestKey Key
        {
            get { return this.requestKey; }
            set { this.requestKey = value; }
        }
    }

    /// <summary>
    /// The RoomID and UserInfo to join with are set by the caller after construction.
    /// </summary>
    public class ReqJoinRoom : ReqGateway
    {
        public ReqJoinRoom()
            : base(ReqMessageType.ReqJoinRoom)
        { }

        public RoomID RoomID
        {
            get;
            set;
        }

        public Buffer UserInfo
        {
            get;
            set;
        }
    }

    public class ReqLeaveRoom : ReqGateway
    {
        public ReqLeaveRoom()
            : base(ReqMessageType.ReqLeaveRoom)
        { }
    }

   /// <summary>
   /// Base for lobby requests; Category is the constant ClientToLobby, matching the value stored by
   /// the constructor.
   /// </summary>
   public class ReqLobby : IMessage, IRequest
    {
        public ReqLobby(ReqMessageType Type)
        {
            this.MessageCategory_ = MessageCategory.ClientToLobby;
            this.MessageType_ = Type;
        }

        private ReqMessageType MessageType_;
        private MessageCategory MessageCategory_;
        private RequestKey requestKey;

        public ReqMessageType MessageType
        {
            get { return this.MessageType_; }
        }

        public MessageCategory Category
        {
            get { return MessageCategory.ClientToLobby; }
        }

        public RequestKey Key
        {
            get { return this.requestKey; }
            set { this.requestKey = value; }
        }
    }

    /// <summary>
    /// Base for web gateway requests; it keeps no category field, and Category is the constant
    /// ClientToWebGateway.
    /// </summary>
    public class ReqWebGateway : IMessage, IRequest
    {
        public ReqWebGateway(ReqMessageType Type)
        {
            this.MessageType_ = Type;
        }

        private ReqMessageType MessageType_;
        private RequestKey requestKey;

        public ReqMessageType MessageType
        {
            get { return this.MessageType_; }
        }

        public MessageCategory Category
        {
            get { return MessageCategory.ClientToWebGateway; }
        }

        public RequestKey Key
        {
            get { return this.requestKey; }
            set { this.requestKey = value; }
        }
    }

    // 하위 요청 객체
    public class ReqLogin : ReqGateway
    {
        /// <summary>
        /// SSN, MembershipType and MemberInfo stay at their defaults until the caller sets them.
        /// </summary>
        public ReqLogin() : base(ReqMessageType.ReqLogin)
        { }

        public SSN SSN
        {
            get;
            set;
        }

        public MembershipType MembershipType
        {
            get;
            set;
        }

        public Buffer MemberInfo
        {
            get;
            set;
        }
    }

    // 하위 요청 객체
    public class ReqBribevelBusinessContents : ReqWebGateway
    {
        /// <summary>
        /// A web gateway request whose URL and Buffer payload are both filled in by the caller.
        /// </summary>
        public ReqBribevelBusinessContents()
            : base(ReqMessageType.ReqBribevelBusinessContents)
        { }

        public String URL
        {
            get;
            set;
        }

        public Buffer BusineesContentsMessage
        {
            get;
            set;
        }
    }

    public class ReqRandomJoinRoom : ReqGateway
    {
        public ReqRandomJoinRoom() : base(ReqMessageType.ReqRandomJoinRoom)
        {
            // AutoCreate is the only property given a non-default starting value; the others start
            // at their defaults.
            this.AutoCreate = true;
        }

        public CategoryID CategoryID
        {
            get;
            set;
        }

        public Buffer UserInfo
        {
            get;
            set;
        }

        public String SearchCondition
        {
            get;
            set;
        }

        public Buffer RoomOption
        {
            get;
            set;
        }

        public Boolean AutoCreate
        {
            get;
            set;
        }
    }

		public class ReqSearchRoom : ReqLobby
        {
            /// <summary>
            /// MaxRoomCount starts at 0 and SearchCondition at null until set.
            /// </summary>
            public ReqSearchRoom() : base(ReqMessageType.ReqSearchRoom)
            { }

            public int MaxRoomCount
            {
                get;
                set;
            }

            public CategoryID CategoryID
            {
                get;
                set;
            }

            public String SearchCondition
            {
                get;
                set;
            }
		}

    /// <summary>
    /// Base for requests in the ContentsToContents category, returned from the stored field.
    /// </summary>
    public class ReqContents : IMessage, IRequest
    {
        private ReqMessageType MessageType_;
        private MessageCategory MessageCategory_;
        private RequestKey requestKey;

        public ReqContents(ReqMessageType Type)
        {
            this.MessageCategory_ = MessageCategory.ContentsToContents;
            this.MessageType_ = Type;
        }

        public ReqMessageType MessageType
        {
            get { return this.MessageType_; }
        }

        public MessageCategory Category
        {
            get { return this.MessageCategory_; }
        }

        public RequestKey Key
        {
            get { return this.requestKey; }
            set { this.requestKey = value; }
        }
    }

    /// <summary>
    /// Base for room requests; Category is the constant ClientToRoom.
    /// </summary>
    public class ReqRoom : IMessage, IRequest
    {
        private ReqMessageType MessageType_;
        private MessageCategory MessageCategory_;
        private RequestKey requestKey;

        public ReqRoom(ReqMessageType Type)
        {
            this.MessageCategory_ = MessageCategory.ClientToRoom;
            this.MessageType_ = Type;
        }

        public ReqMessageType MessageType
        {
            get { return this.MessageType_; }
        }

        public MessageCategory Category
        {
            get { return MessageCategory.ClientToRoom; }
        }

        public RequestKey Key
        {
            get { return this.requestKey; }
            set { this.requestKey = value; }
        }
    }
		
		/// <summary>
		/// Value type wrapping an int, with no range check. The implicit conversions run both ways:
		/// RequestKey k = 7; int n = k; gives n = 7. default(RequestKey) wraps 0.
		/// </summary>
		public struct RequestKey
		{
			int RealValue;

			public RequestKey(int value)
			{
				this.RealValue = value;
			}

			public static implicit operator int(RequestKey value)
			{
				return value.RealValue;
			}

			public static implicit operator RequestKey(int value)
			{
				return new RequestKey(value);
			}
		}
}
