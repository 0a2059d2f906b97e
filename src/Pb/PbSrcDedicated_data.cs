/*
 * Defines three protocol buffer messages for dedicated-server traffic: a request that launches,
 * joins or searches for a game, an invitation request, and the invitation result. Each class
 * reports its own command number through CmdNo and converts its fields to and from protobuf wire
 * data with SilentOrbit's ProtocolParser. Every read path sends each key byte to the class's
 * ReadField, which assigns known fields and skips unknown ones. Reads bounded by a length go
 * through ReadUntil, which must stop exactly at the computed end position. The PBBase overrides
 * Serializer and Deserializer wrap the static methods for byte arrays, and the CreateData_
 * factories fill the fields that one task needs.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;



namespace Pb
{	
	/// <summary>
	/// ゲーム起動用データリクエスト
	/// </summary>
	[global::System.Serializable]
	public class PBDedicatedServer : PBBase
    {       
		/// <summary>
		/// CmdNo returns this number to identify the message type. The invitation request uses
		/// 20100 and its result uses 20101.
		/// </summary>
		public enum CommandNo
        {
			COMMAND_NO = 20000,
		}
		
		/// <summary>
		/// Sent as a varint in field 1. Reading casts through int, so a number with no named member
		/// still becomes an enum value without an exception.
		/// </summary>
		public enum Task
        {
			LAUNCH = 0,		//ゲーム起動
			JOIN = 1,		//ゲーム参加 
            SEARCH = 2,		//マッチング開始			
            CANSELL_SEARCH = 3,     //マッチング終了
		}

		/// <summary>
		/// Reads fields until the stream ends and has no length limit, so the stream must hold
		/// exactly one message.
		/// </summary>
		public static PBDedicatedServer Deserialize(Stream stream)
		{
			var instance = new PBDedicatedServer();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Expects a varint byte count before the message body, the layout that
		/// SerializeLengthDelimited writes.
		/// </summary>
		public static PBDedicatedServer DeserializeLengthDelimited(Stream stream)
		{
			var instance = new PBDedicatedServer();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		/// <summary>
		/// Reads exactly length bytes starting at the current Position, so the stream must allow
		/// reading Position.
		/// </summary>
		public static PBDedicatedServer DeserializeLength(Stream stream, int length)
		{
			var instance = new PBDedicatedServer();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		/// <summary>
		/// Uses the whole buffer as one message, and an empty buffer yields a default instance.
		/// </summary>
		public static PBDedicatedServer Deserialize(byte[] buffer)
		{
			var instance = new PBDedicatedServer();
			using (var ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// Fills the caller's instance, so any field missing from the buffer keeps its previous
		/// value.
		/// </summary>
		public static PBDedicatedServer Deserialize(byte[] buffer, PBDedicatedServer instance)
		{
			using (var ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// Stops only when ReadByte returns -1 at a key position. An empty stream returns the
		/// instance unchanged.
		/// </summary>
		public static PBDedicatedServer Deserialize(Stream stream, PBDedicatedServer instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				ReadField(stream, keyByte, instance);
			}
			return instance;
		}

		public static PBDedicatedServer DeserializeLengthDelimited(Stream stream, PBDedicatedServer instance)
		{
			// The prefix is a byte count relative to the position after it, so adding Position
			// makes the limit absolute. For example, a prefix of 5 read at position 0 takes one
			// byte, which gives a limit of 1 + 5 = 6.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			return ReadUntil(stream, limit, instance);
		}

		public static PBDedicatedServer DeserializeLength(Stream stream, int length, PBDedicatedServer instance)
		{
			long limit = stream.Position + length;
			return ReadUntil(stream, limit, instance);
		}

		/// <summary>
		/// Stops cleanly only when Position lands exactly on limit. If a field read carries past
		/// the limit it throws, and if the stream ends before the limit it throws
		/// EndOfStreamException.
		/// </summary>
		private static PBDedicatedServer ReadUntil(Stream stream, long limit, PBDedicatedServer instance)
		{
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				ReadField(stream, keyByte, instance);
			}
			return instance;
		}

		/// <summary>
		/// Each key byte is the field number shifted left by three, OR the wire type, and one byte
		/// is enough because every field here is below 16. For example, 8 = 1&lt;&lt;3|0 is field 1
		/// as a varint, and 34 = 4&lt;&lt;3|2 is field 4 as a length-prefixed string.
		/// </summary>
		private static void ReadField(Stream stream, int keyByte, PBDedicatedServer instance)
		{
			switch (keyByte)
			{
				case 8:
					// Reads a 64-bit varint and narrows it to int before converting to the enum.
					// Sign-extended negative values written by Serialize therefore come back
					// unchanged.
					instance.task = (PBDedicatedServer.Task)(int)ProtocolParser.ReadUInt64(stream);
					return;
				case 16:
					// Casting the 64-bit varint to long restores negative room IDs, which
					// Serialize wrote as their two's-complement bit pattern.
					instance.RoomId = (long)ProtocolParser.ReadUInt64(stream);
					return;
				case 24:
					instance.GameRulesId = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 34:
					instance.RoomName = ProtocolParser.ReadString(stream);
					return;
				case 42:
					instance.RoomNumberTeam0 = ProtocolParser.ReadString(stream);
					return;
				case 50:
					instance.RoomNumberTeam1 = ProtocolParser.ReadString(stream);
					return;
				case 56:
					instance.StoryId = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 64:
					instance.RoomType = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 72:
					instance.MatchingStatus = (int)ProtocolParser.ReadUInt64(stream);
					return;
			}
			// Any key byte without a case is decoded as a full key, reading more bytes if needed,
			// and its value is then skipped by wire type. A field number of 0 is never valid
			// protobuf, so it stops parsing instead of skipping.
			Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
			if (key.Field == 0)
				throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			ProtocolParser.SkipKey(stream, key);
		}

		/// <summary>
		/// Writes the fields in field-number order. Numeric fields are written even when they are
		/// zero, while strings are written only when they are non-null.
		/// </summary>
		public static void Serialize(Stream stream, PBDedicatedServer instance)
		{
			MemoryStream scratch = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			// A negative int is sign-extended to 64 bits by the cast, so it is written as a
			// ten-byte varint. ReadField's cast back to int recovers it.
			ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.task);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.RoomId);
			stream.WriteByte(24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.GameRulesId);
			if (instance.RoomName != null)
			{
				stream.WriteByte(34);
				// The string goes out UTF-8 encoded, and WriteBytes puts the byte length before
				// it. An empty string still writes the key and a zero length, unlike null, which
				// writes nothing.
				ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.RoomName));
			}
			if (instance.RoomNumberTeam0 != null)
			{
				stream.WriteByte(42);
				ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.RoomNumberTeam0));
			}
			if (instance.RoomNumberTeam1 != null)
			{
				stream.WriteByte(50);
				ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.RoomNumberTeam1));
			}
			stream.WriteByte(56);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.StoryId);
			stream.WriteByte(64);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.RoomType);
			stream.WriteByte(72);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.MatchingStatus);
			ProtocolParser.Stack.Push(scratch);
		}

		/// <summary>
		/// Each call serializes into a new MemoryStream and returns a copy of its bytes.
		/// </summary>
		public static byte[] SerializeToBytes(PBDedicatedServer instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializes to a separate array first, because the varint length has to be written before
		/// the body.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PBDedicatedServer instance)
		{
			byte[] data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
			
		private global::Pb.PBDedicatedServer.Task _task;
        public global::Pb.PBDedicatedServer.Task task
        {
            get { return _task; }
            set { _task = value; }
        }

		private long _RoomId;                            //2
		public long RoomId
        {
            get { return _RoomId; }
            set { _RoomId = value; }
        }
        
		/// <summary>
		/// Both GetDesc and CreateData_Launch use this field, and it is always written, even when
		/// it is 0.
		/// </summary>
		private int _GameRulesId;                        //3 
		public int GameRulesId
        {
            get { return _GameRulesId; }
            set { _GameRulesId = value; }
        }

		private string _RoomName;                        //4 
		public string RoomName
        {
            get { return _RoomName; }
            set { _RoomName = value; }
        }

		private string _RoomNumberTeam0;				//5
		public string RoomNumberTeam0
        {
            get { return _RoomNumberTeam0; }
            set { _RoomNumberTeam0 = value; }
        }
		
		private string _RoomNumberTeam1;				//6
		public string RoomNumberTeam1
        {
            get { return _RoomNumberTeam1; }
            set { _RoomNumberTeam1 = value; }
        }

		private int _StoryId;                            //7 
		public int StoryId
        {
            get { return _StoryId; }
            set { _StoryId = value; }
        }

		private int _RoomType;                           //8
		public int RoomType
        {
            get { return _RoomType; }
            set { _RoomType = value; }
        }


		/// <summary>
		/// Field 9 is always serialized, but neither GetDesc nor either factory touches it, so it
		/// stays 0 unless a caller sets it or it is read in.
		/// </summary>
		private int _MatchingStatus;                           //9
        public int MatchingStatus
        {
            get { return _MatchingStatus; }
            set { _MatchingStatus = value; }

        }


        /// <summary>
        /// Converts the class's command enum to the unsigned value that PBBase exposes.
        /// </summary>
        public override UInt32 CmdNo
        {
			get { return (UInt32)CommandNo.COMMAND_NO; }
        }
				
		/// <summary>
		/// MemoryStream.ToArray still returns the written bytes after Close, so the order here
		/// still yields the full message.
		/// </summary>
		public override byte[] Serializer() {
			using (var stream = new MemoryStream()) {
				PBDedicatedServer.Serialize(stream, this);			
				stream.Close();
				return stream.ToArray();
			}
		}
		/// <summary>
		/// Reads into this object in place and returns it, so values from earlier messages survive
		/// when their fields are missing from the buffer.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer) {
         	return PBDedicatedServer.Deserialize(i_Buffer, this);
	    }

        /// <summary>
        /// Builds a one-line summary ending in a newline. GameRulesId and StoryId are each followed
        /// by PBStrBase.GetHex output, and RoomType is shown by casting it to EMultiPlayMode.
        /// </summary>
        public override string GetDesc()
        {
            return new System.Text.StringBuilder()
               .Append("Task: " + task)
               .Append(" RoomID: " + RoomId)
               .Append(" GameRulesID: " + GameRulesId + PBStrBase.GetHex(GameRulesId))
               .Append(" RoomName: " + RoomName)
               .Append(" RoomNumberT0: " + RoomNumberTeam0)
               .Append(" RoomNumberT1: " + RoomNumberTeam1)
               .Append(" StoryID: " + StoryId + PBStrBase.GetHex(StoryId))
               .Append(" RoomType: " + (EMultiPlayMode)RoomType)
			.Append("\n")
			.ToString();
		}

		/// <summary>
		/// Sets only the task, story, rule and room type. RoomId is therefore serialized as 0, and
		/// all three strings are left out of the output.
		/// </summary>
		public static PBDedicatedServer CreateData_Launch(int i_GameRuleID, int i_StoryID, EMultiPlayMode roomtype = EMultiPlayMode.Unknown)
        {
            PBDedicatedServer result = new PBDedicatedServer();
            result.task = PBDedicatedServer.Task.LAUNCH;
            result.StoryId = i_StoryID;
            result.GameRulesId = i_GameRuleID;
            result.RoomType = (int)roomtype;
            return result;
        }
        /// <summary>
        /// Sets only the task and the two team room numbers. The numeric fields stay 0 and are
        /// still written as zero varints.
        /// </summary>
        public static PBDedicatedServer CreateData_Join(string i_RoomNumberT0, string i_RoomNumberT1)
        {
            PBDedicatedServer result = new PBDedicatedServer();
            result.task = PBDedicatedServer.Task.JOIN;
            result.RoomNumberTeam0 = i_RoomNumberT0;
            result.RoomNumberTeam1 = i_RoomNumberT1;

            return result;
        }
    } 
	
	/// <summary>
	/// 招待メッセージ送信
	/// </summary>
	[global::System.Serializable]
	public class PBDedicatedServerInvitation : PBBase
    {                
		/// <summary>
		/// The invitation request command, which the result class below answers with 20101.
		/// </summary>
		public enum CommandNo
        {
			COMMAND_NO = 20100,
		}
		
		/// <summary>
		/// Sent as field 1, with the same int-through-enum cast used by the launch request.
		/// </summary>
		public enum Task
        {
			ALL = 0,
			FRIEND = 1,
		}

		public static PBDedicatedServerInvitation Deserialize(Stream stream)
		{
			var instance = new PBDedicatedServerInvitation();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBDedicatedServerInvitation DeserializeLengthDelimited(Stream stream)
		{
			var instance = new PBDedicatedServerInvitation();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBDedicatedServerInvitation DeserializeLength(Stream stream, int length)
		{
			var instance = new PBDedicatedServerInvitation();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBDedicatedServerInvitation Deserialize(byte[] buffer)
		{
			var instance = new PBDedicatedServerInvitation();
			using (var ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		public static PBDedicatedServerInvitation Deserialize(byte[] buffer, PBDedicatedServerInvitation instance)
		{
			using (var ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// Creates the list before reading so that field 2 entries have somewhere to go. Entries
		/// are appended to a list that already exists, so reusing an instance collects IDs from
		/// every message read into it.
		/// </summary>
		public static PBDedicatedServerInvitation Deserialize(Stream stream, PBDedicatedServerInvitation instance)
		{
			if (instance.FriendId == null)
				instance.FriendId = new List<int>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				ReadField(stream, keyByte, instance);
			}
			return instance;
		}

		/// <summary>
		/// Makes sure the list exists, the same way the unbounded read does, before the bounded
		/// read appends to it.
		/// </summary>
		public static PBDedicatedServerInvitation DeserializeLengthDelimited(Stream stream, PBDedicatedServerInvitation instance)
		{
			if (instance.FriendId == null)
				instance.FriendId = new List<int>();
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			return ReadUntil(stream, limit, instance);
		}

		public static PBDedicatedServerInvitation DeserializeLength(Stream stream, int length, PBDedicatedServerInvitation instance)
		{
			if (instance.FriendId == null)
				instance.FriendId = new List<int>();
			long limit = stream.Position + length;
			return ReadUntil(stream, limit, instance);
		}

		/// <summary>
		/// Has the same exact-limit rule as the launch request's ReadUntil: overshooting the limit
		/// or hitting the end of the stream early throws.
		/// </summary>
		private static PBDedicatedServerInvitation ReadUntil(Stream stream, long limit, PBDedicatedServerInvitation instance)
		{
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				ReadField(stream, keyByte, instance);
			}
			return instance;
		}

		/// <summary>
		/// Key bytes 8, 16, 24 and 32 are fields 1 to 4, all varints. Field 2 is repeated.
		/// </summary>
		private static void ReadField(Stream stream, int keyByte, PBDedicatedServerInvitation instance)
		{
			switch (keyByte)
			{
				case 8:
					instance.task = (PBDedicatedServerInvitation.Task)(int)ProtocolParser.ReadUInt64(stream);
					return;
				case 16:
					// Each occurrence of key 16 appends one ID, so three such pairs in the data
					// give a list of three in wire order.
					instance.FriendId.Add((int)ProtocolParser.ReadUInt64(stream));
					return;
				case 24:
					instance.TeamId = (int)ProtocolParser.ReadUInt64(stream);
					return;
				case 32:
					instance.RoomId = (long)ProtocolParser.ReadUInt64(stream);
					return;
			}
			Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
			if (key.Field == 0)
				throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			ProtocolParser.SkipKey(stream, key);
		}

		public static void Serialize(Stream stream, PBDedicatedServerInvitation instance)
		{
			MemoryStream scratch = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.task);
			// Writes each ID as its own key 16 and varint pair in list order. A null or empty list
			// adds no bytes.
			if (instance.FriendId != null)
			{
				foreach (int friendId in instance.FriendId)
				{
					stream.WriteByte(16);
					ProtocolParser.WriteUInt64(stream, (ulong)friendId);
				}
			}
			// TeamId and RoomId are always written, even when zero, so every serialized request
			// holds at least the task, team and room fields.
			stream.WriteByte(24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.TeamId);
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.RoomId);
			ProtocolParser.Stack.Push(scratch);
		}

		public static byte[] SerializeToBytes(PBDedicatedServerInvitation instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, PBDedicatedServerInvitation instance)
		{
			byte[] data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
			
		private global::Pb.PBDedicatedServerInvitation.Task _task;		
        public global::Pb.PBDedicatedServerInvitation.Task task
        {
            get { return _task; }
            set { _task = value; }
        }
		
		/// <summary>
		/// Stays null until a read initializes it or a caller assigns it, and Serialize accepts
		/// null.
		/// </summary>
		private global::System.Collections.Generic.List<int> _FriendId;        
        public global::System.Collections.Generic.List<int> FriendId
        {
            get { return _FriendId; }
            set { _FriendId = value; }
        }

		private int _TeamId;
		public int TeamId
        {
            get { return _TeamId; }
            set { _TeamId = value; }
        }
		
		private long _RoomId;
		public long RoomId
        {
            get { return _RoomId; }
            set { _RoomId = value; }
        }

        public override UInt32 CmdNo
        {
			get { return (UInt32)CommandNo.COMMAND_NO; }
        }
				
		/// <summary>
		/// Serializes this instance through the static Serialize, and ToArray still yields the
		/// bytes after Close.
		/// </summary>
		public override byte[] Serializer() {
			using (var stream = new MemoryStream()) {
				PBDedicatedServerInvitation.Serialize(stream, this);			
				stream.Close();
				return stream.ToArray();
			}
		}
		/// <summary>
		/// Reads into this object in place, appending any IDs in the buffer to the current FriendId
		/// list.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer) {
         	return PBDedicatedServerInvitation.Deserialize(i_Buffer, this);
	    }

        /// <summary>
        /// Puts the task, team and room on one line. The friend list is added only when
        /// FriendId.HasContents() is true.
        /// </summary>
        public override string GetDesc()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.Append("Task: " + this.task + " TeamID: " + this.TeamId + " RoomID: " + this.RoomId);
            if (this.FriendId.HasContents())
            {
                // Turns each ID into " ID: n" and joins the results with commas, so IDs 3 and 7
                // give " ID: 3, ID: 7".
                List<string> convertedList = this.FriendId.ConvertAll<string>
                    (delegate (int i)
                     {
                         return " ID: " + i.ToString();
                     }
                    );
                builder.Append("FriendID: " + string.Join(",", convertedList.ToArray()));
            }
            builder.Append("\n");
            return builder.ToString();
        }
	
		/// <summary>
		/// Sets the task to ALL along with the team and room, and leaves FriendId null, so no field
		/// 2 entries are serialized.
		/// </summary>
		public static PBDedicatedServerInvitation CreateData_All( int i_TeamID, long i_RoomID)
        {
            PBDedicatedServerInvitation data = new PBDedicatedServerInvitation();
            data.task = PBDedicatedServerInvitation.Task.ALL;
            data.TeamId = i_TeamID;
            data.RoomId = i_RoomID;
		
			return data;
		}
    }	 
		 
	/// <summary>
	/// 招待メッセージ送信結果
	/// </summary>
	[global::System.Serializable]
	public class PBDedicatedServerInvitationResp : PBBase
	{
		public enum CommandNo
        {
			COMMAND_NO = 20101,
		}
		
		/// <summary>
		/// Read from and written to field 1 as a varint, using the same int-through-enum cast as
		/// the requests.
		/// </summary>
		public enum Status
        {
			SUCCESS = 0,		//招待した
			ERROR_BROADCAST = 1,    //招待対象いない（ルームがない）。         
        }

		public static PBDedicatedServerInvitationResp Deserialize(Stream stream)
		{
			var instance = new PBDedicatedServerInvitationResp();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBDedicatedServerInvitationResp DeserializeLengthDelimited(Stream stream)
		{
			var instance = new PBDedicatedServerInvitationResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBDedicatedServerInvitationResp DeserializeLength(Stream stream, int length)
		{
			var instance = new PBDedicatedServerInvitationResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBDedicatedServerInvitationResp Deserialize(byte[] buffer)
		{
			var instance = new PBDedicatedServerInvitationResp();
			using (var ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		public static PBDedicatedServerInvitationResp Deserialize(byte[] buffer, PBDedicatedServerInvitationResp instance)
		{
			using (var ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// Reads until the end of the stream, with only field 1 known to this message.
		/// </summary>
		public static PBDedicatedServerInvitationResp Deserialize(Stream stream, PBDedicatedServerInvitationResp instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				ReadField(stream, keyByte, instance);
			}
			return instance;
		}

		/// <summary>
		/// Uses the varint byte-count prefix made relative to the position after the prefix, the
		/// same as the other two classes.
		/// </summary>
		public static PBDedicatedServerInvitationResp DeserializeLengthDelimited(Stream stream, PBDedicatedServerInvitationResp instance)
		{
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			return ReadUntil(stream, limit, instance);
		}

		public static PBDedicatedServerInvitationResp DeserializeLength(Stream stream, int length, PBDedicatedServerInvitationResp instance)
		{
			long limit = stream.Position + length;
			return ReadUntil(stream, limit, instance);
		}

		/// <summary>
		/// Has the same rule: it must land exactly on limit, it throws on overshoot, and it throws
		/// EndOfStreamException if the stream ends early.
		/// </summary>
		private static PBDedicatedServerInvitationResp ReadUntil(Stream stream, long limit, PBDedicatedServerInvitationResp instance)
		{
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				ReadField(stream, keyByte, instance);
			}
			return instance;
		}

		private static void ReadField(Stream stream, int keyByte, PBDedicatedServerInvitationResp instance)
		{
			// Only key byte 8, field 1 as a varint, sets a value. Every other field is skipped by
			// wire type after the field-0 check.
			if (keyByte == 8)
			{
				instance.status = (PBDedicatedServerInvitationResp.Status)(int)ProtocolParser.ReadUInt64(stream);
				return;
			}
			Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
			if (key.Field == 0)
				throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			ProtocolParser.SkipKey(stream, key);
		}

		/// <summary>
		/// Always writes the status, even SUCCESS, so a success result serializes to the two bytes
		/// 8 and 0.
		/// </summary>
		public static void Serialize(Stream stream, PBDedicatedServerInvitationResp instance)
		{
			MemoryStream scratch = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.status);
			ProtocolParser.Stack.Push(scratch);
		}

		public static byte[] SerializeToBytes(PBDedicatedServerInvitationResp instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, PBDedicatedServerInvitationResp instance)
		{
			byte[] data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

		
		private global::Pb.PBDedicatedServerInvitationResp.Status _status;      
		public global::Pb.PBDedicatedServerInvitationResp.Status status
        {
            get { return _status; }
            set { _status = value; }          
		}

        public override UInt32 CmdNo
        {
			get { return (UInt32)CommandNo.COMMAND_NO; }
        }
				
		/// <summary>
		/// Produces the byte array that the invitation result is sent as, through the static
		/// Serialize.
		/// </summary>
		public override byte[] Serializer() {
			using (var stream = new MemoryStream()) {
				PBDedicatedServerInvitationResp.Serialize(stream, this);			
				stream.Close();
				return stream.ToArray();
			}
		}
		/// <summary>
		/// Overwrites status only when field 1 is present in the buffer, otherwise the current
		/// value stays.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer) {
         	return PBDedicatedServerInvitationResp.Deserialize(i_Buffer, this);
	    }

        /// <summary>
        /// Shows the status by its enum name, or by its number when it has no name, followed by a
        /// newline.
        /// </summary>
        public override string GetDesc()
        {
            return new System.Text.StringBuilder()
                .Append("Status: " + this.status)
            .Append("\n")
            .ToString();

        }
    } 
}
