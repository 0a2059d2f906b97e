/*
 * Reads and writes a protobuf message whose one field is a player id (field 1), and exposes it to
 * PBBase through a command number and byte-array hooks. Every reader ends in one of three loops:
 * one runs to end of stream, one to a varint length prefix, and one to a length the caller gives.
 * Every writer goes through Serialize, which emits the tag and value. The byte-array and
 * length-prefixed writers wrap that call.
 */
namespace Pb
{
    [System.Serializable]
    public class PBClanInvite : PBBase
    {
        public enum CommandNo
        {
            COMMAND_NO = 50110,
        }

        public PBClanInvite() 
        {
        }
        /// <summary>
        /// Field 1 is sent as a varint of the id's ulong bit pattern. A negative id therefore takes
        /// the full ten varint bytes, and the cast back to long on read restores the same value.
        /// </summary>
        public long PlayerId { get; set; }

        public static PBClanInvite Deserialize(System.IO.Stream stream)
        {
            PBClanInvite instance = new PBClanInvite();
            Deserialize(stream, instance);
            return instance;
        }
        
        public static PBClanInvite DeserializeLengthDelimited(System.IO.Stream stream)
        {
            PBClanInvite instance = new PBClanInvite();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PBClanInvite DeserializeLength(System.IO.Stream stream, int length)
        {
            PBClanInvite instance = new PBClanInvite();
            DeserializeLength(stream, length, instance);
            return instance;
        }
        
        public static PBClanInvite Deserialize(byte[] buffer)
        {
            PBClanInvite instance = new PBClanInvite();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Fills the given instance instead of a new one, so a field missing from the buffer keeps
        /// whatever value the instance already held.
        /// </summary>
        public static PBClanInvite Deserialize(byte[] buffer, PBClanInvite instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads tags until ReadByte reports end of stream, so the whole rest of the stream is
        /// taken as one message. Use the length-based readers when more data follows the message.
        /// </summary>
        public static PBClanInvite Deserialize(System.IO.Stream stream, PBClanInvite instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // 8 is the single-byte tag for field 1 with varint wire type ((1 << 3) | 0). It is
                // matched here, before the general key decode.
                if (keyByte == 8)
                {
                        instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);

                    continue;
                }
                
                // Any other tag is decoded and its value skipped, so a message carrying extra
                // fields still parses. A field number of 0 can't occur in valid protobuf and stops
                // the read.
                var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }

            return instance;
        }

        public static PBClanInvite DeserializeLengthDelimited(System.IO.Stream stream, PBClanInvite instance)
        {
            // The prefix is a varint byte count, and the limit is an absolute stream position, so
            // the stream must support Position. Example: a prefix of 3 followed by 08 AC 02 sets
            // the limit three bytes on and reads PlayerId 300.
            long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            long limit = stream.Position + length;
            while (true) {
                // Stopping exactly on the limit is success. Landing past it means a field ran over
                // the message boundary, which is an error.
                if (stream.Position >= limit) {
                    if (stream.Position == limit)
                        break;

                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // Inside a bounded message, reaching end of stream before the limit means the
                // input was cut short. In the unbounded reader, end of stream is the normal end.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                if (keyByte == 8)
                {
                        instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);

                    continue;
                }
                
                var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            
            return instance;
        }

        public static PBClanInvite DeserializeLength(System.IO.Stream stream, int length, PBClanInvite instance)
        {
            // Works like the length-delimited reader, except that the caller supplies the byte
            // count instead of it being read from the stream.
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
                if (keyByte == 8)
                {
                        instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);

                    continue;
                }
                
                var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            
            return instance;
        }
        
        public static void Serialize(System.IO.Stream stream, PBClanInvite instance)
        {
            // The item taken from the shared parser stack is pushed back before returning, which
            // leaves that stack as it was.
            var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            
            // Field 1 is always written, even when PlayerId is 0. For example, 300 becomes 08 AC
            // 02.
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
            
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }
        
        public static byte[] SerializeToBytes(PBClanInvite instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        public static void SerializeLengthDelimited(System.IO.Stream stream, PBClanInvite instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            // The body is built in full first so that its length can be written as the varint
            // prefix, which DeserializeLengthDelimited reads back.
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }

        #region PBBase Members

        /// <summary>
        /// Command number that identifies this message type to PBBase consumers.
        /// </summary>
        public override uint CmdNo { get { return (uint)PBClanInvite.CommandNo.COMMAND_NO; } }

        public override byte[] Serializer()
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, this);
                // MemoryStream.ToArray still returns the contents after Close, so closing here
                // loses no data.
                ms.Close();
                return ms.ToArray();
            }
        }

        public override object Deserializer(byte[] i_Buffer)
        {
            // Decodes into this instance and returns it. If the buffer leaves out PlayerId, the
            // value from an earlier decode remains.
            return Deserialize(i_Buffer, this);
        }

        #endregion
    }
}
