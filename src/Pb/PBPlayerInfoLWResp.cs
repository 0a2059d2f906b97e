/*
 * Encodes and decodes a protocol-buffer message with seven varint fields: a Status, five int
 * counters and a long that GetDesc formats through PBStrBase.GetDateTime. The three Deserialize
 * loops read one tag byte at a time. They switch on the known tags, skip unknown fields by wire
 * type and reject field number 0. They differ only in where they stop: at the end of the stream,
 * at the end given by a varint length prefix, or at a byte count the caller gives. Serialize
 * writes every field in field order. The PBBase overrides Serializer and Deserializer route
 * through these statics, and GetDesc renders the values as one line of text.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pb{
	[System.Serializable]
	public class PBPlayerInfoLWResp : PBBase {
		public PBPlayerInfoLWResp () {

		}
	
		public static PBPlayerInfoLWResp Deserialize(Stream stream){
			PBPlayerInfoLWResp instance = new PBPlayerInfoLWResp();
			Deserialize(stream, instance);
			return instance;
		}
	
		public static PBPlayerInfoLWResp DeserializeLengthDelimited(Stream stream)
		{
			PBPlayerInfoLWResp instance = new PBPlayerInfoLWResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
	
		public static PBPlayerInfoLWResp DeserializeLength(Stream stream, int length)
		{
			PBPlayerInfoLWResp instance = new PBPlayerInfoLWResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
	
		public static PBPlayerInfoLWResp Deserialize(byte[] buffer)
		{
			PBPlayerInfoLWResp instance = new PBPlayerInfoLWResp();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		public static PBPlayerInfoLWResp Deserialize(byte[] buffer, PBPlayerInfoLWResp instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		public static PBPlayerInfoLWResp Deserialize(Stream stream, PBPlayerInfoLWResp instance)
		{
			while (true)
			{
				int field = stream.ReadByte();
				if (field == -1)
					break;
				// Each known tag is a single byte equal to the field number times 8 plus wire type
				// 0 (varint). For example, 8 is field 1 and 56 is field 7. A match reads the
				// varint and continues, so only other tags reach the skipping code below.
				switch (field)
				{
						case 8:
					// The number is cast without a range check, so a value other than 1 or 2
					// becomes an unnamed Status.
					instance.status = (PBPlayerInfoLWResp.Status) ProtocolParser.ReadUInt64(stream);
						continue;
						case 16:
					
							// The 64-bit varint is cut to its low 32 bits. A negative int that
							// Serialize wrote as a sign-extended ulong therefore reads back
							// unchanged. For example, -1 is sent as 0xFFFFFFFFFFFFFFFF and its low
							// 32 bits give -1 again.
							instance.Medal = (int)ProtocolParser.ReadUInt64(stream);
						continue;
						case 24:
					
							instance.GiftGold = (int)ProtocolParser.ReadUInt64(stream);
						continue;
						case 32:
					
							instance.BuyGold = (int)ProtocolParser.ReadUInt64(stream);
						continue;
						case 40:
					
							instance.Stamina = (int)ProtocolParser.ReadUInt64(stream);
						continue;
						case 48:
					
							instance.MaxStamina = (int)ProtocolParser.ReadUInt64(stream);
						continue;
						case 56:
					
							instance.StaminaRecoverTime = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
						var key = ProtocolParser.ReadKey((byte)field, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}

		public static PBPlayerInfoLWResp DeserializeLengthDelimited(Stream stream, PBPlayerInfoLWResp instance)
		{
			// The end is absolute. For example, a prefix of 12 read from position 0 leaves
			// position 1, so the loop stops at 13.
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int field = stream.ReadByte();
				if (field == -1)
					throw new EndOfStreamException();

				switch (field)
				{
						case 8:
					instance.status = (PBPlayerInfoLWResp.Status) ProtocolParser.ReadUInt64(stream);
						continue;
						case 16:
					
							instance.Medal = (int)ProtocolParser.ReadUInt64(stream);
						continue;
						case 24:
					
							instance.GiftGold = (int)ProtocolParser.ReadUInt64(stream);
						continue;
						case 32:
					
							instance.BuyGold = (int)ProtocolParser.ReadUInt64(stream);
						continue;
						case 40:
					
							instance.Stamina = (int)ProtocolParser.ReadUInt64(stream);
						continue;
						case 48:
					
							instance.MaxStamina = (int)ProtocolParser.ReadUInt64(stream);
						continue;
						case 56:
					
							instance.StaminaRecoverTime = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
						var key = ProtocolParser.ReadKey((byte)field, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
			}
			// A value that straddles the end leaves the position past the limit, and that is
			// reported instead of accepted.
			if (stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");

			return instance;
		}

		public static PBPlayerInfoLWResp DeserializeLength(Stream stream, int length, PBPlayerInfoLWResp instance)
		{
			// The caller supplies the byte count, so no prefix is read.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int field = stream.ReadByte();
				if (field == -1)
					throw new EndOfStreamException();

				switch (field)
				{
						case 8:
					instance.status = (PBPlayerInfoLWResp.Status) ProtocolParser.ReadUInt64(stream);
						continue;
						case 16:
					
							instance.Medal = (int)ProtocolParser.ReadUInt64(stream);
						continue;
						case 24:
					
							instance.GiftGold = (int)ProtocolParser.ReadUInt64(stream);
						continue;
						case 32:
					
							instance.BuyGold = (int)ProtocolParser.ReadUInt64(stream);
						continue;
						case 40:
					
							instance.Stamina = (int)ProtocolParser.ReadUInt64(stream);
						continue;
						case 48:
					
							instance.MaxStamina = (int)ProtocolParser.ReadUInt64(stream);
						continue;
						case 56:
					
							instance.StaminaRecoverTime = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
						var key = ProtocolParser.ReadKey((byte)field, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");

			return instance;
		}

		/// <summary>
		/// This defaults to 0, which is neither SUCCESS nor FAILURE, until it is set or decoded.
		/// </summary>
		public PBPlayerInfoLWResp.Status status{ get; set; }
			
				
		public int Medal{ get; set; }
			
				
		public int GiftGold{ get; set; }
			
				
		public int BuyGold{ get; set; }
			
				
		public int Stamina{ get; set; }
			
				
		public int MaxStamina{ get; set; }
			
				
		public long StaminaRecoverTime{ get; set; }
			
				
		/// <summary>
		/// Every field is written, zeros included, as its one-byte tag followed by a varint. A
		/// reader therefore always sees all seven tags, in order from 8 to 56.
		/// </summary>
		public static void Serialize(Stream stream, PBPlayerInfoLWResp instance)
		{
			var msField = ProtocolParser.Stack.Pop();
							stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
							stream.WriteByte(16);
				// Casting an int to ulong sign-extends, so a negative value is written as a
				// ten-byte varint instead of five.
				ProtocolParser.WriteUInt64(stream, (ulong)(instance.Medal));
							stream.WriteByte(24);
				ProtocolParser.WriteUInt64(stream, (ulong)(instance.GiftGold));
							stream.WriteByte(32);
				ProtocolParser.WriteUInt64(stream, (ulong)(instance.BuyGold));
							stream.WriteByte(40);
				ProtocolParser.WriteUInt64(stream, (ulong)(instance.Stamina));
							stream.WriteByte(48);
				ProtocolParser.WriteUInt64(stream, (ulong)(instance.MaxStamina));
							stream.WriteByte(56);
				// StaminaRecoverTime is a long, so a negative value is also written as a ten-byte
				// varint.
				ProtocolParser.WriteUInt64(stream, (ulong)(instance.StaminaRecoverTime));
						ProtocolParser.Stack.Push(msField);
		}

		
		public static byte[] SerializeToBytes(PBPlayerInfoLWResp instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, PBPlayerInfoLWResp instance)
		{
		    // The body is encoded first so that its byte count can be written as a varint prefix
		    // ahead of it.
		    var data = SerializeToBytes(instance);
		    ProtocolParser.WriteUInt32(stream, (uint) data.Length);
		    stream.Write(data, 0, data.Length);
		}

		public enum CommandNo{
			COMMAND_NO=100801,
		}
		public override uint CmdNo{
			get{
				return (uint)CommandNo.COMMAND_NO;
			}
		}
		/// <summary>
		/// Only 1 and 2 have names. The default of 0 and any other decoded number print as plain
		/// numbers.
		/// </summary>
		public enum Status {
			SUCCESS = 1,
			FAILURE = 2,
		}
	

		public override byte[] Serializer (){
			using (var ms = new MemoryStream() ) {
				Serialize(ms, this);
				ms.Close();
				return ms.ToArray();
			}
		}

		/// <summary>
		/// This decodes into this object, so fields absent from the buffer keep their current
		/// values.
		/// </summary>
		public override object Deserializer (byte[] i_Buffer){
			return Deserialize(i_Buffer,this);
		}

		/// <summary>
		/// Builds a single line of labelled values ending in a newline. StaminaRecoverTime is
		/// passed through PBStrBase.GetDateTime instead of being shown as a raw number.
		/// </summary>
		public override string GetDesc(){
			StringBuilder v_sb = new StringBuilder();

			return v_sb
				.Append("Status: " + status)
				.Append(" Medal: " + Medal)
				.Append(" GiftGold: " + GiftGold)
				.Append(" BuyGold: " + BuyGold)
				.Append(" Stamina: " + Stamina)
				.Append(" MaxStamina: " + MaxStamina)
				.Append(" StaminaRecover: " + PBStrBase.GetDateTime(StaminaRecoverTime))
				.Append("\n")
				.ToString();
		}

	}

}
