/*
 * Converts a list of player items to and from the Protocol Buffers wire format, reported under
 * command number 60001 through the PBBase overrides. Serializer and Deserializer are the instance
 * entry points, and they route through the static Serialize and Deserialize(Stream, instance)
 * methods. Those methods pass each list entry to the nested Item class as a length-delimited
 * submessage. The three Deserialize variants differ only in where they stop: at end of stream,
 * after a varint length prefix, or after a length given by the caller. Serialization borrows a
 * scratch MemoryStream from ProtocolParser.Stack and pushes it back when done.
 */
using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Pb
{
	[System.Serializable]
	public class PBPlayerItemResp : PBBase
	{
		public PBPlayerItemResp()
		{
		}

		#region Implement of PBBase
		/// <summary>
		/// Kept equal to CommandNo.COMMAND_NO below; both are 60001.
		/// </summary>
		public override UInt32 CmdNo
		{
		get { return 60001; }
		}
		#endregion

		#region Implement of ISilentOrbitProto
		public override byte[] Serializer()
		{
			using (MemoryStream m = new MemoryStream())
			{
				PBPlayerItemResp.Serialize(m, this);
				// MemoryStream.ToArray still returns the written bytes after Close, so closing
				// first does not lose data.
				m.Close();
				return m.ToArray();
			}
		}
		public override object Deserializer(byte[] i_Buffer)
		{
			// Fills this object rather than a new one. An existing Items list is reused, so a
			// second call appends the newly read items after the earlier ones.
			return Deserialize(i_Buffer, this);
		}
		#endregion
		
		/// <summary>Item info.</summary>
		public System.Collections.Generic.List<PBPlayerItemResp.Item> Items { get; set; }
		
		public static PBPlayerItemResp Deserialize(Stream stream)
		{
			PBPlayerItemResp instance = new PBPlayerItemResp();
			PBPlayerItemResp.Deserialize(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Expects a varint byte count first, then reads exactly that many bytes.
		/// </summary>
		public static PBPlayerItemResp DeserializeLengthDelimited(Stream stream)
		{
			PBPlayerItemResp instance = new PBPlayerItemResp();
			PBPlayerItemResp.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBPlayerItemResp DeserializeLength(Stream stream, int length)
		{
			PBPlayerItemResp instance = new PBPlayerItemResp();
			PBPlayerItemResp.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBPlayerItemResp Deserialize(byte[] buffer)
		{
			PBPlayerItemResp instance = new PBPlayerItemResp();
			using (MemoryStream ms = new MemoryStream(buffer))
				PBPlayerItemResp.Deserialize(ms, instance);
			return instance;
		}
		
		public static PBPlayerItemResp Deserialize(byte[] buffer, PBPlayerItemResp instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
				PBPlayerItemResp.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads tags until the stream ends. End of stream is the normal finish here, while the
		/// bounded variants throw on it.
		/// </summary>
		public static PBPlayerItemResp Deserialize(Stream stream, PBPlayerItemResp instance)
		{
			// A null list is created so items can be appended; a list that is already present is
			// kept and extended.
			if(instance.Items == null)
				instance.Items = new System.Collections.Generic.List<PBPlayerItemResp.Item>();
			while (true)
			{
				int i = stream.ReadByte();
				switch(i)
				{
					case -1:
						return instance;
					// Tag byte 10 is field 1 with wire type 2 (length-delimited), so each
					// occurrence is one Item read by its own length prefix. Repeated occurrences
					// build up the list in order.
					case 10:
						instance.Items.Add(PBPlayerItemResp.Item.DeserializeLengthDelimited(stream));
						continue;
					default:
						// Any other tag byte starts a key that ReadKey may extend over more bytes.
						// Field 0 is rejected, and any other field is skipped by its wire type and
						// not stored.
						Key key = ProtocolParser.ReadKey((byte)i, stream);
						if(key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}

		public static PBPlayerItemResp DeserializeLengthDelimited(Stream stream, PBPlayerItemResp instance)
		{
			if(instance.Items == null)
				instance.Items = new System.Collections.Generic.List<PBPlayerItemResp.Item>();
			// The prefix counts bytes from the position just after it. Adding stream.Position
			// turns it into an absolute end offset, so the stream must support Position. Example:
			// prefix 12 read when Position reaches 40 gives limit 52.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Stopping exactly at limit is success. Landing past it means a nested read
				// crossed the boundary, and the data is rejected.
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						return instance;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int i = stream.ReadByte();
				switch(i)
				{
					// Inside a bounded message, the stream ending before limit is an error.
					case -1:
						throw new System.IO.EndOfStreamException();
					case 10:
						instance.Items.Add(PBPlayerItemResp.Item.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)i, stream);
						if(key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}
		
		public static PBPlayerItemResp DeserializeLength(Stream stream, int length, PBPlayerItemResp instance)
		{
			if(instance.Items == null)
				instance.Items = new System.Collections.Generic.List<PBPlayerItemResp.Item>();
			// Same as the length-delimited form, except the caller supplies the length instead of
			// reading a prefix.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						return instance;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int i = stream.ReadByte();
				switch(i)
				{
					case -1:
						throw new System.IO.EndOfStreamException();
					case 10:
						instance.Items.Add(PBPlayerItemResp.Item.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)i, stream);
						if(key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}

		public static void Serialize(Stream stream, PBPlayerItemResp instance)
		{
			// Scratch stream taken from the shared pool, used to measure each item before its
			// length is written.
			MemoryStream MsSerializeStack = ProtocolParser.Stack.Pop();
			
			// A null list writes nothing, and a fresh instance reads that back as an empty list.
			if (instance.Items != null)
			{
				foreach (var _item in instance.Items)
				{
					stream.WriteByte(0xa);
					// Clears the previous item's bytes so each length counts only the current
					// item.
					MsSerializeStack.SetLength(0);
					PBPlayerItemResp.Item.Serialize(MsSerializeStack, _item);
					// Example: Item {Id=5, ItemType=2, Num=3} serializes to 08 05 10 02 18 03, six
					// bytes. This item is therefore written as 0A 06 followed by those bytes.
					uint __itemlen = (uint)MsSerializeStack.Length;
					ProtocolParser.WriteUInt32(stream, __itemlen);
					// GetBuffer returns the stream's underlying array, which can be longer than
					// its contents, so only the first __itemlen bytes are written.
					stream.Write(MsSerializeStack.GetBuffer(), 0, (int)__itemlen);
				}
			}
			
			// Returns the scratch stream to the pool for the next Serialize call.
			ProtocolParser.Stack.Push(MsSerializeStack);
		}
		
		public static byte[] SerializeToBytes(PBPlayerItemResp instance)
		{
			using (var ms = new MemoryStream())
			{
				PBPlayerItemResp.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Serializes to a separate array first because the varint length prefix must come before
		/// the body.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PBPlayerItemResp instance)
		{
			byte[] buffer = PBPlayerItemResp.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			stream.Write(buffer , 0, buffer.Length);
		}
		
		public override string GetDesc()
		{
			StringBuilder sb = new StringBuilder();
			// Returns the marker "(empty)" instead of a blank string when IsNullOrEmpty reports
			// true for Items.
			if (Items.IsNullOrEmpty())
			{
				return "(empty)";
			}
			sb.Append("\n");
			foreach (var item in Items)
			{
				// Writes one line per item, with the PBStrBase.GetHex output appended directly
				// after the decimal Id.
				sb.Append("Type: " + item.ItemType).Append(" ID: " + item.Id + PBStrBase.GetHex(item.Id))
					.Append(" Num: " + item.Num).Append("\n");
			}
			return sb.ToString();
		}
		
		public enum CommandNo
		{
			COMMAND_NO = 60001
		}
		
		/// <summary>
		/// One entry of Items, carried as a nested message with three varint fields numbered 1 to
		/// 3.
		/// </summary>
		[System.Serializable]
		public class Item
		{
			/// <summary>Item id</summary>
			public int Id { get; set; }
			
			/// <summary>Item type</summary>
			public int ItemType { get; set; }
			
			/// <summary>Item num</summary>
			public int Num { get; set; }
			public Item()
			{
			}
			public static PBPlayerItemResp.Item Deserialize(Stream stream)
			{
				PBPlayerItemResp.Item instance = new PBPlayerItemResp.Item();
				PBPlayerItemResp.Item.Deserialize(stream, instance);
				return instance;
			}
			
			public static PBPlayerItemResp.Item DeserializeLengthDelimited(Stream stream)
			{
				PBPlayerItemResp.Item instance = new PBPlayerItemResp.Item();
				PBPlayerItemResp.Item.DeserializeLengthDelimited(stream, instance);
				return instance;
			}
			
			public static PBPlayerItemResp.Item DeserializeLength(Stream stream, int length)
			{
				PBPlayerItemResp.Item instance = new PBPlayerItemResp.Item();
				PBPlayerItemResp.Item.DeserializeLength(stream, length, instance);
				return instance;
			}
			
			public static PBPlayerItemResp.Item Deserialize(byte[] buffer)
			{
				PBPlayerItemResp.Item instance = new PBPlayerItemResp.Item();
				using (MemoryStream ms = new MemoryStream(buffer))
					PBPlayerItemResp.Item.Deserialize(ms, instance);
				return instance;
			}
			
			public static PBPlayerItemResp.Item Deserialize(byte[] buffer, PBPlayerItemResp.Item instance)
			{
				using (MemoryStream ms = new MemoryStream(buffer))
					PBPlayerItemResp.Item.Deserialize(ms, instance);
				return instance;
			}

			/// <summary>
			/// Tags 8, 16 and 24 are fields 1, 2 and 3 with varint wire type. A field seen twice
			/// keeps the last value, and a missing field keeps its default of 0.
			/// </summary>
			public static PBPlayerItemResp.Item Deserialize(Stream stream, PBPlayerItemResp.Item instance)
			{
				while (true)
				{
					int i = stream.ReadByte();
					switch(i)
					{
						case -1:
							return instance;
						case 8:
							// Casting the 64-bit read to int keeps the low 32 bits, which restores
							// negative values written by Serialize. For example, -1 goes out as
							// 0xFFFFFFFFFFFFFFFF and comes back as -1.
							instance.Id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.ItemType = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.Num = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)i, stream);
							if(key.Field == 0)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
			}

			/// <summary>
			/// Used for each entry of PBPlayerItemResp.Items. The limit stops the item's read from
			/// running into the next tag of the enclosing message.
			/// </summary>
			public static PBPlayerItemResp.Item DeserializeLengthDelimited(Stream stream, PBPlayerItemResp.Item instance)
			{
				long limit = ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;
				while (true)
				{
					if(stream.Position >= limit)
					{
						if(stream.Position == limit)
							return instance;
						else
							throw new ProtocolBufferException("Read past max limit");
					}
					int i = stream.ReadByte();
					switch(i)
					{
						case -1:
							throw new System.IO.EndOfStreamException();
						case 8:
							instance.Id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.ItemType = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.Num = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)i, stream);
							if(key.Field == 0)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
			}
			
			public static PBPlayerItemResp.Item DeserializeLength(Stream stream, int length, PBPlayerItemResp.Item instance)
			{
				long limit = stream.Position + length;
				while (true)
				{
					if(stream.Position >= limit)
					{
						if(stream.Position == limit)
							return instance;
						else
							throw new ProtocolBufferException("Read past max limit");
					}
					int i = stream.ReadByte();
					switch(i)
					{
						case -1:
							throw new System.IO.EndOfStreamException();
						case 8:
							instance.Id = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.ItemType = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.Num = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)i, stream);
							if(key.Field == 0)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
			}

			/// <summary>
			/// Writes all three fields even when they are 0, so Id=0 still costs the two bytes 08
			/// 00. A negative value cast to ulong takes ten varint bytes.
			/// </summary>
			public static void Serialize(Stream stream, PBPlayerItemResp.Item instance)
			{
				MemoryStream MsSerializeStack = ProtocolParser.Stack.Pop();
				
				stream.WriteByte(0x8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
				stream.WriteByte(0x10);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemType);
				stream.WriteByte(0x18);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
				ProtocolParser.Stack.Push(MsSerializeStack);
			}
			
			public static byte[] SerializeToBytes(PBPlayerItemResp.Item instance)
			{
				using (var ms = new MemoryStream())
				{
					PBPlayerItemResp.Item.Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			/// <summary>
			/// Prefixes the item bytes with their count, matching what DeserializeLengthDelimited
			/// expects.
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, PBPlayerItemResp.Item instance)
			{
				byte[] buffer = PBPlayerItemResp.Item.SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
				stream.Write(buffer , 0, buffer.Length);
			}
		}
		
	}

	
}
