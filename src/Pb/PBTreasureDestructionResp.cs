/*
 * Converts a reply holding one status, field 1, between objects and protocol buffer bytes under
 * command number 160401. Three parsing loops fill an instance, ending at end of stream, at a
 * varint length prefix, or at a caller-given byte count. Serialize writes the status, and the
 * byte-array, length-prefixed and PBBase Serializer paths all go through it. GetDesc renders the
 * status as text.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
    [global::System.Serializable]
    public class PBTreasureDestructionResp : PBBase {
        public enum CommandNo{
            COMMAND_NO=160401,
        }
        /// <summary>
        /// The named values start at 1. An unset status, such as on a new instance parsed from a
        /// buffer without field 1, is therefore 0, which matches neither name.
        /// </summary>
        public enum Status
        {
            SUCCESS =1,
            FAILURE =2,
        }
        public PBTreasureDestructionResp() {}
        /// <summary>
        /// Read and written as a varint. The cast on read stores any number, named or not.
        /// </summary>
        public Status status { get; set; }
        public static PBTreasureDestructionResp Deserialize(global::System.IO.Stream stream)        {
            PBTreasureDestructionResp instance = new PBTreasureDestructionResp();
            Deserialize(stream, instance);
            return instance;
        }
        public static PBTreasureDestructionResp DeserializeLengthDelimited(global::System.IO.Stream stream)        {
            PBTreasureDestructionResp instance = new PBTreasureDestructionResp();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        public static PBTreasureDestructionResp DeserializeLength(global::System.IO.Stream stream, int length)        {
            PBTreasureDestructionResp instance = new PBTreasureDestructionResp();
            DeserializeLength(stream, length, instance);
            return instance;
        }
        public static PBTreasureDestructionResp Deserialize(byte[] buffer)        {
            PBTreasureDestructionResp instance = new PBTreasureDestructionResp();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        /// <summary>
        /// Fills the caller's instance, so a missing field 1 keeps its previous status.
        /// </summary>
        public static PBTreasureDestructionResp Deserialize(byte[] buffer, PBTreasureDestructionResp instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        /// <summary>
        /// Reads until the stream ends and applies no length bound.
        /// </summary>
        public static PBTreasureDestructionResp Deserialize(global::System.IO.Stream stream, PBTreasureDestructionResp instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    // Key 8 is field 1 with varint wire type ((1 << 3) | 0). The last occurrence
                    // wins.
                    case 8:
                        instance.status = (PBTreasureDestructionResp.Status) ProtocolParser.ReadUInt64(stream);
                        break;
                    default:
                        // Unrecognised keys are decoded and skipped by wire type. Field number 0
                        // means the stream is out of step and ends the parse with an exception.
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
        public static PBTreasureDestructionResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBTreasureDestructionResp instance)        {
            // Reads the varint byte count, then adds the current position to get the absolute end.
            // This needs a stream that supports Position.
            long length = ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)
            {
        	    int keyByte = stream.ReadByte();
                // Data ending before the announced end raises EndOfStreamException.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                case 8:
                        instance.status = (PBTreasureDestructionResp.Status) ProtocolParser.ReadUInt64(stream);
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

            // A Position past the end means a field crossed the declared limit.
            if (stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }
        public static PBTreasureDestructionResp DeserializeLength(global::System.IO.Stream stream, int length, PBTreasureDestructionResp instance)        {
            // The caller gives the byte count here, and the stream must already sit at the first
            // key.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
        	    int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                case 8:
                        instance.status = (PBTreasureDestructionResp.Status) ProtocolParser.ReadUInt64(stream);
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
        /// Always writes field 1. SUCCESS encodes as 08 01, FAILURE as 08 02, and an unset status
        /// as 08 00.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, PBTreasureDestructionResp instance)
        {
        	// The popped stack entry is pushed back at the end, and the two calls must stay
        	// paired.
        	var msField0 = ProtocolParser.Stack.Pop();
            {
                stream.WriteByte(8);
                ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
            }
            ProtocolParser.Stack.Push(msField0);
        }
        
        public static byte[] SerializeToBytes(PBTreasureDestructionResp instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Writes the varint payload length before the payload. 08 01 becomes 02 08 01.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBTreasureDestructionResp instance)
        {
            byte[] data = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, ((uint)data.Length));
            stream.Write(data, 0, data.Length);
        }
        public override uint CmdNo { get{ return ((uint)PBTreasureDestructionResp.CommandNo.COMMAND_NO); } }

        public override byte[] Serializer()
        {
            using (var ms = new System.IO.MemoryStream())
            {
                PBTreasureDestructionResp.Serialize(ms, this);
                // ToArray on a MemoryStream still returns its contents after Close.
                ms.Close();
                return ms.ToArray();
            }
        }

        public override object Deserializer(byte[] i_Buffer)
        {
            // Returns this same object, filled in place from the buffer.
            return PBTreasureDestructionResp.Deserialize(i_Buffer, this);
        }

        /// <summary>
        /// Enum concatenation uses the member name, giving "Status: SUCCESS". For an unset status
        /// it uses the number, giving "Status: 0".
        /// </summary>
        public override string GetDesc()        {
            return "Status: " + this.status;

        }
    }
}
