/*
 * Defines a message with command number 80100 that carries no fields. Serializing it produces zero
 * bytes, and deserializing reads and discards whatever fields arrive. Serializer and Deserializer
 * are the PBBase overrides and forward to the static Serialize and Deserialize(byte[], instance),
 * and GetDesc returns NO_PARAM.
 */
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;
using System;

namespace Pb{	
	[global::System.Serializable]
	public class PBHomeInformation : PBBase {
		public enum CommandNo{
			/// <summary>
			/// The value CmdNo returns.
			/// </summary>
			COMMAND_NO = 80100,
		}
		
		public PBHomeInformation() {
		}
		
		/// <summary>
		/// Each static factory creates a new instance and defers to the overload that takes one.
		/// With no fields to fill, the instance comes back unchanged and only the stream position
		/// moves.
		/// </summary>
		public static PBHomeInformation Deserialize(Stream stream) {
      PBHomeInformation instance = new PBHomeInformation();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBHomeInformation DeserializeLengthDelimited(Stream stream) {
      PBHomeInformation instance = new PBHomeInformation();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBHomeInformation DeserializeLength(Stream stream, int length) {
      PBHomeInformation instance = new PBHomeInformation();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PBHomeInformation Deserialize(byte[] buffer) {
        PBHomeInformation instance = new PBHomeInformation();
        using (var ms = new MemoryStream(buffer))
            Deserialize(ms, instance);
        return instance;
    }

    public static PBHomeInformation Deserialize(byte[] buffer, PBHomeInformation instance) {
        using (var ms = new MemoryStream(buffer))
            Deserialize(ms, instance);
        return instance;
    }

    /// <summary>
    /// Every key falls to the default branch until the stream ends. The key is decoded, field 0 is
    /// rejected as corrupt, and the value is skipped.
    /// </summary>
    public static PBHomeInformation Deserialize(Stream stream, PBHomeInformation instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte) {
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    /// <summary>
    /// Reads a varint length and skips fields until exactly that position. Overrunning the limit,
    /// or running out of data before reaching it, throws.
    /// </summary>
    public static PBHomeInformation DeserializeLengthDelimited(Stream stream, PBHomeInformation instance) {
      long length = ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while (true) {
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
        switch (keyByte) {
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    /// <summary>
    /// The caller supplies the byte count, and skipped fields must end exactly at the starting
    /// position plus length.
    /// </summary>
    public static PBHomeInformation DeserializeLength(Stream stream, int length, PBHomeInformation instance) {
      long limit = stream.Position + length;
      while (true) {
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
        switch (keyByte) {
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    /// <summary>
    /// There are no fields to write, so the stream is left untouched. The pooled scratch stream is
    /// popped and pushed straight back.
    /// </summary>
    public static void Serialize(Stream stream, PBHomeInformation instance) {
      var msField = ProtocolParser.Stack.Pop();
      ProtocolParser.Stack.Push(msField);
    }
    public static byte[] SerializeToBytes(PBHomeInformation instance) {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    /// <summary>
    /// With an empty body this writes only the varint length 0, which is a single byte.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, PBHomeInformation instance) {
      byte[] data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) data.Length);
      stream.Write(data, 0, data.Length);
    }

		public override uint CmdNo {
			get {
				return (uint)CommandNo.COMMAND_NO;
			}
		}
		/// <summary>
		/// Returns an empty array, because Serialize writes nothing.
		/// </summary>
		public override byte[] Serializer() {
			using (MemoryStream i_MS = new MemoryStream()) {
				Serialize(i_MS, this);
				i_MS.Close();
				return i_MS.ToArray();
			}
		}

		/// <summary>
		/// Consumes the buffer and returns this same instance.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer) {
			return Deserialize(i_Buffer, this);
		}

				/// <summary>
				/// Reports NO_PARAM as the description of this message.
				/// </summary>
				public override string GetDesc() {
			return NO_PARAM;
		}
	}
	

}
