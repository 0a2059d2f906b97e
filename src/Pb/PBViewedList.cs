/*
 * Encodes and decodes a message of three int lists, written as repeated unpacked varint fields 1,
 * 2 and 3, and ties it to a fixed command number through the PBBase overrides. Each decode path
 * first replaces null lists with empty ones, then loops over key bytes. It appends every value to
 * the list its key selects and skips unknown fields. Serialization writes every element of each
 * non-null list with its own key byte, so order within a list is kept. A null list and an empty
 * list encode identically, and both decode as empty.
 */
#region Generated Code
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;


namespace Pb
{
    [global::System.Serializable]
    public class PBViewedList : PBBase
	{
		public enum CommandNo
		{
			COMMAND_NO = 1030,
		}

		public PBViewedList()
		{
		}

		public static PBViewedList Deserialize(Stream stream)
		{
			PBViewedList instance = new PBViewedList();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBViewedList DeserializeLengthDelimited(Stream stream)
		{
			PBViewedList instance = new PBViewedList();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBViewedList DeserializeLength(Stream stream, int length)
		{
			PBViewedList instance = new PBViewedList();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		/// <summary>
		/// Reads to the end of the stream, so the buffer must hold exactly one message.
		/// </summary>
		public static PBViewedList Deserialize(byte[] buffer)
		{
			PBViewedList instance = new PBViewedList();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBViewedList Deserialize(byte[] buffer, PBViewedList instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBViewedList Deserialize(Stream stream, PBViewedList instance)
		{
			// Lists are created only when null. An existing list is appended to and never cleared,
			// so decoding into a reused instance adds to its earlier contents.
			if(instance.AddViewedCharaList== null)
				instance.AddViewedCharaList = new List<int>();
			if(instance.AddViewedStoryList== null)
				instance.AddViewedStoryList = new List<int>();
			if(instance.AddViewedTutorialPage== null)
				instance.AddViewedTutorialPage = new List<int>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
					case 8:
						// Key 8 is field 1, varint. Each occurrence adds one element, so three
						// such keys yield a three-element list in arrival order.
						instance.AddViewedCharaList.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 16:
						instance.AddViewedStoryList.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 24:
						// Key 24 is field 3, varint (3 << 3 | 0).
						instance.AddViewedTutorialPage.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					default:
						// Unknown fields, including multi-byte keys, are decoded and their values
						// skipped so that the next key is read at the right position.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static PBViewedList DeserializeLengthDelimited(Stream stream, PBViewedList instance)
		{
			if(instance.AddViewedCharaList== null)
				instance.AddViewedCharaList = new List<int>();
			if(instance.AddViewedStoryList== null)
				instance.AddViewedStoryList = new List<int>();
			if(instance.AddViewedTutorialPage== null)
				instance.AddViewedTutorialPage = new List<int>();
			// The limit is the varint length prefix plus the position just after it. Stopping
			// exactly there ends the message, and passing it throws.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;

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
				// The end of the stream before the limit means the message was cut short.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte)
				{
					case 8:
						instance.AddViewedCharaList.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 16:
						instance.AddViewedStoryList.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 24:
						instance.AddViewedTutorialPage.Add((int)ProtocolParser.ReadUInt64(stream));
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

		public static PBViewedList DeserializeLength(Stream stream, int length, PBViewedList instance)
		{
			if(instance.AddViewedCharaList== null)
				instance.AddViewedCharaList = new List<int>();
			if(instance.AddViewedStoryList== null)
				instance.AddViewedStoryList = new List<int>();
			if(instance.AddViewedTutorialPage== null)
				instance.AddViewedTutorialPage = new List<int>();
            // The caller gives the length directly, so no prefix is read before the loop.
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
						instance.AddViewedCharaList.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 16:
						instance.AddViewedStoryList.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 24:
						instance.AddViewedTutorialPage.Add((int)ProtocolParser.ReadUInt64(stream));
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

		public static void Serialize(Stream stream, PBViewedList instance)
		{
			var msField = ProtocolParser.Stack.Pop();
            // Each element gets its own key byte rather than one packed block, so the list [5, 7]
            // becomes 08 05 08 07.
            if (instance.AddViewedCharaList != null)
            {
                foreach (var i in instance.AddViewedCharaList)
                {
                    stream.WriteByte(8);
                    // A negative int is sign-extended by the ulong cast into a ten-byte varint.
                    // Decoding narrows it back to the same int.
                    ProtocolParser.WriteUInt64(stream, (ulong)i);
                }
            }
            if (instance.AddViewedStoryList != null)
            {
                foreach (var i in instance.AddViewedStoryList)
                {
                    stream.WriteByte(16);
                    ProtocolParser.WriteUInt64(stream, (ulong)i);
                }
            }
            if (instance.AddViewedTutorialPage != null)
            {
                foreach (var i in instance.AddViewedTutorialPage)
                {
                    stream.WriteByte(24);
                    ProtocolParser.WriteUInt64(stream, (ulong)i);
                }
            }
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(PBViewedList instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, PBViewedList instance)
		{
			var bytes = SerializeToBytes(instance);
            // Prefixes the body with its length as a varint. The four-byte body above gets prefix
            // 04, which DeserializeLengthDelimited reads first.
            ProtocolParser.WriteUInt32(stream, ((uint)bytes.Length));
			stream.Write(bytes, 0, bytes.Length);
		}

		//repeated int32 AddViewedCharaList
		public List<int> AddViewedCharaList { get; set; }

		//repeated int32 AddViewedStoryList
		public List<int> AddViewedStoryList { get; set; }

		//repeated int32 AddViewedTutorialPage
		public List<int> AddViewedTutorialPage { get; set; }

		public override uint CmdNo
		{
			get
			{
				return (uint)CommandNo.COMMAND_NO;
			}
		}

		public override byte[] Serializer()
		{
			using (var ms = new MemoryStream())
			{
				PBViewedList.Serialize(ms, this);
				// ToArray still returns the written bytes after the stream is closed.
				ms.Close();
				return ms.ToArray();
			}
		}

		public override object Deserializer(byte[] i_Buffer)
		{
			// Decodes into this object, so any lists it already holds gain the decoded values on
			// top of their current ones.
			return PBViewedList.Deserialize(i_Buffer, this);
		}
  	}
	
}

#endregion
