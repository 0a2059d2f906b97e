/*
 * Converts a one-field reply, a status code, to and from protocol-buffer wire bytes, and plugs it
 * into PBBase through CmdNo, Serializer, Deserializer and GetDesc. Reading runs through one of
 * three loops, ending at end of stream, at a varint length prefix, or at a caller-given length.
 * Each loop decodes key 8 as the status and skips every other field through ProtocolParser.
 * Writing always emits that one field, and the length-delimited form prefixes it with its size.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Pb {
	[global::System.Serializable]
	public class PBAgeInputResp : PBBase
	{


		public enum CommandNo
		{
			/// <summary>
			/// CmdNo returns this value as a literal rather than reading the enum.
			/// </summary>
			COMMAND_NO = 140321,
		}

		/// <summary>
		/// The status travels as its integer value, so reader and writer must agree on these
		/// numbers.
		/// </summary>
		public enum Status
		{
			SUCCESS = 0,
			FAILURE = 1,
		}

		public PBAgeInputResp () {
		}

		public static PBAgeInputResp Deserialize(System.IO.Stream stream)
		{
			PBAgeInputResp instance = new PBAgeInputResp();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBAgeInputResp DeserializeLengthDelimited(System.IO.Stream stream)
		{
			PBAgeInputResp instance = new PBAgeInputResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBAgeInputResp DeserializeLength(System.IO.Stream stream, int length)
		{
			PBAgeInputResp instance = new PBAgeInputResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBAgeInputResp Deserialize(byte[] buffer)
		{
			PBAgeInputResp instance = new PBAgeInputResp();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBAgeInputResp Deserialize(byte[] buffer, PBAgeInputResp instance)
		{
			using(var ms =new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Stops only at end of stream; a buffer with no key 8 leaves status at its prior value,
		/// which is SUCCESS for a new instance.
		/// </summary>
		public static PBAgeInputResp Deserialize(System.IO.Stream stream, PBAgeInputResp instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte) {
				case 8:
					// Any integer is accepted, so a value such as 7 is stored as an undefined
					// Status rather than rejected.
					instance.status = (Status)(int)ProtocolParser.ReadUInt64(stream);
					continue;			
				}
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static PBAgeInputResp DeserializeLengthDelimited(System.IO.Stream stream, PBAgeInputResp instance)
		{
			// end is counted from just after the varint prefix; reaching it exactly ends the read,
			// and going past it throws.
			long len = ProtocolParser.ReadUInt32(stream);
			long end = len + stream.Position;
			while (true)
			{
				if (stream.Position >= end)
				{
					if (stream.Position == end)
					break;
					else
					throw new ProtocolBufferException("Read past max limit");
				}

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();

				switch (keyByte) {
				case 8:
					instance.status = (Status)(int)ProtocolParser.ReadUInt64(stream);
					continue;			
				}
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static PBAgeInputResp DeserializeLength(System.IO.Stream stream, int length, PBAgeInputResp instance)
		{
			// No prefix is read here; the caller's length sets the limit, and hitting end of
			// stream first is an error.
			long end = length + stream.Position;
			while (true)
			{
				if (stream.Position >= end)
				{
					if (stream.Position == end)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte) {
				case 8:
					instance.status = (Status)(int)ProtocolParser.ReadUInt64(stream);
					continue;			
				}
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}


		
		public static void Serialize(System.IO.Stream stream, PBAgeInputResp instance)
		{
			// Takes an item from the shared ProtocolParser stack and returns it after the single
			// field is written.
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// Status is written even when it is SUCCESS, so a default reply serializes to the two
			// bytes 8, 0.
			stream.WriteByte (8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64 (stream, (ulong)instance.status);			
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(PBAgeInputResp instance)
		{
			using (var ms = new MemoryStream ())
			{
				Serialize (ms, instance);
				return ms.ToArray ();
			}
		}

		public static void SerializeLengthDelimited(System.IO.Stream stream, PBAgeInputResp instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			// A varint byte count precedes the payload; a default reply therefore becomes 2, 8, 0.
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

		public PBAgeInputResp.Status status{ get; set; }

		public override uint CmdNo
		{
			get { return 140321; }
		}

		public override byte[] Serializer()
		{
			using(var ms =new MemoryStream ())
			{
				Serialize (ms, this);
				ms.Close ();
				return ms.ToArray();
			}
		}

		public override object Deserializer(byte [] i_Buffer)
		{
			// Decodes into this object, so a field absent from the buffer keeps the value already
			// held.
			return Deserialize (i_Buffer, this);
		}

		public override string GetDesc()
		{
			StringBuilder sb = new StringBuilder();
			// An undefined status prints as its number, because enum-to-string falls back to the
			// integer.
			sb.Append("Status: " + this.status + "\n");
			return sb.ToString();
		}
	}
}
