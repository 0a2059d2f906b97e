/*
 * Carries the result of a shop purchase as a five-field protocol buffer message: a Status code,
 * the int counts GiftGold, BuyGold and Medal, and a long BelongingWeaponId. The Deserialize
 * overloads either create an instance or reuse one, then pass a stream to one of three decoding
 * loops. The loops differ only in where they stop: at the end of the stream, after a varint length
 * prefix's worth of bytes, or after a byte count the caller gives. Serialize writes all five
 * fields as varints in field order. The PBBase overrides supply command number 120011, byte
 * conversion and a text line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Text;

namespace Pb
{
	[Serializable()]
	public class PBShoppingItemResp : PBBase {
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBShoppingItemResp Deserialize(Stream stream)
		{
			// A new instance starts with every property at zero, so a message with no fields reads
			// as Status.SUCCESS with zero amounts.
			PBShoppingItemResp instance = new PBShoppingItemResp();
			Deserialize(stream, instance);
			return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBShoppingItemResp DeserializeLengthDelimited(Stream stream)
		{
			PBShoppingItemResp instance = new PBShoppingItemResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBShoppingItemResp DeserializeLength(Stream stream, int length)
		{
			PBShoppingItemResp instance = new PBShoppingItemResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBShoppingItemResp Deserialize(byte[] buffer)
		{
			PBShoppingItemResp instance = new PBShoppingItemResp();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBShoppingItemResp Deserialize(byte[] buffer, PBShoppingItemResp instance)
		{
			// Decodes into the caller's instance; fields not in the buffer are left as they were.
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBShoppingItemResp Deserialize(Stream stream, PBShoppingItemResp instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
// Keys 8 to 40 are fields 1 to 5 with the varint wire type, each key being field << 3; for example
// 40 is 5 << 3.
case 8:
						instance.status = (PBShoppingItemResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.GiftGold = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.BuyGold = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.Medal = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						// This field keeps all 64 bits of the decoded value, while the int fields
						// keep only the low 32.
						instance.BelongingWeaponId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				
					default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
		return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBShoppingItemResp DeserializeLengthDelimited(Stream stream, PBShoppingItemResp instance)
		{
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				// Running out of bytes before the counted end is an error here, while the
				// open-ended loop treats it as the normal finish.
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
case 8:
						instance.status = (PBShoppingItemResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.GiftGold = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.BuyGold = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.Medal = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.BelongingWeaponId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				
					default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			// Position must land exactly on the end offset. A two-byte varint that starts one byte
			// before the end leaves Position one byte past it, and the method throws.
			if (stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
		return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBShoppingItemResp DeserializeLength(Stream stream, int length, PBShoppingItemResp instance)
		{
			// Works like DeserializeLengthDelimited, but the caller gives the byte count and
			// nothing is read for it, so the stream must already sit on the first key.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
case 8:
						instance.status = (PBShoppingItemResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.GiftGold = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.BuyGold = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.Medal = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.BelongingWeaponId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
				
					default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
		return instance;
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static void Serialize(Stream stream, PBShoppingItemResp instance)
		{
			var msField_ = ProtocolParser.Stack.Pop();
			
				//instance.status
			stream.WriteByte(8);
			// Status is written as its integer value, so FAILURE goes out as key 8 followed by 10.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			
				//instance.GiftGold
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.GiftGold);
			
				//instance.BuyGold
			stream.WriteByte(24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BuyGold);
			
				//instance.Medal
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.Medal);

				//instance.BelongingWeaponId
			stream.WriteByte(40);
			// A negative ID cast to ulong takes ten varint bytes: -1 is written as nine 0xFF bytes
			// then 0x01, and the long cast in the readers turns it back into -1.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BelongingWeaponId);
		ProtocolParser.Stack.Push(msField_);
		}
		
		public static byte[] SerializeToBytes(PBShoppingItemResp instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				// ToArray copies only the bytes written, not the stream's spare capacity.
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PBShoppingItemResp instance)
		{
			var data = SerializeToBytes(instance);
			// The varint byte count comes before the payload, so a reader can stop at the message
			// boundary.
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
		public enum CommandNo
		{
			COMMAND_NO = 120011,
		}
		public enum Status
		{
			SUCCESS =0,
			SUCCESS_SOME_ITEM_SAVE_ERROR =1,
			SUCCESS_ALL_ITEM_SAVE_ERROR =2,
			ERROR_DONT_HAVE_ENOUGH_GOLD =3,
			ERROR_DONT_HAVE_ENOUGH_MEDAL =4,
			ERROR_MAX_LIMIT_INCREASER =5,
			ERROR_ITEM_NOT_FOUND =6,
			ERROR_SALE_NOT_APPLICABLE =7,
			ERROR_PAYMENT_BY_MEDAL_IS_NOT_ACCEPTED =8,
			ERROR_PAYMENT_BY_GOLD_IS_NOT_ACCEPTED =9,
			FAILURE =10,
		}

		
		///<summary>
		///受理結果
		///</summary>
		public Status status
		{
			get;
			set;
		}
		
		public int GiftGold
		{
			get;
			set;
		}
		
		public int BuyGold
		{
			get;
			set;
		}
		
		public int Medal
		{
			get;
			set;
		}

		public long BelongingWeaponId
		{
			get;
			set;
		}
		
		/// <summary>
		/// プロトコル番号をリターンする
		/// </summary>
		override public uint CmdNo
		{
		 	get
		 	{
				return (uint)CommandNo.COMMAND_NO;
			}
		}

		/// <summary>
		/// シリアライズ
		/// </summary>
		override public byte[] Serializer()
		{
			using( var stream = new MemoryStream() )
			{
				PBShoppingItemResp.Serialize(stream, this );
				stream.Close();
				// MemoryStream.ToArray still works after Close, so the serialized bytes are
				// returned intact.
				return stream.ToArray();
			}
		}

		/// <summary>
		/// デシリアライズ
		/// </summary>
		override public object Deserializer(byte[] i_Buffer)
		{
			// Decodes into this object and returns it, so properties missing from the buffer keep
			// their earlier values.
			return Deserialize(i_Buffer,this );
		}

		/// <summary>
		/// 文字列で持つ　シェル用
		/// </summary>
		override public string GetDesc()
		{

 			StringBuilder builder = new StringBuilder();
			// Builds one line from the status name and the three counts, ending with a newline.
			builder.Append("status: " + status);
			builder.Append(" GiftGold: " + GiftGold);
			builder.Append(" BuyGold: " + BuyGold);
			builder.Append(" Medal: " + Medal);
			builder.Append("\n");
			return builder.ToString();
		}
	}
}
