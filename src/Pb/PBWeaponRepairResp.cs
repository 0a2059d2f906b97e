/*
 * Holds a repair reply with a status, start and end tick values, a character id and a slot index,
 * and converts it to and from protocol buffer bytes. Every Deserialize overload funnels into one
 * of two loops: one reads until the stream ends, the other until a given byte count is used up.
 * Each field travels as a one-byte tag followed by a varint, and Serialize always writes all five.
 * Serializer and Deserializer plug these into the PBBase contract, keyed by CmdNo.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
	[global::System.Serializable]
	public class PBWeaponRepairResp : PBBase
	{
		public PBWeaponRepairResp() {}

		public static PBWeaponRepairResp Deserialize(System.IO.Stream stream)
		{
			PBWeaponRepairResp instance = new PBWeaponRepairResp();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBWeaponRepairResp DeserializeLengthDelimited(System.IO.Stream stream)
		{
			PBWeaponRepairResp instance = new PBWeaponRepairResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBWeaponRepairResp DeserializeLength(System.IO.Stream stream, int length)
		{
			PBWeaponRepairResp instance = new PBWeaponRepairResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBWeaponRepairResp Deserialize(byte[] buffer)
		{
			PBWeaponRepairResp instance = new PBWeaponRepairResp();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBWeaponRepairResp Deserialize(byte[] buffer, PBWeaponRepairResp instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		/// <summary>
		/// Reads tags until end of stream; fields already set on instance keep their values unless
		/// the stream carries them, and a repeated tag overwrites the earlier value.
		/// </summary>
		public static PBWeaponRepairResp Deserialize(System.IO.Stream stream, PBWeaponRepairResp instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					
					// A tag byte is the field number shifted left three bits plus wire type 0
					// (varint): 8 is field 1 and 40 is field 5.
					case 8:
						// The varint is cut to int before the enum cast, so a value such as 7 is
						// stored even though no member names it.
						instance.status = (Pb.PBWeaponRepairResp.Status)(int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.RepairStartDate = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.RepairEndDate = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.SlotIndex = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				
				// Bytes not matched above are parsed as a full key, so unknown fields, or known
				// ones sent with another wire type, are skipped instead of failing.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field)
				{
					case 0:
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					default:
						ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			return instance;
		}

		public static PBWeaponRepairResp DeserializeLengthDelimited(System.IO.Stream stream, PBWeaponRepairResp instance)
		{
			// The prefix is a varint byte count, and the message body then runs from the current
			// Position for that many bytes.
			long length = ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}
		

		public static PBWeaponRepairResp DeserializeLength(System.IO.Stream stream, int length, PBWeaponRepairResp instance)
		{
			// Needs a stream that reports Position; a field that runs past limit ends in an
			// exception instead of silently reading into the next message.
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
				// Running out of bytes inside the declared length is an error here, unlike the
				// unbounded loop, where end of stream is the normal stop.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					
					case 8:
						instance.status = (Pb.PBWeaponRepairResp.Status)(int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.RepairStartDate = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.RepairEndDate = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.SlotIndex = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field)
				{
					case 0:
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					default:
						ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			return instance;
		}
		public static void Serialize(System.IO.Stream stream, PBWeaponRepairResp instance)
		{
			var msField = ProtocolParser.Stack.Pop();

			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.status);


			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.RepairStartDate);


			stream.WriteByte(24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.RepairEndDate);


			stream.WriteByte(32);
			// A negative int becomes a ten-byte varint through the ulong cast; on reading, the
			// (int) cast keeps the low 32 bits, so -1 comes back as -1.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacterId);


			stream.WriteByte(40);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.SlotIndex);

            ProtocolParser.Stack.Push(msField);
        }
		
		public static byte[] SerializeToBytes(PBWeaponRepairResp instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(System.IO.Stream stream, PBWeaponRepairResp instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			// This length prefix is what DeserializeLengthDelimited reads first.
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
	
		public enum CommandNo
		{
			COMMAND_NO = 40311
		}
		

        public enum Status
		{
			SUCCESS = 1,
			ERROR_DONT_HAVE_ENOUGH_MEDAL = 2,
			ERROR_WEAPON_IS_REPAIR_RISE = 3,
			ERROR_WEAPON_IS_NOT_FOUND = 4,
			FAILURE = 5
		}
		
			
		/// <summary>
		/// Stays 0, which names no member, until field 1 is read or the property is set.
		/// </summary>
		public Pb.PBWeaponRepairResp.Status status { get; set; }
	
		public long RepairStartDate { get; set; }
	
		public long RepairEndDate { get; set; }
	
		public int CharacterId { get; set; }
	
		public int SlotIndex { get; set; }

		public override uint CmdNo => (uint)CommandNo.COMMAND_NO;

        public override byte[] Serializer()
        {
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, this);
				// MemoryStream.ToArray still returns the written bytes after Close.
				ms.Close();
				return ms.ToArray();
			}
        }

        public override object Deserializer(byte[] i_Buffer)
        {
            // Fills this object in place and returns it, so fields missing from the buffer keep
            // their earlier values.
            return Deserialize(i_Buffer, this);
		}

        public override string GetDesc()
        {
            StringBuilder tSB = new StringBuilder();
            tSB.Append("Status: " + status);
            // Tick values of 0 print as "(n/a)" through GetDateTime; CharacterId and SlotIndex are
            // not included.
            tSB.Append(" RepairStart: " + GetDateTime(RepairStartDate));
            tSB.Append(" RepairEnd: " + GetDateTime(RepairEndDate));
            tSB.Append(LINE_BREAK);
            return tSB.ToString();
        }
    }
	
}
