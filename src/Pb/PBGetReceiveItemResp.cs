/*
 * A response that carries one ReceiveItem (an item id plus a per-item Status) for each item,
 * encoded as protocol buffer messages, with CmdNo reporting 70211. The outer message holds
 * repeated field 1 as length-delimited submessages. Each one is written as key 10, a varint byte
 * count and the nested bytes, and is read back by ReceiveItem.DeserializeLengthDelimited, which
 * stops at that count. ReceiveItem has the same three readers as the outer type. Serialize borrows
 * a scratch MemoryStream from ProtocolParser.Stack so it can measure each submessage before
 * writing it.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
namespace Pb
{
	[global::System.Serializable]
	public class PBGetReceiveItemResp : PBBase
	{
		public PBGetReceiveItemResp() {}
		public List<PBGetReceiveItemResp.ReceiveItem> ReceiveItems { get; set; }
		
		/// <summary>
		/// A per-item result code sent as a varint; the reader's cast keeps unlisted numbers as raw
		/// enum values.
		/// </summary>
		public enum Status
		{
					SUCCESS = 0,
			EXPIRED_ERROR = 1,
			SAVE_ERROR = 2,
			FAILURE = 3,
		}
	
		/// <summary>
		/// One item's result, with ItemId as field 1 and Status as field 2, both varints.
		/// </summary>
		[global::System.Serializable]
		public class ReceiveItem
		{
			public ReceiveItem() {}
			public long ItemId { get; set; }
			public PBGetReceiveItemResp.Status Status { get; set; }

			public static ReceiveItem Deserialize(Stream stream)
			{
				ReceiveItem instance = new ReceiveItem();
				Deserialize(stream, instance);
				return instance;
			}

			public static ReceiveItem DeserializeLengthDelimited(Stream stream)
			{
				ReceiveItem instance = new ReceiveItem();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static ReceiveItem DeserializeLength(Stream stream, int length)
			{
				ReceiveItem instance = new ReceiveItem();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static ReceiveItem Deserialize(byte[] buffer)
			{
				ReceiveItem instance = new ReceiveItem();
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static ReceiveItem Deserialize(byte[] buffer, ReceiveItem instance)
			{
				using (var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static ReceiveItem Deserialize(Stream stream, ReceiveItem instance)
			{
				// Reads until ReadByte returns -1, so on a bare ReceiveItem buffer the buffer's
				// end stops it; a field that appears twice keeps its last value.
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					switch (keyByte)
					{
						// Key 8 is field 1 as a varint and key 16 is field 2 as a varint; any
						// other key is decoded and skipped below.
						case 8:
						{
							instance.ItemId = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						}
						case 16:
						{
							instance.Status = (PBGetReceiveItemResp.Status)ProtocolParser.ReadUInt64(stream);
							continue;
						}
					}

					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
				}
				return instance;
			}

			public static ReceiveItem DeserializeLengthDelimited(Stream stream, ReceiveItem instance)
			{
				// The outer reader takes this path: the prefix bounds the submessage, so reading
				// stops at its end and does not consume the items after it. A prefix of 4 that
				// leaves Position at 10 gives an end of 14.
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
						{
							instance.ItemId = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						}
						case 16:
						{
							instance.Status = (PBGetReceiveItemResp.Status)ProtocolParser.ReadUInt64(stream);
							continue;
						}
					}

					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
				}
				// A field that straddles the end offset leaves Position past it, and the read
				// fails rather than running into the next item.
				if (stream.Position != length)
					throw new ProtocolBufferException("Read past max limit");
				return instance;
			}

			public static ReceiveItem DeserializeLength(Stream stream, int length, ReceiveItem instance)
			{
				// The bound comes from the caller; otherwise this matches the prefixed reader.
				long limit = stream.Position + length;
				while (stream.Position < limit)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new EndOfStreamException();
					switch (keyByte)
					{
						case 8:
						{
							instance.ItemId = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						}
						case 16:
						{
							instance.Status = (PBGetReceiveItemResp.Status)ProtocolParser.ReadUInt64(stream);
							continue;
						}
					}

					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
				}
				if (stream.Position != limit)
					throw new ProtocolBufferException("Read past max limit");
				return instance;
			}

			public static void Serialize(Stream stream, ReceiveItem instance)
			{
				var msField = ProtocolParser.Stack.Pop();
				// Both fields are written even when zero, so each item takes at least four bytes:
				// key 8, one id byte, key 16 and one status byte.
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemId);
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.Status);
				ProtocolParser.Stack.Push(msField);
			}

			public static byte[] SerializeToBytes(ReceiveItem instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, ReceiveItem instance)
			{
				byte[] buffer = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
				stream.Write(buffer, 0, buffer.Length);
			}
		}
	
		
	
		public enum CommandNo
		{
			COMMAND_NO = 70211,
		}
		
		public override uint CmdNo 
		{
			get
			{
				return (uint)CommandNo.COMMAND_NO;
			}
		}
		public static PBGetReceiveItemResp Deserialize(Stream stream)
		{
			PBGetReceiveItemResp instance = new PBGetReceiveItemResp();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBGetReceiveItemResp DeserializeLengthDelimited(Stream stream)
		{
			PBGetReceiveItemResp instance = new PBGetReceiveItemResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBGetReceiveItemResp DeserializeLength(Stream stream, int length)
		{
			PBGetReceiveItemResp instance = new PBGetReceiveItemResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBGetReceiveItemResp Deserialize(byte[] buffer)
		{
			PBGetReceiveItemResp instance = new PBGetReceiveItemResp();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBGetReceiveItemResp Deserialize(byte[] buffer, PBGetReceiveItemResp instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBGetReceiveItemResp Deserialize(Stream stream, PBGetReceiveItemResp instance)
		{
			// The list is created only when null, so each Add has a list to go into; entries
			// already present stay, and new ones follow them.
			if(instance.ReceiveItems == null)
				instance.ReceiveItems = new List<PBGetReceiveItemResp.ReceiveItem>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
				
					case 10:
					{
						// Key 10 is field 1 with wire type 2; the nested reader consumes its own
						// length prefix and the submessage bytes, which leaves the stream at the
						// next outer key.
						instance.ReceiveItems.Add(PBGetReceiveItemResp.ReceiveItem.DeserializeLengthDelimited(stream));
						continue;
					}
				}
				
				// Other keys are skipped by their wire type, and field 0 aborts the read.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static PBGetReceiveItemResp DeserializeLengthDelimited(Stream stream, PBGetReceiveItemResp instance)
		{
			if(instance.ReceiveItems == null)
				instance.ReceiveItems = new List<PBGetReceiveItemResp.ReceiveItem>();
			// The absolute end is the prefix plus the Position after it, as in ReceiveItem's
			// reader.
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
				
					case 10:
					{
						instance.ReceiveItems.Add(PBGetReceiveItemResp.ReceiveItem.DeserializeLengthDelimited(stream));
						continue;
					}
				}
			
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		public static PBGetReceiveItemResp DeserializeLength(Stream stream, int length, PBGetReceiveItemResp instance)
		{
			if(instance.ReceiveItems == null)
				instance.ReceiveItems = new List<PBGetReceiveItemResp.ReceiveItem>();
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
				
					case 10:
					{
						instance.ReceiveItems.Add(PBGetReceiveItemResp.ReceiveItem.DeserializeLengthDelimited(stream));
						continue;
					}
				}
			
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		
		public static void Serialize(Stream stream, PBGetReceiveItemResp instance)
		{
			// ReceiveItem.Serialize pops its own stream from the same stack, so msField stays with
			// this method until the Push at the end.
			var msField = ProtocolParser.Stack.Pop();
			// A null list writes nothing, just as an empty one does, and both read back as an
			// empty list.
			if(instance.ReceiveItems != null)
			{
				foreach(var instanceReceiveItems in instance.ReceiveItems)
				{
					stream.WriteByte(10);
					// Truncating to zero reuses the scratch stream for each item, so its Length is
					// exactly the size of the current item.
					msField.SetLength(0L);
					PBGetReceiveItemResp.ReceiveItem.Serialize(msField, instanceReceiveItems);
					// The byte count has to be written before the bytes, which is why each item
					// goes to the scratch stream first.
					uint msFieldLength = (uint) msField.Length;
					ProtocolParser.WriteUInt32(stream, msFieldLength);
					// GetBuffer returns the whole internal array, which can be longer than the
					// data, so only msFieldLength bytes are copied. An item with id 5 and status
					// SUCCESS is written as 10, 4, 8, 5, 16, 0.
					stream.Write(msField.GetBuffer(), 0, (int)msFieldLength);
				}
			}
			ProtocolParser.Stack.Push(msField);
		}
		public static byte[] SerializeToBytes(PBGetReceiveItemResp instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// The prefix needs the full length, so the whole message is first serialized into an
		/// array.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PBGetReceiveItemResp instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
		public override byte[] Serializer()
		{
			using(var Ms = new MemoryStream())
			{
				Serialize(Ms, this);
				Ms.Close();
				return Ms.ToArray();
			}
		}
		public override object Deserializer(byte[] i_Buffer)
		{
			// Fills this object, and received items are appended to any list it already holds.
			return Deserialize(i_Buffer, this);
		}
		
		public override string GetDesc()
		{
			// With no items the text comes from PBBase; otherwise each item gets one line, such as
			// "ItemID: 5 Status: SUCCESS".
			if(ReceiveItems.IsNull() || ReceiveItems.Count == 0) return base.GetDesc();
			
			var strBuilder = new StringBuilder();
			foreach (var item in ReceiveItems)
			{
				strBuilder.Append("ItemID: " + item.ItemId);
				strBuilder.Append(" Status: " + item.Status);
				strBuilder.Append("\n");
			}
			return strBuilder.ToString();
		}
		
		
	}
}
