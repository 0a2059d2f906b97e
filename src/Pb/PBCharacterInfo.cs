/*
 * Sends a list of character ids as a protocol-buffers message in which field 1 repeats as separate
 * varint entries, one per id. Each decode path makes sure the list exists, then appends one id per
 * key byte 8 until its stop condition. Serialize writes one key and value per element, and
 * SerializeToBytes and SerializeLengthDelimited wrap it. GetDesc turns the list into a readable
 * line that pairs each id with its ECharacter name. The message uses command number 90300.
 */
using System;

namespace Pb{
	
	
	[global::System.Serializable]
	public class PBCharacterInfo : PBBase
	{
		
		public PBCharacterInfo () {
			
		}
		
		public PBCharacterInfo(int i_CharaID)
		{
			// Starts the list with exactly one id.
			CharacterIds = new System.Collections.Generic.List<int>(){i_CharaID};
		}
		
		/// <summary>
		/// Null after the parameterless constructor; Serialize then writes nothing, and every
		/// deserializer creates an empty list before adding.
		/// </summary>
		public System.Collections.Generic.List<int> CharacterIds { get; set; }
		public static PBCharacterInfo Deserialize(System.IO.Stream stream)
		{
			PBCharacterInfo instance = new PBCharacterInfo();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBCharacterInfo DeserializeLengthDelimited(System.IO.Stream stream)
		{
			PBCharacterInfo instance = new PBCharacterInfo();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBCharacterInfo DeserializeLength(System.IO.Stream stream, int length)
		{
			PBCharacterInfo instance = new PBCharacterInfo();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBCharacterInfo Deserialize(byte[] buffer)
		{
			PBCharacterInfo instance = new PBCharacterInfo();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBCharacterInfo Deserialize(byte[] buffer, PBCharacterInfo instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBCharacterInfo Deserialize(System.IO.Stream stream, PBCharacterInfo instance)
		{
			// The list is created only when missing and is never cleared. Calling Deserializer
			// twice on the same object therefore appends the second buffer's ids after the first.
			if(instance.CharacterIds == null)
				instance.CharacterIds = new System.Collections.Generic.List<int>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
					case 8:
						// Each key byte 8 adds one id. Field 1 sent as a single length-delimited
						// block has a different key byte, so it takes the default branch and is
						// skipped. Ids written as negative ints come back correctly: -1 is read as
						// 0xFFFFFFFFFFFFFFFF, and the int cast gives -1 again.
						instance.CharacterIds.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
						continue;
					default:
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if(key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}


			return instance;
		}

		public static PBCharacterInfo DeserializeLengthDelimited(System.IO.Stream stream, PBCharacterInfo instance)
		{
			if(instance.CharacterIds == null)
				instance.CharacterIds = new System.Collections.Generic.List<int>();
			// Limit is the prefix value plus the position just after the prefix.
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;

			while (true)
			{
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte)
				{
					case 8:
						
						instance.CharacterIds.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
						continue;
					default:
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if(key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}


			return instance;
		}

		public static PBCharacterInfo DeserializeLength(System.IO.Stream stream, int length, PBCharacterInfo instance)
		{
			if(instance.CharacterIds == null)
				instance.CharacterIds = new System.Collections.Generic.List<int>();
			// The caller's length marks where this message ends inside a larger stream.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte)
				{
					case 8:
						
						instance.CharacterIds.Add((int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
						continue;
					default:
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if(key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}


			return instance;
		}

		public static void Serialize(System.IO.Stream stream, PBCharacterInfo instance)
		{
		    var msField1 = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// A null or empty list yields zero bytes. Example: ids {5, 300} encode as 08 05 08 AC
			// 02, since 300 needs two varint bytes.
			if (instance.CharacterIds != null)
			{
				foreach(var element1 in instance.CharacterIds)
				{
					stream.WriteByte(8);
					// Casting a negative int to ulong sign-extends it, so such an id takes ten
					// varint bytes.
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)element1);
				}
			}
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField1);
		}

		public static byte[] SerializeToBytes(PBCharacterInfo instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(System.IO.Stream stream, PBCharacterInfo instance)
		{
			var data = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

		#region implemented abstract members of PBBase

		public enum CommandNo {
			COMMAND_NO = 90300,
		}
		
		public override uint CmdNo {
			get {
				return (uint)CommandNo.COMMAND_NO;
			}
		}


		public override byte[] Serializer ()
		{
			using (var ms = new System.IO.MemoryStream())
			{
				PBCharacterInfo.Serialize(ms, this);
				ms.Close();
				return ms.ToArray();
			}
		}
		public override object Deserializer (byte[] i_Buffer)
		{
			return PBCharacterInfo.Deserialize(i_Buffer, this);
		}

		public override string GetDesc()
		{
			// Returns a marker string instead of formatting when CharacterIds.CheckNull() is true.
			if(CharacterIds.CheckNull())
				return "!!!null!!!";
			// NO_PARAM is returned for an empty list.
			if (0 == CharacterIds.Count)
				return NO_PARAM;

			var strBuilder = new System.Text.StringBuilder();
			var strChara = CharacterIds.ConvertAll(i => {
				// Each id is followed directly by its ECharacter name with no separator. An id
				// with no matching member prints its number twice, so 7 would give "77".
				return $"{i}{(ECharacter)i}";
			});

			// Entries are joined with commas, prefixed with "CharaIDs: " and ended with a newline.
			strBuilder.Append("CharaIDs: " + string.Join(",", strChara.ToArray())).Append("\n");

			return strBuilder.ToString();
		}
				


		#endregion
	}
	
}
