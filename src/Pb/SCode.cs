/*
 * Encodes and decodes two protocol buffer messages by hand with the SilentOrbit ProtocolParser
 * helpers: a request carrying a message text, a user id and a count, and a response carrying a
 * status and a list of nested board entries. Each class has instance Serializer and Deserializer
 * overrides that route to static Serialize and Deserialize methods. Those methods write or match
 * single-byte field keys and skip unknown fields. The three read modes differ only in where they
 * stop: at the end of the stream, at a varint length prefix, or at a byte count the caller gives.
 * The response writer serializes each nested entry into a scratch stream borrowed from
 * ProtocolParser.Stack, so it can put the entry's length before it, and pushes the stream back
 * afterward.
 */
#pragma warning disable 1591, 0612, 1701
using System.IO;

namespace Pb {
	#region Messages
	#region PBClanBoard
	/// <summary>
	/// Request message whose three properties map to protobuf field numbers 1 (Message, a
	/// length-delimited string), 2 (UserId, a varint) and 3 (ShownMessageNumbers, a varint).
	/// </summary>
	[global::System.Serializable]
	public class PBClanBoard : PBBase
	{
		public enum CommandNo {
			COMMAND_NO = 50600
		}
		
		/// <summary>
		/// Exposes the fixed command number as a uint through the PBBase override; each message
		/// class here carries its own value.
		/// </summary>
		public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }
		
		/// <summary>
		/// Writes the fields into a fresh MemoryStream and copies them out; MemoryStream.ToArray
		/// still returns the written bytes after Close, so the Close call does not lose data.
		/// </summary>
		public override byte[] Serializer() {
			using (MemoryStream m = new MemoryStream())
			{
				Serialize(m, this);
				m.Close();
				return m.ToArray();
			}
		}
		
		/// <summary>
		/// Fills this instance rather than a new one and returns it as object, so any field absent
		/// from the buffer keeps the value the instance already held.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer) {
			return Deserialize(i_Buffer, this);
		}
		
		public PBClanBoard(){}
	
		public string Message {get;set;}
		
		public long UserId {get;set;}
		
		/// <summary>
		/// Travels as a varint through a ulong cast, so a negative value such as -1 is written as
		/// the ten-byte encoding of 0xFFFFFFFFFFFFFFFF, and the (int) cast on read truncates it
		/// back to -1.
		/// </summary>
		public int ShownMessageNumbers {get;set;}
		
		/// <summary>
		/// Reads until the stream ends, so the stream must hold exactly one message with nothing
		/// after it; use the length-delimited or length-bounded forms when more data follows.
		/// </summary>
		public static PBClanBoard Deserialize(global::System.IO.Stream stream) {
			PBClanBoard instance = new PBClanBoard();
			Deserialize(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Needs the stream to start with a varint byte count for the message body, as written by
		/// SerializeLengthDelimited.
		/// </summary>
		public static PBClanBoard DeserializeLengthDelimited(global::System.IO.Stream stream) {
			PBClanBoard instance = new PBClanBoard();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBClanBoard DeserializeLength(global::System.IO.Stream stream, int length) {
			PBClanBoard instance = new PBClanBoard();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBClanBoard Deserialize(byte[] buffer) {
			PBClanBoard instance = new PBClanBoard();
			using (var ms = new global::System.IO.MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}
		public static PBClanBoard Deserialize(byte[] buffer, PBClanBoard instance) {
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Each key byte is the protobuf tag (field &lt;&lt; 3) | wire type: 10 is field 1 as
		/// length-delimited, and 16 and 24 are fields 2 and 3 as varints. Matching one raw byte
		/// works because these tags are all below 128 and so fit in a single varint byte.
		/// </summary>
		public static PBClanBoard Deserialize(global::System.IO.Stream stream, PBClanBoard instance)
		{
			while (true)
			{
				// A -1 from ReadByte means the input has ended, and that is the only way this loop
				// finishes; a field that appears twice simply overwrites the earlier value.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte) {
					case 10:
						instance.Message = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 16:
						instance.UserId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.ShownMessageNumbers = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				// Any byte not matched above starts an unknown key. ReadKey finishes decoding its
				// varint from this first byte, and SkipKey then consumes the value according to
				// its wire type, so extra fields are passed over.
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				// Field number 0 cannot occur in valid protobuf, so it signals misaligned or
				// corrupt input, and reading stops with an exception instead of skipping.
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}
		/// <summary>
		/// Reads a varint byte count first, then turns it into an absolute end position; this needs
		/// a stream that reports Position. Example: a prefix of 7 read at offset 0 leaves Position
		/// at 1, so reading continues until Position reaches 8.
		/// </summary>
		public static PBClanBoard DeserializeLengthDelimited(global::System.IO.Stream stream, PBClanBoard instance)
		{
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				// Inside a bounded message, running out of bytes before the end position is an
				// error rather than a normal finish.
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				
				switch (keyByte) {
					case 10:
						instance.Message = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 16:
						instance.UserId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.ShownMessageNumbers = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			
			// A field whose value runs past the computed end leaves Position beyond it, and this
			// exact-match check turns that overrun into an exception.
			if (stream.Position != length)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}
		/// <summary>
		/// Works like the length-delimited form, except the caller supplies the byte count instead
		/// of it being read from the stream; the limit is counted from the current Position.
		/// </summary>
		public static PBClanBoard DeserializeLength(global::System.IO.Stream stream, int length, PBClanBoard instance)
		{
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				
				switch (keyByte) {
					case 10:
						instance.Message = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 16:
						instance.UserId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.ShownMessageNumbers = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			
			if (stream.Position != limit)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}
		
		/// <summary>
		/// Writes field 1 only when Message is non-null, while UserId and ShownMessageNumbers are
		/// written every time, even when zero. Strings go out as a varint byte length followed by
		/// their UTF-8 bytes.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, PBClanBoard instance)
		{
			var protoWriteStack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			
			if (instance.Message != null)
			{
				stream.WriteByte(10);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Message));
			}
			
			// A negative UserId becomes a large ulong here, so it always takes the full ten varint
			// bytes on the wire.
			stream.WriteByte(16);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.UserId);
			
			stream.WriteByte(24);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ShownMessageNumbers);
			
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(protoWriteStack);
		}
		
		public static byte[] SerializeToBytes(PBClanBoard instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		/// <summary>
		/// Produces the layout DeserializeLengthDelimited expects: a varint of the body length
		/// followed by the body. For example, a 12-byte body gets the single prefix byte 12.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBClanBoard instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
	}
	#endregion
	
	#region PBClanBoardResp
	/// <summary>
	/// Response message: field 1 is the status as a varint, and field 2 may appear any number of
	/// times, each occurrence holding one length-prefixed ClanBoard entry.
	/// </summary>
	[global::System.Serializable]
	public class PBClanBoardResp : PBBase
	{
		public enum CommandNo {
			COMMAND_NO = 50601
		}
		
		public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }
		
		public override byte[] Serializer() {
			using (MemoryStream m = new MemoryStream())
			{
				Serialize(m, this);
				m.Close();
				return m.ToArray();
			}
		}
		
		/// <summary>
		/// Because the target is this instance, entries decoded here are appended to any
		/// ClanBoardMessages list already present rather than replacing it.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer) {
			return Deserialize(i_Buffer, this);
		}
		
		public PBClanBoardResp(){}
		
		/// <summary>
		/// Decoded by casting the raw varint straight to the enum, so a number outside the listed
		/// Status values is kept as-is. When field 1 is absent, the value stays at the enum default
		/// 0, SUCCESS.
		/// </summary>
		public PBClanBoardResp.Status status {get;set;}
		
		/// <summary>
		/// Null on a freshly constructed instance; each Deserialize path creates an empty list
		/// before reading, so after decoding it is non-null even when no entries arrived.
		/// </summary>
		public System.Collections.Generic.List<PBClanBoardResp.ClanBoard> ClanBoardMessages {get;set;}
		
		public static PBClanBoardResp Deserialize(global::System.IO.Stream stream) {
			PBClanBoardResp instance = new PBClanBoardResp();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBClanBoardResp DeserializeLengthDelimited(global::System.IO.Stream stream) {
			PBClanBoardResp instance = new PBClanBoardResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBClanBoardResp DeserializeLength(global::System.IO.Stream stream, int length) {
			PBClanBoardResp instance = new PBClanBoardResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBClanBoardResp Deserialize(byte[] buffer) {
			PBClanBoardResp instance = new PBClanBoardResp();
			using (var ms = new global::System.IO.MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}
		public static PBClanBoardResp Deserialize(byte[] buffer, PBClanBoardResp instance) {
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Entries accumulate in arrival order: each tag 18 (field 2, length-delimited) reads one
		/// ClanBoard through its own length prefix and appends it.
		/// </summary>
		public static PBClanBoardResp Deserialize(global::System.IO.Stream stream, PBClanBoardResp instance)
		{
			if(instance.ClanBoardMessages == null)
				instance.ClanBoardMessages = new System.Collections.Generic.List<PBClanBoardResp.ClanBoard>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte) {
					case 8:
						instance.status = (PBClanBoardResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						// The nested reader consumes the varint length and then reads up to the
						// end that length marks, leaving the stream at the next key of this
						// message.
						instance.ClanBoardMessages.Add(PBClanBoardResp.ClanBoard.DeserializeLengthDelimited(stream));
						continue;
				}
				
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}
		public static PBClanBoardResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBClanBoardResp instance)
		{
			if(instance.ClanBoardMessages == null)
				instance.ClanBoardMessages = new System.Collections.Generic.List<PBClanBoardResp.ClanBoard>();
			// Same bounding as the request's length-delimited reader. Each nested entry is bounded
			// by its own prefix, and an entry that runs past this outer end is caught by the
			// position check after the loop.
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				
				switch (keyByte) {
					case 8:
						instance.status = (PBClanBoardResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.ClanBoardMessages.Add(PBClanBoardResp.ClanBoard.DeserializeLengthDelimited(stream));
						continue;
				}
				
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			
			if (stream.Position != length)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}
		public static PBClanBoardResp DeserializeLength(global::System.IO.Stream stream, int length, PBClanBoardResp instance)
		{
			if(instance.ClanBoardMessages == null)
				instance.ClanBoardMessages = new System.Collections.Generic.List<PBClanBoardResp.ClanBoard>();
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				
				switch (keyByte) {
					case 8:
						instance.status = (PBClanBoardResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.ClanBoardMessages.Add(PBClanBoardResp.ClanBoard.DeserializeLengthDelimited(stream));
						continue;
				}
				
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			
			if (stream.Position != limit)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}
		
		/// <summary>
		/// Status is written every time, including SUCCESS as 0; a null list writes no entries,
		/// which gives the same bytes as an empty list.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, PBClanBoardResp instance)
		{
			var protoWriteStack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			
			stream.WriteByte(8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			
			if (instance.ClanBoardMessages != null)
			{
				foreach (var element in instance.ClanBoardMessages)
				{
					stream.WriteByte(18);
					// The borrowed scratch stream is cleared for each entry, so after the next
					// call it holds only the current ClanBoard's bytes.
					protoWriteStack.SetLength(0);
					PBClanBoardResp.ClanBoard.Serialize(protoWriteStack, element);
					// MemoryStream.GetBuffer returns the backing array, which can be longer than
					// the data, so only the first Length bytes are copied out after the varint
					// length prefix.
					var buffer = protoWriteStack.GetBuffer();
					var length = (uint)protoWriteStack.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					stream.Write(buffer, 0, (int)length);
				}
			}
			
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(protoWriteStack);
		}
		
		public static byte[] SerializeToBytes(PBClanBoardResp instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBClanBoardResp instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	#region Nested message ClanBoard
		/// <summary>
		/// Board entry nested in the response: fields 1 and 2 are strings and fields 3 to 5 are
		/// varint longs, all read by the same tag-matching loop as the outer messages.
		/// </summary>
		[global::System.Serializable]
		public class ClanBoard
		{
			
			public string Name {get;set;}
			
			public string Message {get;set;}
			
			/// <summary>
			/// Carried as a raw long; the code here applies no unit or conversion to it.
			/// </summary>
			public long SendDate {get;set;}
			
			public long UserId {get;set;}
			
			public long CharacterId {get;set;}
			
			public static ClanBoard Deserialize(global::System.IO.Stream stream) {
				ClanBoard instance = new ClanBoard();
				Deserialize(stream, instance);
				return instance;
			}
			
			public static ClanBoard DeserializeLengthDelimited(global::System.IO.Stream stream) {
				ClanBoard instance = new ClanBoard();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}
			
			public static ClanBoard DeserializeLength(global::System.IO.Stream stream, int length) {
				ClanBoard instance = new ClanBoard();
				DeserializeLength(stream, length, instance);
				return instance;
			}
			
			public static ClanBoard Deserialize(byte[] buffer) {
				ClanBoard instance = new ClanBoard();
				using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
				return instance;
			}
			public static ClanBoard Deserialize(byte[] buffer, ClanBoard instance) {
				using (var ms = new global::System.IO.MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			/// <summary>
			/// Tags follow the (field &lt;&lt; 3) | wire type rule: 10 and 18 are fields 1 and 2 as
			/// strings, and 24, 32 and 40 are fields 3, 4 and 5 as varints.
			/// </summary>
			public static ClanBoard Deserialize(global::System.IO.Stream stream, ClanBoard instance)
			{
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					
					switch (keyByte) {
						case 10:
							instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 18:
							instance.Message = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.SendDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.UserId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							instance.CharacterId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
					}
					
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				}
				
				return instance;
			}
			/// <summary>
			/// Used by the response readers for every field 2 occurrence; the end position is
			/// computed from this entry's own prefix, not from the outer message.
			/// </summary>
			public static ClanBoard DeserializeLengthDelimited(global::System.IO.Stream stream, ClanBoard instance)
			{
				long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
				length += stream.Position;
				while (stream.Position < length)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					
					switch (keyByte) {
						case 10:
							instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 18:
							instance.Message = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.SendDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.UserId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							instance.CharacterId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
					}
					
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				}
				
				if (stream.Position != length)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				return instance;
			}
			public static ClanBoard DeserializeLength(global::System.IO.Stream stream, int length, ClanBoard instance)
			{
				long limit = stream.Position + length;
				while (stream.Position < limit)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					
					switch (keyByte) {
						case 10:
							instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 18:
							instance.Message = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.SendDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.UserId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							instance.CharacterId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
					}
					
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				}
				
				if (stream.Position != limit)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				return instance;
			}
			
			/// <summary>
			/// Name and Message are mandatory here, and a null in either throws
			/// ArgumentNullException. The three long fields are written every time, zero included.
			/// </summary>
			public static void Serialize(global::System.IO.Stream stream, ClanBoard instance)
			{
				var protoWriteStack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
				
				if (instance.Name == null)
					throw new global::System.ArgumentNullException("Name", "Required by proto specification.");
				stream.WriteByte(10);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
				
				if (instance.Message == null)
					throw new global::System.ArgumentNullException("Message", "Required by proto specification.");
				stream.WriteByte(18);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Message));
				
				stream.WriteByte(24);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SendDate);
				
				stream.WriteByte(32);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.UserId);
				
				stream.WriteByte(40);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacterId);
				
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(protoWriteStack);
			}
			
			public static byte[] SerializeToBytes(ClanBoard instance)
			{
				using (var ms = new global::System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			/// <summary>
			/// Writes the same length-prefixed form the response writer produces inline for each
			/// entry, so ClanBoard.DeserializeLengthDelimited can read either.
			/// </summary>
			public static void SerializeLengthDelimited(global::System.IO.Stream stream, ClanBoard instance)
			{
				byte[] buffer = SerializeToBytes(instance);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
				stream.Write(buffer, 0, buffer.Length);
			}
			
		}
		
	#endregion
	
	/// <summary>
	/// The numeric values are what travel as field 1 of the response; SUCCESS is 0, the value a
	/// response keeps when the status field is missing.
	/// </summary>
	public enum Status {
			SUCCESS = 0 ,
			ERROR_NG_WORD_MATCH = 1 ,
			ERROR_MESSAGE_MAX_SIZE = 2 ,
			FAILURE = 3 
		}
		
	}
	#endregion
	#endregion
}
