/*
 * Reads and writes a protocol buffer message that has no fields of its own, so only its fixed
 * command number tells it apart. The three decoders read and discard every field they find,
 * running to the end of the stream, to a length prefix, or to a caller-given length. The encoder
 * writes nothing, so the body is always empty. The PBBase overrides return the command number and
 * pass byte arrays through the same static routines.
 */
#pragma warning disable CS1591, CS0612, NV1002
namespace Pb
{

    [global::System.Serializable]
    public class PBMyClan : PBBase
    {

        /// <summary>
        /// 协议id （固定）
        /// </summary>

        public enum CommandNo
        {

            /// <summary>
            /// CmdNo returns this value cast to uint.
            /// </summary>
            COMMAND_NO = 50900,
        }



        public static PBMyClan Deserialize(global::System.IO.Stream stream)
        {

            var instance = new PBMyClan();
            Deserialize(stream, instance);
            return instance;

        }

        public static PBMyClan DeserializeLengthDelimited(global::System.IO.Stream stream)
        {

            var instance = new PBMyClan();
            PBMyClan.DeserializeLengthDelimited(stream, instance);
            return instance;

        }

        public static PBMyClan DeserializeLength(global::System.IO.Stream stream, int length)
        {

            var instance = new PBMyClan();
            PBMyClan.DeserializeLength(stream, length, instance);
            return instance;

        }

        /// <summary>
        /// Treats the whole array as one message; whatever it contains is skipped.
        /// </summary>
        public static PBMyClan Deserialize(byte[] buffer)
        {

            var instance = new PBMyClan();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                PBMyClan.Deserialize(ms, instance);
            return instance;

        }

        public static PBMyClan Deserialize(byte[] buffer, PBMyClan instance)
        {

            using (var ms = new global::System.IO.MemoryStream(buffer))
                PBMyClan.Deserialize(ms, instance);
            return instance;

        }

        /// <summary>
        /// No field is recognised, so every key falls to the default branch and its value is
        /// skipped; the instance is returned unchanged.
        /// </summary>
        public static PBMyClan Deserialize(global::System.IO.Stream stream, PBMyClan instance)
        {

            while (true)
            {

                int keyByte = stream.ReadByte();
                // A -1 from ReadByte between fields is the normal end; the loop has no other exit
                // apart from a thrown exception.
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {

                    default:
                        {


                            // ReadKey finishes decoding a possibly multi-byte varint key from this
                            // first byte, and SkipKey uses the key's wire type to step over the
                            // value.
                            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            // Field number 0 is never valid, so reaching it means the reader has
                            // lost its place in the data.
                            if (field == 0)
                                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;

                        }
                }

            }
            return instance;

        }

        /// <summary>
        /// For example, a prefix of 0 (the form SerializeLengthDelimited writes) sets the limit to
        /// the current position, so the loop stops at once.
        /// </summary>
        public static PBMyClan DeserializeLengthDelimited(global::System.IO.Stream stream, PBMyClan instance)
        {

            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {

                // Landing exactly on the limit ends the message; any overshoot means a skipped
                // value ran past the boundary, which throws.
                if (stream.Position >= limit)
                {

                    if (stream.Position == limit)
                        break;
                    else
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {

                    default:
                        {


                            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;

                        }
                }

            }
            return instance;

        }

        public static PBMyClan DeserializeLength(global::System.IO.Stream stream, int length, PBMyClan instance)
        {

            // The limit comes from the caller's length; for example, Position 40 and length 3 give
            // 43, and those 3 bytes are skipped as fields.
            long limit = stream.Position + length;
            while (true)
            {

                if (stream.Position >= limit)
                {

                    if (stream.Position == limit)
                        break;
                    else
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {

                    default:
                        {


                            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;

                        }
                }

            }
            return instance;

        }

        /// <summary>
        /// Writes no bytes. The scratch stream popped from the shared stack is pushed straight
        /// back, so the stack ends as it started.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, PBMyClan instance)
        {

            var _ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            {

                SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(_ms);
            }

        }

        /// <summary>
        /// Always returns an empty array, because Serialize writes nothing.
        /// </summary>
        public static byte[] SerializeToBytes(PBMyClan instance)
        {

            using (var ms = new global::System.IO.MemoryStream())
            {

                Serialize(ms, instance);
                return ms.ToArray();
            }

        }

        /// <summary>
        /// The body is empty, so the output is the single varint byte 0x00.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBMyClan instance)
        {

            byte[] _pz;
            _pz = SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)_pz.Length);
            stream.Write(_pz, 0, _pz.Length);

        }


        public override uint CmdNo
        {
            get
            {
                return (uint)CommandNo.COMMAND_NO;
            }
        }

        /// <summary>
        /// MemoryStream.ToArray still works after Close; the result here is always an empty array.
        /// </summary>
        public override byte[] Serializer()
        {

            using (var ms = new global::System.IO.MemoryStream())
            {

                Serialize(ms, this);
                ms.Close();
                return ms.ToArray();
            }

        }

        public override object Deserializer(byte[] i_Buffer)
        {

            // Decodes into this object and returns it; skipped fields leave no state behind, so
            // repeated calls have no cumulative effect.
            return Deserialize(i_Buffer, this);

        }

    }

}

#pragma warning restore CS1591, CS0612, NV1002
