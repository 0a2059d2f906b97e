/*
 * Carries the server's result code for a map-customize request as a protocol buffer message with
 * one field: field 1 holds the status as a varint. Serializer and Deserializer implement the
 * PBBase contract by calling the static codecs. Every static Deserialize overload ends in one of
 * three stream readers: one runs to end of stream, one reads its own length prefix first, and one
 * stops at a length the caller gives. Serialize is the only writer. SerializeLengthDelimited puts
 * the byte count in front of its output so that DeserializeLengthDelimited can read it back.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;

namespace Pb
{
	[global::System.Serializable]
	public class PBCustomizeMapResp : PBBase
	{
		public enum CommandNo
		{
			COMMAND_NO = 100411,
		}

		/// <summary>
		/// Numbers decoded from the wire are cast without a range check, so a value such as 7
		/// becomes an unnamed Status rather than causing an error.
		/// </summary>
		public enum Status
		{
			SUCCESS = 0,
			ERROR_MAP_NOT_FOUND = 1,
			FAILURE = 2,
		}

		public PBCustomizeMapResp()
		{
		}
		/// <summary>
		/// Defaults to SUCCESS (0) on a new instance, so a buffer without field 1 decodes as
		/// success.
		/// </summary>
		public Status status { get; set; }

		public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }

		public override byte[] Serializer()
		{
			using (var o_memStream = new System.IO.MemoryStream())
			{
				PBCustomizeMapResp.Serialize(o_memStream, this);
				// ToArray still returns the written bytes after Close on a MemoryStream, so
				// closing first does not lose the data.
				o_memStream.Close();
				return o_memStream.ToArray();
			}
		}
		public override object Deserializer(byte[] i_Buffer)
		{
			// Decodes into this object itself, so any field missing from the buffer keeps the
			// value it had before the call.
			return PBCustomizeMapResp.Deserialize(i_Buffer, this);
		}

		public override string GetDesc()
		{
			return "Status: " + this.status;
		}

		public static PBCustomizeMapResp Deserialize(System.IO.Stream stream)
		{
			PBCustomizeMapResp instance = new PBCustomizeMapResp();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBCustomizeMapResp DeserializeLengthDelimited(System.IO.Stream stream)
		{
			PBCustomizeMapResp instance = new PBCustomizeMapResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBCustomizeMapResp DeserializeLength(System.IO.Stream stream, int length)
		{
			PBCustomizeMapResp instance = new PBCustomizeMapResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBCustomizeMapResp Deserialize(byte[] buffer)
		{
			PBCustomizeMapResp instance = new PBCustomizeMapResp();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBCustomizeMapResp Deserialize(byte[] buffer, PBCustomizeMapResp instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until ReadByte returns -1, so the stream must hold this message and nothing after
		/// it; an empty stream gives an instance with status left at its default.
		/// </summary>
		public static PBCustomizeMapResp Deserialize(System.IO.Stream stream, PBCustomizeMapResp instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				// Byte 8 is the whole key for field 1 with varint wire type (1 << 3 | 0). Any
				// other byte starts a key that ReadKey may extend from the stream, and that
				// field's value is skipped, so unknown fields do not stop decoding.
				if (keyByte != 8)
				{
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0u)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
				}
				else
				{
					// If field 1 appears more than once, each occurrence overwrites the one
					// before, so the last one wins.
					instance.status = (PBCustomizeMapResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				}
			}
			return instance;
		}

		public static PBCustomizeMapResp DeserializeLengthDelimited(System.IO.Stream stream, PBCustomizeMapResp instance)
		{
			// The prefix is a varint byte count, and adding the position after it gives the
			// absolute end offset. For example, a prefix of 2 read at position 0 leaves the
			// position at 1, so the limit is 3.
			long limit = (long)((ulong)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream));
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					throw new EndOfStreamException();
				}
				if (keyByte != 8)
				{
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0u)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
				}
				else
				{
					instance.status = (PBCustomizeMapResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				}
			}
			// A field that starts before the limit but ends after it leaves the position past the
			// limit; this check reports that instead of returning a result.
			if (stream.Position != limit)
			{
				throw new ProtocolBufferException("Read past max limit");
			}
			return instance;
		}

		public static PBCustomizeMapResp DeserializeLength(System.IO.Stream stream, int length, PBCustomizeMapResp instance)
		{
			// With length 0 the loop never runs and the instance comes back unchanged; the stream
			// must support Position.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					throw new EndOfStreamException();
				}
				if (keyByte != 8)
				{
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0u)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
				}
				else
				{
					instance.status = (PBCustomizeMapResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				}
			}
			if (stream.Position != limit)
			{
				throw new ProtocolBufferException("Read past max limit");
			}
			return instance;
		}

		public static void Serialize(System.IO.Stream stream, PBCustomizeMapResp instance)
		{
			MemoryStream stack = ProtocolParser.Stack.Pop();
			// Field 1 is written even when status is SUCCESS, which gives the two bytes 08 00.
			stream.WriteByte(8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			ProtocolParser.Stack.Push(stack);
		}

		public static byte[] SerializeToBytes(PBCustomizeMapResp instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(System.IO.Stream stream, PBCustomizeMapResp instance)
		{
			// Serializes to a buffer first because the length prefix must be known before the body
			// is written.
			byte[] buffer = PBCustomizeMapResp.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
