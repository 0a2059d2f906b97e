/*
 * Carries a list of item ids as repeated varint field 1 (key byte 8) and converts it to and from
 * protocol buffer wire format, with CmdNo reporting 70210. Each reader first makes sure ItemIdList
 * exists and then appends one id for each key 8 it finds, so empty input gives an empty list, not
 * null. The three stream readers differ only in their stop rule: the end of the stream, a varint
 * length prefix, or a caller-given length. Serializer and Deserializer route the PBBase instance
 * calls to the static methods.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
namespace Pb
{
	[global::System.Serializable]
	public class PBGetReceiveItem : PBBase
	{
		public PBGetReceiveItem() {}
		public List<long> ItemIdList { get; set; }
		public enum CommandNo
		{
			COMMAND_NO = 70210,
		}
		
		public override uint CmdNo 
		{
			get
			{
				return (uint)CommandNo.COMMAND_NO;
			}
		}
		public static PBGetReceiveItem Deserialize(Stream stream)
		{
			PBGetReceiveItem instance = new PBGetReceiveItem();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBGetReceiveItem DeserializeLengthDelimited(Stream stream)
		{
			PBGetReceiveItem instance = new PBGetReceiveItem();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBGetReceiveItem DeserializeLength(Stream stream, int length)
		{
			PBGetReceiveItem instance = new PBGetReceiveItem();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBGetReceiveItem Deserialize(byte[] buffer)
		{
			PBGetReceiveItem instance = new PBGetReceiveItem();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBGetReceiveItem Deserialize(byte[] buffer, PBGetReceiveItem instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBGetReceiveItem Deserialize(Stream stream, PBGetReceiveItem instance)
		{
			// The list is created only when null, and an existing list is appended to, so reading
			// into a reused instance keeps its earlier ids.
			if(instance.ItemIdList == null)
				instance.ItemIdList = new List<long>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
				
					case 8:
					{
						// Each id is its own key-value pair, so ids 5 and 7 arrive as the bytes 8,
						// 5, 8, 7; the cast from ulong back to long lets negative ids keep their
						// sign.
						instance.ItemIdList.Add((long)ProtocolParser.ReadUInt64(stream));
						continue;
					}
				}
				
				// Only key 8 adds ids; any other key, key 10 included, is decoded and skipped, and
				// field 0 aborts the read.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static PBGetReceiveItem DeserializeLengthDelimited(Stream stream, PBGetReceiveItem instance)
		{
			if(instance.ItemIdList == null)
				instance.ItemIdList = new List<long>();
			// The prefix plus the Position after it gives the absolute end, and the check after
			// the loop throws if a field ran past it.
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
						instance.ItemIdList.Add((long)ProtocolParser.ReadUInt64(stream));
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
		public static PBGetReceiveItem DeserializeLength(Stream stream, int length, PBGetReceiveItem instance)
		{
			if(instance.ItemIdList == null)
				instance.ItemIdList = new List<long>();
			// The bound comes from the caller rather than from a prefix; everything else matches
			// the prefixed reader.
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
						instance.ItemIdList.Add((long)ProtocolParser.ReadUInt64(stream));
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
		
		public static void Serialize(Stream stream, PBGetReceiveItem instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			// A null list writes nothing, just as an empty one does, and both read back as an
			// empty list.
			if(instance.ItemIdList != null)
			{
				foreach(var instanceItemIdList in instance.ItemIdList)
				{
						stream.WriteByte(8);
						// A negative id cast to ulong takes the full ten varint bytes.
						ProtocolParser.WriteUInt64(stream, (ulong)instanceItemIdList);
					
				}
			}
			ProtocolParser.Stack.Push(msField);
		}
		public static byte[] SerializeToBytes(PBGetReceiveItem instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PBGetReceiveItem instance)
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
			// Reads into this object; because ids are appended, a second call on the same instance
			// adds the new ids after the old ones.
			return Deserialize(i_Buffer, this);
		}
		
		public override string GetDesc()
		{
			var strBuilder = new StringBuilder();
			// An empty string comes back when this check fails or the list is empty; ids 5 and 7
			// give "ItemID: 5; 7;" and a newline.
			if (ItemIdList.IsValid() && ItemIdList.Count > 0)
			{
				strBuilder.Append("ItemID:");
				foreach (var id in ItemIdList)
				{
					strBuilder.Append(" " + id + ";");
				}

				strBuilder.Append("\n");
			}
			return strBuilder.ToString();
		}
		
	}
	
}
