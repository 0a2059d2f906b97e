/*
 * Encodes and decodes a chat-board request in protocol buffer wire format using SilentOrbit's
 * ProtocolParser, and reports command number 52101 through CmdNo. The PBBase overrides Serializer
 * and Deserializer call the static Serialize and Deserialize(byte[], instance), so an instance can
 * become bytes and be filled back from bytes. Each decoder matches one-byte keys for fields 1, 2,
 * 4 and 5 and hands any other key to ReadKey and SkipKey, which skips unknown fields. The three
 * stream decoders differ only in where they stop: at end of stream, at a varint length prefix, or
 * at a length the caller gives.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Pb
{	
	/// <summary>
	/// Carries a topic id, chat text, user id and a count, which go on the wire as fields 1, 2, 4
	/// and 5 in that order.
	/// </summary>
	[System.Serializable]
	public class PBGlobalBoard : PBBase
	{
		public PBGlobalBoard ()
		{
		}
        /// <summary>
        /// The single member gives CmdNo a named constant, cast to UInt32 when read.
        /// </summary>
        public enum CommandNo
        {
            COMMAND_NO = 52101,
        }
		public long TopicId { get; set; }

		public string ChatMessage { get; set; }

		public long UserId { get; set; }

		public int ShownMessageNumbers { get; set; }

        public override System.UInt32 CmdNo
        {
            get { return (System.UInt32)CommandNo.COMMAND_NO; }
        }

        public override byte[] Serializer()
        {
            using (MemoryStream l_Stream = new MemoryStream())
            {
                Pb.PBGlobalBoard.Serialize(l_Stream, this);
                // MemoryStream.ToArray still returns the written bytes after Close, so closing
                // first keeps the encoded message.
                l_Stream.Close();
                return l_Stream.ToArray();
            }
        }

        public override object Deserializer(byte[] i_Buffer)
        {
            // Fills this instance in place rather than creating one, so properties absent from the
            // buffer keep the values they already had.
            return Pb.PBGlobalBoard.Deserialize(i_Buffer, this);
        }

        public override string GetDesc()
        {
            return NO_PARAM;
        }

		/// <summary>
		/// Reads until the stream ends, so the stream must hold exactly one message; any bytes
		/// after it are read as more fields.
		/// </summary>
		public static PBGlobalBoard Deserialize(Stream stream)
		{
			var instance = new PBGlobalBoard();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBGlobalBoard DeserializeLengthDelimited(Stream stream)
		{
			var instance = new PBGlobalBoard();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBGlobalBoard DeserializeLength(Stream stream, int length)
		{
			var instance = new PBGlobalBoard();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBGlobalBoard Deserialize(byte[] buffer)
		{
			var instance = new PBGlobalBoard();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBGlobalBoard Deserialize(byte[] buffer, PBGlobalBoard instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBGlobalBoard Deserialize(Stream stream, PBGlobalBoard instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				// End of stream is the only normal exit; an empty input yields an instance with
				// default property values.
				if (keyByte == -1)
				{
					break;
				}
				
				// Keys are protobuf tags (field << 3 | wire type): 8 is field 1 varint, 18 is
				// field 2 length-delimited, 32 is field 4 varint and 40 is field 5 varint. A
				// repeated tag overwrites the earlier value.
				switch (keyByte)
				{
					case 8:
						instance.TopicId = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.ChatMessage = ProtocolParser.ReadString(stream);
						continue;
					case 32:
						instance.UserId = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						// The varint is cast down to int, so a negative count written
						// sign-extended, such as -1 as 0xFFFFFFFFFFFFFFFF, truncates back to -1.
						instance.ShownMessageNumbers = (int) ProtocolParser.ReadUInt64(stream);
						continue;
				}

				
				// Any other byte may be the first byte of a multi-byte key, so ReadKey finishes
				// decoding it and SkipKey consumes the value by its wire type.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
		
			return instance;
		}

        public static PBGlobalBoard DeserializeLengthDelimited(Stream stream, PBGlobalBoard instance)
        {
            // The prefix is a varint length, and adding the position after it gives the end
            // offset: length 5 read ending at position 11 gives a limit of 16. A stream that ends
            // early throws rather than returning a partial message.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                            switch (keyByte)
                            {
                                case 8:
                            instance.TopicId = (long) ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 18:
                            instance.ChatMessage = ProtocolParser.ReadString(stream);
                                    continue;
                                case 32:
                            instance.UserId = (long) ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 40:
                            instance.ShownMessageNumbers = (int) ProtocolParser.ReadUInt64(stream);
                                    continue;
                            }

                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                    ProtocolParser.SkipKey(stream, key);
            }
            // A value that runs past the limit leaves Position beyond it, and that is reported as
            // an error.
            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static PBGlobalBoard DeserializeLength(Stream stream, int length, PBGlobalBoard instance)
        {
            // Works like the length-delimited reader, but the caller supplies the byte count and
            // no prefix is read.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                            switch (keyByte)
                            {
                                case 8:
                            instance.TopicId = (long) ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 18:
                            instance.ChatMessage = ProtocolParser.ReadString(stream);
                                    continue;
                                case 32:
                            instance.UserId = (long) ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 40:
                            instance.ShownMessageNumbers = (int) ProtocolParser.ReadUInt64(stream);
                                    continue;
                            }

                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                    ProtocolParser.SkipKey(stream, key);
            }
            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

		/// <summary>
		/// Writes fields in field-number order. TopicId, UserId and ShownMessageNumbers are written
		/// even when zero. ChatMessage is left out when null, so a reader filling an existing
		/// instance keeps its old ChatMessage.
		/// </summary>
		public static void Serialize(Stream stream, PBGlobalBoard instance)
		{
            var ms = ProtocolParser.Stack.Pop();
			
			stream.WriteByte(8);
			// Casting a negative long to ulong keeps its two's-complement bits, so -1 encodes as a
			// ten-byte varint.
			ProtocolParser.WriteUInt64(stream, (ulong) instance.TopicId);
			
			if(instance.ChatMessage != null)
			{
				stream.WriteByte(18);
				// WriteBytes puts the UTF-8 byte count as a varint before the bytes, which is the
				// layout ReadString expects.
				ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.ChatMessage));
			}
			
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong) instance.UserId);
			
			stream.WriteByte(40);
			ProtocolParser.WriteUInt64(stream, (ulong) instance.ShownMessageNumbers);
			
            ProtocolParser.Stack.Push(ms);
		}

        public static byte[] SerializeToBytes(PBGlobalBoard instance)
        {
            using (MemoryStream outstream = new MemoryStream())
            {
                Serialize(outstream, instance);
                return outstream.ToArray();
            }
        }

        /// <summary>
        /// Prefixes the encoded message with its length as a varint, which is the form
        /// DeserializeLengthDelimited reads back.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, PBGlobalBoard instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
	}
	
}
