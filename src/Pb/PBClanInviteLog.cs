/*
 * Handles a protobuf message that has no fields and is known to PBBase by its own command number.
 * Readers accept any input whose tags are well formed, skip every field and return an instance
 * with nothing set. Writers produce an empty body. The reading loops run to end of stream, to a
 * varint length prefix, or to a length the caller gives.
 */
namespace Pb
{
    [System.Serializable]
    public class PBClanInviteLog : PBBase
    {
        public enum CommandNo
        {
            COMMAND_NO = 51200,
        }

        public PBClanInviteLog() 
        {
        }

        /// <summary>
        /// Consumes the rest of the stream. The result holds no data, so the call only checks and
        /// skips whatever fields are present.
        /// </summary>
        public static PBClanInviteLog Deserialize(System.IO.Stream stream)
        {
            PBClanInviteLog instance = new PBClanInviteLog();
            Deserialize(stream, instance);
            return instance;
        }
        
        public static PBClanInviteLog DeserializeLengthDelimited(System.IO.Stream stream)
        {
            PBClanInviteLog instance = new PBClanInviteLog();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PBClanInviteLog DeserializeLength(System.IO.Stream stream, int length)
        {
            PBClanInviteLog instance = new PBClanInviteLog();
            DeserializeLength(stream, length, instance);
            return instance;
        }
        
        public static PBClanInviteLog Deserialize(byte[] buffer)
        {
            PBClanInviteLog instance = new PBClanInviteLog();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Returns the given instance. Because the class has no fields, nothing on that instance
        /// changes.
        /// </summary>
        public static PBClanInviteLog Deserialize(byte[] buffer, PBClanInviteLog instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// The loop ends when ReadByte returns -1. Each tag is decoded and its payload skipped
        /// without being stored.
        /// </summary>
        public static PBClanInviteLog Deserialize(System.IO.Stream stream, PBClanInviteLog instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                // Field number 0 isn't valid protobuf, so a zero here means the bytes are
                // misaligned or corrupt.
                if (key.Field == 0)
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }

            return instance;
        }

        public static PBClanInviteLog DeserializeLengthDelimited(System.IO.Stream stream, PBClanInviteLog instance)
        {
            // The length prefix is a varint count of body bytes. For example, a prefix of 0 makes
            // the limit equal to the current position, so the loop ends at once with nothing more
            // read.
            long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            long limit = stream.Position + length;
            while (true) {
                // Equal to the limit means the body was consumed exactly. Beyond the limit means a
                // skipped field ran past the declared length.
                if (stream.Position >= limit) {
                    if (stream.Position == limit)
                        break;

                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // Reaching end of stream before the limit means the body was shorter than its
                // prefix claimed.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                
                var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            
            return instance;
        }

        public static PBClanInviteLog DeserializeLength(System.IO.Stream stream, int length, PBClanInviteLog instance)
        {
            // The caller's length takes the place of a prefix read from the stream. A length of 0
            // returns at once.
            long limit = stream.Position + length;
            while (true) {
                if (stream.Position >= limit) {
                    if (stream.Position == limit)
                        break;

                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                
                var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            
            return instance;
        }
        
        public static void Serialize(System.IO.Stream stream, PBClanInviteLog instance)
        {
            // Nothing is written between taking the item from the shared parser stack and putting
            // it back, so the serialized body is zero bytes.
            var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            
            
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }
        
        public static byte[] SerializeToBytes(PBClanInviteLog instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        public static void SerializeLengthDelimited(System.IO.Stream stream, PBClanInviteLog instance)
        {
            // With an empty body, this writes only the prefix, a single 0 byte.
            byte[] buffer = SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }

        #region PBBase Members

        /// <summary>
        /// Command number that tells this message apart from others sent through PBBase.
        /// </summary>
        public override uint CmdNo { get { return (uint)PBClanInviteLog.CommandNo.COMMAND_NO; } }

        public override byte[] Serializer()
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, this);
                // ToArray on a closed MemoryStream still returns its contents, here an empty
                // array.
                ms.Close();
                return ms.ToArray();
            }
        }

        public override object Deserializer(byte[] i_Buffer)
        {
            // Deserializing into this instance only checks and skips the buffer's fields, and the
            // instance is returned unchanged.
            return Deserialize(i_Buffer, this);
        }

        #endregion
    }
}
