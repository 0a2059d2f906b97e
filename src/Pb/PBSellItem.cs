/*
 * Encodes and decodes a sell request that carries a list of items as protocol buffer bytes, and
 * reports command number 60110 through the PBBase overrides. Each item travels as a repeated field
 * 1 holding a length-prefixed nested SellItem. The decoders therefore hand each nested record to
 * SellItem.DeserializeLengthDelimited, and the encoder writes a length before each record. The
 * three decoder variants differ only in where they stop: at the end of the stream, at a varint
 * length prefix, or at a length the caller passes. The byte-array helpers and the
 * Serializer/Deserializer overrides all route into the same Serialize and Deserialize(Stream,
 * instance) pair.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Pb
{	
	
	[Serializable]
	public partial class PBSellItem : PBBase
    {
		/// <summary>
		/// The single value is the command number that CmdNo returns, converted to uint there.
		/// </summary>
		public enum CommandNo
		{
            COMMAND_NO = 60110,	//cmd: 60110
		}

		public PBSellItem()
		{
		}
        public static PBSellItem Deserialize(Stream stream)
        {
            PBSellItem instance = new PBSellItem();
            Deserialize(stream, instance);
            return instance;
        }

        public static PBSellItem DeserializeLengthDelimited(Stream stream)
        {
            PBSellItem instance = new PBSellItem();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PBSellItem DeserializeLength(Stream stream, int length)
        {
            PBSellItem instance = new PBSellItem();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PBSellItem Deserialize(byte[] buffer)
        {
            PBSellItem instance = new PBSellItem();
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static PBSellItem Deserialize(byte[] buffer, PBSellItem instance)
        {
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads keys until ReadByte returns -1, so everything left in the stream is taken as this
        /// message. An existing SellItems list is kept, so decoding into a reused instance appends
        /// to the items already there. The nested reader uses stream.Position, so the stream must
        /// support it.
        /// </summary>
        public static PBSellItem Deserialize(Stream stream, PBSellItem instance)
        {
            if (instance.SellItems == null)
                instance.SellItems = new List<SellItem>();
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // Key byte 10 is field 1 with wire type 2, (1 << 3) | 2, and it is the only field
                // this message knows. Any other byte starts a full key. Field 0 cannot appear in
                // valid data and means the read has lost its place. Other fields are skipped
                // whole, so the loop resumes at the next key.
                if (keyByte != 10)
                {
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0U)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");


                    ProtocolParser.SkipKey(stream, key);
                }
                else
                    instance.SellItems.Add(SellItem.DeserializeLengthDelimited(stream));
            }
            return instance;
        }

        public static PBSellItem DeserializeLengthDelimited(Stream stream, PBSellItem instance)
        {
            if (instance.SellItems == null)
                instance.SellItems = new List<SellItem>();
            // The prefix counts only the bytes after itself. For example, a prefix of 9 whose
            // reading leaves Position at 1 gives a limit of 10. The loop must land exactly on 10;
            // a nested item whose own prefix runs past it leaves Position above the limit and
            // throws.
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
                if (keyByte != 10)
                {

                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0U)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");


                    ProtocolParser.SkipKey(stream, key);
                }
                else
                    instance.SellItems.Add(SellItem.DeserializeLengthDelimited(stream));
            }
            return instance;
        }

        public static PBSellItem DeserializeLength(Stream stream, int length, PBSellItem instance)
        {
            if (instance.SellItems == null)
                instance.SellItems = new List<SellItem>();
            // This is the same bounded loop, but the caller supplies the length and no prefix is
            // read. A length of 0 returns the instance with nothing added.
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
                if (keyByte != 10)
                {

                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0U)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");


                    ProtocolParser.SkipKey(stream, key);
                }
                else
                    instance.SellItems.Add(SellItem.DeserializeLengthDelimited(stream));
            }
            return instance;
        }

        public static void Serialize(Stream stream, PBSellItem instance)
        {
            // One pooled scratch stream serves every item. It is emptied with SetLength(0) before
            // each item is written, and its length afterwards becomes that item's prefix. Example:
            // type 2, id 1001 and count 3 encode to 7 bytes, so the output is 0A 07 08 02 10 E9 07
            // 18 03. A null SellItems writes nothing, which decodes back to an empty list.
            MemoryStream msField = ProtocolParser.Stack.Pop();
            if (instance.SellItems != null)
            {
                foreach (SellItem sellItem in instance.SellItems)
                {
                    stream.WriteByte(10);
                    msField.SetLength(0L);
                    SellItem.Serialize(msField, sellItem);
                    uint length = (uint)msField.Length;
                    ProtocolParser.WriteUInt32(stream, length);
                    // GetBuffer returns the whole internal array, which can be larger than the
                    // data. Only the first length bytes are written for that reason.
                    stream.Write(msField.GetBuffer(), 0, (int)length);
                }
            }
            ProtocolParser.Stack.Push(msField);
        }

        public static byte[] SerializeToBytes(PBSellItem instance)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, PBSellItem instance)
        {
            // The whole body is built first because its byte count has to be written ahead of it
            // as a varint.
            byte[] byteArray = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)byteArray.Length);
            stream.Write(byteArray, 0, byteArray.Length);
        }

        public List<SellItem> SellItems { get; set; }

		
		public override uint CmdNo
        {
			get { return (uint)CommandNo.COMMAND_NO; }
		}

        public override byte[] Serializer()
        {
            using (var m = new MemoryStream())
            {
                PBSellItem.Serialize(m, this);
                // ToArray on a MemoryStream still returns the data after Close, so closing before
                // reading the bytes does not lose them.
                m.Close();
                return m.ToArray();
            }
        }
        public override object Deserializer(byte[] i_Buffer)
        {
            // Decodes into this object rather than a new one, so items from an earlier call stay
            // in SellItems.
            return PBSellItem.Deserialize(i_Buffer, this);
        }

        public override string GetDesc()
        {
            StringBuilder builder = new StringBuilder();

            // Each item gets its own line that starts with a newline, and a final newline is
            // always added. Two items give a newline, "Type: 2 Id: 1001 Num = 3", a newline, the
            // second item's line, and a closing newline. An empty list gives just the newline.
            if (SellItems.HasContents())
            {
                foreach (var item in SellItems)
                {
                    builder.Append("\n");  
                    builder.Append("Type: " + item.SellType + " Id: " + item.SellItemId + " Num = " + item.Num);
                }
            }
            builder.Append("\n");
            return builder.ToString();
        }
    }
	
}
