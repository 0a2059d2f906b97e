/*
 * Converts a reply holding one status, field 1, between objects and protocol buffer bytes under
 * command number 10201. Parsing goes through three loops: one reads to end of stream, one to the
 * end set by a varint length prefix, and one to a caller-given byte count. Writing goes through
 * Serialize, which SerializeToBytes, SerializeLengthDelimited and the PBBase Serializer override
 * all call. Deserializer parses into the current object, so one instance can be reused across
 * buffers.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
    [global::System.Serializable]
    public class PBTokenSendResp : PBBase {
        public enum CommandNo{
            COMMAND_NO=10201,
        }
        /// <summary>
        /// SUCCESS is 0, the default of an unset enum, so a new instance parsed from an empty
        /// buffer reports SUCCESS.
        /// </summary>
        public enum Status
        {
            SUCCESS =0,
            FAILURE =1,
        }
        public PBTokenSendResp() {}
        /// <summary>
        /// Written and read as a varint. Numbers other than 0 and 1 are cast without a check and
        /// come through as unnamed values.
        /// </summary>
        public Status status { get; set; }
        public static PBTokenSendResp Deserialize(global::System.IO.Stream stream)        {
            PBTokenSendResp instance = new PBTokenSendResp();
            Deserialize(stream, instance);
            return instance;
        }
        public static PBTokenSendResp DeserializeLengthDelimited(global::System.IO.Stream stream)        {
            PBTokenSendResp instance = new PBTokenSendResp();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        public static PBTokenSendResp DeserializeLength(global::System.IO.Stream stream, int length)        {
            PBTokenSendResp instance = new PBTokenSendResp();
            DeserializeLength(stream, length, instance);
            return instance;
        }
        public static PBTokenSendResp Deserialize(byte[] buffer)        {
            PBTokenSendResp instance = new PBTokenSendResp();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        /// <summary>
        /// Fills the caller's instance, so its status stays unchanged if the buffer has no field 1.
        /// </summary>
        public static PBTokenSendResp Deserialize(byte[] buffer, PBTokenSendResp instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        /// <summary>
        /// Stops only at end of stream, so the whole remaining stream is treated as one message.
        /// </summary>
        public static PBTokenSendResp Deserialize(global::System.IO.Stream stream, PBTokenSendResp instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    // Key 8 is field 1, varint ((1 << 3) | 0). If the field appears again, the
                    // later value replaces the earlier one.
                    case 8:
                        instance.status = (PBTokenSendResp.Status) ProtocolParser.ReadUInt64(stream);
                        break;
                    default:
                        // Keys this message does not define are read and skipped. A field number
                        // of 0 is rejected because valid data never uses it.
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
        public static PBTokenSendResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBTokenSendResp instance)        {
            // The varint prefix is a byte count. Added to the current position it becomes the
            // absolute end offset, which needs a stream that supports Position.
            long length = ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)
            {
        	    int keyByte = stream.ReadByte();
                // Hitting end of data before the end offset raises an error, unlike the unbounded
                // loop.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                case 8:
                        instance.status = (PBTokenSendResp.Status) ProtocolParser.ReadUInt64(stream);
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

            // Reaching a Position beyond the limit means a field ran past the declared size.
            if (stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }
        public static PBTokenSendResp DeserializeLength(global::System.IO.Stream stream, int length, PBTokenSendResp instance)        {
            // Same as the length-delimited loop except that the caller supplies the byte count.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
        	    int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                case 8:
                        instance.status = (PBTokenSendResp.Status) ProtocolParser.ReadUInt64(stream);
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
        /// Always writes field 1, even for SUCCESS. SUCCESS encodes as 08 00 and FAILURE as 08 01.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, PBTokenSendResp instance)
        {
        	// The stack entry popped here is pushed back at the end. The two calls must stay
        	// paired.
        	var msField0 = ProtocolParser.Stack.Pop();
            {
                stream.WriteByte(8);
                ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
            }
            ProtocolParser.Stack.Push(msField0);
        }
        
        public static byte[] SerializeToBytes(PBTokenSendResp instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Writes the varint payload length before the payload. The two-byte output of Serialize
        /// gets the prefix 02.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBTokenSendResp instance)
        {
            byte[] data = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, ((uint)data.Length));
            stream.Write(data, 0, data.Length);
        }
        public override uint CmdNo { get{ return ((uint)PBTokenSendResp.CommandNo.COMMAND_NO); } }

        public override byte[] Serializer()
        {
            using (var ms = new System.IO.MemoryStream())
            {
                PBTokenSendResp.Serialize(ms, this);
                // MemoryStream.ToArray still returns the buffer after Close.
                ms.Close();
                return ms.ToArray();
            }
        }

        public override object Deserializer(byte[] i_Buffer)
        {
            // Returns this same object after parsing into it.
            return PBTokenSendResp.Deserialize(i_Buffer, this);
        }
    }
}
