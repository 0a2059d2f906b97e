/*
 * Carries a speed-repair request as a weapon id and an immediate-completion flag, encoded as
 * protocol buffer fields 1 and 2. The Deserialize overloads share two read loops, one stopping at
 * end of stream and one at a byte limit, and both skip unrecognised fields by key. Serialize
 * always writes both fields, so a false flag still takes two bytes. The PBBase overrides connect
 * the class to CmdNo and to byte-array conversion.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
	[global::System.Serializable]
	public class PBWeaponSpeedRepair : PBBase
	{
		public PBWeaponSpeedRepair() {}
		/// <summary>
		/// Sets only WeaponId; ImmediateCompletion starts false.
		/// </summary>
		public PBWeaponSpeedRepair(long i_BlgID)
			{
				WeaponId = i_BlgID;
			}
			

		public static PBWeaponSpeedRepair Deserialize(System.IO.Stream stream)
		{
			PBWeaponSpeedRepair instance = new PBWeaponSpeedRepair();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBWeaponSpeedRepair DeserializeLengthDelimited(System.IO.Stream stream)
		{
			PBWeaponSpeedRepair instance = new PBWeaponSpeedRepair();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBWeaponSpeedRepair DeserializeLength(System.IO.Stream stream, int length)
		{
			PBWeaponSpeedRepair instance = new PBWeaponSpeedRepair();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBWeaponSpeedRepair Deserialize(byte[] buffer)
		{
			PBWeaponSpeedRepair instance = new PBWeaponSpeedRepair();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBWeaponSpeedRepair Deserialize(byte[] buffer, PBWeaponSpeedRepair instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		/// <summary>
		/// Reads to end of stream, so an empty stream returns instance unchanged.
		/// </summary>
		public static PBWeaponSpeedRepair Deserialize(System.IO.Stream stream, PBWeaponSpeedRepair instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					
					case 8:
						// Negative ids round-trip: Serialize writes them as a ten-byte varint
						// through ulong, and this cast restores them.
						instance.WeaponId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					// Tag 16 is field 2 with varint wire type (2 << 3 | 0).
					case 16:
						instance.ImmediateCompletion = ProtocolParser.ReadBool(stream);
						continue;
				}
				
				
				// Any other byte starts a full key read, so unknown fields are skipped by their
				// wire type instead of stopping the parse.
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

		public static PBWeaponSpeedRepair DeserializeLengthDelimited(System.IO.Stream stream, PBWeaponSpeedRepair instance)
		{
			long length = ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}
		

		public static PBWeaponSpeedRepair DeserializeLength(System.IO.Stream stream, int length, PBWeaponSpeedRepair instance)
		{
			// The loop ends only when Position lands exactly on limit; overshooting means a field
			// straddled the boundary and throws.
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
				// Inside a bounded message, a missing byte is an error, not an end marker.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					
					case 8:
						instance.WeaponId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.ImmediateCompletion = ProtocolParser.ReadBool(stream);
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
		public static void Serialize(System.IO.Stream stream, PBWeaponSpeedRepair instance)
		{
			var msField = ProtocolParser.Stack.Pop();

			stream.WriteByte(8);
			// Field 1 is written even when WeaponId is 0, so the output is never empty.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.WeaponId);


			stream.WriteByte(16);
			// Per protocol buffers, the bool goes out as varint 0 or 1 after its tag.
			ProtocolParser.WriteBool(stream, instance.ImmediateCompletion);

            ProtocolParser.Stack.Push(msField);
        }
		
		public static byte[] SerializeToBytes(PBWeaponSpeedRepair instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(System.IO.Stream stream, PBWeaponSpeedRepair instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			// The byte count is written before the body so that DeserializeLengthDelimited knows
			// where this message ends.
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
	
		public enum CommandNo
		{
			COMMAND_NO = 40410
		}
		
	
		public long WeaponId { get; set; }
	
		public bool ImmediateCompletion { get; set; }

		public override uint CmdNo => (uint)CommandNo.COMMAND_NO;

        public override byte[] Serializer()
        {
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, this);
				ms.Close();
				return ms.ToArray();
			}
        }

        public override object Deserializer(byte[] i_Buffer)
        {
            // Overwrites only the fields present in the buffer and returns this same object.
            return Deserialize(i_Buffer, this);
		}

        public override string GetDesc()
        {
            StringBuilder tSB = new StringBuilder();
            // Only WeaponId is described; ImmediateCompletion is left out.
            tSB.Append("WeapBlgID: " + WeaponId);
            tSB.Append(LINE_BREAK);
            return tSB.ToString();
        }
    }
	
}
