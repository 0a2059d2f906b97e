/*
 * Encodes and decodes a message that holds one Category value as protobuf field 1, written as a
 * varint through the SilentOrbit ProtocolParser helpers. Each Deserialize overload ends in one of
 * three read loops, which differ only in where they stop: the end of the stream, a varint length
 * prefix, or a length the caller passes in. Serialize writes the one key and its value.
 * SerializeToBytes, SerializeLengthDelimited and the PBBase overrides Serializer and Deserializer
 * are all built on these two paths.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Pb {
  [global::System.Serializable]
  public class PBMissionSpecialCount : PBBase {
    	/// <summary>
    	/// On the wire this is its numeric value. A decoded number outside 0 to 3 is cast in as it
    	/// is and is not rejected.
    	/// </summary>
    	public enum Category {
		OPEN_ROOM = 0,
		CLAN_CALL = 1,
		CLAN_JOIN = 2,
		JOIN_PARTY = 3,
	}
	
    /// <summary>
    /// The value CmdNo returns.
    /// </summary>
    public enum CommandNo {
      COMMAND_NO = 150620,
    }
    public PBMissionSpecialCount() {}
	
	/// <summary>
	/// Sets only category. The parameterless constructor leaves it at the enum default, OPEN_ROOM
	/// (0).
	/// </summary>
	public PBMissionSpecialCount(Category i_Category) {
		category = i_Category;
	}


		
		
		
		
		
		

	
	public static PBMissionSpecialCount Deserialize(Stream stream) {
		PBMissionSpecialCount instance = new PBMissionSpecialCount();
		Deserialize(stream, instance);
		return instance;
	}
	
	public static PBMissionSpecialCount DeserializeLengthDelimited(Stream stream) {
		PBMissionSpecialCount instance = new PBMissionSpecialCount();
		DeserializeLengthDelimited(stream, instance);
		return instance;
	}
	
	public static PBMissionSpecialCount DeserializeLength(Stream stream, int length) {
		PBMissionSpecialCount instance = new PBMissionSpecialCount();
		DeserializeLength(stream, length, instance);
		return instance;
	}
	
	/// <summary>
	/// Reads until the array ends, so the buffer must hold one bare message with no length prefix.
	/// Any trailing bytes would be parsed as more fields.
	/// </summary>
	public static PBMissionSpecialCount Deserialize(byte[] buffer) {
		PBMissionSpecialCount instance = new PBMissionSpecialCount();
		using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
		return instance;
	}
	
	/// <summary>
	/// Fills the given instance instead of a new one. If the buffer has no category field, the
	/// instance keeps its earlier value.
	/// </summary>
	public static PBMissionSpecialCount Deserialize(byte[] buffer, PBMissionSpecialCount instance) {
		using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
		return instance;
	}
	
		public static PBMissionSpecialCount Deserialize(Stream stream, PBMissionSpecialCount instance) {
			while (true)
			{
				// Running out of bytes is accepted only here, between fields, where it ends the
				// message normally.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				switch (keyByte)
				{
					case 8:
						// Key byte 8 is field 1 with wire type 0, since (1 << 3) | 0 = 8. If the
						// field appears more than once, the last value wins.
						instance.category = (global::Pb.PBMissionSpecialCount.Category)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Any other key is decoded in full, because keys for higher field numbers
						// can take more than one byte. Its value is then skipped according to its
						// wire type, so unknown fields do not stop the parse.
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						// Protobuf never uses field number 0, so a zero here means the reader has
						// lost its place in the stream.
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			
			return instance;
		}
		

		
		public static PBMissionSpecialCount DeserializeLengthDelimited(Stream stream, PBMissionSpecialCount instance) {
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			
			// Turns the relative length into an absolute end position. Example: bytes 02 08 03
			// read from position 0 give a prefix of 2, which makes the end position 3, and the
			// loop sets category to JOIN_PARTY.
			length += stream.Position;
			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.category = (global::Pb.PBMissionSpecialCount.Category)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
			
			// If a value runs over the end, Position ends up past the limit, and that is rejected
			// here.
			if (stream.Position != length)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		public static PBMissionSpecialCount DeserializeLength(Stream stream, int length, PBMissionSpecialCount instance) {
			// Works like the length-delimited loop, but no prefix is read because the caller
			// supplies the body length.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.category = (global::Pb.PBMissionSpecialCount.Category)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
		/// <summary>
		/// Always writes category, even when it is OPEN_ROOM, so the output is never empty:
		/// OPEN_ROOM gives 08 00 and CLAN_JOIN gives 08 02.
		/// </summary>
		public static void Serialize(Stream stream, PBMissionSpecialCount instance) {
			
			MemoryStream ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			
				stream.WriteByte(8);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.category);
			
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
		}
		
		public static byte[] SerializeToBytes(PBMissionSpecialCount instance) {
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		
		/// <summary>
		/// Serializes into a separate array first, because the prefix has to give the body length
		/// before the body is written. JOIN_PARTY comes out as 02 08 03.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PBMissionSpecialCount instance) {
			
			
			var data = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}



		
				
			
		

		
        //category = 1
        public global::Pb.PBMissionSpecialCount.Category category { get; set; }



        public override uint CmdNo {
          get {
            return (uint)CommandNo.COMMAND_NO;
          }
        }
        /// <summary>
        /// MemoryStream.ToArray still returns the written bytes after Close, so closing the stream
        /// first does no harm.
        /// </summary>
        public override byte[] Serializer() {
          using (var ms = new MemoryStream()) {
            PBMissionSpecialCount.Serialize(ms, this);
            ms.Close();
            return ms.ToArray();
          }
        }
        /// <summary>
        /// Decodes into this object and returns it, so the caller gets back the same reference.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer) {
          return PBMissionSpecialCount.Deserialize(i_Buffer, this);
        }
        /// <summary>
        /// Produces text such as "Category: CLAN_CALL". An undefined numeric value is printed as a
        /// bare number.
        /// </summary>
        public override string GetDesc() {
          string desc = "";
          desc += string.Format("Category: {0}", category);
          return desc;
        }
  }
}
