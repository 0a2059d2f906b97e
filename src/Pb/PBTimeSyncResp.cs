/*
 * Converts a time-sync reply, made of a status and a NowTime value, between objects and protocol
 * buffer bytes. Each read path sends a new or caller-supplied instance into one of three parsing
 * loops. The loops differ only in where they stop: at end of stream, at the end given by a varint
 * length prefix, or after a byte count from the caller. Writing goes through Serialize, which the
 * byte-array and length-prefixed helpers wrap. The PBBase overrides CmdNo, Serializer and
 * Deserializer expose these methods to code that handles messages by command number.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
    [global::System.Serializable]
    public class PBTimeSyncResp : PBBase {
        /// <summary>
        /// Command number for this message, which the CmdNo override returns as 1021.
        /// </summary>
        public enum CommandNo{
            COMMAND_NO=1021,
        }
        public enum Status
        {
            SUCCESS =0,
            FAILURE =1,
        }
        public PBTimeSyncResp() {}
        /// <summary>
        /// Stored on the wire as field 1, varint. The cast on read accepts any number, so values
        /// other than 0 and 1 come through as unnamed Status values.
        /// </summary>
        public Status status { get; set; }
        /// <summary>
        /// Field 2. It is written as the two's-complement bit pattern of the long and cast back on
        /// read, so negative times round-trip, though they take ten varint bytes.
        /// </summary>
        public long NowTime { get; set; }
        public static PBTimeSyncResp Deserialize(global::System.IO.Stream stream)        {
            PBTimeSyncResp instance = new PBTimeSyncResp();
            Deserialize(stream, instance);
            return instance;
        }
        public static PBTimeSyncResp DeserializeLengthDelimited(global::System.IO.Stream stream)        {
            PBTimeSyncResp instance = new PBTimeSyncResp();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        public static PBTimeSyncResp DeserializeLength(global::System.IO.Stream stream, int length)        {
            PBTimeSyncResp instance = new PBTimeSyncResp();
            DeserializeLength(stream, length, instance);
            return instance;
        }
        public static PBTimeSyncResp Deserialize(byte[] buffer)        {
            PBTimeSyncResp instance = new PBTimeSyncResp();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        /// <summary>
        /// Fills the given instance instead of a new one, so fields missing from the buffer keep
        /// the values the instance already held.
        /// </summary>
        public static PBTimeSyncResp Deserialize(byte[] buffer, PBTimeSyncResp instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        /// <summary>
        /// Reads until the stream reports end of data, with no length limit, so the stream must
        /// hold this message and nothing after it.
        /// </summary>
        public static PBTimeSyncResp Deserialize(global::System.IO.Stream stream, PBTimeSyncResp instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    // Key byte 8 is field 1 with varint wire type ((1 << 3) | 0). If the field
                    // appears twice, the later value wins.
                    case 8:
                        instance.status = (PBTimeSyncResp.Status) ProtocolParser.ReadUInt64(stream);
                        break;
                    // Key byte 16 is field 2 with varint wire type ((2 << 3) | 0).
                    case 16:
                        instance.NowTime = (long) ProtocolParser.ReadUInt64(stream);
                        break;
                    default:
                        // Any other key is decoded in full and skipped by its wire type. This
                        // covers keys longer than one byte and a known field sent with another
                        // wire type. A field number of 0 means the bytes are out of step.
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0U)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
        public static PBTimeSyncResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBTimeSyncResp instance)        {
            // The prefix is a varint byte count. Adding the current position turns it into an
            // absolute end offset, so the stream must support Position.
            long length = ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)
            {
        	    int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                case 8:
                        instance.status = (PBTimeSyncResp.Status) ProtocolParser.ReadUInt64(stream);
                        break;
                    case 16:
                        instance.NowTime = (long) ProtocolParser.ReadUInt64(stream);
                        break;
                    default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0U)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            // A field whose bytes run over the declared end leaves Position beyond it, and that
            // case is rejected here.
            if (stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }
        public static PBTimeSyncResp DeserializeLength(global::System.IO.Stream stream, int length, PBTimeSyncResp instance)        {
            // Uses the same loop as the length-delimited form, but the byte count comes from the
            // caller and nothing is read before the fields.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
        	    int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                case 8:
                        instance.status = (PBTimeSyncResp.Status) ProtocolParser.ReadUInt64(stream);
                        break;
                    case 16:
                        instance.NowTime = (long) ProtocolParser.ReadUInt64(stream);
                        break;
                    default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0U)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }
		
        /// <summary>
        /// Writes both fields every time, even when they are zero. For SUCCESS and NowTime 300 the
        /// output is 08 00 10 AC 02, where AC 02 is the varint for 300.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, PBTimeSyncResp instance)
        {
        	// The buffer taken from the shared stack is pushed back before returning. Keep the pop
        	// and push paired so the stack ends as it started.
        	var msField0 = ProtocolParser.Stack.Pop();
            {
                stream.WriteByte(8);
                ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
            }
            {
                stream.WriteByte(16);
                ProtocolParser.WriteUInt64(stream, (ulong) instance.NowTime);
            }
            ProtocolParser.Stack.Push(msField0);
        }
        
        public static byte[] SerializeToBytes(PBTimeSyncResp instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Serializes into a temporary array first so the varint length can go before the payload.
        /// A 5-byte message gets the prefix 05.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBTimeSyncResp instance)
        {
            byte[] data = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, ((uint)data.Length));
            stream.Write(data, 0, data.Length);
        }
        public override uint CmdNo { get{ return ((uint)PBTimeSyncResp.CommandNo.COMMAND_NO); } }

        public override byte[] Serializer()
        {
            using (var ms = new System.IO.MemoryStream())
            {
                PBTimeSyncResp.Serialize(ms, this);
                // MemoryStream.ToArray still returns the written bytes after Close.
                ms.Close();
                return ms.ToArray();
            }
        }

        public override object Deserializer(byte[] i_Buffer)
        {
            // Parses into this object and returns it, so the caller gets back the same instance.
            return PBTimeSyncResp.Deserialize(i_Buffer, this);
        }
    }
}
