/*
 * Holds a costume-customization reply (a status plus four costume ids) and converts it to and from
 * protocol buffer bytes with SilentOrbit's ProtocolParser varint helpers. The byte-array and
 * stream entry points lead to one of two readers: Deserialize(Stream, instance) reads to the end
 * of the stream, while DeserializeLength stops at a byte limit that DeserializeLengthDelimited
 * takes from a varint prefix. Writing goes through Serialize, which SerializeToBytes,
 * SerializeLengthDelimited and the PBBase Serializer override wrap. Both readers fill an instance
 * the caller passes in, so a field missing from the input keeps the value that instance already
 * had.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.Text;
using System.Collections.Generic;
namespace Pb
{
	[global::System.Serializable]
	public class PBCustomizeCostumeResp : PBBase
	{
		public PBCustomizeCostumeResp(){}

		/// <summary>
		/// Field 1 is turned into this enum by a plain cast, so a number outside these three names
		/// still arrives as an unnamed Status value.
		/// </summary>
		public enum Status
		{
			SUCCESS = 0, ITEM_NOT_FOUND = 1, FAILURE = 2
		}

		public enum CommandNo
		{
			COMMAND_NO = 90001
		}

		public Pb.PBCustomizeCostumeResp.Status status { get; set; }

		public int HeadCostumeId { get; set; }

		public int FaceCostumeId { get; set; }

		public int UpperCostumeId { get; set; }

		public int LowerCostumeId { get; set; }
	
		public static PBCustomizeCostumeResp Deserialize(System.IO.Stream stream)
		{
			PBCustomizeCostumeResp instance = new PBCustomizeCostumeResp();
			Deserialize(stream, instance);
			return instance;
		}
	
		public static PBCustomizeCostumeResp DeserializeLengthDelimited(System.IO.Stream stream)
		{
			PBCustomizeCostumeResp instance = new PBCustomizeCostumeResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBCustomizeCostumeResp DeserializeLength(System.IO.Stream stream, int length)
		{
			PBCustomizeCostumeResp instance = new PBCustomizeCostumeResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBCustomizeCostumeResp Deserialize(byte[] buffer)
		{
			PBCustomizeCostumeResp instance = new PBCustomizeCostumeResp();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBCustomizeCostumeResp Deserialize(byte[] buffer, PBCustomizeCostumeResp instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		/// <summary>
		/// The loop ends only when ReadByte returns -1, so the stream must hold nothing but this
		/// message, or later bytes are read as more fields. Each single-byte key is the field
		/// number times eight plus wire type 0 (varint), so 8, 16, 24, 32 and 40 are fields 1 to 5.
		/// Any other key byte goes to ReadKey and the field is skipped. A field number of 0 means
		/// the bytes are corrupt and throws.
		/// </summary>
		public static PBCustomizeCostumeResp Deserialize(Stream stream, PBCustomizeCostumeResp instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
					
				switch (keyByte)
				{
					case 8:
					instance.status = ((Pb.PBCustomizeCostumeResp.Status) ProtocolParser.ReadUInt64(stream));
						continue;
					case 16:
					// Example: the bytes 16, 0xAC, 0x02 are field 2 followed by the varint 300, so
					// HeadCostumeId becomes 300.
					instance.HeadCostumeId = (int) ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
					instance.FaceCostumeId = (int) ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
					instance.UpperCostumeId = (int) ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
					instance.LowerCostumeId = (int) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
									ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
				
				
			return instance;
		}
	
		public static PBCustomizeCostumeResp DeserializeLengthDelimited(Stream stream, PBCustomizeCostumeResp instance)
		{
			long length = ProtocolParser.ReadUInt32(stream);	
			return DeserializeLength(stream, (int)length, instance);
		}

		public static PBCustomizeCostumeResp DeserializeLength(Stream stream, int length, PBCustomizeCostumeResp instance)
		{
			// The limit is an absolute position, so the stream must support Position and be at the
			// start of the message. Landing exactly on the limit ends the loop. A field that reads
			// past it throws, and running out of data before it throws EndOfStreamException.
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
					instance.status = ((Pb.PBCustomizeCostumeResp.Status) ProtocolParser.ReadUInt64(stream));
						continue;
					case 16:
					instance.HeadCostumeId = (int) ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
					instance.FaceCostumeId = (int) ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
					instance.UpperCostumeId = (int) ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
					instance.LowerCostumeId = (int) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
									ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
				
				
			return instance;
		}
		
		/// <summary>
		/// Writes all five fields every time, zeros included, in field order 1 to 5 and with no
		/// length prefix, so another message written after it needs SerializeLengthDelimited to
		/// keep the two apart.
		/// </summary>
		public static void Serialize(Stream stream, PBCustomizeCostumeResp instance)
		{
			var msStack = ProtocolParser.Stack.Pop();
            
			//status
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong) instance.status);

            stream.WriteByte(16);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.HeadCostumeId);

            stream.WriteByte(24);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.FaceCostumeId);

            stream.WriteByte(32);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.UpperCostumeId);

            stream.WriteByte(40);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.LowerCostumeId);

			ProtocolParser.Stack.Push(msStack);
		}
	
		public static byte[] SerializeToBytes(PBCustomizeCostumeResp instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	
		/// <summary>
		/// Builds the body in a buffer first because its length has to be written as a varint
		/// before the body. DeserializeLengthDelimited reads this layout back.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PBCustomizeCostumeResp instance)
		{
			byte[] buffer = SerializeToBytes(instance);	
			ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

	#region implemented abstract members of PBBase

		public override uint CmdNo { get { return (uint)Pb.PBCustomizeCostumeResp.CommandNo.COMMAND_NO; } }

		public override byte[] Serializer()
		{
			using (var ms = new MemoryStream())
			{
				Serialize (ms, this);
				// MemoryStream.ToArray still returns the contents after Close.
				ms.Close();
				return ms.ToArray ();
			}
		}

		/// <summary>
		/// Fills and returns this same object rather than a new one, so fields absent from i_Buffer
		/// keep their current values.
		/// </summary>
		public override object Deserializer(byte [] i_Buffer)
		{
			return Deserialize (i_Buffer, this);
		}

		/// <summary>
		/// Each costume id is printed in decimal, then the PBStrBase.GetHex text for that id, and
		/// the whole line ends with a newline.
		/// </summary>
		public override string GetDesc()
		{
			var logMsg = new StringBuilder()
				.Append("Status: " + status)
				.Append(" Head: " + HeadCostumeId + PBStrBase.GetHex(HeadCostumeId))
				.Append(" Face: " + FaceCostumeId + PBStrBase.GetHex(FaceCostumeId))
				.Append(" Upper: " + UpperCostumeId + PBStrBase.GetHex(UpperCostumeId))
				.Append(" Lower: " + LowerCostumeId + PBStrBase.GetHex(LowerCostumeId))
				.Append("\n");
				return logMsg.ToString();
		}

	#endregion
	}
}
