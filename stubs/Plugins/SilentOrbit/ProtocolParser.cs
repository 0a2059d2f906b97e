// Stand-in for SilentOrbit.ProtocolBuffers (runtime of the generated Pb classes): the protobuf wire format
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SilentOrbit.ProtocolBuffers
{
	public enum Wire
	{
		Varint = 0,
		Fixed64 = 1,
		LengthDelimited = 2,
		Fixed32 = 5,
	}

	public class Key
	{
		public uint Field { get; set; }
		public Wire WireType { get; set; }

		public Key(uint field, Wire wireType)
		{
			Field = field;
			WireType = wireType;
		}
	}

	public class ProtocolBufferException : Exception
	{
		public ProtocolBufferException(string message) : base(message) { }
	}

	// Pool of scratch streams for nested messages; safe across threads
	public class MemoryStreamStack
	{
		readonly Stack<MemoryStream> m_Stack = new Stack<MemoryStream>();

		public MemoryStream Pop()
		{
			lock (m_Stack)
			{
				if (m_Stack.Count > 0)
					return m_Stack.Pop();
			}
			return new MemoryStream();
		}

		public void Push(MemoryStream stream)
		{
			if (stream == null)
				return;
			lock (m_Stack)
				m_Stack.Push(stream);
		}
	}

	public static class ProtocolParser
	{
		public static MemoryStreamStack Stack = new MemoryStreamStack();

		static int ReadByteOrThrow(Stream stream)
		{
			int b = stream.ReadByte();
			if (b < 0)
				throw new EndOfStreamException();
			return b;
		}

		// The first byte of the key has already been read by the caller
		public static Key ReadKey(byte firstByte, Stream stream)
		{
			ulong v = firstByte;
			if ((firstByte & 0x80) != 0)
			{
				v = firstByte & 0x7fUL;
				int shift = 7;
				while (true)
				{
					int b = ReadByteOrThrow(stream);
					v |= (ulong)(b & 0x7f) << shift;
					if ((b & 0x80) == 0)
						break;
					shift += 7;
					if (shift > 35)
						throw new ProtocolBufferException("Key too long");
				}
			}
			return new Key((uint)(v >> 3), (Wire)(v & 7));
		}

		public static void SkipKey(Stream stream, Key key)
		{
			switch (key.WireType)
			{
				case Wire.Varint:
					ReadUInt64(stream);
					return;
				case Wire.Fixed64:
					SkipBytes(stream, 8);
					return;
				case Wire.LengthDelimited:
					SkipBytes(stream, ReadUInt32(stream));
					return;
				case Wire.Fixed32:
					SkipBytes(stream, 4);
					return;
				default:
					throw new ProtocolBufferException("Unknown wire type: " + key.WireType);
			}
		}

		static void SkipBytes(Stream stream, long count)
		{
			if (stream.CanSeek)
			{
				if (stream.Position + count > stream.Length)
					throw new EndOfStreamException();
				stream.Seek(count, SeekOrigin.Current);
				return;
			}
			for (long i = 0; i < count; i++)
				ReadByteOrThrow(stream);
		}

		public static ulong ReadUInt64(Stream stream)
		{
			ulong v = 0;
			for (int shift = 0; shift < 70; shift += 7)
			{
				int b = ReadByteOrThrow(stream);
				v |= (ulong)(b & 0x7f) << shift;
				if ((b & 0x80) == 0)
					return v;
			}
			throw new ProtocolBufferException("Got larger VarInt than 64 bit unsigned");
		}

		// Read as 64 bits and truncated, as protobuf does for int32 fields written sign-extended
		public static uint ReadUInt32(Stream stream)
		{
			// SilentOrbit's own ReadUInt32 reads at most five bytes and throws a
			// ProtocolBufferException on a wider value; this stub keeps the low 32 bits, so a
			// ten-byte -1 gives 0xFFFFFFFF.
			return (uint)ReadUInt64(stream);
		}

		public static void WriteUInt64(Stream stream, ulong val)
		{
			while (val >= 0x80)
			{
				stream.WriteByte((byte)(val | 0x80));
				val >>= 7;
			}
			stream.WriteByte((byte)val);
		}

		public static void WriteUInt32(Stream stream, uint val)
		{
			WriteUInt64(stream, val);
		}

		public static bool ReadBool(Stream stream)
		{
			// Any nonzero varint gives true in this stub; SilentOrbit's ReadBool reads one byte
			// and throws a ProtocolBufferException for a value other than 0 or 1.
			return ReadUInt64(stream) != 0;
		}

		public static void WriteBool(Stream stream, bool val)
		{
			stream.WriteByte(val ? (byte)1 : (byte)0);
		}

		public static byte[] ReadBytes(Stream stream)
		{
			int length = (int)ReadUInt32(stream);
			byte[] buffer = new byte[length];
			int read = 0;
			while (read < length)
			{
				int r = stream.Read(buffer, read, length - read);
				if (r <= 0)
					throw new ProtocolBufferException("Expected " + (length - read) + " got " + read);
				read += r;
			}
			return buffer;
		}

		public static void WriteBytes(Stream stream, byte[] val)
		{
			WriteUInt32(stream, (uint)val.Length);
			stream.Write(val, 0, val.Length);
		}

		public static string ReadString(Stream stream)
		{
			return Encoding.UTF8.GetString(ReadBytes(stream));
		}
	}
}
