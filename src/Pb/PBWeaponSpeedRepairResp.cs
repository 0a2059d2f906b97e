/*
 * Carries the reply to a speed repair as a single status value in protocol buffer field 1. Parsing
 * goes through two loops, one reading to end of stream and one bounded by a byte count given
 * directly or as a varint prefix; any other fields are skipped by key. Serialize writes the status
 * even when it is 0, and the PBBase overrides tie the class to CmdNo and to byte arrays.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
	[global::System.Serializable]
	public class PBWeaponSpeedRepairResp : PBBase
	{
		public PBWeaponSpeedRepairResp() {}

		public static PBWeaponSpeedRepairResp Deserialize(System.IO.Stream stream)
		{
			PBWeaponSpeedRepairResp instance = new PBWeaponSpeedRepairResp();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBWeaponSpeedRepairResp DeserializeLengthDelimited(System.IO.Stream stream)
		{
			PBWeaponSpeedRepairResp instance = new PBWeaponSpeedRepairResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBWeaponSpeedRepairResp DeserializeLength(System.IO.Stream stream, int length)
		{
			PBWeaponSpeedRepairResp instance = new PBWeaponSpeedRepairResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBWeaponSpeedRepairResp Deserialize(byte[] buffer)
		{
			PBWeaponSpeedRepairResp instance = new PBWeaponSpeedRepairResp();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBWeaponSpeedRepairResp Deserialize(byte[] buffer, PBWeaponSpeedRepairResp instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		/// <summary>
		/// An empty stream leaves instance unchanged, so a fresh object keeps status 0.
		/// </summary>
		public static PBWeaponSpeedRepairResp Deserialize(System.IO.Stream stream, PBWeaponSpeedRepairResp instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					
					case 8:
						// The varint is truncated to int and cast to the enum with no range check,
						// so codes outside 1 to 5 are kept as plain numbers.
						instance.status = (Pb.PBWeaponSpeedRepairResp.Status)(int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				
				// Bytes other than 8 are read as a full key, and the field they introduce is
				// skipped; a field number of 0 aborts the parse.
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

		public static PBWeaponSpeedRepairResp DeserializeLengthDelimited(System.IO.Stream stream, PBWeaponSpeedRepairResp instance)
		{
			// The varint length is cast to int before the bounded read starts.
			long length = ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}
		

		public static PBWeaponSpeedRepairResp DeserializeLength(System.IO.Stream stream, int length, PBWeaponSpeedRepairResp instance)
		{
			// The limit is fixed from the Position at entry, so the stream must support Position.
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
				// Here end of stream before the limit means a truncated message and throws.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					
					case 8:
						instance.status = (Pb.PBWeaponSpeedRepairResp.Status)(int)ProtocolParser.ReadUInt64(stream);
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
		public static void Serialize(System.IO.Stream stream, PBWeaponSpeedRepairResp instance)
		{
			var msField = ProtocolParser.Stack.Pop();

			stream.WriteByte(8);
			// The enum is widened to ulong, so SUCCESS (1) is written as the bytes 8 and 1.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.status);

            ProtocolParser.Stack.Push(msField);
        }
		
		public static byte[] SerializeToBytes(PBWeaponSpeedRepairResp instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(System.IO.Stream stream, PBWeaponSpeedRepairResp instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			// Writing the length first lets several messages share one stream and be split again
			// by DeserializeLengthDelimited.
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
	
		public enum CommandNo
		{
			COMMAND_NO = 40411
		}
		

        public enum Status
		{
			SUCCESS = 1,
			ERROR_DONT_HAVE_ENOUGH_GOLD = 2,
			ERROR_WEAPON_IS_REPAIR_RISE = 3,
			ERROR_WEAPON_IS_NOT_FOUND = 4,
			FAILURE = 5
		}
		
			
		/// <summary>
		/// Defaults to 0, outside the named codes, until a value is parsed or assigned.
		/// </summary>
		public Pb.PBWeaponSpeedRepairResp.Status status { get; set; }

		public override uint CmdNo => (uint)CommandNo.COMMAND_NO;

        public override byte[] Serializer()
        {
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, this);
				// ToArray still works on the closed MemoryStream.
				ms.Close();
				return ms.ToArray();
			}
        }

        public override object Deserializer(byte[] i_Buffer)
        {
            // Parses into this instance and returns it, leaving status as it was if the buffer
            // lacks field 1.
            return Deserialize(i_Buffer, this);
		}

        public override string GetDesc()
        {
            StringBuilder tSB = new StringBuilder();
            // The enum prints as its member name, or as the bare number when no member matches.
            tSB.Append("Status: " + status);
            tSB.Append(LINE_BREAK);
            return tSB.ToString();
        }
    }
	
}
