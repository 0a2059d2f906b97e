/*
 * Encodes and decodes a reply that carries one Status value, stored as varint field 1 with the
 * SilentOrbit ProtocolParser. Every Deserialize overload creates an instance or takes one in, then
 * runs a read loop. The loop stops at the end of the stream, at the end of a length prefix, or
 * after a length the caller gives. Serialize always emits exactly one key and one value.
 * SerializeToBytes, SerializeLengthDelimited, Serializer and Deserializer wrap that write or hand
 * a byte array to the stream reader.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Pb {
  [global::System.Serializable]
  public class PBMissionSpecialCountResp : PBBase {
    /// <summary>
    /// The reply's number, one above the request's 150620; CmdNo returns it.
    /// </summary>
    public enum CommandNo {
      COMMAND_NO = 150621,
    }
    /// <summary>
    /// status starts at its default, SUCCESS (0). A reply built this way or decoded from an empty
    /// buffer therefore reads as SUCCESS.
    /// </summary>
    public PBMissionSpecialCountResp() {}
	
		/// <summary>
		/// Sent as its number. A value other than 0 or 1 survives the cast as that raw number.
		/// </summary>
		public enum Status {
			SUCCESS = 0,
			FAILURE = 1,
		}

		
		
		

	
	public static PBMissionSpecialCountResp Deserialize(Stream stream) {
		PBMissionSpecialCountResp instance = new PBMissionSpecialCountResp();
		Deserialize(stream, instance);
		return instance;
	}
	
	public static PBMissionSpecialCountResp DeserializeLengthDelimited(Stream stream) {
		PBMissionSpecialCountResp instance = new PBMissionSpecialCountResp();
		DeserializeLengthDelimited(stream, instance);
		return instance;
	}
	
	public static PBMissionSpecialCountResp DeserializeLength(Stream stream, int length) {
		PBMissionSpecialCountResp instance = new PBMissionSpecialCountResp();
		DeserializeLength(stream, length, instance);
		return instance;
	}
	
	/// <summary>
	/// The array must contain only the message body. There is no length prefix, and every byte up
	/// to the end is parsed.
	/// </summary>
	public static PBMissionSpecialCountResp Deserialize(byte[] buffer) {
		PBMissionSpecialCountResp instance = new PBMissionSpecialCountResp();
		using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
		return instance;
	}
	
	/// <summary>
	/// Reuses the caller's object. A buffer without field 1 leaves its current status untouched.
	/// </summary>
	public static PBMissionSpecialCountResp Deserialize(byte[] buffer, PBMissionSpecialCountResp instance) {
		using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
		return instance;
	}
	
		public static PBMissionSpecialCountResp Deserialize(Stream stream, PBMissionSpecialCountResp instance) {
			while (true)
			{
				// A return of -1 is treated as the normal end of the message only at a field
				// boundary.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				switch (keyByte)
				{
					// 8 is the one-byte key for field 1, varint type. A repeated occurrence
					// overwrites the earlier status.
					case 8:
						instance.status = (global::Pb.PBMissionSpecialCountResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Parses the complete key, which may span several bytes, and then skips
						// its value by wire type. This lets fields this class does not define pass
						// through harmlessly.
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						// A field number of 0 cannot occur in valid protobuf, so hitting one
						// signals a corrupt or misaligned stream.
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			
			return instance;
		}
		

		
		public static PBMissionSpecialCountResp DeserializeLengthDelimited(Stream stream, PBMissionSpecialCountResp instance) {
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			
			// After this line, length is an absolute stream position. Example: bytes 02 08 01
			// starting at position 0 give an end of 3 and a status of FAILURE.
			length += stream.Position;
			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.status = (global::Pb.PBMissionSpecialCountResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
			
			// Catches a value that was read past the declared end, which would leave Position
			// beyond length.
			if (stream.Position != length)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		public static PBMissionSpecialCountResp DeserializeLength(Stream stream, int length, PBMissionSpecialCountResp instance) {
			// Uses the caller's length and reads no prefix. Otherwise this is the same bounded
			// loop with the same overrun check.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.status = (global::Pb.PBMissionSpecialCountResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
		/// Emits the status even when it is SUCCESS, so the encoding is 08 00 for SUCCESS and 08 01
		/// for FAILURE.
		/// </summary>
		public static void Serialize(Stream stream, PBMissionSpecialCountResp instance) {
			
			MemoryStream ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			
				stream.WriteByte(8);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
		}
		
		/// <summary>
		/// Uses a fresh MemoryStream for each call, so the returned array holds just this message.
		/// </summary>
		public static byte[] SerializeToBytes(PBMissionSpecialCountResp instance) {
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		
		/// <summary>
		/// The body is produced first so that its byte count can go in front of it. FAILURE is
		/// written as 02 08 01.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PBMissionSpecialCountResp instance) {
			
			
			var data = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}



		
				
			
		

		
        //status = 1
        public global::Pb.PBMissionSpecialCountResp.Status status { get; set; }



        public override uint CmdNo {
          get {
            return (uint)CommandNo.COMMAND_NO;
          }
        }
        /// <summary>
        /// Close does not prevent MemoryStream.ToArray from returning the bytes already written.
        /// </summary>
        public override byte[] Serializer() {
          using (var ms = new MemoryStream()) {
            PBMissionSpecialCountResp.Serialize(ms, this);
            ms.Close();
            return ms.ToArray();
          }
        }
        /// <summary>
        /// Fills this reply in place and returns the same object.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer) {
          return PBMissionSpecialCountResp.Deserialize(i_Buffer, this);
        }
        /// <summary>
        /// Yields "Status: SUCCESS" or "Status: FAILURE", or the plain number for any other value.
        /// </summary>
        public override string GetDesc() {
          string desc = "";
          desc += string.Format("Status: {0}", status);
          return desc;
        }
  }
}
