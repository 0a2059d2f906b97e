/*
 * Encodes and decodes a message that holds a list of integers as repeated varint field 1, one key
 * byte 8 per entry, through the SilentOrbit ProtocolParser. Each read loop first makes sure
 * MissionId exists and then appends every decoded value. Reading into an existing instance
 * therefore adds to its list rather than replacing it. Serialize writes the entries in list order.
 * The byte-array, length-delimited and PBBase wrappers all funnel into these two paths.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Pb {
  [global::System.Serializable]
  public class PBMissionTotalReward : PBBase {
    /// <summary>
    /// The value CmdNo returns.
    /// </summary>
    public enum CommandNo {
      COMMAND_NO = 150500,
    }
    public PBMissionTotalReward() {}
	
		
		
		

	
	public static PBMissionTotalReward Deserialize(Stream stream) {
		PBMissionTotalReward instance = new PBMissionTotalReward();
		Deserialize(stream, instance);
		return instance;
	}
	
	public static PBMissionTotalReward DeserializeLengthDelimited(Stream stream) {
		PBMissionTotalReward instance = new PBMissionTotalReward();
		DeserializeLengthDelimited(stream, instance);
		return instance;
	}
	
	public static PBMissionTotalReward DeserializeLength(Stream stream, int length) {
		PBMissionTotalReward instance = new PBMissionTotalReward();
		DeserializeLength(stream, length, instance);
		return instance;
	}
	
	/// <summary>
	/// The array is parsed to its end as one unprefixed message. An empty array gives an empty,
	/// non-null list.
	/// </summary>
	public static PBMissionTotalReward Deserialize(byte[] buffer) {
		PBMissionTotalReward instance = new PBMissionTotalReward();
		using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
		return instance;
	}
	
	/// <summary>
	/// Appends to the instance's current list, so entries already in it stay in front of the
	/// decoded ones.
	/// </summary>
	public static PBMissionTotalReward Deserialize(byte[] buffer, PBMissionTotalReward instance) {
		using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
		return instance;
	}
	
		public static PBMissionTotalReward Deserialize(Stream stream, PBMissionTotalReward instance) {
			// Creates the list only when it is missing, which guarantees a non-null MissionId
			// after any decode.
			if(instance.MissionId == null)
				instance.MissionId = new List<int>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				switch (keyByte)
				{
					case 8:
						// Each key byte 8 adds one entry, in stream order. The ulong is cast to
						// int, so only its low 32 bits are kept. A -1 written as ten 0xFF-style
						// varint bytes reads back as -1.
						instance.MissionId.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
						continue;
					default:
						// Any other key, including field 1 sent with a different wire type such as
						// packed key byte 10, is decoded in full and its value is skipped, so it
						// adds no entries.
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						// Field number 0 does not exist in protobuf, so a zero here means the
						// stream is misaligned.
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			
			return instance;
		}
		

		
		public static PBMissionTotalReward DeserializeLengthDelimited(Stream stream, PBMissionTotalReward instance) {
			// Makes sure the list exists before the prefix is read, so even a zero-length body
			// leaves an empty list.
			if(instance.MissionId == null)
				instance.MissionId = new List<int>();
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			
			// Turns the prefix into an absolute end. Example: 04 08 05 08 07 read from position 0
			// ends at 5 and yields the list [5, 7].
			length += stream.Position;
			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.MissionId.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
						continue;
					default:
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			// A last value that runs past the end leaves Position beyond length, and that is
			// reported here.
			if (stream.Position != length)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		public static PBMissionTotalReward DeserializeLength(Stream stream, int length, PBMissionTotalReward instance) {
			if(instance.MissionId == null)
				instance.MissionId = new List<int>();
			// The caller provides the body length, so no prefix is read. The same overrun check
			// follows the loop.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.MissionId.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
						continue;
					default:
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			
			if (stream.Position != limit)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			return instance;
		}
		public static void Serialize(Stream stream, PBMissionTotalReward instance) {
			
			MemoryStream ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// A null list and an empty list both write no bytes. Both decode back to an empty
			// list.
			if (instance.MissionId != null)
			{
				foreach (var i in instance.MissionId)
				{
					stream.WriteByte(8);
					// The cast from int sign-extends, so negative ids take ten bytes. Example: [5,
					// 300] gives 08 05 08 AC 02.
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) i);
				}
			}

			
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
		}
		
		public static byte[] SerializeToBytes(PBMissionTotalReward instance) {
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		
		/// <summary>
		/// The length prefix is written before the body. For [5, 300] that prefix is 05.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PBMissionTotalReward instance) {
			
			
			var data = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}



		
				
			
		

		
        //missionId = 1
        public List<int> MissionId { get; set; }



        public override uint CmdNo {
          get {
            return (uint)CommandNo.COMMAND_NO;
          }
        }
        /// <summary>
        /// MemoryStream.ToArray still works after Close, so the serialized bytes are returned
        /// intact.
        /// </summary>
        public override byte[] Serializer() {
          using (var ms = new MemoryStream()) {
            PBMissionTotalReward.Serialize(ms, this);
            ms.Close();
            return ms.ToArray();
          }
        }
        /// <summary>
        /// Decodes into this instance, so any ids already in MissionId remain ahead of the new
        /// ones.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer) {
          return PBMissionTotalReward.Deserialize(i_Buffer, this);
        }
  }
}
