/*
 * Encodes and decodes a response that carries a status code and a list of topics, using the
 * protocol buffer wire format through the SilentOrbit ProtocolParser helpers. Each decoder reads
 * one key byte at a time and dispatches on it. A topic entry arrives as a length-prefixed nested
 * message and is parsed by GlobalTopic.DeserializeLengthDelimited, which stops exactly at that
 * prefix's limit. The encoder writes the status first. It then writes each topic into a pooled
 * MemoryStream taken from ProtocolParser.Stack, so the topic's byte length can be written ahead of
 * its bytes. The PBBase overrides at the end connect these static routines to the command number
 * 52002.
 */
using System.IO;
using System.Text;

namespace Pb
{
	[System.Serializable]
	public class PBGlobalTopicListResp : PBBase
    {
        /// <summary>
        /// Written as a varint in field 1. Decoding casts the raw number without any range check,
        /// so a number outside this list is kept as an undefined Status value.
        /// </summary>
        public enum Status
        {
            SUCCESS = 0,
            ERROR_NG_WORD_MATCH = 1,
            ERROR_MESSAGE_MAX_SIZE = 2,
            FAILURE = 3,
        }
        
        public enum CommandNo
        {
            COMMAND_NO = 52002,
        }
        
		public PBGlobalTopicListResp ()
		{
		}

        /// <summary>
        /// Nested message with four fields: field 1 is a UTF-8 string, and fields 2 to 4 are
        /// varints.
        /// </summary>
        [System.Serializable]
        public class GlobalTopic
        {
            public GlobalTopic ()
		    {
		    }

            public string TopicName { get; set; }
            public int CommentNumber { get; set; }
            public long LastCommentDate { get; set; }
            public long TopicId { get; set; }

            /// <summary>
            /// Reads until the stream returns -1, so the stream must hold this one topic and
            /// nothing after it.
            /// </summary>
            public static GlobalTopic Deserialize (Stream stream)
		    {
    		
			    GlobalTopic instance = new GlobalTopic ();
			    Deserialize (stream, instance);
			    return instance;
		    }

            /// <summary>
            /// Expects a varint byte count before the topic fields, which is the form used for each
            /// entry of the outer list.
            /// </summary>
            public static GlobalTopic DeserializeLengthDelimited (Stream stream)
		    {
    		
			    GlobalTopic instance = new GlobalTopic ();
			    DeserializeLengthDelimited (stream, instance);
			    return instance;
		    }

		    /// <summary>
		    /// The caller supplies the byte count, so no length prefix is read from the stream.
		    /// </summary>
		    public static GlobalTopic DeserializeLength (Stream stream, int length)
		    {
    		
			    GlobalTopic instance = new GlobalTopic ();
			    DeserializeLength (stream, length, instance);
			    return instance;
		    }

		    public static GlobalTopic Deserialize (byte[] buffer)
		    {
			    GlobalTopic instance = new GlobalTopic ();
			    using (var ms = new MemoryStream (buffer))
			    	Deserialize (ms, instance);
			    return instance;
		    }

		    /// <summary>
		    /// Fills the given instance: fields present in the buffer overwrite its properties, and
		    /// fields that are absent keep their current values.
		    /// </summary>
		    public static GlobalTopic Deserialize (byte[] buffer, GlobalTopic instance)
		    {
			    using (var ms = new MemoryStream (buffer))
			    	Deserialize (ms, instance);
			    return instance;
		    }

        public static GlobalTopic Deserialize (Stream stream, GlobalTopic instance)
        {
			
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}

				// A key byte is the field number shifted left by 3, ORed with the wire type. 10 is
				// field 1 with wire type 2 (length-delimited); 16, 24 and 32 are fields 2, 3 and 4
				// with wire type 0 (varint).
				switch(keyByte)
				{
                    case 10:
                        instance.TopicName = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString (stream);
                        continue;
                    case 16:
                        instance.CommentNumber = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64 (stream);
                        continue;
                    case 24:
                        instance.LastCommentDate = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64 (stream);
                        continue;
                    case 32:
                        instance.TopicId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64 (stream);
                        continue;
                    default:
					{
							// Any other byte, including the first byte of a multi-byte key, is
							// decoded as a full key, and its value is skipped according to its
							// wire type. This lets unknown fields pass without error, while field
							// 0 can only come from corrupt input.
							SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							if( key.Field == 0 )
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
					}
				}
			}

			
			return instance;
		}
        public static GlobalTopic DeserializeLengthDelimited (Stream stream, GlobalTopic instance)
        {
			
			// The prefix is a varint. The limit is an absolute position, so the stream must
			// support Position; for example, a prefix of 10 that ends at position 6 gives a limit
			// of 16.
			long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
    			// Reaching the limit exactly ends the message. Going past it means the last field
    			// ran beyond the declared length, which is reported as an error rather than
    			// silently accepted.
    			if(stream.Position >= limit)
    			{
					if(stream.Position == limit)
    					break;
    				else
    					throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}

				int keyByte = stream.ReadByte();
				// Unlike the unbounded reader, running out of bytes before the limit is an error
				// here, because the prefix promised more data.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch(keyByte)
				{
                    case 10:
                        instance.TopicName = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString (stream);
                        continue;
                    case 16:
                        instance.CommentNumber = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64 (stream);
                        continue;
                    case 24:
                        instance.LastCommentDate = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64 (stream);
                        continue;
                    case 32:
                        instance.TopicId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64 (stream);
                        continue;
                    default:
					{
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if( key.Field == 0 )
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
					}
				}
			}

			
			return instance;
		}

        public static GlobalTopic DeserializeLength (Stream stream, int length, GlobalTopic instance)
        {
			
			// Same bounded loop as the length-delimited reader, with the limit taken from the
			// argument.
			long limit = stream.Position + length;
			while (true)
			{
    			if(stream.Position >= limit)
    			{
					if(stream.Position == limit)
    					break;
    				else
    					throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException ("Read past max limit");
				}

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch(keyByte)
				{
                    case 10:
                        instance.TopicName = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString (stream);
                        continue;
                    case 16:
                        instance.CommentNumber = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64 (stream);
                        continue;
                    case 24:
                        instance.LastCommentDate = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64 (stream);
                        continue;
                    case 32:
                        instance.TopicId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64 (stream);
                        continue;
                    default:
					{
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if( key.Field == 0 )
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
					}
				}
			}

			
			return instance;
		}

        public static void Serialize (Stream stream, GlobalTopic instance)
        {
			
    		System.IO.MemoryStream stack = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

                // The check runs before anything is written, so a missing name leaves the output
                // stream untouched.
                if (instance.TopicName == null)
                    throw new System.ArgumentNullException("TopicName", "Required by proto specification.");
                stream.WriteByte(10);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.TopicName));
                stream.WriteByte(16);
                // Negative values are cast to ulong and become 10-byte varints. For example, -1 is
                // written as 18446744073709551615, and the (int) cast on read turns it back into
                // -1 in an unchecked context.
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CommentNumber);
                stream.WriteByte(24);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.LastCommentDate);
                stream.WriteByte(32);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TopicId);
			
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stack);

        }
        
        public static byte[] SerializeToBytes (GlobalTopic instance)
        {
			using (var ms = new MemoryStream ())
			{
				Serialize (ms, instance);
				return ms.ToArray ();
	        }
        }

		/// <summary>
		/// For a topic named "ab" with all numbers 0, the body is 10,2,'a','b',16,0,24,0,32,0,
		/// which is 10 bytes, so the single prefix byte 10 is written first.
		/// </summary>
		public static void SerializeLengthDelimited (Stream stream, GlobalTopic instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write (buffer, 0, buffer.Length);
		}
		
		}
        public Status status { get; set; }
        public System.Collections.Generic.List<GlobalTopic> GlobalTopics { get; set; }

		
		public static PBGlobalTopicListResp Deserialize (Stream stream)
		{
    		
			PBGlobalTopicListResp instance = new PBGlobalTopicListResp ();
			Deserialize (stream, instance);
			return instance;
		}

		public static PBGlobalTopicListResp DeserializeLengthDelimited (Stream stream)
		{
    		
			PBGlobalTopicListResp instance = new PBGlobalTopicListResp ();
			DeserializeLengthDelimited (stream, instance);
			return instance;
		}

		public static PBGlobalTopicListResp DeserializeLength (Stream stream, int length)
		{
    		
			PBGlobalTopicListResp instance = new PBGlobalTopicListResp ();
			DeserializeLength (stream, length, instance);
			return instance;
		}

		public static PBGlobalTopicListResp Deserialize (byte[] buffer)
		{
			PBGlobalTopicListResp instance = new PBGlobalTopicListResp ();
			using (var ms = new MemoryStream (buffer))
				Deserialize (ms, instance);
			return instance;
		}

		public static PBGlobalTopicListResp Deserialize (byte[] buffer, PBGlobalTopicListResp instance)
		{
			using (var ms = new MemoryStream (buffer))
				Deserialize (ms, instance);
			return instance;
		}

        public static PBGlobalTopicListResp Deserialize (Stream stream, PBGlobalTopicListResp instance)
        {
			// The list is created only when it is null, so decoding into an instance that already
			// holds topics appends to them instead of replacing them.
			if(instance.GlobalTopics == null)
				instance.GlobalTopics = new System.Collections.Generic.List<GlobalTopic>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}

				switch(keyByte)
				{
                    case 8:
                        // Field 1, varint, cast straight to the enum.
                        instance.status = (Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64 (stream);
                        continue;
                    case 18:
                        // Field 2, length-delimited. Each occurrence adds one topic, so repeated
                        // field-2 entries build the list in wire order.
                        instance.GlobalTopics.Add(GlobalTopic.DeserializeLengthDelimited(stream));
                        continue;
                    default:
					{
							SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							if( key.Field == 0 )
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
					}
				}
			}

			
			return instance;
		}
        public static PBGlobalTopicListResp DeserializeLengthDelimited (Stream stream, PBGlobalTopicListResp instance)
        {
			if(instance.GlobalTopics == null)
				instance.GlobalTopics = new System.Collections.Generic.List<GlobalTopic>();
			// The outer message's own length prefix. The nested topic reads below use their own
			// prefixes, which fall inside this limit.
			long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
    			if(stream.Position >= limit)
    			{
					if(stream.Position == limit)
    					break;
    				else
    					throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch(keyByte)
				{
                    case 8:
                        instance.status = (Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64 (stream);
                        continue;
                    case 18:
                        instance.GlobalTopics.Add(GlobalTopic.DeserializeLengthDelimited(stream));
                        continue;
                    default:
					{
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if( key.Field == 0 )
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
					}
				}
			}

			
			return instance;
		}

        public static PBGlobalTopicListResp DeserializeLength (Stream stream, int length, PBGlobalTopicListResp instance)
        {
			if(instance.GlobalTopics == null)
				instance.GlobalTopics = new System.Collections.Generic.List<GlobalTopic>();
			long limit = stream.Position + length;
			while (true)
			{
    			if(stream.Position >= limit)
    			{
					if(stream.Position == limit)
    					break;
    				else
    					throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException ("Read past max limit");
				}

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch(keyByte)
				{
                    case 8:
                        instance.status = (Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64 (stream);
                        continue;
                    case 18:
                        instance.GlobalTopics.Add(GlobalTopic.DeserializeLengthDelimited(stream));
                        continue;
                    default:
					{
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if( key.Field == 0 )
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
					}
				}
			}

			
			return instance;
		}

        public static void Serialize (Stream stream, PBGlobalTopicListResp instance)
        {
			
    		System.IO.MemoryStream stack = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

                stream.WriteByte(8);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
                // A null list writes no field 2 at all, which decodes back as an empty list, not
                // null.
                if(instance.GlobalTopics != null)            
				    foreach (GlobalTopic element in instance.GlobalTopics) 
                    {
				        stream.WriteByte(18);
                        // The pooled buffer is reused for every element, so it must be emptied
                        // before each topic or earlier bytes would be sent again.
                        stack.SetLength(0);
	                    GlobalTopic.Serialize(stack, element);
	                    // The topic's byte count must be known before its bytes are written,
	                    // because the length prefix comes first on the wire.
	                    uint digitCount = (uint)stack.Length;
	                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, digitCount);
	                    // GetBuffer returns the whole internal array, which can be longer than the
	                    // data, so only digitCount bytes are copied.
	                    stream.Write(stack.GetBuffer(), 0, (int)digitCount);
				    }
			
            // Returns the borrowed buffer to the shared pool for other serializers to reuse.
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stack);

        }
        
        public static byte[] SerializeToBytes (PBGlobalTopicListResp instance)
        {
			using (var ms = new MemoryStream ())
			{
				Serialize (ms, instance);
				return ms.ToArray ();
	        }
        }
        
		public static void SerializeLengthDelimited (Stream stream, PBGlobalTopicListResp instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write (buffer, 0, buffer.Length);
		}
		
		/// <summary>
		/// Takes its value from the CommandNo enum, so the command number is defined in one place.
		/// </summary>
		public override uint CmdNo
		{
			get { return (uint)CommandNo.COMMAND_NO; }
		}
		
		public override byte[] Serializer()
		{
			using (var ms = new MemoryStream ())
			{
				Serialize (ms, this);
				// MemoryStream.ToArray still returns the written bytes after Close.
				ms.Close();
				return ms.ToArray();
			}    			    
		}
		
		public override object Deserializer(byte[] i_Buffer)
		{
			// Decodes into this same object, so calling it again on the same instance adds topics
			// to those already held.
			return Deserialize (i_Buffer, this);
		}
		
		public override string GetDesc()
		{
			return NO_PARAM;
		}
	}
}
