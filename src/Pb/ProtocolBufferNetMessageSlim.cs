/*
 * Encodes and decodes, in the protocol-buffers wire format, two PBBase messages built the same way
 * as PBCharacterReinforce. One carries only a character id as field 1. The other carries a Status
 * code and three integers as fields 1 to 4. Each class decodes by reading one key byte at a time:
 * it matches known keys, skips unknown fields, and rejects field number 0. Each class encodes
 * every field on every call, in field order. CmdNo, Serializer and Deserializer plug each message
 * into PBBase, and each class reports its own CommandNo value.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

using Pb;

namespace Pb {
    [System.Serializable]
    public class PBCharacterReinforceReceipt : PBBase {
		/// <summary>
		/// Consumes the stream up to its end, so the stream must contain this one message and
		/// nothing after it.
		/// </summary>
		public static PBCharacterReinforceReceipt Deserialize(System.IO.Stream stream) {
			PBCharacterReinforceReceipt instance = new PBCharacterReinforceReceipt();
			Deserialize(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads a varint length prefix first, then exactly that many body bytes.
		/// </summary>
		public static PBCharacterReinforceReceipt DeserializeLengthDelimited(Stream stream) {
			PBCharacterReinforceReceipt instance = new PBCharacterReinforceReceipt();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBCharacterReinforceReceipt DeserializeLength(Stream stream, int length) {
			PBCharacterReinforceReceipt instance = new PBCharacterReinforceReceipt();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBCharacterReinforceReceipt Deserialize(byte[] buffer) {
			PBCharacterReinforceReceipt instance = new PBCharacterReinforceReceipt();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reuses the caller's object: if field 1 is absent from the buffer, CharacterId keeps its
		/// earlier value.
		/// </summary>
		public static PBCharacterReinforceReceipt Deserialize(byte[] buffer, PBCharacterReinforceReceipt instance) {
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBCharacterReinforceReceipt Deserialize(Stream stream, PBCharacterReinforceReceipt instance) {
			while (true)
			{
				// Only this unbounded overload treats -1 as a normal stop; the bounded overloads
				// below treat it as a truncated message.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
						// Key byte 8 is field 1 as a varint; only the low 32 bits survive the cast
						// to int.
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			
			return instance;
		}
		
		public static PBCharacterReinforceReceipt DeserializeLengthDelimited(Stream stream, PBCharacterReinforceReceipt instance) {
			// The limit is the absolute stream offset just past the body, measured after the
			// prefix has been consumed, so the stream needs a working Position.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit){
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			// Reached when the last field ran past the declared length; a body that ends exactly
			// on the limit passes.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		public static PBCharacterReinforceReceipt DeserializeLength(Stream stream, int length, PBCharacterReinforceReceipt instance) {
			// The length comes from the caller, which must have read any prefix already.
			long limit = stream.Position + length;
			while (stream.Position < limit){
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		/// <summary>
		/// CharacterId 7 is written as 08 07, and 0 as 08 00; the field is never left out.
		/// </summary>
		public static void Serialize(Stream stream, PBCharacterReinforceReceipt instance) {
			// The pooled scratch stream is taken and returned without being written to, so the
			// pool ends up the same size it started.
			MemoryStream msTemp = ProtocolParser.Stack.Pop();
			
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacterId);
			ProtocolParser.Stack.Push(msTemp);
		}
		
		public static byte[]  SerializeToBytes(PBCharacterReinforceReceipt instance) {
			using (var ms = new System.IO.MemoryStream()) {
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Writes the body length as a varint, then the body, which is the format
		/// DeserializeLengthDelimited reads back.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PBCharacterReinforceReceipt instance) {
			byte[] data = PBCharacterReinforceReceipt.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

        /// <summary>
        /// The single value CmdNo reports for this message.
        /// </summary>
        public enum CommandNo
        {
            COMMAND_NO = 90710,
        }

        public int CharacterId
        {
            get;
            set;
        }

        /// <summary>
        /// 协议号
        /// </summary>
        public override UInt32 CmdNo { get { return (UInt32)CommandNo.COMMAND_NO; } }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public override byte[] Serializer()
        {
            // ToArray works on a closed MemoryStream, so the Close call does not lose the encoded
            // bytes.
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, this);
                ms.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="i_Buffer"></param>
        /// <returns></returns>
        public override object Deserializer(byte[] i_Buffer)
        {
            // Decodes into this object and returns it, so the caller gets the same instance back.
            return PBCharacterReinforceReceipt.Deserialize(i_Buffer, this);
        }
    }
}

namespace Pb {
    /// <summary>
    /// Message with four varint fields in field order: status (key 8), CharacterId (key 16),
    /// CharacterExp (key 24) and ReinforceExp (key 32, 4 &lt;&lt; 3 | 0).
    /// </summary>
    [System.Serializable]
    public class PBCharacterReinforceReceiptResp : PBBase {
		public static PBCharacterReinforceReceiptResp Deserialize(System.IO.Stream stream) {
			PBCharacterReinforceReceiptResp instance = new PBCharacterReinforceReceiptResp();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBCharacterReinforceReceiptResp DeserializeLengthDelimited(Stream stream) {
			PBCharacterReinforceReceiptResp instance = new PBCharacterReinforceReceiptResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBCharacterReinforceReceiptResp DeserializeLength(Stream stream, int length) {
			PBCharacterReinforceReceiptResp instance = new PBCharacterReinforceReceiptResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBCharacterReinforceReceiptResp Deserialize(byte[] buffer) {
			PBCharacterReinforceReceiptResp instance = new PBCharacterReinforceReceiptResp();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBCharacterReinforceReceiptResp Deserialize(byte[] buffer, PBCharacterReinforceReceiptResp instance) {
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Each matching key overwrites its property, so when a field repeats in the stream the
		/// last value wins.
		/// </summary>
		public static PBCharacterReinforceReceiptResp Deserialize(Stream stream, PBCharacterReinforceReceiptResp instance) {
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
						// The raw number is cast straight to Status without a range check, so a
						// value outside 1 to 5 is kept as an unnamed enum value.
						instance.status = (PBCharacterReinforceReceiptResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.CharacterExp = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						// Like the other integer fields, only the low 32 bits of the varint are
						// kept.
						instance.ReinforceExp = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			
			return instance;
		}
		
		/// <summary>
		/// Bounded by the varint prefix; running out of bytes before the limit throws
		/// EndOfStreamException.
		/// </summary>
		public static PBCharacterReinforceReceiptResp DeserializeLengthDelimited(Stream stream, PBCharacterReinforceReceiptResp instance) {
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit){
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
						instance.status = (PBCharacterReinforceReceiptResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.CharacterExp = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.ReinforceExp = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			// Detects a field that extended past the declared length.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		/// <summary>
		/// The caller states the body length, and no prefix is read here.
		/// </summary>
		public static PBCharacterReinforceReceiptResp DeserializeLength(Stream stream, int length, PBCharacterReinforceReceiptResp instance) {
			long limit = stream.Position + length;
			while (stream.Position < limit){
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
						instance.status = (PBCharacterReinforceReceiptResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.CharacterExp = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.ReinforceExp = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		/// <summary>
		/// Writes all four fields each time. For example, SUCCESS, CharacterId 7, CharacterExp 200
		/// and ReinforceExp 0 give 08 01 10 07 18 C8 01 20 00, nine bytes, because 200 needs two
		/// varint bytes (0xC8 0x01).
		/// </summary>
		public static void Serialize(Stream stream, PBCharacterReinforceReceiptResp instance) {
			MemoryStream msTemp = ProtocolParser.Stack.Pop();
			
			stream.WriteByte(8);
			// A new instance has status 0, which is not a named Status member, and it is still
			// written as 08 00.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacterId);
			
			stream.WriteByte(24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacterExp);
			
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.ReinforceExp);
			ProtocolParser.Stack.Push(msTemp);
		}
		
		public static byte[]  SerializeToBytes(PBCharacterReinforceReceiptResp instance) {
			using (var ms = new System.IO.MemoryStream()) {
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PBCharacterReinforceReceiptResp instance) {
			// Encodes fully into an array first, so the exact length is known for the prefix.
			byte[] data = PBCharacterReinforceReceiptResp.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches none of these names.
        /// </summary>
        public enum Status
        {
            SUCCESS = 1,
            ERROR_CHARACTER_NOT_FOUND = 2,
            ERROR_DOING_BUILDUP_NOW = 3,
            ERROR_NOT_DOING_BUILDUP = 4,
            FAILURE = 5,
        }
		
		/// <summary>
		/// Identifies this message through CmdNo; the value differs from the one used by
		/// PBCharacterReinforceReceipt.
		/// </summary>
		public enum CommandNo {
			COMMAND_NO = 90711,
		}

        // 消息返回
        public PBCharacterReinforceReceiptResp.Status status { get; set; }
        // 角色ID
        public int CharacterId { get; set; }
        // 角色经验
        public int CharacterExp { get; set; }
        // 强化经验
        public int ReinforceExp { get; set; }

        /// <summary>
        /// 协议号
        /// </summary>
        public override UInt32 CmdNo { get { return (UInt32)CommandNo.COMMAND_NO; } }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public override byte[] Serializer()
        {
            // Encodes into a private stream; ToArray copies only the written bytes, and it still
            // works after Close.
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, this);
                ms.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="i_Buffer"></param>
        /// <returns></returns>
        public override object Deserializer(byte[] i_Buffer)
        {
            // Fills this object, so any of the four fields missing from the buffer keeps its
            // current value.
            return PBCharacterReinforceReceiptResp.Deserialize(i_Buffer, this);
        }
    }
}
