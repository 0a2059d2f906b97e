/*
 * Carries the list of weapon IDs a player holds and converts it to and from protocol buffer bytes,
 * one field-1 varint per ID. Each reader first makes sure WeaponIds is a list, then appends every
 * ID it meets. Reading stops at end of stream, at the limit set by a varint length prefix, or at a
 * length given by the caller. Serialize writes the IDs in list order, and the PBBase overrides tie
 * CmdNo, Serializer, Deserializer and GetDesc to this type.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace Pb
{
	[System.Serializable]
	public class PBPlayerWeapon : PBBase
	{
		
		public enum CommandNo
		{
			COMMAND_NO = 40000
		}
		
		/// <summary>
		/// プレイヤーの所持している武器一覧
		/// </summary>
		public List<long> WeaponIds { get; set; }
		
		public PBPlayerWeapon()
		{
		}
		/// <summary>
		/// Stores the caller's list reference itself, so later changes to that list show up in this
		/// message.
		/// </summary>
		public PBPlayerWeapon(List<long> i_BlgIDList)
		{
			this.WeaponIds = i_BlgIDList;
		}
		
		public static PBPlayerWeapon Deserialize(Stream stream)
		{
			PBPlayerWeapon instance = new PBPlayerWeapon();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBPlayerWeapon DeserializeLengthDelimited(Stream stream)
		{
			PBPlayerWeapon instance = new PBPlayerWeapon();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBPlayerWeapon DeserializeLength(Stream stream, int length)
		{
			PBPlayerWeapon instance = new PBPlayerWeapon();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBPlayerWeapon Deserialize(byte[] buffer)
		{
			PBPlayerWeapon instance = new PBPlayerWeapon();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBPlayerWeapon Deserialize(byte[] buffer, PBPlayerWeapon instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// IDs are appended, not replaced. Decoding into an instance whose list already holds
		/// entries, as Deserializer does with this, adds the new IDs after the old ones.
		/// </summary>
		public static PBPlayerWeapon Deserialize(Stream stream, PBPlayerWeapon instance)
		{
			if(instance.WeaponIds == null)
				instance.WeaponIds = new List<long>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					// Key 8 is field 1 as a varint, one entry per ID. A packed list (key byte 10,
					// field 1 as wire type 2) is not matched here and is skipped by the default
					// branch.
					case 8:
						instance.WeaponIds.Add((long)ProtocolParser.ReadUInt64(stream));
						continue;
					default:
					{
						var key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
			}
			
			return instance;
		}
		
		public static PBPlayerWeapon DeserializeLengthDelimited(Stream stream, PBPlayerWeapon instance)
		{
			if(instance.WeaponIds == null)
				instance.WeaponIds = new List<long>();
			long length = ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// Stopping exactly at limit ends the list; passing it is reported as reading past
				// the declared length.
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.WeaponIds.Add((long)ProtocolParser.ReadUInt64(stream));
						continue;
					default:
					{
						var key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
			}
			
			return instance;
		}
		
		public static PBPlayerWeapon DeserializeLength(Stream stream, int length, PBPlayerWeapon instance)
		{
			if(instance.WeaponIds == null)
				instance.WeaponIds = new List<long>();
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.WeaponIds.Add((long)ProtocolParser.ReadUInt64(stream));
						continue;
					default:
					{
						var key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
			}
			
			return instance;
		}
		
		
		public static void Serialize(Stream stream, PBPlayerWeapon instance)
		{
			var msTag1 = ProtocolParser.Stack.Pop();
			// A null list writes nothing, giving an empty message. IDs 3 and 300 give 8, 3, 8,
			// 0xAC, 0x02, because 300 needs two varint bytes.
			if(instance.WeaponIds != null)
			{
				foreach(var item in instance.WeaponIds)
				{
					stream.WriteByte(8);
					// Negative IDs are cast to ulong and take ten varint bytes; the readers cast
					// them back to the same long.
					ProtocolParser.WriteUInt64(stream, (ulong)item);
				}
			}
			ProtocolParser.Stack.Push(msTag1);
		}
		
		public static byte[] SerializeToBytes(PBPlayerWeapon instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PBPlayerWeapon instance)
		{
			// The body is serialized first so its length can precede it as a varint.
			byte[] data = PBPlayerWeapon.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
        public override uint CmdNo
        {
			get{
                return (uint)CommandNo.COMMAND_NO; 
			}
        }
        public override byte[] Serializer()
        {
            using (var ms = new MemoryStream())
            {
                Serialize(ms, this);
                ms.Close();
                return ms.ToArray();
            }
        }

        public override object Deserializer(byte[] i_Buffer)
        {
            return PBPlayerWeapon.Deserialize(i_Buffer, this);
        }


	    public override string GetDesc()
	    {
			// With no IDs, NO_PARAM is returned instead of an empty list.
			if (WeaponIds.IsNullOrEmpty())
				return NO_PARAM;

			var s = new StringBuilder();
			var idList = WeaponIds.ConvertAll<string>(i => i.ToString());
		    // IDs 3 and 300 print as "WeaponIDs: 3,300" followed by a newline.
		    s.Append("WeaponIDs: " + string.Join(",", idList.ToArray())).Append("\n");
		    return s.ToString();
	    } 
	}
	
	
}
