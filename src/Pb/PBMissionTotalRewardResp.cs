/*
 * Holds a reply made of a result status and a list of reward items, and converts it to and from
 * protocol buffer wire format through the SilentOrbit ProtocolParser helpers. The three
 * Deserialize families share one loop that dispatches on the key byte and skips unknown fields.
 * They differ only in where the message ends: at end of stream, after a varint length prefix's
 * worth of bytes, or after a length the caller gives. Serialize writes the status and then each
 * RewardItem as a length-prefixed field, measuring each item in a pooled scratch stream first. The
 * PBBase overrides route into these static methods.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Pb
{

    [global::System.Serializable]
    public class PBMissionTotalRewardResp : PBBase
	{
		/// <summary>
		/// Leaves status at SUCCESS, the zero value, and RewardsList null; every Deserialize
		/// overload creates the list before reading, and Serialize writes no items when it is null.
		/// </summary>
		public PBMissionTotalRewardResp() {}

			/// <summary>
			/// Field 1, varint; Serialize writes it even when it is SUCCESS, so an encoded message
			/// is at least two bytes (08 00).
			/// </summary>
			public global::Pb.PBMissionTotalRewardResp.Status status {get;set;}
			public global::System.Collections.Generic.List<global::Pb.PBMissionTotalRewardResp.RewardItem> RewardsList {get;set;}

		/// <summary>
		/// Reads fields until the stream reports its end, so any bytes after the message are parsed
		/// as more fields of it.
		/// </summary>
		public static global::Pb.PBMissionTotalRewardResp Deserialize(global::System.IO.Stream stream)
		{
			global::Pb.PBMissionTotalRewardResp instance = new global::Pb.PBMissionTotalRewardResp();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Expects a varint byte count before the body, the form that SerializeLengthDelimited
		/// writes.
		/// </summary>
		public static global::Pb.PBMissionTotalRewardResp DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			global::Pb.PBMissionTotalRewardResp instance = new global::Pb.PBMissionTotalRewardResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

        /// <summary>
        /// No prefix is read here; the caller supplies the body length and must already be past any
        /// prefix.
        /// </summary>
        public static global::Pb.PBMissionTotalRewardResp DeserializeLength(global::System.IO.Stream stream, int length)
        {
			global::Pb.PBMissionTotalRewardResp instance = new global::Pb.PBMissionTotalRewardResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static global::Pb.PBMissionTotalRewardResp Deserialize(byte[] buffer)
		{
			global::Pb.PBMissionTotalRewardResp instance = new global::Pb.PBMissionTotalRewardResp();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
        /// <summary>
        /// Decodes into an existing object: status is overwritten only when present, and rewards
        /// are appended to whatever RewardsList already holds, so a reused instance accumulates
        /// items unless the caller clears it.
        /// </summary>
        public static global::Pb.PBMissionTotalRewardResp Deserialize(byte[] buffer, global::Pb.PBMissionTotalRewardResp instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static global::Pb.PBMissionTotalRewardResp Deserialize(global::System.IO.Stream stream, global::Pb.PBMissionTotalRewardResp instance)
		{
			// Creating the list first lets field 2 append without a null check and leaves a
			// non-null list even when the message has no rewards.
			if(instance.RewardsList==null)
				instance.RewardsList = new global::System.Collections.Generic.List<global::Pb.PBMissionTotalRewardResp.RewardItem>();
			while (true)
			{
				// The fast path compares whole key bytes: a key is (field number << 3) | wire
				// type, so 8 is field 1 as a varint, and 18 is field 2 (2 << 3 = 16) with wire
				// type 2, length-delimited.
				int keyByte = stream.ReadByte();
				// Running out of bytes between fields is the normal end of a message read this
				// way, unlike in the length-bounded readers.
				if(keyByte == -1)
					break;
				if(keyByte == 8) {
					// The varint is cast to the enum without a range check, so a number outside
					// the Status members, such as 7, is kept as a raw value.
					instance.status = (global::Pb.PBMissionTotalRewardResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				else if(keyByte == 18) {
					// Each item carries its own length prefix, so the nested reader stops at the
					// item's end and the loop resumes with the next outer key.
					instance.RewardsList.Add(global::Pb.PBMissionTotalRewardResp.RewardItem.DeserializeLengthDelimited(stream));
					continue;
				}
				else
				{
					// Any other byte may begin a multi-byte key or an unknown field; ReadKey
					// completes the key from the stream, and SkipKey discards that field's payload
					// by its wire type.
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					// Field number 0 is invalid in the wire format, so reading it means the
					// position is out of step with the data.
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				}
			}
			
			return instance;
		}

		public static global::Pb.PBMissionTotalRewardResp DeserializeLengthDelimited(global::System.IO.Stream stream, global::Pb.PBMissionTotalRewardResp instance)
		{
			if(instance.RewardsList==null)
				instance.RewardsList = new global::System.Collections.Generic.List<global::Pb.PBMissionTotalRewardResp.RewardItem>();
			// The prefix is read as a 32-bit varint and the end offset comes from Position, so the
			// stream must support Position; for example, prefix 5 with Position then at 10 gives a
			// limit of 15.
			long len = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + len;
			while (true)
			{
				// Stopping exactly at the limit is success; landing beyond it means a field's
				// payload crossed the declared boundary, and that throws.
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				// Inside a declared length, an early end of stream means truncated data, so it
				// throws instead of returning a partial object.
				if(keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				if(keyByte == 8) {
					instance.status = (global::Pb.PBMissionTotalRewardResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				else if(keyByte == 18) {
					instance.RewardsList.Add(global::Pb.PBMissionTotalRewardResp.RewardItem.DeserializeLengthDelimited(stream));
					continue;
				}
				else
				{
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				}
			}
			
			return instance;
		}

		public static global::Pb.PBMissionTotalRewardResp DeserializeLength(global::System.IO.Stream stream, int length, global::Pb.PBMissionTotalRewardResp instance)
		{
			if(instance.RewardsList==null)
				instance.RewardsList = new global::System.Collections.Generic.List<global::Pb.PBMissionTotalRewardResp.RewardItem>();
			// This is the same bounded loop, but the limit comes from the argument; a length of 0
			// returns at once with only the empty list created.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				if(keyByte == 8) {
					instance.status = (global::Pb.PBMissionTotalRewardResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				else if(keyByte == 18) {
					instance.RewardsList.Add(global::Pb.PBMissionTotalRewardResp.RewardItem.DeserializeLengthDelimited(stream));
					continue;
				}
				else
				{
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				}
			}
			
			return instance;
		}

		
		public static void Serialize(global::System.IO.Stream stream, global::Pb.PBMissionTotalRewardResp instance)
		{
			// Borrows a reusable MemoryStream from the parser's shared stack and pushes it back at
			// the end; each item must be measured before its bytes, because its length prefix
			// comes first.
			var scratch = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			
			if(instance.RewardsList!=null)
			{
				foreach(var i in instance.RewardsList)
				{
					// Worked example: the item {status 0, ItemId 5, ItemType 2, Num 10} encodes to
					// 08 00 10 05 18 02 20 0A, eight bytes, so this writes 12 08 followed by those
					// bytes.
					stream.WriteByte(18);
					// Resetting the length for each item keeps an earlier item's bytes out of the
					// next one.
					scratch.SetLength(0);
					global::Pb.PBMissionTotalRewardResp.RewardItem.Serialize(scratch, i);
					uint len = (uint)scratch.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, len);
					// GetBuffer returns the whole backing array, which can be longer than the
					// data, so only the first len bytes are copied.
					stream.Write(scratch.GetBuffer(), 0, (int)len);
				}
			}
			
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(scratch);
		}

		public static byte[] SerializeToBytes(global::Pb.PBMissionTotalRewardResp instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializes into a temporary array first so the byte count can be written ahead of the
		/// body.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Pb.PBMissionTotalRewardResp instance)
		{
			var data = global::Pb.PBMissionTotalRewardResp.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
		public enum CommandNo
		{
			COMMAND_NO = 150501,
		}

        /// <summary>
        /// The outer result code is separate from RewardItem.Status, whose members give the same
        /// numbers other meanings: 1 is FAILURE here but ERROR_REWARD_RECEIVED for an item.
        /// </summary>
        public enum Status
        {
			SUCCESS = 0,
			FAILURE = 1,
		}

        public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }

        public override byte[] Serializer()
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                global::Pb.PBMissionTotalRewardResp.Serialize(ms, this);
                ms.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Decodes into this object rather than a new one, so fields in the buffer overwrite
        /// current values and rewards are appended; the returned object is this same instance.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer)
        {
            return (global::Pb.PBMissionTotalRewardResp.Deserialize(i_Buffer, this));
        }
        /// <summary>
        /// A reward entry holds four varint fields numbered 1 to 4 and no list, so its readers
        /// create nothing before their loops.
        /// </summary>
        [global::System.Serializable]
        public class RewardItem
		{
			public RewardItem() {}
			
			public global::Pb.PBMissionTotalRewardResp.RewardItem.Status status {get;set;}
			/// <summary>
			/// ItemId, ItemType and Num are fields 2, 3 and 4, with key bytes 16, 24 and 32, each
			/// the field number shifted left by 3 with varint wire type 0.
			/// </summary>
			public int ItemId {get;set;}
			public int ItemType {get;set;}
			public int Num {get;set;}

		public static global::Pb.PBMissionTotalRewardResp.RewardItem Deserialize(global::System.IO.Stream stream)
		{
			global::Pb.PBMissionTotalRewardResp.RewardItem instance = new global::Pb.PBMissionTotalRewardResp.RewardItem();
			Deserialize(stream, instance);
			return instance;
		}

		public static global::Pb.PBMissionTotalRewardResp.RewardItem DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			global::Pb.PBMissionTotalRewardResp.RewardItem instance = new global::Pb.PBMissionTotalRewardResp.RewardItem();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

        public static global::Pb.PBMissionTotalRewardResp.RewardItem DeserializeLength(global::System.IO.Stream stream, int length)
        {
			global::Pb.PBMissionTotalRewardResp.RewardItem instance = new global::Pb.PBMissionTotalRewardResp.RewardItem();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static global::Pb.PBMissionTotalRewardResp.RewardItem Deserialize(byte[] buffer)
		{
			global::Pb.PBMissionTotalRewardResp.RewardItem instance = new global::Pb.PBMissionTotalRewardResp.RewardItem();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
        public static global::Pb.PBMissionTotalRewardResp.RewardItem Deserialize(byte[] buffer, global::Pb.PBMissionTotalRewardResp.RewardItem instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Uses the same end-of-stream loop as the outer reader, extended to four keys; a field
        /// that appears twice keeps its last value.
        /// </summary>
        public static global::Pb.PBMissionTotalRewardResp.RewardItem Deserialize(global::System.IO.Stream stream, global::Pb.PBMissionTotalRewardResp.RewardItem instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				if(keyByte == 8) {
					instance.status = (global::Pb.PBMissionTotalRewardResp.RewardItem.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				else if(keyByte == 16) {
					// The 64-bit varint is cast to int, keeping the low 32 bits; negative values
					// round-trip because Serialize widens them to ulong, so -1 becomes a ten-byte
					// varint of all ones that truncates back to -1.
					instance.ItemId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				else if(keyByte == 24) {
					instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				else if(keyByte == 32) {
					instance.Num = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				else
				{
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				}
			}
			
			return instance;
		}

		public static global::Pb.PBMissionTotalRewardResp.RewardItem DeserializeLengthDelimited(global::System.IO.Stream stream, global::Pb.PBMissionTotalRewardResp.RewardItem instance)
		{
			long len = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + len;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				if(keyByte == 8) {
					instance.status = (global::Pb.PBMissionTotalRewardResp.RewardItem.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				else if(keyByte == 16) {
					instance.ItemId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				else if(keyByte == 24) {
					instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				else if(keyByte == 32) {
					instance.Num = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				else
				{
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				}
			}
			
			return instance;
		}

		public static global::Pb.PBMissionTotalRewardResp.RewardItem DeserializeLength(global::System.IO.Stream stream, int length, global::Pb.PBMissionTotalRewardResp.RewardItem instance)
		{
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				if(keyByte == 8) {
					instance.status = (global::Pb.PBMissionTotalRewardResp.RewardItem.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				else if(keyByte == 16) {
					instance.ItemId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				else if(keyByte == 24) {
					instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				else if(keyByte == 32) {
					instance.Num = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				else
				{
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				}
			}
			
			return instance;
		}

		
		/// <summary>
		/// Writes all four fields even when they are zero, so every item encodes to at least eight
		/// bytes.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, global::Pb.PBMissionTotalRewardResp.RewardItem instance)
		{
			var scratch = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			stream.WriteByte(16);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemId);
			stream.WriteByte(24);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemType);
			stream.WriteByte(32);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
			
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(scratch);
		}

		public static byte[] SerializeToBytes(global::Pb.PBMissionTotalRewardResp.RewardItem instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Pb.PBMissionTotalRewardResp.RewardItem instance)
		{
			var data = global::Pb.PBMissionTotalRewardResp.RewardItem.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
				/// <summary>
				/// The per-item result code is independent of the outer Status; because SUCCESS is
				/// 0, an item without a status field decodes as SUCCESS.
				/// </summary>
				public enum Status
		{
			SUCCESS = 0,
			ERROR_REWARD_RECEIVED = 1,
			ERROR_MISSION_NOT_ACHIEVED = 2,
			SUCCESS_IS_RECEIVE_BOX = 3,
			FAILURE = 4,
		}

	}
	
}
    

    
    
    

}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
