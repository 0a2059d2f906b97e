/*
 * Encodes and decodes the response for command 130001 in protocol buffer wire format, using the
 * SilentOrbit ProtocolParser helpers. The response holds a status and a list of gacha machine
 * records. On the way out, Serialize writes status as field 1, then each GachaMachine as its own
 * length-prefixed field 2, built in a scratch MemoryStream borrowed from ProtocolParser.Stack and
 * returned at the end. On the way in, the Deserialize overloads read key bytes until the stream
 * ends or a byte limit is reached, and hand each field 2 to
 * GachaMachine.DeserializeLengthDelimited. Unknown fields are skipped, and a decoded field number
 * of 0 stops parsing with ProtocolBufferException.
 */
namespace Pb {
    [global::System.Serializable]
    public class PBGachaMachineResp : PBBase {
        public PBGachaMachineResp() {
        }

        /// <summary>
        /// Returns 130001 from the nested CommandNo enum, cast from int to uint.
        /// </summary>
        public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }

        /// <summary>
        /// Builds the whole message in a fresh MemoryStream; MemoryStream.ToArray still returns the
        /// contents after Close, so taking the bytes after closing is valid.
        /// </summary>
        public override byte[] Serializer() { using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) { global::Pb.PBGachaMachineResp.Serialize(ms, this); ms.Close(); return ms.ToArray(); } }
        /// <summary>
        /// Decodes the whole buffer into this same object instead of a new one, and returns it as
        /// object. Because GachaMachines is appended to, decoding twice into one instance keeps the
        /// machines from the first call.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer) { return global::Pb.PBGachaMachineResp.Deserialize(i_Buffer, this); }

        public enum CommandNo : int {
            COMMAND_NO = 130001,
        }

        /// <summary>
        /// Decoded numbers are cast to this enum without a range check, so an unexpected value such
        /// as 5 is kept as an unnamed Status. A message with no field 1 leaves status at 0, which
        /// is neither SUCCESS nor FAILURE.
        /// </summary>
        public enum Status : int {

            SUCCESS = 1,
            FAILURE = 2,
        }

        /// <summary>
        /// Carried as field 4 of GachaMachine; any decoded number is cast in unchanged, including
        /// numbers outside 0 to 2.
        /// </summary>
        public enum GachaMachineType : int {

            LIMITED = 0,
            WEAPON = 1,
            COSTUME = 2,
        }

        /// <summary>
        /// Carried as field 6 of GachaMachine and, like the other enums here, cast from the wire
        /// number without checks.
        /// </summary>
        public enum GachaPriceType : int {

            MEDAL = 0,
            GOLD = 1,
            TICKET = 2,
            FREE = 3,       // free limited machine (Price 1 = once a day)
        }

        /// <summary>
        /// One machine record, sent as a length-delimited field 2 inside the response. Its field
        /// numbers run from 1 to 15, so every key fits in one byte. That is why the deserializers
        /// switch on the raw key byte, which equals field number times 8 plus wire type. For
        /// example, field 3 is a string with wire type 2, which gives 3*8+2 = 26.
        /// </summary>
        [global::System.Serializable]
        public class GachaMachine {
            public GachaMachine() {
            }


            /// <summary>
            /// Reads until the stream reports end of data, so the stream must hold this one record
            /// and nothing after it. Records embedded in a response go through
            /// DeserializeLengthDelimited instead.
            /// </summary>
            public static GachaMachine Deserialize(global::System.IO.Stream stream) {
                GachaMachine instance = new GachaMachine();
                Deserialize(stream, instance);
                return instance;
            }


            /// <summary>
            /// Expects a varint byte count before the record, as written by
            /// SerializeLengthDelimited or by the response's field 2 loop.
            /// </summary>
            public static GachaMachine DeserializeLengthDelimited(global::System.IO.Stream stream) {
                GachaMachine instance = new GachaMachine();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }


            /// <summary>
            /// The caller supplies the byte count. The stream must support Position, because the
            /// stop point is computed from it.
            /// </summary>
            public static GachaMachine DeserializeLength(global::System.IO.Stream stream, int length) {
                GachaMachine instance = new GachaMachine();
                DeserializeLength(stream, length, instance);
                return instance;
            }

            /// <summary>
            /// Wraps the array in a MemoryStream, so the entire array is treated as exactly one
            /// record.
            /// </summary>
            public static GachaMachine Deserialize(byte[] buffer) { using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer)) return Deserialize(ms); }
            public static GachaMachine Deserialize(byte[] buffer, GachaMachine instance) { using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer)) return Deserialize(ms, instance); }

            /// <summary>
            /// Fields may arrive in any order, and a repeated key overwrites the earlier value.
            /// Fields missing from the input keep whatever the instance already held. On a fresh
            /// instance this leaves Name and Description null, and Serialize would then throw on
            /// them.
            /// </summary>
            public static GachaMachine Deserialize(global::System.IO.Stream stream, GachaMachine instance) {
                while (true) {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1) {
                        break;
                    }

                    switch (keyByte) {
                        case 8:
                            // Varints are read as 64 bits and then narrowed. A negative int that
                            // Serialize wrote as the ten-byte varint 0xFFFFFFFFFFFFFFFF reads back
                            // as -1 through the int cast. Values beyond the int range keep only
                            // their low 32 bits.
                            instance.MachineId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 26:
                            instance.Description = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 32:
                            // The enum is taken straight from the 64-bit number; see
                            // GachaMachineType for the named values.
                            instance.MachineType = (global::Pb.PBGachaMachineResp.GachaMachineType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.Rotate = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.PriceType = (global::Pb.PBGachaMachineResp.GachaPriceType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.Price = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 64:
                            // StartDate and EndDate keep all 64 bits, so any long written by
                            // Serialize reads back unchanged, negatives included.
                            instance.StartDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 72:
                            instance.EndDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 80:
                            instance.TicketId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 90:
                            instance.TicketName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 96:
                            // Field 12 is a varint read as a boolean.
                            instance.ServiceFlag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        case 106:
                            instance.IconResPath = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 112:
                            instance.Priority = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 122:
                            instance.ProvisionUrl = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;

                        // This branch handles every key not matched above: unknown fields, keys
                        // longer than one byte, and known field numbers with an unexpected wire
                        // type. For example, field 1 sent with wire type 2 arrives as key 10.
                        // ReadKey decodes the full key, and SkipKey then skips the value according
                        // to its wire type.
                        default:
                            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            switch (key.Field) {
                                // Field number 0 is never valid in protobuf, so it indicates the
                                // read position is misaligned, and parsing stops.
                                case 0:
                                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            }
                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }

                return instance;
            }


            public static GachaMachine DeserializeLengthDelimited(global::System.IO.Stream stream, GachaMachine instance) {
                // The prefix is read as a 32-bit varint and cast to int. DeserializeLength then
                // reads exactly that many bytes.
                long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                return DeserializeLength(stream, (int)length, instance);
            }


            public static GachaMachine DeserializeLength(global::System.IO.Stream stream, int length, GachaMachine instance) {
                // The loop stops at stream.Position + length instead of at end of stream, so a
                // record can be parsed from the middle of other data. For example, Position 10 and
                // length 25 give a limit of 35.
                long limit = stream.Position + length;
                while (stream.Position < limit) {
                    int keyByte = stream.ReadByte();
                    // Running out of data before the limit means the length promised more bytes
                    // than the stream holds.
                    if (keyByte == -1)
                        throw new global::System.IO.EndOfStreamException();
                    switch (keyByte) {
                        case 8:
                            instance.MachineId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 26:
                            instance.Description = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 32:
                            instance.MachineType = (global::Pb.PBGachaMachineResp.GachaMachineType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.Rotate = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.PriceType = (global::Pb.PBGachaMachineResp.GachaPriceType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.Price = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 64:
                            instance.StartDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 72:
                            instance.EndDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 80:
                            instance.TicketId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 90:
                            instance.TicketName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 96:
                            instance.ServiceFlag = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                            continue;
                        case 106:
                            instance.IconResPath = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 112:
                            instance.Priority = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 122:
                            instance.ProvisionUrl = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;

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

                // A field whose value crosses the limit leaves Position beyond it. This is
                // reported as an error instead of returning a record that consumed bytes beyond
                // its own length.
                if (stream.Position != limit) {
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                return instance;
            }


            /// <summary>
            /// Writes fields in number order from 1 to 15. The integer fields, the enum fields and
            /// ServiceFlag are always written, even when they are zero or false. The three optional
            /// strings are left out when null.
            /// </summary>
            public static void Serialize(global::System.IO.Stream stream, GachaMachine instance) {
                global::System.IO.MemoryStream msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

                stream.WriteByte(8);
                // The int is widened through ulong, so a negative MachineId is sign-extended and
                // takes ten varint bytes.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MachineId);
                // Name and Description are required, and a null value throws ArgumentNullException
                // naming the property. By then the field 1 bytes have already been written to
                // stream.
                if (instance.Name == null)
                    throw new global::System.ArgumentNullException("Name", "Required by proto specification.");

                stream.WriteByte(18);
                // Strings are written as UTF-8 bytes behind a varint byte count. An empty string
                // is still written, as key 18 followed by length 0.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));

                if (instance.Description == null)
                    throw new global::System.ArgumentNullException("Description", "Required by proto specification.");

                stream.WriteByte(26);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Description));

                stream.WriteByte(32);
                // Enums go on the wire as their underlying number, so MachineType COSTUME is
                // written as 2.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MachineType);
                stream.WriteByte(40);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Rotate);
                stream.WriteByte(48);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.PriceType);
                stream.WriteByte(56);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Price);
                stream.WriteByte(64);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.StartDate);
                stream.WriteByte(72);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.EndDate);
                stream.WriteByte(80);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TicketId);
                // When TicketName is null no key 90 is written, and a reader leaves TicketName
                // null.
                if (instance.TicketName != null) {
                    stream.WriteByte(90);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.TicketName));
                }

                stream.WriteByte(96);
                // The boolean is written as a one-byte varint after key 96.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.ServiceFlag);
                if (instance.IconResPath != null) {
                    stream.WriteByte(106);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.IconResPath));
                }

                stream.WriteByte(112);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Priority);
                if (instance.ProvisionUrl != null) {
                    stream.WriteByte(122);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.ProvisionUrl));
                }

                // Returns the borrowed buffer to the shared stack so a later Serialize call can
                // pop it again.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
            }


            /// <summary>
            /// Produces the record with no length prefix, which is the form Deserialize(byte[])
            /// expects.
            /// </summary>
            public static byte[] SerializeToBytes(GachaMachine instance) {
                using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
                    Serialize(ms, instance);
                    return ms.ToArray();
                }
            }

            public static void SerializeLengthDelimited(global::System.IO.Stream stream, GachaMachine instance) {
                // The record is built into a temporary array first, because the prefix needs the
                // final length.
                byte[] buffer = SerializeToBytes(instance);
                // The length is a varint, so a 40-byte record gets the single prefix byte 40,
                // matching what DeserializeLengthDelimited reads.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
                stream.Write(buffer, 0, buffer.Length);
            }

            public int MachineId { get; set; }

            public string Name { get; set; }

            public string Description { get; set; }

            public global::Pb.PBGachaMachineResp.GachaMachineType MachineType { get; set; }

            public int Rotate { get; set; }

            public global::Pb.PBGachaMachineResp.GachaPriceType PriceType { get; set; }

            public int Price { get; set; }

            public long StartDate { get; set; }

            public long EndDate { get; set; }

            public int TicketId { get; set; }

            public string TicketName { get; set; }

            public bool ServiceFlag { get; set; }

            public string IconResPath { get; set; }

            public int Priority { get; set; }

            public string ProvisionUrl { get; set; }

        }

        /// <summary>
        /// Field 1 of the response. Serialize always writes it, so even a value of 0 goes out as
        /// key 8 followed by byte 0.
        /// </summary>
        public global::Pb.PBGachaMachineResp.Status status { get; set; }

        /// <summary>
        /// Field 2, repeated. Each element travels as its own key 18 plus a length-prefixed record,
        /// and the elements keep their order.
        /// </summary>
        public global::System.Collections.Generic.List<global::Pb.PBGachaMachineResp.GachaMachine> GachaMachines { get; set; }

        /// <summary>
        /// Reads until end of stream into a new instance, so the stream must hold only this
        /// response.
        /// </summary>
        public static PBGachaMachineResp Deserialize(global::System.IO.Stream stream) {
            PBGachaMachineResp instance = new PBGachaMachineResp();
            Deserialize(stream, instance);
            return instance;
        }


        /// <summary>
        /// Reads a varint length first, then exactly that many bytes.
        /// </summary>
        public static PBGachaMachineResp DeserializeLengthDelimited(global::System.IO.Stream stream) {
            PBGachaMachineResp instance = new PBGachaMachineResp();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }


        /// <summary>
        /// Reads exactly the given number of bytes, starting at the current Position.
        /// </summary>
        public static PBGachaMachineResp DeserializeLength(global::System.IO.Stream stream, int length) {
            PBGachaMachineResp instance = new PBGachaMachineResp();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Treats the entire array as one response.
        /// </summary>
        public static PBGachaMachineResp Deserialize(byte[] buffer) { using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer)) return Deserialize(ms); }
        public static PBGachaMachineResp Deserialize(byte[] buffer, PBGachaMachineResp instance) { using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer)) return Deserialize(ms, instance); }

        /// <summary>
        /// The list is created only when it is missing, so an instance that already has machines
        /// keeps them and gets the new ones appended.
        /// </summary>
        public static PBGachaMachineResp Deserialize(global::System.IO.Stream stream, PBGachaMachineResp instance) {
            if(instance.GachaMachines == null)
                instance.GachaMachines = new global::System.Collections.Generic.List<global::Pb.PBGachaMachineResp.GachaMachine>();
            while (true) {
                int keyByte = stream.ReadByte();
                if (keyByte == -1) {
                    break;
                }

                switch (keyByte) {
                    case 8:
                        instance.status = (global::Pb.PBGachaMachineResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        // GachaMachine.DeserializeLengthDelimited reads the inner length and stops
                        // at the end of that record, so this loop resumes at the next key. Each
                        // occurrence of key 18 adds one entry, and duplicates are kept.
                        instance.GachaMachines.Add(global::Pb.PBGachaMachineResp.GachaMachine.DeserializeLengthDelimited(stream));
                        continue;

                    default:
                        // Unknown keys are decoded in full and skipped by wire type. A field
                        // number of 0 throws.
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
        /// Uses the same loop as DeserializeLength, inlined after reading a varint length prefix.
        /// The stream must support Position.
        /// </summary>
        public static PBGachaMachineResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBGachaMachineResp instance) {
            if(instance.GachaMachines == null)
                instance.GachaMachines = new global::System.Collections.Generic.List<global::Pb.PBGachaMachineResp.GachaMachine>();
            long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            long limit = stream.Position + length;
            while (stream.Position < limit) {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte) {
                    case 8:
                        instance.status = (global::Pb.PBGachaMachineResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.GachaMachines.Add(global::Pb.PBGachaMachineResp.GachaMachine.DeserializeLengthDelimited(stream));
                        continue;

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

            // Throws when the last field ran beyond the prefixed length, instead of returning with
            // Position past the limit.
            if (stream.Position != limit) {
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            }

            return instance;
        }


        /// <summary>
        /// A bounded read: it stops at stream.Position + length, throws EndOfStreamException if
        /// data ends first, and throws ProtocolBufferException if a field overruns the limit.
        /// </summary>
        public static PBGachaMachineResp DeserializeLength(global::System.IO.Stream stream, int length, PBGachaMachineResp instance) {
            if(instance.GachaMachines == null)
                instance.GachaMachines = new global::System.Collections.Generic.List<global::Pb.PBGachaMachineResp.GachaMachine>();
            long limit = stream.Position + length;
            while (stream.Position < limit) {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte) {
                    case 8:
                        instance.status = (global::Pb.PBGachaMachineResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.GachaMachines.Add(global::Pb.PBGachaMachineResp.GachaMachine.DeserializeLengthDelimited(stream));
                        continue;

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
        /// Writes status first, then each machine. Every record is serialized into the pooled
        /// scratch stream so that its length is known, and that length is written as a varint
        /// before the record bytes are copied.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, PBGachaMachineResp instance) {
            global::System.IO.MemoryStream msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

            stream.WriteByte(8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
            // A null list writes no field 2 at all. Reading that back gives an empty list, not
            // null.
            if (instance.GachaMachines != null) {
                foreach (var instanceField in instance.GachaMachines) {
                    stream.WriteByte(18);
                    // Clears the scratch stream so the previous machine's bytes are not sent
                    // again.
                    msField.SetLength(0);
                    global::Pb.PBGachaMachineResp.GachaMachine.Serialize(msField, instanceField);
                    uint size = (uint)msField.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
                    // GetBuffer returns the internal array, which can be longer than the data, so
                    // only the first size bytes are copied.
                    stream.Write(msField.GetBuffer(), 0, (int)size);
                }
            }

            // Returns the scratch stream to the shared stack once every machine has been written.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }


        /// <summary>
        /// Produces the response with no length prefix, the form Serializer and Deserialize(byte[])
        /// use.
        /// </summary>
        public static byte[] SerializeToBytes(PBGachaMachineResp instance) {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Writes a varint byte count and then the body, the layout DeserializeLengthDelimited
        /// reads back.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBGachaMachineResp instance) {
            byte[] buffer = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
    }
}
