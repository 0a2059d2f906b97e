/*
 * Encodes and decodes a response carrying a Status and three int lists. The Status is varint field
 * 1, and the lists are repeated unpacked varint fields 2, 3 and 4. The message is tied to a fixed
 * command number through the PBBase overrides. Decoding replaces null lists with empty ones, then
 * reads key bytes until the end or limit, overwriting status and appending list values while
 * skipping unknown fields. Serialization always writes status, then every element of each non-null
 * list with its own key byte, so list order survives a round trip.
 */
#region Generated Code
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;


namespace Pb
{
    [global::System.Serializable]
    public class PBViewedListResp : PBBase
	{
		public enum CommandNo
		{
			COMMAND_NO = 1031,
		}

		public enum Status
		{
			SUCCESS = 0,
			FAILURE = 1,
		}

		public PBViewedListResp()
		{
		}

		public static PBViewedListResp Deserialize(Stream stream)
		{
			PBViewedListResp instance = new PBViewedListResp();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBViewedListResp DeserializeLengthDelimited(Stream stream)
		{
			PBViewedListResp instance = new PBViewedListResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBViewedListResp DeserializeLength(Stream stream, int length)
		{
			PBViewedListResp instance = new PBViewedListResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBViewedListResp Deserialize(byte[] buffer)
		{
			PBViewedListResp instance = new PBViewedListResp();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Fills an existing instance. Fields absent from the buffer keep their earlier values.
		/// </summary>
		public static PBViewedListResp Deserialize(byte[] buffer, PBViewedListResp instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBViewedListResp Deserialize(Stream stream, PBViewedListResp instance)
		{
			// Lists are created only when null. Otherwise decoded values are appended to what the
			// instance already holds, so reusing an instance accumulates entries.
			if(instance.ViewedCharaList== null)
				instance.ViewedCharaList = new List<int>();
			if(instance.ViewedStoryList== null)
				instance.ViewedStoryList = new List<int>();
			if(instance.ViewedTutorialPage== null)
				instance.ViewedTutorialPage = new List<int>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
					case 8:
						// Key 8 is field 1, varint, cast to Status without a range check. If the
						// key repeats, the last value wins, unlike the list fields, which keep
						// every value.
						instance.status = (PBViewedListResp.Status)(int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.ViewedCharaList.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 24:
						instance.ViewedStoryList.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 32:
						// Key 32 is field 4, varint (4 << 3 | 0). Keys for fields 2 and 3 are 16
						// and 24.
						instance.ViewedTutorialPage.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					default:
						// Any other key is decoded in full and its value skipped. A field number
						// of 0 cannot be valid, so it is treated as a corrupt stream.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static PBViewedListResp DeserializeLengthDelimited(Stream stream, PBViewedListResp instance)
		{
			if(instance.ViewedCharaList== null)
				instance.ViewedCharaList = new List<int>();
			if(instance.ViewedStoryList== null)
				instance.ViewedStoryList = new List<int>();
			if(instance.ViewedTutorialPage== null)
				instance.ViewedTutorialPage = new List<int>();
			// The limit is the varint length prefix plus the position after it. For example, a
			// prefix of 6 read at position 0 gives limit 7.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;

			while (true)
			{
				// Ending exactly on the limit finishes the message; overshooting means a value
				// crossed the boundary.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// The end of the stream before the limit is an error here, not a normal finish.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte)
				{
					case 8:
						instance.status = (PBViewedListResp.Status)(int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.ViewedCharaList.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 24:
						instance.ViewedStoryList.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 32:
						instance.ViewedTutorialPage.Add((int)ProtocolParser.ReadUInt64(stream));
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

		public static PBViewedListResp DeserializeLength(Stream stream, int length, PBViewedListResp instance)
		{
			if(instance.ViewedCharaList== null)
				instance.ViewedCharaList = new List<int>();
			if(instance.ViewedStoryList== null)
				instance.ViewedStoryList = new List<int>();
			if(instance.ViewedTutorialPage== null)
				instance.ViewedTutorialPage = new List<int>();
            // The caller supplies the length, so no prefix is read. The rest matches the
            // length-delimited form.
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
						instance.status = (PBViewedListResp.Status)(int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.ViewedCharaList.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 24:
						instance.ViewedStoryList.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 32:
						instance.ViewedTutorialPage.Add((int)ProtocolParser.ReadUInt64(stream));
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

		public static void Serialize(Stream stream, PBViewedListResp instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			// Status is always written because it is declared required. An instance with status
			// SUCCESS and no list entries encodes as 08 00.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
            // Null lists are skipped. With ViewedCharaList [2] and ViewedTutorialPage [9], the
            // full output is 08 00 10 02 20 09.
            if (instance.ViewedCharaList != null)
            {
                foreach (var i in instance.ViewedCharaList)
                {
                    stream.WriteByte(16);
                    ProtocolParser.WriteUInt64(stream, (ulong)i);
                }
            }
            if (instance.ViewedStoryList != null)
            {
                foreach (var i in instance.ViewedStoryList)
                {
                    stream.WriteByte(24);
                    ProtocolParser.WriteUInt64(stream, (ulong)i);
                }
            }
            if (instance.ViewedTutorialPage != null)
            {
                foreach (var i in instance.ViewedTutorialPage)
                {
                    stream.WriteByte(32);
                    ProtocolParser.WriteUInt64(stream, (ulong)i);
                }
            }
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(PBViewedListResp instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, PBViewedListResp instance)
		{
			var bytes = SerializeToBytes(instance);
            // The six-byte body above is written after the prefix 06, the layout
            // DeserializeLengthDelimited reads.
            ProtocolParser.WriteUInt32(stream, ((uint)bytes.Length));
			stream.Write(bytes, 0, bytes.Length);
		}

		//required enum Status
		public Status status { get; set; }

		//repeated int32 ViewedCharaList
		public List<int> ViewedCharaList { get; set; }

		//repeated int32 ViewedStoryList
		public List<int> ViewedStoryList { get; set; }

		//repeated int32 ViewedTutorialPage
		public List<int> ViewedTutorialPage { get; set; }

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
				PBViewedListResp.Serialize(ms, this);
				// ToArray still returns the written bytes after Close.
				ms.Close();
				return ms.ToArray();
			}
		}

		public override object Deserializer(byte[] i_Buffer)
		{
			// Decodes into this object. Status is overwritten when present, and the lists grow by
			// the decoded values.
			return PBViewedListResp.Deserialize(i_Buffer, this);
		}
  	}
	
}

#endregion
