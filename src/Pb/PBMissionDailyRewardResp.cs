/*
 * Defines the mission daily reward response message: an overall status plus a list of reward
 * entries, each carrying its own status, item id, item type and count. Both classes convert to and
 * from the protocol buffer wire format through SilentOrbit's ProtocolParser. The outer Serialize
 * writes the status and then each entry as a length-prefixed sub-message, and decoding reverses
 * this by handing each entry to RewardItem.DeserializeLengthDelimited. The PBBase overrides CmdNo,
 * Serializer and Deserializer route to these static methods, and Deserializer fills the existing
 * object instead of creating a new one.
 */
#pragma warning disable 1591, 0612, 3021

#region Designer generated code

namespace Pb {
#region Messages

/// <summary>
/// The serialized content is status as field 1 and RewardsList as repeated field 2; CmdNo is never
/// written to the stream.
/// </summary>
[global::System.Serializable]
public class PBMissionDailyRewardResp: PBBase {

        /// <summary>
        /// One reward entry made of four varint fields numbered 1 to 4 in the order status, ItemId,
        /// ItemType, Num.
        /// </summary>
        [global::System.Serializable]
        public class RewardItem {
            #region 属性、变量或类型
            /// <summary>
            /// Decoding casts the wire number straight to this enum, so a number not listed here is
            /// stored as an unnamed value and raises no error.
            /// </summary>
            public  enum Status
            {
                SUCCESS=0,
                ERROR_REWARD_RECEIVED=1,
                ERROR_MISSION_NOT_ACHIEVED=2,
                SUCCESS_IS_RECEIVE_BOX=3,
                FAILURE=4,
            }
            
            public PBMissionDailyRewardResp.RewardItem.Status status { get; set; }

            public int ItemId { get; set; }

            public int ItemType { get; set; }

            public int Num { get; set; }
            #endregion
            #region 序列化相关
            /// <summary>
            /// Reads until the stream reports end of data, so the stream must hold only this one
            /// message with no length prefix.
            /// </summary>
            public static RewardItem Deserialize(System.IO.Stream stream)
            {
                RewardItem instance = new RewardItem();
                Deserialize(stream, instance);
                return instance;
            }

            /// <summary>
            /// Expects a varint byte count before the message body, which is the form the outer
            /// message uses for each list entry.
            /// </summary>
            public static RewardItem DeserializeLengthDelimited(System.IO.Stream stream)
            {
                RewardItem instance = new RewardItem();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }

            /// <summary>
            /// The caller supplies the body length in place of a prefix read from the stream.
            /// </summary>
            public static RewardItem DeserializeLength(System.IO.Stream stream, int length)
            {
                RewardItem instance = new RewardItem();
                DeserializeLength(stream, length, instance);
                return instance;
            }

            public static RewardItem Deserialize(byte[] buffer)
            {
                RewardItem instance = new RewardItem();
                using (var ms = new System.IO.MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// Fills the given instance, so any field absent from the buffer keeps the value it
            /// already had.
            /// </summary>
            public static RewardItem Deserialize(byte[] buffer, RewardItem instance)
            {
                using (var ms = new System.IO.MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// Each tag is read as a single byte and equals field number times 8 plus wire type, so
            /// 8, 16, 24 and 32 are fields 1 to 4 with varint type 0. One byte is enough because
            /// every known field number is below 16.
            /// </summary>
            public static RewardItem Deserialize(System.IO.Stream stream, RewardItem instance)
            {  

				while (true)
				{
                    int field = stream.ReadByte();
					if (field == -1)
						break;
					  switch(field)
					  {
						case 8:
						{
							instance.status = (PBMissionDailyRewardResp.RewardItem.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
						case 16:
						{
							// The 64-bit varint is truncated to int, which reverses the sign
							// extension done when writing: an ItemId of -1 goes out as ten
							// 0xFF-style bytes and reads back as -1.
							instance.ItemId =  (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
						case 24:
						{
							instance.ItemType =  (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
						case 32:
						{
							instance.Num =  (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
						default:
						{
							// Any other tag is an unknown field: ReadKey receives the byte already
							// consumed to finish a multi-byte key, then SkipKey moves past the
							// value by its wire type. Field number 0 is never valid, so it stops
							// decoding.
							SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
							uint fieldNumber = key.Field;
							if (fieldNumber == 0)
								throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							continue;
						}
					  }
				}

                return instance;
            }
			public static RewardItem DeserializeLengthDelimited(System.IO.Stream stream, RewardItem instance)
			{  
				// The prefix gives the body size, and adding the position reached after reading it
				// yields the end offset; for a prefix of 6 read up to position 10, the limit is
				// 16. The stream must support Position.
				long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;
				while (true)
				{
					// Stopping exactly at the limit ends the body; a position beyond it means the
					// last field's length crossed the declared boundary.
					if (stream.Position >= limit){
						if (stream.Position == limit)
							break;
						else
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					// Running out of data before the limit is an error here, unlike the unbounded
					// Deserialize, where end of stream is the normal stop.
					int field = stream.ReadByte();
					if (field == -1)
						throw new global::System.IO.EndOfStreamException();
					  switch(field)
					  {
						case 8:
						{
							instance.status = (PBMissionDailyRewardResp.RewardItem.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
						case 16:
						{
							instance.ItemId =  (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
						case 24:
						{
							instance.ItemType =  (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
						case 32:
						{
							instance.Num =  (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
						default:
						{
							SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
							uint fieldNumber = key.Field;
							if (fieldNumber == 0)
								throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							continue;
						}
					  }
					}

					return instance;
				}
			public static RewardItem DeserializeLength(System.IO.Stream stream, int length, RewardItem instance)
			{  
				// The limit is taken from the current position, so the stream must already be at
				// the first byte of the body.
				long limit = stream.Position + length;
				while (true)
				{
					if (stream.Position >= limit){
						if (stream.Position == limit)
							break;
						else
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int field = stream.ReadByte();
					if (field == -1)
						throw new global::System.IO.EndOfStreamException();
					  switch(field)
					  {
						case 8:
						{
							instance.status = (PBMissionDailyRewardResp.RewardItem.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
						case 16:
						{
							instance.ItemId =  (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
						case 24:
						{
							instance.ItemType =  (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
						case 32:
						{
							instance.Num =  (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
						default:
						{
							SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
							uint fieldNumber = key.Field;
							if (fieldNumber == 0)
								throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							continue;
						}
					  }
					}

					return instance;
				}

			/// <summary>
			/// All four fields are written every time, even when zero, each as its tag byte and a
			/// varint. An ItemId of 300 becomes the bytes 16, 0xAC, 0x02.
			/// </summary>
			public static void Serialize(System.IO.Stream stream, RewardItem instance)
				 {
					 // A scratch stream is borrowed from the parser's shared pool and pushed back
					 // once writing ends.
					 System.IO.MemoryStream memStream = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
					 stream.WriteByte(8);
					 SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ( ulong)instance.status);
	  
					 stream.WriteByte(16);
					 SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ( ulong)instance.ItemId);
	  
					 stream.WriteByte(24);
					 SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ( ulong)instance.ItemType);
	  
					 stream.WriteByte(32);
					 SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ( ulong)instance.Num);
	  
					 SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memStream);
				 }
	
				 public static byte[] SerializeToBytes(RewardItem instance)
				 {
					using (var ms = new System.IO.MemoryStream())
					{
						Serialize(ms, instance);
						return ms.ToArray();
					}
				 }
	
				 /// <summary>
				 /// The entry is encoded to a byte array first, because its length must be written
				 /// as a varint before the body.
				 /// </summary>
				 public static void SerializeLengthDelimited(System.IO.Stream stream, RewardItem instance)
				 {
					byte[] buffer = SerializeToBytes(instance);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
					stream.Write(buffer, 0, buffer.Length);
				 }
			#endregion
        
        }
        #region 属性、变量或类型
        /// <summary>
        /// Overall result of the response, separate from each entry's own status.
        /// </summary>
        public  enum Status
        {
            SUCCESS=0,
            FAILURE=1,
        }
        
        
        public PBMissionDailyRewardResp.Status status { get; set; }
            /// <summary>
            /// Stays null on a new object until a Deserialize call creates it; Serialize writes
            /// nothing for a null list.
            /// </summary>
            public System.Collections.Generic.List<PBMissionDailyRewardResp.RewardItem> RewardsList { get; set; }    
        public enum CommandNo
        {
            /// <summary>
            /// The value that CmdNo returns, 150101.
            /// </summary>
            COMMAND_NO=150101
        }

        #endregion
		#region 序列化相关
		public static PBMissionDailyRewardResp Deserialize(System.IO.Stream stream)
		{
            PBMissionDailyRewardResp instance = new PBMissionDailyRewardResp();
            Deserialize(stream, instance);
			return instance;
		}
		
		public static PBMissionDailyRewardResp DeserializeLengthDelimited(System.IO.Stream stream)
		{
            PBMissionDailyRewardResp instance = new PBMissionDailyRewardResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBMissionDailyRewardResp DeserializeLength(System.IO.Stream stream, int length)
		{
            PBMissionDailyRewardResp instance = new PBMissionDailyRewardResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBMissionDailyRewardResp Deserialize(byte[] buffer)
        {
            PBMissionDailyRewardResp instance = new PBMissionDailyRewardResp();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
			return instance;
		}
		
		public static PBMissionDailyRewardResp Deserialize(byte[] buffer, PBMissionDailyRewardResp instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBMissionDailyRewardResp Deserialize(System.IO.Stream stream, PBMissionDailyRewardResp instance)
		{  
            // The list is created only when missing and is never cleared, so decoding twice into
            // the same object appends the second set of entries after the first.
            if (instance.RewardsList == null)
                instance.RewardsList = new System.Collections.Generic.List<PBMissionDailyRewardResp.RewardItem>();

				while (true)
				{
                    int field = stream.ReadByte();
					if (field == -1)
						break;
					  switch(field)
					  {
						case 8:
						{
							instance.status = (PBMissionDailyRewardResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
						// Tag 18 is field 2 with wire type 2. The entry's length prefix follows
						// and is read inside RewardItem.DeserializeLengthDelimited, which stops at
						// that entry's end and leaves the stream at the next outer tag.
						case 18:
						{
							instance.RewardsList.Add( PBMissionDailyRewardResp.RewardItem.DeserializeLengthDelimited(stream));
							continue;
						}
						default:
						{
							SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
							uint fieldNumber = key.Field;
							if (fieldNumber == 0)
								throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							continue;
						}
					  }
				}

                return instance;
            }
			public static PBMissionDailyRewardResp DeserializeLengthDelimited(System.IO.Stream stream, PBMissionDailyRewardResp instance)
			{  
            if (instance.RewardsList == null)
                instance.RewardsList = new System.Collections.Generic.List<PBMissionDailyRewardResp.RewardItem>();

				// Same bounded scheme as in RewardItem: the varint prefix plus the current
				// position gives the end offset that the loop must reach exactly.
				long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;
				while (true)
				{
					if (stream.Position >= limit){
						if (stream.Position == limit)
							break;
						else
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int field = stream.ReadByte();
					if (field == -1)
						throw new global::System.IO.EndOfStreamException();
					  switch(field)
					  {
						case 8:
						{
							instance.status = (PBMissionDailyRewardResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
						case 18:
						{
							instance.RewardsList.Add( PBMissionDailyRewardResp.RewardItem.DeserializeLengthDelimited(stream));
							continue;
						}
						default:
						{
							SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
							uint fieldNumber = key.Field;
							if (fieldNumber == 0)
								throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							continue;
						}
					  }
					}

					return instance;
				}
			public static PBMissionDailyRewardResp DeserializeLength(System.IO.Stream stream, int length, PBMissionDailyRewardResp instance)
			{  
            if (instance.RewardsList == null)
                instance.RewardsList = new System.Collections.Generic.List<PBMissionDailyRewardResp.RewardItem>();

				// Bounded by a caller-supplied length counted from the current position; entries
				// inside still carry their own prefixes.
				long limit = stream.Position + length;
				while (true)
				{
					if (stream.Position >= limit){
						if (stream.Position == limit)
							break;
						else
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int field = stream.ReadByte();
					if (field == -1)
						throw new global::System.IO.EndOfStreamException();
					  switch(field)
					  {
						case 8:
						{
							instance.status = (PBMissionDailyRewardResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						}
						case 18:
						{
							instance.RewardsList.Add( PBMissionDailyRewardResp.RewardItem.DeserializeLengthDelimited(stream));
							continue;
						}
						default:
						{
							SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
							uint fieldNumber = key.Field;
							if (fieldNumber == 0)
								throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							continue;
						}
					  }
					}

					return instance;
				}

			public static void Serialize(System.IO.Stream stream, PBMissionDailyRewardResp instance)
				 {
					 // The borrowed stream serves as a per-entry buffer, so each entry's size is
					 // known before its bytes reach the output.
					 System.IO.MemoryStream memStream = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
					 stream.WriteByte(8);
					 SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, ( ulong)instance.status);
	  
				     if (instance.RewardsList != null)
				     {
				         foreach(var element in instance.RewardsList)
				         { 
							 stream.WriteByte(18);
							 // Truncating before each entry drops the previous entry's bytes;
							 // without it the measured length would include stale data.
							 memStream.SetLength(0);
							PBMissionDailyRewardResp.RewardItem.Serialize(memStream, element);
							 // The length is measured after encoding and written before the body,
							 // which is the order DeserializeLengthDelimited reads.
							 uint length = (uint)memStream.Length;
						     SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
						     // GetBuffer returns the underlying array, which can be larger than
						     // the data, so only the first length bytes are copied.
						     stream.Write(memStream.GetBuffer(), 0, (int)length);
				         }
        
				     }
	  
					 SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memStream);
				 }
	
				 public static byte[] SerializeToBytes(PBMissionDailyRewardResp instance)
				 {
					using (var ms = new System.IO.MemoryStream())
					{
						Serialize(ms, instance);
						return ms.ToArray();
					}
				 }
	
				 public static void SerializeLengthDelimited(System.IO.Stream stream, PBMissionDailyRewardResp instance)
				 {
					byte[] buffer = SerializeToBytes(instance);
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
					stream.Write(buffer, 0, buffer.Length);
				 }
		#endregion

        /// <summary>
        /// The command number used for this message type, taken from the CommandNo enum.
        /// </summary>
        public override uint CmdNo
        {
            get{ return (uint)PBMissionDailyRewardResp.CommandNo.COMMAND_NO; }
        }

	    /// <summary>
	    /// Encodes this object with the static Serialize; MemoryStream.ToArray still returns the
	    /// contents after Close.
	    /// </summary>
	    public override byte[] Serializer()
	    {
	        using (var ms = new System.IO.MemoryStream())
	        {
	            Serialize(ms, this);
	            ms.Close();
	            return ms.ToArray();
	        }
	    }

	    /// <summary>
	    /// Decodes into this same object and returns it, so reward entries already in the list are
	    /// kept and new ones are appended.
	    /// </summary>
	    public override object Deserializer(byte[] i_Buffer)
	    {
	        return Deserialize(i_Buffer,this);
	    }
}

#endregion

}
#endregion Designer generated code
