/*
 * Defines a message for command 130200 that carries no fields. Serializing it produces zero bytes,
 * and decoding skips every field it meets. Like PBGachaMachineResp it plugs into PBBase through
 * CmdNo, Serializer and Deserializer, and it also overrides GetDesc. It reads with the same three
 * variants: until end of stream, with a varint length prefix, and with a caller-given length.
 */
namespace Pb {
    [global::System.Serializable]
    public class PBGachaTickets : PBBase {
        public PBGachaTickets() {
        }

        /// <summary>
        /// Returns 130200 from the nested CommandNo enum, cast to uint.
        /// </summary>
        public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }

        /// <summary>
        /// Serialize writes nothing, so this returns an empty array.
        /// </summary>
        public override byte[] Serializer() { using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) { global::Pb.PBGachaTickets.Serialize(ms, this); ms.Close(); return ms.ToArray(); } }
        /// <summary>
        /// Fills and returns this same instance. Since there are no fields to set, the only
        /// outcomes are skipping the input or throwing on a malformed key.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer) { return global::Pb.PBGachaTickets.Deserialize(i_Buffer, this); }
        /// <summary>
        /// Returns PBBase.NO_PARAM as the description, since the message has no fields.
        /// </summary>
        public override string GetDesc() {
            return PBBase.NO_PARAM;
        }

        public enum CommandNo : int {
            COMMAND_NO = 130200,
        }


        public static PBGachaTickets Deserialize(global::System.IO.Stream stream) {
            PBGachaTickets instance = new PBGachaTickets();
            Deserialize(stream, instance);
            return instance;
        }


        public static PBGachaTickets DeserializeLengthDelimited(global::System.IO.Stream stream) {
            PBGachaTickets instance = new PBGachaTickets();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }


        public static PBGachaTickets DeserializeLength(global::System.IO.Stream stream, int length) {
            PBGachaTickets instance = new PBGachaTickets();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PBGachaTickets Deserialize(byte[] buffer) { using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer)) return Deserialize(ms); }
        public static PBGachaTickets Deserialize(byte[] buffer, PBGachaTickets instance) { using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer)) return Deserialize(ms, instance); }

        /// <summary>
        /// Each key is decoded in full and its value skipped by wire type until the stream ends. An
        /// empty buffer returns at once, and any field with number 0 throws.
        /// </summary>
        public static PBGachaTickets Deserialize(global::System.IO.Stream stream, PBGachaTickets instance) {
            while (true) {
                int keyByte = stream.ReadByte();
                if (keyByte == -1) {
                    break;
                }

                switch (keyByte) {
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        switch (key.Field) {
                            case 0:
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        }
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            return instance;
        }


        /// <summary>
        /// Reads a varint length, then consumes exactly that many bytes. A prefix of 0 reads
        /// nothing further.
        /// </summary>
        public static PBGachaTickets DeserializeLengthDelimited(global::System.IO.Stream stream, PBGachaTickets instance) {
            long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            long limit = stream.Position + length;
            while (stream.Position < limit) {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte) {
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        switch (key.Field) {
                            case 0:
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        }
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            // Throws when a skipped field ran beyond the prefixed length.
            if (stream.Position != limit) {
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            }

            return instance;
        }


        /// <summary>
        /// Same skipping loop, bounded by the caller's length from the current Position.
        /// EndOfStreamException is thrown if data ends first.
        /// </summary>
        public static PBGachaTickets DeserializeLength(global::System.IO.Stream stream, int length, PBGachaTickets instance) {
            long limit = stream.Position + length;
            while (stream.Position < limit) {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte) {
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        switch (key.Field) {
                            case 0:
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        }
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            if (stream.Position != limit) {
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            }

            return instance;
        }


        /// <summary>
        /// A message with no fields has no bytes on the wire, so nothing is written to stream.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, PBGachaTickets instance) {
            global::System.IO.MemoryStream msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }


        public static byte[] SerializeToBytes(PBGachaTickets instance) {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Writes only the length prefix: the empty body gives the single byte 0, which
        /// DeserializeLengthDelimited reads as a zero-length message.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBGachaTickets instance) {
            byte[] buffer = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
