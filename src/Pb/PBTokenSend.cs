/*
 * Converts a message holding one device token string, field 1, between objects and protocol buffer
 * bytes under command number 10200. Three static loops fill an instance: one runs until end of
 * stream, one until a varint length prefix is used up, and one until a caller-given byte count is
 * reached. The other Deserialize overloads wrap the first loop around a stream or byte array.
 * Serialize requires the token to be set and writes it as UTF-8. The PBBase overrides route
 * Serializer and Deserializer through these static methods.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
    [global::System.Serializable]
    public class PBTokenSend : PBBase {
        public enum CommandNo{
            COMMAND_NO=10200,
        }
        public PBTokenSend() {}
        /// <summary>
        /// Stays null until a field 1 is read, and Serialize refuses to run while it is null.
        /// </summary>
        public string Devicetoken { get; set; }
        public static PBTokenSend Deserialize(global::System.IO.Stream stream)        {
            PBTokenSend instance = new PBTokenSend();
            Deserialize(stream, instance);
            return instance;
        }
        public static PBTokenSend DeserializeLengthDelimited(global::System.IO.Stream stream)        {
            PBTokenSend instance = new PBTokenSend();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        public static PBTokenSend DeserializeLength(global::System.IO.Stream stream, int length)        {
            PBTokenSend instance = new PBTokenSend();
            DeserializeLength(stream, length, instance);
            return instance;
        }
        public static PBTokenSend Deserialize(byte[] buffer)        {
            PBTokenSend instance = new PBTokenSend();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        public static PBTokenSend Deserialize(byte[] buffer, PBTokenSend instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        /// <summary>
        /// Consumes the stream to its end, so any bytes after this message would be read as more
        /// fields.
        /// </summary>
        public static PBTokenSend Deserialize(global::System.IO.Stream stream, PBTokenSend instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    // Key 10 is field 1 with length-delimited wire type ((1 << 3) | 2). ReadString
                    // reads the length and decodes the bytes that follow. A repeated field 1
                    // replaces the earlier token.
                    case 10:
                        instance.Devicetoken = ProtocolParser.ReadString(stream);
                        break;
                    default:
                        // Unknown keys are skipped according to their wire type. Field number 0
                        // cannot occur in valid data, so the parse stops there.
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
        public static PBTokenSend DeserializeLengthDelimited(global::System.IO.Stream stream, PBTokenSend instance)        {
            // The length prefix plus the current position gives the end offset for the loop.
            long length = ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)
            {
        	    int keyByte = stream.ReadByte();
                // In this loop, running out of data before the announced end is an error. The
                // unbounded loop simply stops in that case.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                case 10:
                        instance.Devicetoken = ProtocolParser.ReadString(stream);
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

            // A Position past the end means the last field's bytes crossed the limit.
            if (stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }
        public static PBTokenSend DeserializeLength(global::System.IO.Stream stream, int length, PBTokenSend instance)        {
            // The limit is taken from the caller, and the stream is expected to start directly at
            // the first key.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
        	    int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch (keyByte)
                {
                case 10:
                        instance.Devicetoken = ProtocolParser.ReadString(stream);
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
		
        public static void Serialize(global::System.IO.Stream stream, PBTokenSend instance)
        {
            // The buffer from the shared stack is returned at the end. If the null check throws,
            // the push is not reached.
            var msField0 = ProtocolParser.Stack.Pop();
            // This check runs before any byte is written, so a null token leaves the stream
            // unchanged.
            if(instance.Devicetoken == null)
                throw new ArgumentNullException("Devicetoken", "Required by proto specification.");
            {
                stream.WriteByte(10);
                // WriteBytes puts the byte count as a varint before the UTF-8 bytes. An empty
                // token encodes as 0A 00, and "ab" encodes as 0A 02 61 62.
                ProtocolParser.WriteBytes(stream, System.Text.UTF8Encoding.UTF8.GetBytes(instance.Devicetoken));
            }
            ProtocolParser.Stack.Push(msField0);
        }
        
        public static byte[] SerializeToBytes(PBTokenSend instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// The output is the varint payload length followed by the payload, which
        /// DeserializeLengthDelimited reads back.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBTokenSend instance)
        {
            byte[] data = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, ((uint)data.Length));
            stream.Write(data, 0, data.Length);
        }
        public override uint CmdNo { get{ return ((uint)PBTokenSend.CommandNo.COMMAND_NO); } }

        public override byte[] Serializer()
        {
            using (var ms = new System.IO.MemoryStream())
            {
                PBTokenSend.Serialize(ms, this);
                // ToArray on a MemoryStream still returns its contents after Close.
                ms.Close();
                return ms.ToArray();
            }
        }

        public override object Deserializer(byte[] i_Buffer)
        {
            // Fills this instance in place, so fields absent from the buffer keep their earlier
            // values.
            return PBTokenSend.Deserialize(i_Buffer, this);
        }
    }
}
