/*
 * Carries a shop purchase request as a three-field protocol buffer message and turns it into bytes
 * and back: a shop ID, a payment type and a character ID. Every Deserialize overload ends in a
 * loop that reads one key byte, compares it with the three known keys and decodes a varint into
 * the matching property, skipping unknown fields. Serialize writes all three fields in field
 * order. The length-delimited pair writes or expects a varint byte count in front of the message.
 * The PBBase overrides expose the command number, byte conversion and a one-line text dump.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Text;

namespace Pb
{
	[Serializable()]
	public class PBShoppingItem : PBBase
	{
		public PBShoppingItem() {}
		/// <summary>
		/// If the character ID is left out, 0 is stored, and Serialize writes that 0 like any other
		/// value.
		/// </summary>
		public PBShoppingItem(int i_ShopID,PaymentType i_PaymentType
			,int i_CharaID = 0)
		{
			this.ShopId = i_ShopID;
			this.payment_type = i_PaymentType;
			this.CharacterId = i_CharaID;
		}

		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBShoppingItem Deserialize(Stream stream)
		{
			PBShoppingItem instance = new PBShoppingItem();
			Deserialize(stream, instance);
			return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBShoppingItem DeserializeLengthDelimited(Stream stream)
		{
			PBShoppingItem instance = new PBShoppingItem();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBShoppingItem DeserializeLength(Stream stream, int length)
		{
			PBShoppingItem instance = new PBShoppingItem();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBShoppingItem Deserialize(byte[] buffer)
		{
			PBShoppingItem instance = new PBShoppingItem();
			// The MemoryStream ends where the buffer ends, so the end-of-stream check in the
			// stream loop marks the end of the message.
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBShoppingItem Deserialize(byte[] buffer, PBShoppingItem instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBShoppingItem Deserialize(Stream stream, PBShoppingItem instance)
		{
			// Reads until ReadByte returns -1, so the stream must hold this message and nothing
			// after it; properties whose key never appears keep the values the instance already
			// had.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
// Each key byte is the field number shifted left three bits with wire type 0 (varint): 8 is field
// 1, 16 field 2, 24 field 3. The int cast keeps the low 32 bits, so a negative ID written as a
// ten-byte varint reads back unchanged.
case 8:
						instance.ShopId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						// Numbers outside PaymentType are stored as unnamed enum values, not
						// rejected.
						instance.payment_type = (PBShoppingItem.PaymentType)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				
					default:
					// Any other byte begins a key that may span several bytes. ReadKey finishes
					// it, field 0 is rejected as corrupt data, and SkipKey passes over the value
					// by its wire type so later fields still line up.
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
		public static PBShoppingItem DeserializeLengthDelimited(Stream stream, PBShoppingItem instance)
		{
			// The prefix gives the payload size, and adding Position makes it an absolute end
			// offset, so the stream must support Position; a prefix of 6 read with Position then
			// at 1 stops at offset 7.
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
case 8:
						instance.ShopId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.payment_type = (PBShoppingItem.PaymentType)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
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
			// A value that runs across the end offset leaves Position past it and is reported
			// here.
			if (stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
		return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBShoppingItem DeserializeLength(Stream stream, int length, PBShoppingItem instance)
		{
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
case 8:
						instance.ShopId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.payment_type = (PBShoppingItem.PaymentType)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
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
		public static void Serialize(Stream stream, PBShoppingItem instance)
		{
			// The value popped from the shared ProtocolParser.Stack is pushed back at the end,
			// leaving the stack as it was.
			var msField_ = ProtocolParser.Stack.Pop();
			
				//instance.ShopId
			stream.WriteByte(8);
			// Zero values are written too. ShopId 300 becomes key 08 then varint AC 02: the low
			// seven bits 0x2C with the continuation bit set, then 300 >> 7 = 2.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.ShopId);

				//instance.payment_type
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.payment_type);

				//instance.CharacterId
			stream.WriteByte(24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacterId);
		ProtocolParser.Stack.Push(msField_);
		}
		
		public static byte[] SerializeToBytes(PBShoppingItem instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PBShoppingItem instance)
		{
			var data = SerializeToBytes(instance);
			// The byte count goes first as a varint, the layout DeserializeLengthDelimited reads
			// back.
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
		public enum CommandNo
		{
			COMMAND_NO = 120010,
		}

		public enum PaymentType
		{
			MEDAL = 0,
			GOLD = 1,
		}

		
		/// <summary>
		/// 購入ショップID
		/// </summary>
		public int ShopId
		{
			get;
			set;
		}
		
		public PBShoppingItem.PaymentType payment_type
		{
			get;
			set;
		}
		
		public int CharacterId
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
				PBShoppingItem.Serialize(stream, this );
				// MemoryStream.ToArray still returns the written bytes after Close, so closing
				// first loses nothing.
				stream.Close();
				return stream.ToArray();
			}
		}

		/// <summary>
		/// デシリアライズ
		/// </summary>
		override public object Deserializer(byte[] i_Buffer)
		{
			// Fills this instance in place and returns it; properties missing from the buffer keep
			// their current values.
			return Deserialize(i_Buffer,this );
		}

		/// <summary>
		/// 文字列で持つ　シェル用
		/// </summary>
		override public string GetDesc()
		{

 			StringBuilder builder = new StringBuilder();
			// The shop ID is followed by whatever PBStrBase.GetHex returns for it.
			builder.Append("ShopId: " + ShopId + PBStrBase.GetHex(ShopId));
			builder.Append(" PaymentType: " + payment_type);
			builder.Append(" CharacterId: " + CharacterId);
			builder.Append("\n");
			return builder.ToString();
		}
	}
}
