/*
 * Encodes and decodes a dispatch response message in protocol buffer wire format, together with a
 * nested rank rating record that appears as a repeated field inside it. Each class offers three
 * decode paths: one reads until the stream ends, one reads a varint length prefix first, and one
 * takes a length from the caller. All three share the same key switch. Encoding writes fields in
 * ascending field number. The outer message embeds each rank record by measuring it in a pooled
 * scratch stream and then writing its length before its bytes. CmdNo, Serializer and Deserializer
 * connect the message to PBBase so generic code can send and receive it.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Pb {
	[System.Serializable]
	public class PBDispatchResp : PBBase {
	#region instance
		public PBDispatchResp() {
		}
	#endregion

		[System.Serializable]
		public class RankRatingData {
		#region instance
			public RankRatingData() {
			}
		#endregion

		#region Deserialize
			
			/// <summary>
			/// Treats everything left in the stream as one record. Inside a larger message use
			/// DeserializeLengthDelimited instead, or this would swallow the following fields.
			/// </summary>
			public static Pb.PBDispatchResp.RankRatingData Deserialize(Stream stream)
			{
				Pb.PBDispatchResp.RankRatingData instance = new Pb.PBDispatchResp.RankRatingData();
				Deserialize(stream, instance);
				return instance;
			}
			
			public static Pb.PBDispatchResp.RankRatingData DeserializeLengthDelimited(Stream stream)
			{
				Pb.PBDispatchResp.RankRatingData instance = new Pb.PBDispatchResp.RankRatingData();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}
	
			/// <summary>
			/// Bounds the read by a length the caller already knows, rather than by a prefix in the
			/// stream.
			/// </summary>
			public static Pb.PBDispatchResp.RankRatingData DeserializeLength(Stream stream, int length)
			{
				Pb.PBDispatchResp.RankRatingData instance = new Pb.PBDispatchResp.RankRatingData();
				DeserializeLength(stream, length, instance);
				return instance;
			}
	
			public static Pb.PBDispatchResp.RankRatingData Deserialize(byte[] buffer)
			{
				Pb.PBDispatchResp.RankRatingData instance = new Pb.PBDispatchResp.RankRatingData();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
	
	        /// <summary>
	        /// Fills an existing instance, so fields absent from the buffer keep whatever values
	        /// the instance already had.
	        /// </summary>
	        public static Pb.PBDispatchResp.RankRatingData Deserialize(byte[] buffer, Pb.PBDispatchResp.RankRatingData instance)
	        {
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
	        }
			
			/// <summary>
			/// Stops cleanly only at end of stream. When the same field appears more than once, the
			/// last value read wins.
			/// </summary>
			public static Pb.PBDispatchResp.RankRatingData Deserialize(Stream stream, Pb.PBDispatchResp.RankRatingData instance)
			{
				System.IO.BinaryReader br = new System.IO.BinaryReader(stream);
				while (true)
				{
					// Every key this record knows fits in one byte, because field numbers up to 15
					// give keys below 128. A single ReadByte can therefore match them directly.
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					
				
					switch (keyByte)
					{
						// Key 8 is (1 << 3) | 0, field 1 as a varint. The cast undoes the ulong
						// cast in Serialize, so Rank -1 travels as 18446744073709551615 in ten
						// bytes and comes back as -1.
						case 8:
							instance.Rank = (int) ProtocolParser.ReadUInt64(stream);
						continue;
						// Key 21 is (2 << 3) | 5, a fixed 32-bit value. BinaryReader.ReadSingle
						// consumes exactly four little-endian bytes, which is how protobuf stores
						// a float.
						case 21:
							instance.MinRating = br.ReadSingle();
						continue;
						// Key 29 is (3 << 3) | 5, the second float, read the same way.
						case 29:
							instance.MaxRating = br.ReadSingle();
						continue;
					}
					
					// An unmatched byte may be the first byte of a longer varint key, so ReadKey
					// reads the rest of it. Field 0 cannot occur in valid data. SkipKey consumes
					// the value according to its wire type, so the following keys stay aligned.
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
				}
				
				return instance;
			}
			
			public static Pb.PBDispatchResp.RankRatingData DeserializeLengthDelimited(Stream stream, Pb.PBDispatchResp.RankRatingData instance)
			{
				System.IO.BinaryReader br = new System.IO.BinaryReader(stream);
				// The prefix counts bytes after itself, so it is added to the position reached
				// after reading it. A prefix of 12 read ending at position 5 gives a limit of 17.
				long limit = ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;
				while (true)
				{
					// Landing exactly on the limit ends the record. Landing past it means a value
					// ran across the boundary, which is reported as an error instead of silently
					// consuming the parent's bytes.
					if (stream.Position >= limit)
					{
						if (stream.Position == limit)
							break;
						else
							throw new ProtocolBufferException("Read past max limit");
					}
					
					int keyByte = stream.ReadByte();
					// Running out of stream before the limit means the data was truncated, unlike
					// the unbounded Deserialize, which treats end of stream as normal.
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					switch (keyByte)
					{
						case 8:
							instance.Rank = (int) ProtocolParser.ReadUInt64(stream);
						continue;
						case 21:
							instance.MinRating = br.ReadSingle();
						continue;
						case 29:
							instance.MaxRating = br.ReadSingle();
						continue;
					}
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
				}
				
				return instance;
			}
			
			public static Pb.PBDispatchResp.RankRatingData DeserializeLength(Stream stream, int length, Pb.PBDispatchResp.RankRatingData instance)
			{
				System.IO.BinaryReader br = new System.IO.BinaryReader(stream);
				// Needs a stream that reports Position, since the limit is an absolute offset.
				long limit = stream.Position + length;
				while (true)
				{
					if (stream.Position >= limit)
					{
						if (stream.Position == limit)
							break;
						else
							throw new ProtocolBufferException("Read past max limit");
					}
					
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					switch (keyByte)
					{
						case 8:
							instance.Rank = (int) ProtocolParser.ReadUInt64(stream);
						continue;
						case 21:
							instance.MinRating = br.ReadSingle();
						continue;
						case 29:
							instance.MaxRating = br.ReadSingle();
						continue;
					}
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
				}
				
				return instance;
			}
			
		#endregion

		#region Serialize
			
			/// <summary>
			/// Writes all three fields unconditionally, zeros included. A decoded record therefore
			/// always has every field set, never left at a default through omission.
			/// </summary>
			public static void Serialize(Stream stream, Pb.PBDispatchResp.RankRatingData instance)
			{
				System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);
				var memStream = ProtocolParser.Stack.Pop();
				
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.Rank);
				stream.WriteByte(21);
				bw.Write(instance.MinRating);
				stream.WriteByte(29);
				bw.Write(instance.MaxRating);
				ProtocolParser.Stack.Push(memStream);
			}
			
	
			public static byte[] SerializeToBytes(Pb.PBDispatchResp.RankRatingData instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			/// <summary>
			/// Writes the body size as a varint ahead of the body. A 12-byte record gets the single
			/// prefix byte 0x0C, which DeserializeLengthDelimited reads back as its limit.
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, Pb.PBDispatchResp.RankRatingData instance)
			{
				byte[] buffer = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
				stream.Write(buffer, 0, buffer.Length);
			}
		#endregion


		#region Properties
			/// <summary>
			/// Written as a varint. Negative values take ten bytes on the wire.
			/// </summary>
			public int Rank { get; set; }
			public float MinRating { get; set; }
			public float MaxRating { get; set; }
		#endregion
		} //END CLASS
		
		#region Deserialize
		
		/// <summary>
		/// Top-level entry point: reads to the end of the stream, so the stream must hold exactly
		/// one message.
		/// </summary>
		public static Pb.PBDispatchResp Deserialize(Stream stream)
		{
			Pb.PBDispatchResp instance = new Pb.PBDispatchResp();
			Deserialize(stream, instance);
			return instance;
		}
		
		
		public static Pb.PBDispatchResp DeserializeLengthDelimited(Stream stream)
		{
			Pb.PBDispatchResp instance = new Pb.PBDispatchResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
	
		public static Pb.PBDispatchResp DeserializeLength(Stream stream, int length)
		{
			Pb.PBDispatchResp instance = new Pb.PBDispatchResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
	
		public static Pb.PBDispatchResp Deserialize(byte[] buffer)
		{
			Pb.PBDispatchResp instance = new Pb.PBDispatchResp();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
        public static Pb.PBDispatchResp Deserialize(byte[] buffer, Pb.PBDispatchResp instance)
        {
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
        }

        /// <summary>
        /// The list is created only when null, so repeated field 11 entries append. Decoding twice
        /// into the same instance doubles the list, while scalar fields just take the later values.
        /// </summary>
        public static Pb.PBDispatchResp Deserialize(Stream stream, Pb.PBDispatchResp instance)
		{
			if (instance.RankRatingDataList == null)
				instance.RankRatingDataList = new List<Pb.PBDispatchResp.RankRatingData>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
			
				switch (keyByte)
				{
					// Keys 10 through 74 in steps of 8 are fields 1 to 9 with wire type 2. Each is
					// read as a length-prefixed UTF-8 string.
					case 10:
						instance.WebRequestHostDomain = ProtocolParser.ReadString(stream);
					continue;
					case 18:
						instance.AssetBundleDomain = ProtocolParser.ReadString(stream);
					continue;
					case 26:
						instance.InfomationUrl = ProtocolParser.ReadString(stream);
					continue;
					case 34:
						instance.HelpUrl = ProtocolParser.ReadString(stream);
					continue;
					case 42:
						instance.SettlementLawUrl = ProtocolParser.ReadString(stream);
					continue;
					case 50:
						instance.TransactionLawUrl = ProtocolParser.ReadString(stream);
					continue;
					case 58:
						instance.TermsOfServiceUrl = ProtocolParser.ReadString(stream);
					continue;
					case 66:
						instance.ContactUsUrl = ProtocolParser.ReadString(stream);
					continue;
					case 74:
						instance.PhotonServerDomain = ProtocolParser.ReadString(stream);
					continue;
					// Key 80 is field 10 as a varint, cast back to int the same way as Rank.
					case 80:
						instance.BattleRoyalWaitTime = (int) ProtocolParser.ReadUInt64(stream);
					continue;
					// Key 90 is field 11 with wire type 2. Each occurrence is one list element
					// carrying its own length prefix, so the nested reader stops at its own limit
					// and control returns here.
					case 90:
						instance.RankRatingDataList.Add(Pb.PBDispatchResp.RankRatingData.DeserializeLengthDelimited(stream));
					continue;
					// Keys 96, 104 and 112 are fields 12, 13 and 14, all varints cast to int.
					case 96:
						instance.BattleRoyalRoomCloseTime = (int) ProtocolParser.ReadUInt64(stream);
					continue;
					case 104:
						instance.BattleRoyalSceneChangeTime = (int) ProtocolParser.ReadUInt64(stream);
					continue;
					case 112:
						instance.BattleRoyalFieldCreateTime = (int) ProtocolParser.ReadUInt64(stream);
					continue;
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}
		
		/// <summary>
		/// Same switch as Deserialize, but bounded by a varint length prefix. This lets the message
		/// sit inside a larger stream.
		/// </summary>
		public static Pb.PBDispatchResp DeserializeLengthDelimited(Stream stream, Pb.PBDispatchResp instance)
		{
			if(instance.RankRatingDataList == null)
				instance.RankRatingDataList = new List<Pb.PBDispatchResp.RankRatingData>();
			// The limit is computed before any field is read. Nested RankRatingData reads advance
			// the same stream, so they count toward this limit.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						instance.WebRequestHostDomain = ProtocolParser.ReadString(stream);
					continue;
					case 18:
						instance.AssetBundleDomain = ProtocolParser.ReadString(stream);
					continue;
					case 26:
						instance.InfomationUrl = ProtocolParser.ReadString(stream);
					continue;
					case 34:
						instance.HelpUrl = ProtocolParser.ReadString(stream);
					continue;
					case 42:
						instance.SettlementLawUrl = ProtocolParser.ReadString(stream);
					continue;
					case 50:
						instance.TransactionLawUrl = ProtocolParser.ReadString(stream);
					continue;
					case 58:
						instance.TermsOfServiceUrl = ProtocolParser.ReadString(stream);
					continue;
					case 66:
						instance.ContactUsUrl = ProtocolParser.ReadString(stream);
					continue;
					case 74:
						instance.PhotonServerDomain = ProtocolParser.ReadString(stream);
					continue;
					case 80:
						instance.BattleRoyalWaitTime = (int) ProtocolParser.ReadUInt64(stream);
					continue;
					case 90:
						instance.RankRatingDataList.Add(Pb.PBDispatchResp.RankRatingData.DeserializeLengthDelimited(stream));
					continue;
					case 96:
						instance.BattleRoyalRoomCloseTime = (int) ProtocolParser.ReadUInt64(stream);
					continue;
					case 104:
						instance.BattleRoyalSceneChangeTime = (int) ProtocolParser.ReadUInt64(stream);
					continue;
					case 112:
						instance.BattleRoyalFieldCreateTime = (int) ProtocolParser.ReadUInt64(stream);
					continue;
				}
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}
		
		/// <summary>
		/// Same as DeserializeLengthDelimited, except the byte count comes from the caller and the
		/// stream holds no prefix.
		/// </summary>
		public static Pb.PBDispatchResp DeserializeLength(Stream stream, int length, Pb.PBDispatchResp instance)
		{
			if(instance.RankRatingDataList == null)
				instance.RankRatingDataList = new List<Pb.PBDispatchResp.RankRatingData>();
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						instance.WebRequestHostDomain = ProtocolParser.ReadString(stream);
					continue;
					case 18:
						instance.AssetBundleDomain = ProtocolParser.ReadString(stream);
					continue;
					case 26:
						instance.InfomationUrl = ProtocolParser.ReadString(stream);
					continue;
					case 34:
						instance.HelpUrl = ProtocolParser.ReadString(stream);
					continue;
					case 42:
						instance.SettlementLawUrl = ProtocolParser.ReadString(stream);
					continue;
					case 50:
						instance.TransactionLawUrl = ProtocolParser.ReadString(stream);
					continue;
					case 58:
						instance.TermsOfServiceUrl = ProtocolParser.ReadString(stream);
					continue;
					case 66:
						instance.ContactUsUrl = ProtocolParser.ReadString(stream);
					continue;
					case 74:
						instance.PhotonServerDomain = ProtocolParser.ReadString(stream);
					continue;
					case 80:
						instance.BattleRoyalWaitTime = (int) ProtocolParser.ReadUInt64(stream);
					continue;
					case 90:
						instance.RankRatingDataList.Add(Pb.PBDispatchResp.RankRatingData.DeserializeLengthDelimited(stream));
					continue;
					case 96:
						instance.BattleRoyalRoomCloseTime = (int) ProtocolParser.ReadUInt64(stream);
					continue;
					case 104:
						instance.BattleRoyalSceneChangeTime = (int) ProtocolParser.ReadUInt64(stream);
					continue;
					case 112:
						instance.BattleRoyalFieldCreateTime = (int) ProtocolParser.ReadUInt64(stream);
					continue;
				}
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}
		
		#endregion
		
		#region Serialize
		
		/// <summary>
		/// Writes required strings first, then optional strings only when non-null. The four ints
		/// are written every time and list elements once each, all in field number order.
		/// </summary>
		public static void Serialize(Stream stream, Pb.PBDispatchResp instance)
		{
			// Scratch stream from a shared pool, used to measure each list element before its
			// length is written. It goes back to the pool at the end.
			var memStream = ProtocolParser.Stack.Pop();
			
			// WebRequestHostDomain and AssetBundleDomain must be non-null. A null
			// AssetBundleDomain is detected only after field 1 has already reached the stream.
			if(instance.WebRequestHostDomain == null)
				throw new ArgumentNullException("WebRequestHostDomain", "Required by proto specification.");
			stream.WriteByte(10);
			ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.WebRequestHostDomain));
			
			if(instance.AssetBundleDomain == null)
				throw new ArgumentNullException("AssetBundleDomain", "Required by proto specification.");
			stream.WriteByte(18);
			ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.AssetBundleDomain));
			
			// A null optional string is left out entirely. An empty string is still written, as
			// the key followed by a zero length.
			if(instance.InfomationUrl != null)
			{
				stream.WriteByte(26);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.InfomationUrl));
			}
		
			if(instance.HelpUrl != null)
			{
				stream.WriteByte(34);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.HelpUrl));
			}
		
			if(instance.SettlementLawUrl != null)
			{
				stream.WriteByte(42);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.SettlementLawUrl));
			}
		
			if(instance.TransactionLawUrl != null)
			{
				stream.WriteByte(50);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.TransactionLawUrl));
			}
		
			if(instance.TermsOfServiceUrl != null)
			{
				stream.WriteByte(58);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.TermsOfServiceUrl));
			}
		
			if(instance.ContactUsUrl != null)
			{
				stream.WriteByte(66);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.ContactUsUrl));
			}
		
			if(instance.PhotonServerDomain != null)
			{
				stream.WriteByte(74);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.PhotonServerDomain));
			}
		
			// Ints are written even when zero. A negative value is cast to ulong and becomes a
			// ten-byte varint.
			stream.WriteByte(80);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BattleRoyalWaitTime);
			
			// A null list and an empty list both produce no field 11 bytes. Either one decodes
			// back as an empty list.
			if (instance.RankRatingDataList != null)
			{
				foreach (var i in instance.RankRatingDataList)
				{
				stream.WriteByte(90);
					// Resetting the length lets the scratch stream be reused for each element.
					// GetBuffer returns the whole underlying array, which may be larger, so only
					// the first sizei bytes are copied.
					memStream.SetLength(0);
					Pb.PBDispatchResp.RankRatingData.Serialize(memStream, i);
					uint sizei = (uint)memStream.Length;
					ProtocolParser.WriteUInt32(stream, sizei);
					stream.Write(memStream.GetBuffer(), 0, (int)sizei);
				}
			}
		
			stream.WriteByte(96);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BattleRoyalRoomCloseTime);
		
			stream.WriteByte(104);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BattleRoyalSceneChangeTime);
		
			stream.WriteByte(112);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BattleRoyalFieldCreateTime);
			ProtocolParser.Stack.Push(memStream);
		}
		

		/// <summary>
		/// Serializes into a fresh MemoryStream and returns a trimmed copy of exactly the bytes
		/// written.
		/// </summary>
		public static byte[] SerializeToBytes(Pb.PBDispatchResp instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// The outer length prefix uses the same varint scheme as nested records. A 300-byte
		/// message gets the two prefix bytes AC 02.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, Pb.PBDispatchResp instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	#endregion


	#region Properties
		public string WebRequestHostDomain { get; set; }
		public string AssetBundleDomain { get; set; }
		public string InfomationUrl { get; set; }
		public string HelpUrl { get; set; }
		public string SettlementLawUrl { get; set; }
		public string TransactionLawUrl { get; set; }
		public string TermsOfServiceUrl { get; set; }
		public string ContactUsUrl { get; set; }
		public string PhotonServerDomain { get; set; }
		public int BattleRoyalWaitTime { get; set; }
		/// <summary>
		/// Field 11. Decoding never leaves it null, while encoding accepts null as no elements.
		/// </summary>
		public List<Pb.PBDispatchResp.RankRatingData> RankRatingDataList { get; set; }
		public int BattleRoyalRoomCloseTime { get; set; }
		public int BattleRoyalSceneChangeTime { get; set; }
		public int BattleRoyalFieldCreateTime { get; set; }
	#endregion

    #region CommandNo
    /// <summary>
    /// The only command number, which CmdNo reports for this message type.
    /// </summary>
    public enum CommandNo
    {
        COMMAND_NO = 1011,
    }
    #endregion

    #region CommandNo 取得メソッド
    public override uint CmdNo
    {
        get { return (uint)CommandNo.COMMAND_NO; }
    }

    /// <summary>
    /// MemoryStream.ToArray still returns the contents after Close, so the bytes survive the close
    /// and the disposal at the end of the using block.
    /// </summary>
    public override byte[] Serializer()
    {
        using (var ms = new MemoryStream())
        {
            Serialize(ms, this);
            ms.Close();
            return ms.ToArray();
        }
    }

    // Buffer -> Instance
    public override object Deserializer(byte[] i_Buffer)
    {
        // Decodes into this object itself rather than a new one, and returns it. Earlier list
        // entries remain, and new ones are appended after them.
        return PBDispatchResp.Deserialize(i_Buffer, this);
    }
    #endregion
} //END CLASS

} //END NAMESPACE
