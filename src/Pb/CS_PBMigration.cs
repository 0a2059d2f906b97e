/*
 * Converts three message types between objects and Protocol Buffers wire bytes: one carries a
 * Password string, one returns a status with a MigrationCode string, and one returns only a
 * status. Every class follows the same scheme. Static factory overloads create an instance and
 * pass it to a matching reader that fills it. Serialize writes fields in field-number order, and
 * SerializeToBytes and SerializeLengthDelimited build on it. The PBBase overrides at the end of
 * each class route the instance-level Serializer and Deserializer calls to these static methods
 * and report the class's command number.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
namespace Pb
{
    /// <summary>
    /// Message with one required string, Password, stored as field 1 with wire type 2
    /// (length-delimited).
    /// </summary>
    [Serializable]
    public class PBMigrationCodeGenerate : PBBase
    {
        /// <summary>
        /// Its single member is the fixed number that CmdNo returns for this message.
        /// </summary>
        public enum CommandNo
        {
            COMMAND_NO = 100210,
        }

        /// <summary>
        /// Reads until ReadByte reports the end of the stream, so the message must be the last data
        /// in that stream.
        /// </summary>
        public static PBMigrationCodeGenerate Deserialize(Stream stream)
        {
            PBMigrationCodeGenerate instance = new PBMigrationCodeGenerate();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint byte count before the body and stops exactly at that many bytes, so
        /// several messages can sit back to back in one stream.
        /// </summary>
        public static PBMigrationCodeGenerate DeserializeLengthDelimited(Stream stream)
        {
            PBMigrationCodeGenerate instance = new PBMigrationCodeGenerate();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// Like the length-delimited form, except the caller supplies the body length instead of
        /// reading it from the stream.
        /// </summary>
        public static PBMigrationCodeGenerate DeserializeLength(Stream stream, int length)
        {
            PBMigrationCodeGenerate instance = new PBMigrationCodeGenerate();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Wraps the buffer in a MemoryStream and reads it to its end; an empty array yields an
        /// instance whose Password is still null.
        /// </summary>
        public static PBMigrationCodeGenerate Deserialize(byte[] buffer)
        {
            PBMigrationCodeGenerate instance = new PBMigrationCodeGenerate();
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Fills an existing instance rather than a new one, so fields missing from the buffer keep
        /// whatever value the instance already had; Deserializer relies on this overload.
        /// </summary>
        public static PBMigrationCodeGenerate Deserialize(byte[] buffer, PBMigrationCodeGenerate instance)
        {
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Key byte 10 is (field 1 &lt;&lt; 3) | wire type 2, so the known field is matched on the
        /// raw byte without first decoding a varint key.
        /// </summary>
        public static PBMigrationCodeGenerate Deserialize(Stream stream, PBMigrationCodeGenerate instance)
        {
            while (true)
            {
                // A return of -1 is the only normal way out of this loop.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    // A later occurrence of field 1 in the same input overwrites the earlier
                    // value.
                    case 10:
                        instance.Password = ProtocolParser.ReadString(stream);
                        continue;
                    default:
                        // Any other byte is the first byte of a key that may span several bytes;
                        // ReadKey finishes decoding it and SkipKey steps over the value, so
                        // unknown fields are passed over instead of rejected.
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        // Protobuf does not allow field number 0, so reading it means the parser
                        // has lost its place in the data.
                        if (key.Field == 0)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }

        public static PBMigrationCodeGenerate DeserializeLengthDelimited(Stream stream, PBMigrationCodeGenerate instance)
        {
            // The prefix becomes an absolute end position, which requires a stream that supports
            // Position. Example: prefix 0x05 read at position 0 leaves Position at 1, so limit is
            // 6 and bytes 1 to 5 form the body.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position < limit)
                {
                    // Inside the limit, running out of bytes is an error, because the prefix
                    // promised more data.
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    switch (keyByte)
                    {
                        case 10:
                            instance.Password = ProtocolParser.ReadString(stream);
                            continue;
                        default:
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                else
                {
                    // The loop ends only when it lands exactly on the limit; a field whose value
                    // runs past the declared end pushes Position beyond it and raises an
                    // exception.
                    if (stream.Position != limit)
                        throw new ProtocolBufferException("Read past max limit");
                    else
                        break;
                }
            }
            return instance;
        }

        public static PBMigrationCodeGenerate DeserializeLength(Stream stream, int length, PBMigrationCodeGenerate instance)
        {
            // Same boundary logic as the length-delimited reader; a length of 0 makes limit equal
            // Position, so the instance is returned without reading a byte.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    switch (keyByte)
                    {
                        case 10:
                            instance.Password = ProtocolParser.ReadString(stream);
                            continue;
                        default:
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                else
                {
                    if (stream.Position != limit)
                        throw new ProtocolBufferException("Read past max limit");
                    else
                        break;
                }
            }
            return instance;
        }

        public static void Serialize(Stream stream, PBMigrationCodeGenerate instance)
        {
            MemoryStream msField = ProtocolParser.Stack.Pop();
            // The null check comes before any byte is written. An empty string is accepted and
            // encodes as 0x0A 0x00.
            if (instance.Password == null)
                throw new ArgumentNullException("Password", "Required by proto specification.");
            // Example: Password "ab" encodes as 0x0A 0x02 0x61 0x62, which is the key, the byte
            // count and then the UTF-8 bytes.
            stream.WriteByte(10);
            ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Password));
            ProtocolParser.Stack.Push(msField);
        }

        /// <summary>
        /// Returns the bare body with no length prefix, which is what Deserialize(byte[]) expects.
        /// </summary>
        public static byte[] SerializeToBytes(PBMigrationCodeGenerate instance)
        {
            using (var ms = new MemoryStream())
            { 
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The body is built first so its exact byte count can be written as a varint ahead of it,
        /// which is the layout DeserializeLengthDelimited reads back.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, PBMigrationCodeGenerate instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        #region Properties
        /// <summary>
        /// Must be non-null when writing; it stays null after reading input that lacks field 1.
        /// </summary>
        public string Password { get; set; }
        #endregion
        #region Implementation of PBBase
        public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }
        public override byte[] Serializer()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Serialize(ms, this); 
                // MemoryStream.ToArray still returns the written bytes after Close, so closing
                // before taking the array loses nothing.
                ms.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Decodes into this same object and returns it, so the caller gets back the receiver
        /// rather than a new instance.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer) { return Deserialize(i_Buffer, this); }
        #endregion
    }
}
namespace Pb
{
    /// <summary>
    /// Message with a varint status as field 1 and a required MigrationCode string as field 2.
    /// </summary>
    [Serializable]
    public class PBMigrationCodeGenerateResp : PBBase
    {
        public enum CommandNo
        {
            COMMAND_NO = 100211,
        }

        /// <summary>
        /// These factory overloads have the same shape as those of PBMigrationCodeGenerate and
        /// differ only in the fields the readers decode.
        /// </summary>
        public static PBMigrationCodeGenerateResp Deserialize(Stream stream)
        {
            PBMigrationCodeGenerateResp instance = new PBMigrationCodeGenerateResp();
            Deserialize(stream, instance);
            return instance;
        }

        public static PBMigrationCodeGenerateResp DeserializeLengthDelimited(Stream stream)
        {
            PBMigrationCodeGenerateResp instance = new PBMigrationCodeGenerateResp();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PBMigrationCodeGenerateResp DeserializeLength(Stream stream, int length)
        {
            PBMigrationCodeGenerateResp instance = new PBMigrationCodeGenerateResp();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PBMigrationCodeGenerateResp Deserialize(byte[] buffer)
        {
            PBMigrationCodeGenerateResp instance = new PBMigrationCodeGenerateResp();
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static PBMigrationCodeGenerateResp Deserialize(byte[] buffer, PBMigrationCodeGenerateResp instance)
        {
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Key byte 8 is field 1 with wire type 0 (varint), and 18 is field 2 with wire type 2; any
        /// other key is decoded and skipped.
        /// </summary>
        public static PBMigrationCodeGenerateResp Deserialize(Stream stream, PBMigrationCodeGenerateResp instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    case 8:
                        // The raw varint is cast straight to Status with no range check, so a
                        // value such as 7 is kept as an unnamed enum value.
                        instance.status = (Status)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.MigrationCode = ProtocolParser.ReadString(stream);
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

        public static PBMigrationCodeGenerateResp DeserializeLengthDelimited(Stream stream, PBMigrationCodeGenerateResp instance)
        {
            // Same bounded loop as the request's length-delimited reader, with the two response
            // fields added.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    switch (keyByte)
                    {
                        case 8:
                            instance.status = (Status)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.MigrationCode = ProtocolParser.ReadString(stream);
                            continue;
                        default:
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                else
                {
                    if (stream.Position != limit)
                        throw new ProtocolBufferException("Read past max limit");
                    else
                        break;
                }
            }
            return instance;
        }

        public static PBMigrationCodeGenerateResp DeserializeLength(Stream stream, int length, PBMigrationCodeGenerateResp instance)
        {
            // A length of 0 leaves status and MigrationCode unchanged.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    switch (keyByte)
                    {
                        case 8:
                            instance.status = (Status)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.MigrationCode = ProtocolParser.ReadString(stream);
                            continue;
                        default:
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                else
                {
                    if (stream.Position != limit)
                        throw new ProtocolBufferException("Read past max limit");
                    else
                        break;
                }
            }
            return instance;
        }

        public static void Serialize(Stream stream, PBMigrationCodeGenerateResp instance)
        {
            MemoryStream msField = ProtocolParser.Stack.Pop();
            // Status is written on every call, even when it is 0, the value of a new instance,
            // which matches no named Status member. Example: SUCCESS encodes as 0x08 0x01.
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
            // A null MigrationCode throws only after key 8 and the status varint are already in
            // the stream, so a caller writing to a shared stream is left with those bytes.
            if (instance.MigrationCode == null)
                throw new ArgumentNullException("MigrationCode", "Required by proto specification.");
            // Key 18 is field 2 with wire type 2; the code follows as length-prefixed UTF-8.
            stream.WriteByte(18);
            ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.MigrationCode));
            ProtocolParser.Stack.Push(msField);
        }

        public static byte[] SerializeToBytes(PBMigrationCodeGenerateResp instance)
        {
            using (var ms = new MemoryStream())
            { 
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, PBMigrationCodeGenerateResp instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        #region Nested Types

        /// <summary>
        /// Result codes carried in field 1; numbering starts at 1, so 0 is not a named member.
        /// </summary>
        public enum Status
        {
            SUCCESS = 1,
            ERROR_PASSWORD = 2,
            FAILURE = 3,
        }
        #endregion

        #region Properties
        /// <summary>
        /// Defaults to 0 on a new instance and keeps its previous value when the input has no field
        /// 1.
        /// </summary>
        public PBMigrationCodeGenerateResp.Status status { get; set; }

        /// <summary>
        /// Must be non-null when writing; the readers leave it unchanged if field 2 is absent.
        /// </summary>
        public string MigrationCode { get; set; }
        #endregion
        #region Implementation of PBBase
        /// <summary>
        /// Reports this class's CommandNo constant to PBBase callers.
        /// </summary>
        public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }
        public override byte[] Serializer()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Serialize(ms, this); 
                ms.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Fills and returns this instance, so previously set fields survive unless the buffer
        /// overwrites them.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer) { return Deserialize(i_Buffer, this); }
        #endregion
    }
}
namespace Pb
{
    /// <summary>
    /// Message with a single varint field, status, under key byte 8, and no required-field check on
    /// write.
    /// </summary>
    [Serializable]
    public class PBMigrationResp : PBBase
    {
        public enum CommandNo
        {
            COMMAND_NO = 100311,
        }

        public static PBMigrationResp Deserialize(Stream stream)
        {
            PBMigrationResp instance = new PBMigrationResp();
            Deserialize(stream, instance);
            return instance;
        }

        public static PBMigrationResp DeserializeLengthDelimited(Stream stream)
        {
            PBMigrationResp instance = new PBMigrationResp();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PBMigrationResp DeserializeLength(Stream stream, int length)
        {
            PBMigrationResp instance = new PBMigrationResp();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PBMigrationResp Deserialize(byte[] buffer)
        {
            PBMigrationResp instance = new PBMigrationResp();
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static PBMigrationResp Deserialize(byte[] buffer, PBMigrationResp instance)
        {
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// An if replaces the switch because only one key is known: byte 8 is read as status, and
        /// every other key is decoded and skipped.
        /// </summary>
        public static PBMigrationResp Deserialize(Stream stream, PBMigrationResp instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                if (keyByte != 8)
                {
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    if (key.Field == 0)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                }
                else
                    instance.status = (Status)ProtocolParser.ReadUInt64(stream);
            }
            return instance;
        }

        public static PBMigrationResp DeserializeLengthDelimited(Stream stream, PBMigrationResp instance)
        {
            // Bounded variant that stops at the prefixed length and rejects a status varint that
            // runs past it.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    if (keyByte != 8)
                    {
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                    }
                    else
                        instance.status = (Status)ProtocolParser.ReadUInt64(stream);
                }
                else
                {
                    if (stream.Position != limit)
                        throw new ProtocolBufferException("Read past max limit");
                    else
                        break;
                }
            }
            return instance;
        }

        /// <summary>
        /// A length of 0 returns the instance with status unchanged.
        /// </summary>
        public static PBMigrationResp DeserializeLength(Stream stream, int length, PBMigrationResp instance)
        {
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    if (keyByte != 8)
                    {
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                    }
                    else
                        instance.status = (Status)ProtocolParser.ReadUInt64(stream);
                }
                else
                {
                    if (stream.Position != limit)
                        throw new ProtocolBufferException("Read past max limit");
                    else
                        break;
                }
            }
            return instance;
        }

        /// <summary>
        /// Always writes exactly key 8 and the status varint; a new instance encodes as 0x08 0x00
        /// because status starts at 0.
        /// </summary>
        public static void Serialize(Stream stream, PBMigrationResp instance)
        {
            MemoryStream msField = ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
            ProtocolParser.Stack.Push(msField);
        }

        public static byte[] SerializeToBytes(PBMigrationResp instance)
        {
            using (var ms = new MemoryStream())
            { 
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, PBMigrationResp instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        #region Nested Types

        /// <summary>
        /// Separate from PBMigrationCodeGenerateResp.Status, and the same number can name different
        /// results: 3 is FAILURE there but ERROR_EQUAL_USER here.
        /// </summary>
        public enum Status
        {
        	SUCCESS = 1,
        	ERROR_PASSWORD_OR_MIGRATION_CODE = 2,
        	ERROR_EQUAL_USER = 3,
        	FAILURE = 4,
        }
        #endregion

        #region Properties
        public PBMigrationResp.Status status { get; set; }
        #endregion
        #region Implementation of PBBase
        public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }
        public override byte[] Serializer()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Serialize(ms, this); 
                ms.Close();
                return ms.ToArray();
            }
        }

        public override object Deserializer(byte[] i_Buffer) { return Deserialize(i_Buffer, this); }
        #endregion
        #region Override

        /// <summary>
        /// Enum-to-string gives the member name, or the bare number for an unnamed value. Example:
        /// SUCCESS produces "Status: SUCCESS" followed by a line break.
        /// </summary>
        public override string GetDesc()
        {
            return "Status: " + status + "\n";
        }
        #endregion
    }
}
