/*
 * Converts a year-and-month message to and from protocol-buffer wire bytes, and exposes it through
 * the PBBase members CmdNo, Serializer and Deserializer. All the reading overloads lead into one
 * of three loops. Those loops differ only in where they stop: at end of stream, at a varint length
 * prefix, or at a length the caller gives. Each loop matches the one-byte keys 8 and 16 directly
 * and hands every other key to ProtocolParser to be skipped. Writing goes from Serialize through
 * SerializeToBytes to SerializeLengthDelimited.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Pb {
	[global::System.Serializable]
	public class PBAgeInput : PBBase
	{


		public enum CommandNo
		{
			/// <summary>
			/// CmdNo returns this same number as a literal, so the two must be changed together.
			/// </summary>
			COMMAND_NO = 140320,
		}

		public PBAgeInput () {
		}

		public static PBAgeInput Deserialize(System.IO.Stream stream)
		{
			PBAgeInput instance = new PBAgeInput();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBAgeInput DeserializeLengthDelimited(System.IO.Stream stream)
		{
			PBAgeInput instance = new PBAgeInput();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBAgeInput DeserializeLength(System.IO.Stream stream, int length)
		{
			PBAgeInput instance = new PBAgeInput();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBAgeInput Deserialize(byte[] buffer)
		{
			PBAgeInput instance = new PBAgeInput();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBAgeInput Deserialize(byte[] buffer, PBAgeInput instance)
		{
			using(var ms =new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until the stream reports its end, so the stream must hold this message and nothing
		/// after it. Fields absent from the input keep the instance's earlier values, and a
		/// repeated key overwrites, so the last one wins.
		/// </summary>
		public static PBAgeInput Deserialize(System.IO.Stream stream, PBAgeInput instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte) {
				// Key 8 is field 1 with varint wire type (1 << 3 | 0), and 16 is field 2. The
				// varint is read as 64 bits and truncated to int.
				case 8:
					instance.Year = (int)ProtocolParser.ReadUInt64(stream);
					continue;		
				case 16:
					instance.Month = (int)ProtocolParser.ReadUInt64 (stream);
					continue;  
				}
				// Any other key is decoded in full, since it may span more bytes, and its value is
				// skipped, so unknown fields don't stop the read. Field number 0 is rejected.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static PBAgeInput DeserializeLengthDelimited(System.IO.Stream stream, PBAgeInput instance)
		{
			// The prefix is itself a varint, and end is counted from the position just after it. A
			// one-byte prefix of 5 read at position 0 puts end at 6. The stream must support
			// Position.
			long len = ProtocolParser.ReadUInt32(stream);
			long end = len + stream.Position;
			while (true)
			{
				// Landing exactly on end is the normal exit; being past it means a value ran over
				// the declared length.
				if (stream.Position >= end)
				{
					if (stream.Position == end)
					break;
					else
					throw new ProtocolBufferException("Read past max limit");
				}

				// Running out of stream before end counts as truncation here, unlike the unbounded
				// loop above.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();

				switch (keyByte) {
				case 8:
					instance.Year = (int)ProtocolParser.ReadUInt64 (stream);
					continue;		
				case 16:
					instance.Month = (int)ProtocolParser.ReadUInt64(stream);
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

		public static PBAgeInput DeserializeLength(System.IO.Stream stream, int length, PBAgeInput instance)
		{
			// Works like the length-delimited loop, but the caller supplies the length and no
			// prefix is read; a length of 0 returns at once.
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
					instance.Year = (int)ProtocolParser.ReadUInt64(stream);
					continue;			
				case 16:
					instance.Month = (int)ProtocolParser.ReadUInt64(stream);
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


		
		public static void Serialize(System.IO.Stream stream, PBAgeInput instance)
		{
			// Takes an item off the shared ProtocolParser stack and pushes it back once both
			// fields are written.
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// Both fields are written on every call, zeros included. Year 2000 gives bytes 8, 208,
			// 15 and Month 3 gives 16, 3. A negative value becomes a ten-byte varint through the
			// ulong cast.
			stream.WriteByte (8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64 (stream, (ulong)instance.Year);			
			stream.WriteByte (16);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64 (stream, (ulong)instance.Month);            
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(PBAgeInput instance)
		{
			using (var ms = new MemoryStream ())
			{
				Serialize (ms, instance);
				return ms.ToArray ();
			}
		}

		public static void SerializeLengthDelimited(System.IO.Stream stream, PBAgeInput instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			// The prefix is the payload's byte count as a varint, the form
			// DeserializeLengthDelimited reads back.
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

		public int Year{ get; set; }

		public int Month{ get; set; }

		public override uint CmdNo
		{
			get { return 140320; }
		}

		public override byte[] Serializer()
		{
			using(var ms =new MemoryStream ())
			{
				Serialize (ms, this);
				// MemoryStream.ToArray still works after Close, so the bytes are returned intact.
				ms.Close ();
				return ms.ToArray();
			}
		}

		public override object Deserializer(byte [] i_Buffer)
		{
			// Fills this object rather than a new one, so any field missing from the buffer keeps
			// its current value.
			return Deserialize (i_Buffer, this);
		}
	}
}
