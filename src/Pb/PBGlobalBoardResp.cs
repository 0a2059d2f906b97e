/*
 * Encodes and decodes the reply to the chat-board request, command 52102, in protocol buffer wire
 * format with SilentOrbit's ProtocolParser. The reply holds a Status code as field 1 and a
 * repeated list of nested GlobalBoard entries as field 2. Each entry is written as its own
 * length-prefixed message holding a name, text, a date and ids. Outer decoding passes each field-2
 * value to GlobalBoard.DeserializeLengthDelimited. Outer encoding borrows a scratch MemoryStream
 * from ProtocolParser.Stack to measure each entry before writing its length. The PBBase overrides
 * Serializer and Deserializer call the static Serialize and Deserialize(byte[], instance).
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Pb
{	
	/// <summary>
	/// GlobalBoardMessages is null on a newly constructed instance, and every decoder creates the
	/// list before it reads any field.
	/// </summary>
	[System.Serializable]
	public class PBGlobalBoardResp : PBBase
	{
		public PBGlobalBoardResp ()
		{
		}
        public enum CommandNo
        {
            COMMAND_NO = 52102,
        }
		/// <summary>
		/// Field 1 is written on every encode, even when it is SUCCESS (0).
		/// </summary>
		public PBGlobalBoardResp.Status status { get; set; }

		/// <summary>
		/// Field 2 is repeated: each decoded entry is appended and never replaces an earlier one.
		/// </summary>
		public List<PBGlobalBoardResp.GlobalBoard> GlobalBoardMessages { get; set; }

        public override System.UInt32 CmdNo
        {
            get { return (System.UInt32)CommandNo.COMMAND_NO; }
        }

        public override byte[] Serializer()
        {
            using (MemoryStream l_Stream = new MemoryStream())
            {
                Pb.PBGlobalBoardResp.Serialize(l_Stream, this);
                // ToArray still returns the written bytes after Close.
                l_Stream.Close();
                return l_Stream.ToArray();
            }
        }

        public override object Deserializer(byte[] i_Buffer)
        {
            // Decodes into this instance. The decoder only appends to GlobalBoardMessages, so
            // reusing an instance that already holds entries adds the new ones after them.
            return Pb.PBGlobalBoardResp.Deserialize(i_Buffer, this);
        }

        public override string GetDesc()
        {
            return NO_PARAM;
        }

		/// <summary>
		/// Reads until the stream ends, so the stream must contain exactly one reply and nothing
		/// after it.
		/// </summary>
		public static PBGlobalBoardResp Deserialize(Stream stream)
		{
			var instance = new PBGlobalBoardResp();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBGlobalBoardResp DeserializeLengthDelimited(Stream stream)
		{
			var instance = new PBGlobalBoardResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBGlobalBoardResp DeserializeLength(Stream stream, int length)
		{
			var instance = new PBGlobalBoardResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBGlobalBoardResp Deserialize(byte[] buffer)
		{
			var instance = new PBGlobalBoardResp();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBGlobalBoardResp Deserialize(byte[] buffer, PBGlobalBoardResp instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBGlobalBoardResp Deserialize(Stream stream, PBGlobalBoardResp instance)
		{
			// Creates the list here so the Add below has a target, and keeps an existing list as
			// it is.
			if(instance.GlobalBoardMessages == null)
				instance.GlobalBoardMessages = new List<PBGlobalBoardResp.GlobalBoard>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				
				// Key 8 is field 1 as a varint and 18 is field 2 length-delimited. The cast stores
				// any status number, including values outside the enum.
				switch (keyByte)
				{
					case 8:
						instance.status = (PBGlobalBoardResp.Status) ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						// The nested reader consumes its own varint length prefix and stops at
						// that length, so the outer loop resumes at the next key.
						instance.GlobalBoardMessages.Add(PBGlobalBoardResp.GlobalBoard.DeserializeLengthDelimited(stream));
						continue;
				}

				
				// Unrecognised keys are decoded in full and their values skipped by wire type.
				// Field 0 cannot occur in valid data and stops decoding.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
		
			return instance;
		}

        public static PBGlobalBoardResp DeserializeLengthDelimited(Stream stream, PBGlobalBoardResp instance)
        {
    	    if(instance.GlobalBoardMessages == null)
    		    instance.GlobalBoardMessages = new List<PBGlobalBoardResp.GlobalBoard>();
            // The limit is the end offset: a prefix of 20 read from position 0 leaves Position at
            // 1, which gives a limit of 21.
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
                            instance.status = (PBGlobalBoardResp.Status) ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 18:
                            // Each nested entry checks its own limit. A nested length that reaches
                            // past this outer limit is caught by the check after the loop.
                            instance.GlobalBoardMessages.Add(PBGlobalBoardResp.GlobalBoard.DeserializeLengthDelimited(stream));
                                    continue;
                            }

                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                    ProtocolParser.SkipKey(stream, key);
            }
            // Position beyond the limit means the last value crossed the message boundary.
            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static PBGlobalBoardResp DeserializeLength(Stream stream, int length, PBGlobalBoardResp instance)
        {
    	    if(instance.GlobalBoardMessages == null)
    		    instance.GlobalBoardMessages = new List<PBGlobalBoardResp.GlobalBoard>();
            // The caller supplies the byte count, so no length prefix is read from the stream.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                            switch (keyByte)
                            {
                                case 8:
                            instance.status = (PBGlobalBoardResp.Status) ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 18:
                            instance.GlobalBoardMessages.Add(PBGlobalBoardResp.GlobalBoard.DeserializeLengthDelimited(stream));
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
		/// Writes Status first, then one field-2 record for each list entry. A null list writes no
		/// entries, and that decodes as an empty list.
		/// </summary>
		public static void Serialize(Stream stream, PBGlobalBoardResp instance)
		{
            // The scratch stream from the shared ProtocolParser pool is pushed back at the end. It
            // lets each entry be encoded once to learn its size before the length prefix is
            // written.
            var ms = ProtocolParser.Stack.Pop();
			
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong) instance.status);
			if(instance.GlobalBoardMessages != null)
			{			
				foreach (var global_messages in instance.GlobalBoardMessages)
				{
					stream.WriteByte(18);
					// Clearing the length drops the previous entry's bytes, so the size below
					// counts only the current entry.
					ms.SetLength(0);
					PBGlobalBoardResp.GlobalBoard.Serialize(ms, global_messages);
					uint global_messages_size = (uint)ms.Length;
					ProtocolParser.WriteUInt32(stream, global_messages_size);
					// GetBuffer returns the whole backing array, which can be longer than the
					// data, so only the first size bytes are copied. A 30-byte entry goes out as
					// tag 18, the one-byte varint 30 and the 30 bytes, 32 bytes in all.
					stream.Write(ms.GetBuffer(), 0, (int)global_messages_size);
				}
			}
			
            ProtocolParser.Stack.Push(ms);
		}

        public static byte[] SerializeToBytes(PBGlobalBoardResp instance)
        {
            using (MemoryStream outstream = new MemoryStream())
            {
                Serialize(outstream, instance);
                return outstream.ToArray();
            }
        }

        /// <summary>
        /// Prefixes the whole reply with its length as a varint, the form
        /// DeserializeLengthDelimited reads back.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, PBGlobalBoardResp instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        
        /// <summary>
        /// These numeric values are what field 1 carries on the wire, with SUCCESS as 0.
        /// </summary>
        public enum Status
        {
            SUCCESS = 0,
            ERROR_NG_WORD_MATCH = 1,
            ERROR_MESSAGE_MAX_SIZE = 2,
            FAILURE = 3,
        }

		/// <summary>
		/// One board entry inside the reply. Name and Message are fields 1 and 2 as UTF-8 strings,
		/// and CommentDate, UserId and CharacterID are fields 3 to 5 as varints.
		/// </summary>
		[System.Serializable]
		public class GlobalBoard
		{
			public GlobalBoard ()
			{
			}
			public string Name { get; set; }

			public string Message { get; set; }

			/// <summary>
			/// The value is carried as a plain varint; its unit is not set here.
			/// </summary>
			public long CommentDate { get; set; }

			public long UserId { get; set; }

			public long CharacterID { get; set; }

		/// <summary>
		/// Reads until the stream ends. The reply itself uses the length-delimited reader for
		/// entries, because entries are packed back to back.
		/// </summary>
		public static PBGlobalBoardResp.GlobalBoard Deserialize(Stream stream)
		{
			var instance = new PBGlobalBoardResp.GlobalBoard();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBGlobalBoardResp.GlobalBoard DeserializeLengthDelimited(Stream stream)
		{
			var instance = new PBGlobalBoardResp.GlobalBoard();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBGlobalBoardResp.GlobalBoard DeserializeLength(Stream stream, int length)
		{
			var instance = new PBGlobalBoardResp.GlobalBoard();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBGlobalBoardResp.GlobalBoard Deserialize(byte[] buffer)
		{
			var instance = new PBGlobalBoardResp.GlobalBoard();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBGlobalBoardResp.GlobalBoard Deserialize(byte[] buffer, PBGlobalBoardResp.GlobalBoard instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBGlobalBoardResp.GlobalBoard Deserialize(Stream stream, PBGlobalBoardResp.GlobalBoard instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				
				// 10 is field 1 length-delimited (1 << 3 | 2), 18 is field 2 length-delimited, and
				// 24, 32 and 40 are fields 3, 4 and 5 as varints. Strings not present in the data
				// stay null on a new instance.
				switch (keyByte)
				{
					case 10:
						instance.Name = ProtocolParser.ReadString(stream);
						continue;
					case 18:
						instance.Message = ProtocolParser.ReadString(stream);
						continue;
					case 24:
						// A negative date written as its 64-bit two's-complement varint casts back
						// to the same long.
						instance.CommentDate = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.UserId = (long) ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.CharacterID = (long) ProtocolParser.ReadUInt64(stream);
						continue;
				}

				
				// Unknown keys are skipped by wire type, and field 0 stops decoding with an
				// exception.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
		
			return instance;
		}

        public static PBGlobalBoardResp.GlobalBoard DeserializeLengthDelimited(Stream stream, PBGlobalBoardResp.GlobalBoard instance)
        {
            // Reads the varint length and adds the position after it to get the end offset. The
            // loop stops there, and the nested data must end exactly on that offset.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                            switch (keyByte)
                            {
                                case 10:
                            instance.Name = ProtocolParser.ReadString(stream);
                                    continue;
                                case 18:
                            instance.Message = ProtocolParser.ReadString(stream);
                                    continue;
                                case 24:
                            instance.CommentDate = (long) ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 32:
                            instance.UserId = (long) ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 40:
                            instance.CharacterID = (long) ProtocolParser.ReadUInt64(stream);
                                    continue;
                            }

                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                    ProtocolParser.SkipKey(stream, key);
            }
            // Overshooting means the last value ran past the entry's declared length, so the entry
            // is rejected.
            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static PBGlobalBoardResp.GlobalBoard DeserializeLength(Stream stream, int length, PBGlobalBoardResp.GlobalBoard instance)
        {
            // Same decoding as above, bounded by a byte count the caller supplies instead of a
            // prefix.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                            switch (keyByte)
                            {
                                case 10:
                            instance.Name = ProtocolParser.ReadString(stream);
                                    continue;
                                case 18:
                            instance.Message = ProtocolParser.ReadString(stream);
                                    continue;
                                case 24:
                            instance.CommentDate = (long) ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 32:
                            instance.UserId = (long) ProtocolParser.ReadUInt64(stream);
                                    continue;
                                case 40:
                            instance.CharacterID = (long) ProtocolParser.ReadUInt64(stream);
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
		/// Name and Message are each checked for null just before they are written, and a null
		/// throws ArgumentNullException. The three numeric fields are always written, even when
		/// zero.
		/// </summary>
		public static void Serialize(Stream stream, PBGlobalBoardResp.GlobalBoard instance)
		{
            var ms = ProtocolParser.Stack.Pop();
			
			if(instance.Name == null)
				throw new ArgumentNullException("Name", "Required by proto specification.");
			stream.WriteByte(10);
			// The length prefix counts UTF-8 bytes, not characters, so a name of two three-byte
			// characters is prefixed with 6.
			ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Name));
			
			if(instance.Message == null)
				throw new ArgumentNullException("Message", "Required by proto specification.");
			stream.WriteByte(18);
			ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Message));
			
			stream.WriteByte(24);
			// A negative long is cast to ulong bit for bit, so it takes ten varint bytes.
			ProtocolParser.WriteUInt64(stream, (ulong) instance.CommentDate);
			
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong) instance.UserId);
			
			stream.WriteByte(40);
			ProtocolParser.WriteUInt64(stream, (ulong) instance.CharacterID);
			
            ProtocolParser.Stack.Push(ms);
		}

        public static byte[] SerializeToBytes(PBGlobalBoardResp.GlobalBoard instance)
        {
            using (MemoryStream outstream = new MemoryStream())
            {
                Serialize(outstream, instance);
                return outstream.ToArray();
            }
        }

        /// <summary>
        /// Writes the same varint-length-then-bytes layout that PBGlobalBoardResp.Serialize builds
        /// inline for each entry.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, PBGlobalBoardResp.GlobalBoard instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
		}
	}
	
}
