/*
 * Carries one integer, RankingId, as protobuf field 1 under command number 52301. The PBBase
 * overrides Serializer and Deserializer route through the static Serialize and Deserialize(Stream,
 * instance). Serialize always writes the field, and the readers accept it anywhere among other
 * fields, which they skip. The three readers differ only in where they stop: at end of stream,
 * after a varint length prefix, or after a length given by the caller.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Pb
{
	[System.Serializable]
	public class PBPlayerRankingRec : PBBase
	{
		public PBPlayerRankingRec()
		{
		}

		#region Implement of PBBase
		public override UInt32 CmdNo
		{
		// Same value as CommandNo.COMMAND_NO.
		get { return 52301; }
		}
		#endregion

		#region Implement of ISilentOrbitProto
		public override byte[] Serializer()
		{
			using (MemoryStream m = new MemoryStream())
			{
				PBPlayerRankingRec.Serialize(m, this);
				m.Close();
				return m.ToArray();
			}
		}
		public override object Deserializer(byte[] i_Buffer)
		{
			// Overwrites RankingId on this object only if the buffer contains field 1; otherwise
			// the previous value stays.
			return Deserialize(i_Buffer, this);
		}
		#endregion
		
		/// <summary>Player ranking</summary>
		public int RankingId { get; set; }
		
		public static PBPlayerRankingRec Deserialize(Stream stream)
		{
			PBPlayerRankingRec instance = new PBPlayerRankingRec();
			PBPlayerRankingRec.Deserialize(stream, instance);
			return instance;
		}
		
		public static PBPlayerRankingRec DeserializeLengthDelimited(Stream stream)
		{
			PBPlayerRankingRec instance = new PBPlayerRankingRec();
			PBPlayerRankingRec.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBPlayerRankingRec DeserializeLength(Stream stream, int length)
		{
			PBPlayerRankingRec instance = new PBPlayerRankingRec();
			PBPlayerRankingRec.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBPlayerRankingRec Deserialize(byte[] buffer)
		{
			PBPlayerRankingRec instance = new PBPlayerRankingRec();
			using (MemoryStream ms = new MemoryStream(buffer))
				PBPlayerRankingRec.Deserialize(ms, instance);
			return instance;
		}
		
		public static PBPlayerRankingRec Deserialize(byte[] buffer, PBPlayerRankingRec instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
				PBPlayerRankingRec.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// End of stream is the normal finish, and a RankingId repeated in the data keeps the last
		/// value.
		/// </summary>
		public static PBPlayerRankingRec Deserialize(Stream stream, PBPlayerRankingRec instance)
		{
			while (true)
			{
				int i = stream.ReadByte();
				switch(i)
				{
					case -1:
						return instance;
					// Tag 8 means field 1 with varint wire type.
					case 8:
						// The 64-bit read is cut to its low 32 bits, which restores negative
						// values written by Serialize. For example, -1 goes out as
						// 0xFFFFFFFFFFFFFFFF and comes back as -1.
						instance.RankingId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)i, stream);
						if(key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}

		public static PBPlayerRankingRec DeserializeLengthDelimited(Stream stream, PBPlayerRankingRec instance)
		{
			// The absolute end offset is the prefix plus the Position after the prefix. For
			// example, a prefix of 2 read ending at Position 10 gives limit 12, enough for the
			// bytes 08 05.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						return instance;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int i = stream.ReadByte();
				switch(i)
				{
					// Running out of data before limit is an error here, unlike in the unbounded
					// reader.
					case -1:
						throw new System.IO.EndOfStreamException();
					case 8:
						instance.RankingId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)i, stream);
						if(key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}
		
		public static PBPlayerRankingRec DeserializeLength(Stream stream, int length, PBPlayerRankingRec instance)
		{
			// Same bounds checks as the length-delimited reader, but the caller gives the length.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						return instance;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int i = stream.ReadByte();
				switch(i)
				{
					case -1:
						throw new System.IO.EndOfStreamException();
					case 8:
						instance.RankingId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)i, stream);
						if(key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}

		public static void Serialize(Stream stream, PBPlayerRankingRec instance)
		{
			MemoryStream MsSerializeStack = ProtocolParser.Stack.Pop();
			
			// The field is written even when RankingId is 0, as the two bytes 08 00. A RankingId
			// of 300 becomes 08 AC 02.
			stream.WriteByte(0x8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.RankingId);
			ProtocolParser.Stack.Push(MsSerializeStack);
		}
		
		public static byte[] SerializeToBytes(PBPlayerRankingRec instance)
		{
			using (var ms = new MemoryStream())
			{
				PBPlayerRankingRec.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PBPlayerRankingRec instance)
		{
			// The body is built first so its byte count can be written as the varint prefix ahead
			// of it.
			byte[] buffer = PBPlayerRankingRec.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			stream.Write(buffer , 0, buffer.Length);
		}
		
		public enum CommandNo
		{
			COMMAND_NO = 52301
		}
	}

	
}
