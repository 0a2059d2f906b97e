/*
 * Encodes and decodes the reply to a sell request (command 60111), whose only content is a Status
 * code sent as varint field 1. The decoders map key byte 8, (1 << 3) | 0, to status and skip any
 * other valid field. They stop at the end of the stream, at a varint length prefix, or at a length
 * the caller gives. The encoder always writes the status, and the byte-array and PBBase wrappers
 * route through the same Serialize and Deserialize(Stream, instance) pair.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;

namespace Pb
{	
	[Serializable]
	public class PBSellItemResp : PBBase
    {
		public enum CommandNo {
			COMMAND_NO = 60111,	//cmd: 60111
		}

        public PBSellItemResp()
        {
        }

        /// <summary>
        /// Only the numeric value is sent. A reply that leaves out field 1 decodes as SUCCESS,
        /// because 0 is the default of status on a new instance.
        /// </summary>
        public enum Status{
            SUCCESS		  = 0,	//成功
            ERROR_ITEM_NOT_FOUND = 1, //找不到道具
            ERROR_MEDAL_MAX_SIZE = 2, //勳章數已達到上限
            ERROR_WEAPON_IS_REPAIR_NOW = 3, //武器正在修整中
            ERROR_CANNOT_SELL_ITEM = 4, //這項道具無法出售
            FAILURE		  = 5,	//失敗
        }
        
        public Status status { get; set; }

        public static PBSellItemResp Deserialize(Stream stream)
        {
            PBSellItemResp instance = new PBSellItemResp();
            Deserialize(stream, instance);
            return instance;
        }

        public static PBSellItemResp DeserializeLengthDelimited(Stream stream)
        {
            PBSellItemResp instance = new PBSellItemResp();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PBSellItemResp DeserializeLength(Stream stream, int length)
        {
            PBSellItemResp instance = new PBSellItemResp();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PBSellItemResp Deserialize(byte[] buffer)
        {
            PBSellItemResp instance = new PBSellItemResp();
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static PBSellItemResp Deserialize(byte[] buffer, PBSellItemResp instance)
        {
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static PBSellItemResp Deserialize(Stream stream, PBSellItemResp instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                if (keyByte == 8)
                {
                    // The cast does not check the range. A wire value of 9 becomes Status 9, which
                    // GetDesc prints as "Status: 9".
                    instance.status = (PBSellItemResp.Status)ProtocolParser.ReadUInt64(stream);
                }
                else
                {

                    // Other valid fields are skipped whole, so reading continues at the next key.
                    // Field 0 means the stream is out of step.
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0U)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                }
            }
            return instance;
        }

        public static PBSellItemResp DeserializeLengthDelimited(Stream stream, PBSellItemResp instance)
        {
            // The limit is the prefix plus the position after it. For example, a prefix of 2 read
            // from position 0 leaves Position at 1 and gives a limit of 3, which is exactly one 08
            // xx pair.
            long length = ProtocolParser.ReadUInt32(stream);
            long limit = length + stream.Position;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position != limit)
                        throw new ProtocolBufferException("Read past max limit");
                    break;
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                if (keyByte == 8)
                {
                    instance.status = (PBSellItemResp.Status)ProtocolParser.ReadUInt64(stream);
                }
                else
                {

                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0U)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                }
            }
            return instance;
        }

        public static PBSellItemResp DeserializeLength(Stream stream, int length, PBSellItemResp instance)
        {
            // The length comes from the caller and no prefix is read. The same exact-landing check
            // applies, and a length of 0 returns at once.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position != limit)
                        throw new ProtocolBufferException("Read past max limit");
                    break;
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                if (keyByte == 8)
                {
                    instance.status = (PBSellItemResp.Status)ProtocolParser.ReadUInt64(stream);
                }
                else
                {

                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0U)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                }
            }
            return instance;
        }

        public static void Serialize(Stream stream, PBSellItemResp instance)
        {
            MemoryStream msField = ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            // Status is written even when it is SUCCESS, so every encoded reply is at least two
            // bytes. SUCCESS gives 08 00 and ERROR_CANNOT_SELL_ITEM gives 08 04.
            ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
            ProtocolParser.Stack.Push(msField);
        }

        public static byte[] SerializeToBytes(PBSellItemResp instance)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, PBSellItemResp instance)
        {
            // The body is built as an array first so its length can precede it as a varint. A
            // two-byte body comes out as 02 08 xx.
            byte[] byteArray = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)byteArray.Length);
            stream.Write(byteArray, 0, byteArray.Length);
        }

		
		public override uint CmdNo {
			get { return (uint)CommandNo.COMMAND_NO; }
		}

        public override byte[] Serializer()
        {
            using (var m = new MemoryStream())
            {
                PBSellItemResp.Serialize(m, this);
                // ToArray on a MemoryStream still returns its data after Close.
                m.Close();
                return m.ToArray();
            }
        }
        public override object Deserializer(byte[] i_Buffer)
        {
            // Reuses this instance. If the buffer has no field 1, status keeps whatever it held
            // before.
            return PBSellItemResp.Deserialize(i_Buffer, this);
        }

        public override string GetDesc()
        {
            // A status value that has an enum name prints that name, for example "Status:
            // FAILURE". Other values print as numbers.
            return "Status: " + status;
        }
    }
}
