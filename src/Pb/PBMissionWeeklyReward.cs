/*
 * Holds a list of integers and converts it to and from protocol buffer wire format with the
 * SilentOrbit ProtocolParser helpers. The readers append field 1 values in order to RewardIdx and
 * skip other fields, stopping at end of stream, after a varint length prefix's worth of bytes, or
 * after a length the caller gives. Serialize writes one keyed varint per element, and the PBBase
 * overrides wrap these methods with the command number.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Pb
{
    [global::System.Serializable]
    public class PBMissionWeeklyReward : PBBase
	{
		public PBMissionWeeklyReward() {}
			/// <summary>
			/// Field 1 is a repeated int written unpacked, with one key byte 8 per element: [3, 7]
			/// encodes as 08 03 08 07, and an empty or null list encodes as zero bytes, which
			/// decodes back to an empty list.
			/// </summary>
			public global::System.Collections.Generic.List<int> RewardIdx {get;set;}

		public static global::Pb.PBMissionWeeklyReward Deserialize(global::System.IO.Stream stream)
		{
			global::Pb.PBMissionWeeklyReward instance = new global::Pb.PBMissionWeeklyReward();
			Deserialize(stream, instance);
			return instance;
		}

		public static global::Pb.PBMissionWeeklyReward DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			global::Pb.PBMissionWeeklyReward instance = new global::Pb.PBMissionWeeklyReward();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

        public static global::Pb.PBMissionWeeklyReward DeserializeLength(global::System.IO.Stream stream, int length)
        {
			global::Pb.PBMissionWeeklyReward instance = new global::Pb.PBMissionWeeklyReward();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static global::Pb.PBMissionWeeklyReward Deserialize(byte[] buffer)
		{
			global::Pb.PBMissionWeeklyReward instance = new global::Pb.PBMissionWeeklyReward();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
        public static global::Pb.PBMissionWeeklyReward Deserialize(byte[] buffer, global::Pb.PBMissionWeeklyReward instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Decoded values are appended to any list already present, so decoding twice into one
        /// instance concatenates both lists.
        /// </summary>
        public static global::Pb.PBMissionWeeklyReward Deserialize(global::System.IO.Stream stream, global::Pb.PBMissionWeeklyReward instance)
		{
			if(instance.RewardIdx==null)
				instance.RewardIdx = new global::System.Collections.Generic.List<int>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				// Only the unpacked form is matched; a packed encoding of field 1 arrives as key
				// byte 10 (wire type 2), goes to the generic branch and is skipped, leaving those
				// values out of the list.
				if(keyByte == 8) {
					// Values are read as 64-bit varints and cast to int, which keeps the low 32
					// bits.
					instance.RewardIdx.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
					continue;
				}
				else
				{
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				}
			}
			
			return instance;
		}

		public static global::Pb.PBMissionWeeklyReward DeserializeLengthDelimited(global::System.IO.Stream stream, global::Pb.PBMissionWeeklyReward instance)
		{
			if(instance.RewardIdx==null)
				instance.RewardIdx = new global::System.Collections.Generic.List<int>();
			// The length prefix bounds the message: reaching the limit ends the read, and passing
			// it throws.
			long len = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + len;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				// The limit check at the top of the loop runs before each key, so a varint that
				// ends past the limit is caught on the next pass.
				if(keyByte == 8) {
					instance.RewardIdx.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
					continue;
				}
				else
				{
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				}
			}
			
			return instance;
		}

		public static global::Pb.PBMissionWeeklyReward DeserializeLength(global::System.IO.Stream stream, int length, global::Pb.PBMissionWeeklyReward instance)
		{
			if(instance.RewardIdx==null)
				instance.RewardIdx = new global::System.Collections.Generic.List<int>();
			// A length of 0 stops at once, leaving an empty list.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				if(keyByte == 8) {
					instance.RewardIdx.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
					continue;
				}
				else
				{
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				}
			}
			
			return instance;
		}

		
		public static void Serialize(global::System.IO.Stream stream, global::Pb.PBMissionWeeklyReward instance)
		{
			var scratch = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if(instance.RewardIdx!=null)
			{
				foreach(var i in instance.RewardIdx)
				{
					stream.WriteByte(8);
					// Casting a negative int to ulong sign-extends it, so -1 is written as a
					// ten-byte varint, and the int cast on read restores it.
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)i);
				}
			}
			
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(scratch);
		}

		public static byte[] SerializeToBytes(global::Pb.PBMissionWeeklyReward instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Writes the byte count first, so [3, 7] becomes 04 followed by its four element bytes.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Pb.PBMissionWeeklyReward instance)
		{
			var data = global::Pb.PBMissionWeeklyReward.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
					public enum CommandNo
			{
				COMMAND_NO = 151000,
			}

        /// <summary>
        /// The command number is fixed for the type and does not depend on RewardIdx.
        /// </summary>
        public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }

        /// <summary>
        /// MemoryStream.ToArray still returns the contents after Close, so the result is the
        /// complete body without a prefix.
        /// </summary>
        public override byte[] Serializer()
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                global::Pb.PBMissionWeeklyReward.Serialize(ms, this);
                ms.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Decodes into this instance and returns it, appending to RewardIdx rather than replacing
        /// it.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer)
        {
            return (global::Pb.PBMissionWeeklyReward.Deserialize(i_Buffer, this));
        }

    }
}
    

    
    
    

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
