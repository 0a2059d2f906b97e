/*
 * Reads and writes a list of cleared story ids as repeated protocol buffer field 1, with one
 * varint per id. The three static read paths share one loop that appends each tag-8 value to
 * StoryId and skips any other field. They differ only in whether they stop at end of stream, after
 * a varint length prefix, or after a length the caller gives. Serialize writes the list back in
 * order, and the PBBase overrides Serializer, Deserializer and GetDesc run through these statics
 * on the instance.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace  Pb
{
	[Serializable]
	public class PBStoryClearData : PBBase
	{
		public PBStoryClearData()
		{
		}
		#region static methode
		public static PBStoryClearData Deserialize(Stream stream)
		{
			PBStoryClearData instance = new PBStoryClearData();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBStoryClearData DeserializeLengthDelimited(Stream stream)
		{
			PBStoryClearData instance = new PBStoryClearData();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBStoryClearData DeserializeLength(Stream stream, int length)
		{
			PBStoryClearData instance = new PBStoryClearData();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBStoryClearData Deserialize(byte[] buffer)
		{
			PBStoryClearData instance = new PBStoryClearData();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBStoryClearData Deserialize(byte[] buffer, PBStoryClearData instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBStoryClearData Deserialize(Stream stream, PBStoryClearData instance)
		{
            // The list is created only when missing, so reading into an instance that already
            // holds ids appends to them instead of replacing them; clear StoryId first to get only
            // the decoded ids.
            if (instance.StoryId == null)
                instance.StoryId = new List<int>();
			while (true)
			{
				int i = stream.ReadByte();
				switch (i)
				{
					case -1:
						return instance;
					case 8:
						// Each occurrence of tag 8 (field 1, varint) adds one id, so the ids keep
						// the order they were sent in, duplicates included.
						instance.StoryId.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
				}
				// Other tags are decoded as a full key from the byte already read and their values
				// are skipped by wire type; field number 0 is never valid.
				Key key = ProtocolParser.ReadKey((byte)i, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
		}
		
		public static PBStoryClearData DeserializeLengthDelimited(Stream stream, PBStoryClearData instance)
		{
            if (instance.StoryId == null)
                instance.StoryId = new List<int>();
			// The length prefix is in bytes, and the limit is an absolute stream position, so the
			// stream must report Position.
			long length = ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// Stopping exactly at the limit is the only clean exit; overshooting means a value
				// crossed the declared length.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						return instance;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int i = stream.ReadByte();
				// End of data inside the declared length means the message is truncated.
				if (i == -1)
					throw new System.IO.EndOfStreamException();
				switch (i)
				{
					case 8:
						instance.StoryId.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
				}
				Key key = ProtocolParser.ReadKey((byte)i, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
		}
		
		public static PBStoryClearData DeserializeLength(Stream stream, int length, PBStoryClearData instance)
		{
            if (instance.StoryId == null)
                instance.StoryId = new List<int>();
			// The caller gives the byte count directly instead of a prefix in the stream;
			// otherwise this matches the length-delimited read.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						return instance;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int i = stream.ReadByte();
				if (i == -1)
					throw new System.IO.EndOfStreamException();
				switch (i)
				{
					case 8:
						instance.StoryId.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
				}
				Key key = ProtocolParser.ReadKey((byte)i, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
		}
		
		public static void Serialize(Stream stream, PBStoryClearData instance)
		{
			// The popped buffer is not written to and goes back on the shared stack before
			// returning.
			var data = ProtocolParser.Stack.Pop();
            // A null or empty list writes nothing, so the message can be zero bytes long; the ids
            // [3, 7] become the bytes 8 3 8 7.
            if (instance.StoryId != null)
            {
                for (int i = 0, count = instance.StoryId.Count; i < count; i++)
                {
                    stream.WriteByte(8);
                    ProtocolParser.WriteUInt64(stream, (ulong)instance.StoryId[i]);
                }
            }
			ProtocolParser.Stack.Push(data);
		}

		public static byte[] SerializeToBytes(PBStoryClearData instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, PBStoryClearData instance)
		{
			// The body bytes are built first so their count can be written as the varint prefix
			// ahead of them.
			var data = SerializeToBytes(instance);

			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		#endregion
		#region properties

			
		public enum CommandNo
		{
			COMMAND_NO = 110000
		}

        public List<int> StoryId { get; set; }

		public override uint CmdNo 
		{
			get
			{
				return (uint)CommandNo.COMMAND_NO;
			}
		}

		#endregion
		#region Implement interface of PBBase

		public override byte[] Serializer() 
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, this); 
				// MemoryStream.ToArray still works after Close.
				ms.Close();
				return ms.ToArray();
			}
		}
		
		public override object Deserializer(byte[] i_Buffer) 
		{
			// This takes the append-on-read path above, so ids already in this instance stay ahead
			// of the decoded ones.
			return Deserialize(i_Buffer, this);
		}

		public override string GetDesc()
		{
			var sb = new System.Text.StringBuilder();
            // When the list passes HasContents, one line is built per id, so [3, 7] gives "ID: 3"
            // and "ID: 7", each followed by a newline; otherwise the result is an empty string.
            if (StoryId.HasContents())
            {
				foreach (var data in StoryId)
                {
                    sb.Append("ID: " + data);
                    sb.Append("\n");
                }
            }
			return sb.ToString();
		}
		#endregion
	}
}
