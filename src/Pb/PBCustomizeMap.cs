/*
 * Carries a single map id and converts it to and from protocol buffer bytes, using the same reader
 * and writer layout as PBCustomizeCostumeResp. The byte-array and stream overloads lead either to
 * Deserialize(Stream, instance), which reads to the end of the stream, or to DeserializeLength,
 * which stops at a byte limit that DeserializeLengthDelimited takes from a varint prefix.
 * Serialize writes the one field, and the PBBase overrides wrap it for callers that handle
 * messages through PBBase.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
namespace Pb
{
	[global::System.Serializable]
	public class PBCustomizeMap : PBBase
	{
		public PBCustomizeMap(){}
		/// <summary>
		/// Sets MapId only. The parameterless constructor leaves it at 0, and Serialize still
		/// writes that 0.
		/// </summary>
		public PBCustomizeMap(int i_MapID)
		{
			MapId = i_MapID;
		}

		public enum CommandNo
		{
			COMMAND_NO = 100410
		}

		public int MapId { get; set; }
	
		public static PBCustomizeMap Deserialize(System.IO.Stream stream)
		{
			PBCustomizeMap instance = new PBCustomizeMap();
			Deserialize(stream, instance);
			return instance;
		}
	
		public static PBCustomizeMap DeserializeLengthDelimited(System.IO.Stream stream)
		{
			PBCustomizeMap instance = new PBCustomizeMap();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBCustomizeMap DeserializeLength(System.IO.Stream stream, int length)
		{
			PBCustomizeMap instance = new PBCustomizeMap();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBCustomizeMap Deserialize(byte[] buffer)
		{
			PBCustomizeMap instance = new PBCustomizeMap();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBCustomizeMap Deserialize(byte[] buffer, PBCustomizeMap instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		/// <summary>
		/// Key byte 8 is field 1 as a varint. Other keys are skipped through ReadKey and SkipKey,
		/// and a field number of 0 throws. If field 1 appears more than once, each occurrence
		/// overwrites MapId, so the last one wins.
		/// </summary>
		public static PBCustomizeMap Deserialize(Stream stream, PBCustomizeMap instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
					
				switch (keyByte)
				{
					case 8:
					instance.MapId = (int) ProtocolParser.ReadUInt64(stream);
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
	
		public static PBCustomizeMap DeserializeLengthDelimited(Stream stream, PBCustomizeMap instance)
		{
			long length = ProtocolParser.ReadUInt32(stream);	
			return DeserializeLength(stream, (int)length, instance);
		}

		/// <summary>
		/// Needs a stream with Position. Example: at Position 10 with length 2, the limit is 12.
		/// The bytes 8 and 7 set MapId to 7 and leave Position at 12, which ends the loop. A value
		/// that runs past 12 throws.
		/// </summary>
		public static PBCustomizeMap DeserializeLength(Stream stream, int length, PBCustomizeMap instance)
		{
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
					instance.MapId = (int) ProtocolParser.ReadUInt64(stream);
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
		/// Always writes key byte 8 followed by the varint of MapId, so MapId 5 becomes the bytes
		/// 8, 5.
		/// </summary>
		public static void Serialize(Stream stream, PBCustomizeMap instance)
		{
			var msStack = ProtocolParser.Stack.Pop();
            
			//MapId
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong) instance.MapId);

			ProtocolParser.Stack.Push(msStack);
		}
	
		public static byte[] SerializeToBytes(PBCustomizeMap instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	
		/// <summary>
		/// Puts the body's byte count in front as a varint, so MapId 5 gives the bytes 2, 8, 5.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PBCustomizeMap instance)
		{
			byte[] buffer = SerializeToBytes(instance);	
			ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

	#region implemented abstract members of PBBase

		public override uint CmdNo { get { return (uint)Pb.PBCustomizeMap.CommandNo.COMMAND_NO; } }

		public override byte[] Serializer()
		{
			using (var ms = new MemoryStream())
			{
				Serialize (ms, this);
				ms.Close();
				return ms.ToArray ();
			}
		}

		/// <summary>
		/// Changes MapId on this object only when i_Buffer contains field 1. An empty buffer
		/// returns the object unchanged.
		/// </summary>
		public override object Deserializer(byte [] i_Buffer)
		{
			return Deserialize (i_Buffer, this);
		}

		public override string GetDesc()
		{
			return ("MapId: " + MapId);
		}

	#endregion
	}
}
