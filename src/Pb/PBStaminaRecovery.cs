/*
 * Carries a stamina recovery request as protocol buffer bytes: an item ID, a flag for paying with
 * gold and a shop ID. The Deserialize overloads route into one of three key-dispatch loops. One
 * stops at end of stream, one after a varint length prefix's worth of bytes, and one after a byte
 * count the caller gives. Serialize writes all three fields in order. The flag goes through the
 * library's bool reader and writer, not the 64-bit integer calls. The PBBase overrides give
 * command number 101010, byte conversion and a description.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
	[Serializable()]
	public class PBStaminaRecovery : PBBase
	{
		public PBStaminaRecovery() {}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBStaminaRecovery Deserialize(Stream stream)
		{
			PBStaminaRecovery instance = new PBStaminaRecovery();
			Deserialize(stream, instance);
			return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBStaminaRecovery DeserializeLengthDelimited(Stream stream)
		{
			PBStaminaRecovery instance = new PBStaminaRecovery();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBStaminaRecovery DeserializeLength(Stream stream, int length)
		{
			PBStaminaRecovery instance = new PBStaminaRecovery();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBStaminaRecovery Deserialize(byte[] buffer)
		{
			PBStaminaRecovery instance = new PBStaminaRecovery();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBStaminaRecovery Deserialize(byte[] buffer, PBStaminaRecovery instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBStaminaRecovery Deserialize(Stream stream, PBStaminaRecovery instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				// End of stream ends the message, so the stream must contain this message and
				// nothing after it.
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
case 8:
						instance.ItemId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						// Field 2 holds the flag and is decoded by ProtocolParser.ReadBool, not
						// the integer reader the other two fields use.
						instance.UseGold = ProtocolParser.ReadBool(stream);
						continue;
					case 24:
						instance.ShopId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				
					default:
					// Unknown fields are skipped by their wire type; a key naming field 0 is
					// invalid and stops decoding with an exception.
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
		public static PBStaminaRecovery DeserializeLengthDelimited(Stream stream, PBStaminaRecovery instance)
		{
			// The payload size from the varint prefix plus the current Position gives the absolute
			// offset where reading must stop.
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
						instance.ItemId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.UseGold = ProtocolParser.ReadBool(stream);
						continue;
					case 24:
						instance.ShopId = (int)ProtocolParser.ReadUInt64(stream);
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
			if (stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
		return instance;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static PBStaminaRecovery DeserializeLength(Stream stream, int length, PBStaminaRecovery instance)
		{
			// The byte count comes from the caller instead of a prefix, so the stream must already
			// be at the first key.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
case 8:
						instance.ItemId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.UseGold = ProtocolParser.ReadBool(stream);
						continue;
					case 24:
						instance.ShopId = (int)ProtocolParser.ReadUInt64(stream);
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
		public static void Serialize(Stream stream, PBStaminaRecovery instance)
		{
			// Popped here and pushed back after the last field, so each pop on the shared stack is
			// paired with a push.
			var msField_ = ProtocolParser.Stack.Pop();

            //instance.ItemId
			stream.WriteByte(8);
			// Each field is written even when zero or false, so a reader always finds all three
			// keys.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemId);
			
                //instance.UseGold
			stream.WriteByte(16);
			// Written under key 16, which matches the case the three readers expect for the flag.
			ProtocolParser.WriteBool(stream, instance.UseGold);
			
                //instance.ShopId
			stream.WriteByte(24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.ShopId);
		
        ProtocolParser.Stack.Push(msField_);
		}
		
		public static byte[] SerializeToBytes(PBStaminaRecovery instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PBStaminaRecovery instance)
		{
			var data = SerializeToBytes(instance);
			// The varint length comes before the payload, matching DeserializeLengthDelimited.
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
		public enum CommandNo
		{
			COMMAND_NO = 101010,
		}
		

        ///<summary>
        ///アイテムID
        ///</summary>
        public int ItemId
        {
            get;
            set;
        }

		///<summary>
		///ゴールドを使用するか？
		///</summary>
		public bool UseGold
		{
			get;
			set;
		}

        public int ShopId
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
				PBStaminaRecovery.Serialize(stream, this );
				stream.Close();
				// MemoryStream.ToArray still works after Close, so the bytes survive the early
				// close.
				return stream.ToArray();
			}
		}

		/// <summary>
		/// デシリアライズ
		/// </summary>
		override public object Deserializer(byte[] i_Buffer)
		{
			// Fills this instance in place and returns it; fields not in the buffer keep their
			// values.
			return Deserialize(i_Buffer,this );
		}

		/// <summary>
		/// 文字列で持つ　シェル用
		/// </summary>
		override public string GetDesc()
		{
            // Returns the base class's NO_PARAM value instead of listing the three fields.
            return NO_PARAM;
		}
	}
}
