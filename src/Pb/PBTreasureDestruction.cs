/*
 * Converts a request holding one integer Id, field 1, between objects and protocol buffer bytes
 * under command number 160400. Each read entry point passes an instance to one of three parsing
 * loops, which end at end of stream, at a varint length prefix, or at a byte count from the
 * caller. Serialize writes the single field, and the byte-array and length-prefixed helpers are
 * built on it. The PBBase overrides tie CmdNo, Serializer and Deserializer to these static
 * methods.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
    [global::System.Serializable]
    public class PBTreasureDestruction : PBBase {
        public enum CommandNo{
            COMMAND_NO=160400,
        }
        public PBTreasureDestruction() {}
        /// <summary>
        /// Field 1, varint. Serialize widens it to ulong and parsing truncates back to int, so Id =
        /// -1 goes out as ten bytes FF FF FF FF FF FF FF FF FF 01 and returns as -1.
        /// </summary>
        public int Id { get; set; }
        public static PBTreasureDestruction Deserialize(global::System.IO.Stream stream)        {
            PBTreasureDestruction instance = new PBTreasureDestruction();
            Deserialize(stream, instance);
            return instance;
        }
        public static PBTreasureDestruction DeserializeLengthDelimited(global::System.IO.Stream stream)        {
            PBTreasureDestruction instance = new PBTreasureDestruction();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        public static PBTreasureDestruction DeserializeLength(global::System.IO.Stream stream, int length)        {
            PBTreasureDestruction instance = new PBTreasureDestruction();
            DeserializeLength(stream, length, instance);
            return instance;
        }
        public static PBTreasureDestruction Deserialize(byte[] buffer)        {
            PBTreasureDestruction instance = new PBTreasureDestruction();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        /// <summary>
        /// Fills the given instance, so an absent field 1 leaves its Id as it was.
        /// </summary>
        public static PBTreasureDestruction Deserialize(byte[] buffer, PBTreasureDestruction instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        /// <summary>
        /// Parsing ends only at end of stream, so the stream must contain this message alone.
        /// </summary>
        public static PBTreasureDestruction Deserialize(global::System.IO.Stream stream, PBTreasureDestruction instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    // Key 8 is field 1 with varint wire type. Only the low 32 bits of the decoded
                    // value are kept.
                    case 8:
                        instance.Id = (int) ProtocolParser.ReadUInt64(stream);
                        break;
                    default:
                        // Other keys, including multi-byte keys and field 1 with a non-varint wire
                        // type, are skipped after being fully read. Field number 0 is rejected.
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
        public static PBTreasureDestruction DeserializeLengthDelimited(global::System.IO.Stream stream, PBTreasureDestruction instance)        {
            // The varint prefix is a byte count. Adding the current position makes it an absolute
            // end offset, so Position must be supported.
            long length = ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)
            {
        	    int keyByte = stream.ReadByte();
                // End of data before the end offset is an error in the bounded loops.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                case 8:
                        instance.Id = (int) ProtocolParser.ReadUInt64(stream);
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

            // Position beyond the limit means the last field overran the declared length.
            if (stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }
        public static PBTreasureDestruction DeserializeLength(global::System.IO.Stream stream, int length, PBTreasureDestruction instance)        {
            // The end offset is the current position plus the caller's length. Nothing is read
            // before the fields.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
        	    int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                case 8:
                        instance.Id = (int) ProtocolParser.ReadUInt64(stream);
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
        /// Writes field 1 even when Id is 0. Id = 5 encodes as 08 05, and Id = 300 as 08 AC 02.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, PBTreasureDestruction instance)
        {
        	// Takes a buffer from the shared stack and pushes it back before returning, leaving
        	// the stack as it was.
        	var msField0 = ProtocolParser.Stack.Pop();
            {
                stream.WriteByte(8);
                ProtocolParser.WriteUInt64(stream, (ulong) instance.Id);
            }
            ProtocolParser.Stack.Push(msField0);
        }
        
        public static byte[] SerializeToBytes(PBTreasureDestruction instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Writes the varint length of the payload followed by the payload. 08 05 therefore becomes
        /// 02 08 05.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBTreasureDestruction instance)
        {
            byte[] data = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, ((uint)data.Length));
            stream.Write(data, 0, data.Length);
        }
        public override uint CmdNo { get{ return ((uint)PBTreasureDestruction.CommandNo.COMMAND_NO); } }

        public override byte[] Serializer()
        {
            using (var ms = new System.IO.MemoryStream())
            {
                PBTreasureDestruction.Serialize(ms, this);
                // A closed MemoryStream still gives its bytes through ToArray.
                ms.Close();
                return ms.ToArray();
            }
        }

        public override object Deserializer(byte[] i_Buffer)
        {
            // Parses into this object and returns it as the result.
            return PBTreasureDestruction.Deserialize(i_Buffer, this);
        }
    }
}
