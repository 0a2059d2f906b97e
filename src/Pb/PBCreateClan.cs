/*
 * Converts a six-field message to and from Protocol Buffers wire format using the SilentOrbit
 * ProtocolParser helpers. The six fields are two strings, three enums and an optional nested
 * emblem holding two integers. Every Deserialize overload ends in one of three loops that differ
 * only in where they stop: at the end of the stream, at a varint length prefix, or at a length the
 * caller passes in. Each loop dispatches on a single key byte and skips unknown fields. Serialize
 * writes the fields in field-number order. It borrows a scratch MemoryStream from
 * ProtocolParser.Stack to measure the nested emblem before writing that emblem's length prefix.
 * The PBBase overrides CmdNo, Serializer and Deserializer expose the same logic.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Pb
{
	/// <summary>
	/// Message with command number 50010. When it is deserialized into an existing instance, any
	/// field absent from the input keeps the value the instance already held.
	/// </summary>
	[global::System.Serializable]
	public class PBCreateClan : PBBase
	{
		public PBCreateClan(){}
		public enum CommandNo
		{
			COMMAND_NO = 50010,
		}
		/// <summary>
		/// Values run from 1 to 47 and no member is 0. A freshly constructed instance therefore has
		/// place 0, which matches no named member but is still serialized as 0.
		/// </summary>
		public enum Place
		{
			HOKKAIDO = 1,
			AOMORI = 2,
			IWATE = 3,
			MIYAGI = 4,
			AKITA = 5,
			YAMAGATA = 6,
			FUKUSHIMA = 7,
			IBARAKI = 8,
			TOCHIGI = 9,
			GUMMA = 10,
			SAITAMA = 11,
			CHIBA = 12,
			TOKYO = 13,
			KANAGAWA = 14,
			NIIGATA = 15,
			TOYAMA = 16,
			ISHIKAWA = 17,
			FUKUI = 18,
			YAMANASHI = 19,
			NAGANO = 20,
			GIFU = 21,
			SHIZUOKA = 22,
			AICHI = 23,
			MIE = 24,
			SHIGA = 25,
			KYOTO = 26,
			OSAKA = 27,
			HYOGO = 28,
			NARA = 29,
			WAKAYAMA = 30,
			TOTTORI = 31,
			SHIMANE = 32,
			OKAYAMA = 33,
			HIROSHIMA = 34,
			YAMAGUCHI = 35,
			TOKUSHIMA = 36,
			KAGAWA = 37,
			EHIME = 38,
			KOCHI = 39,
			FUKUOKA = 40,
			SAGA = 41,
			NAGASAKI = 42,
			KUMAMOTO = 43,
			OITA = 44,
			MIYAZAKI = 45,
			KAGOSHIMA = 46,
			OKINAWA = 47,
		}
		public enum Requirement
		{
			FREE = 0,
			INVITE_ONLY = 1,
			NO_JOIN = 2,
		}
		public enum Frequency
		{
			NOTHING = 0,
			ONE_TIME_IN_A_WEEK = 1,
			TWO_TIME_IN_A_WEEK = 2,
			OFTEN = 3,
			ALWAYS = 4,
			UNKNOWN = 5,
		}
		/// <summary>
		/// Nested message with two varint fields. It is written inside field 6 of the outer message
		/// as a length-delimited block.
		/// </summary>
		[global::System.Serializable]
		public class ClanEmblem
		{
			public ClanEmblem(){}
			public int BgEmblemId { get; set; }

			public int MainEmblemId { get; set; }

			/// <summary>
			/// Reads until the stream ends, so the stream must hold only this message. Use
			/// DeserializeLengthDelimited when more data follows it.
			/// </summary>
			public static Pb.PBCreateClan.ClanEmblem Deserialize(Stream stream)
			{
				Pb.PBCreateClan.ClanEmblem instance = new Pb.PBCreateClan.ClanEmblem();
				Deserialize(stream, instance);
				return instance;
			}
		
			public static Pb.PBCreateClan.ClanEmblem DeserializeLengthDelimited(Stream stream)
			{
				Pb.PBCreateClan.ClanEmblem instance = new Pb.PBCreateClan.ClanEmblem();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}
    
			public static Pb.PBCreateClan.ClanEmblem DeserializeLength(Stream stream, int length)
			{
				Pb.PBCreateClan.ClanEmblem instance = new Pb.PBCreateClan.ClanEmblem();
				DeserializeLength(stream, length, instance);
				return instance;
			}
			public static Pb.PBCreateClan.ClanEmblem Deserialize(byte[] buffer)
			{
				Pb.PBCreateClan.ClanEmblem instance = new Pb.PBCreateClan.ClanEmblem();
				using (var ms = new MemoryStream(buffer))
				{
					Deserialize(ms, instance);
				}
				return instance;
			}
			public static Pb.PBCreateClan.ClanEmblem Deserialize(byte[] buffer, Pb.PBCreateClan.ClanEmblem instance)
			{
				using (var ms = new MemoryStream(buffer))
				{
					Deserialize(ms, instance);
				}
				return instance;
			}
    
			public static Pb.PBCreateClan.ClanEmblem Deserialize(Stream stream, Pb.PBCreateClan.ClanEmblem instance)
			{
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
					{
						break;
					}
					
					// Keys are computed as field << 3 | wiretype, so 8 and 16 are fields 1 and 2
					// with wire type 0 (varint). Both keys fit in one byte, which is why a
					// single-byte match is enough.
					switch (keyByte)
					{
					
						case 8:
							// The varint is read as 64 bits and truncated to int. A negative id
							// written as a sign-extended ulong therefore round-trips: -1 is
							// written as ulong.MaxValue, and the cast back to int yields -1.
							instance.BgEmblemId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.MainEmblemId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					}
					
					// Any other byte starts the key of an unknown field or of another wire type.
					// ReadKey finishes decoding it, since a key may span several bytes. Field 0 is
					// rejected as corrupt input, and SkipKey discards the value according to its
					// wire type.
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					ProtocolParser.SkipKey(stream, key);
				}

				
				return instance;
			}
			public static Pb.PBCreateClan.ClanEmblem DeserializeLengthDelimited(Stream stream, Pb.PBCreateClan.ClanEmblem instance)
			{
				// The varint prefix gives the body length, and adding the current Position turns
				// it into an absolute end offset, so the stream must support Position. Example: a
				// prefix of 4 read when Position is then 10 gives a limit of 14.
				long limit = ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;
				while (stream.Position < limit)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
				
					switch (keyByte)
					{
					
						case 8:
							instance.BgEmblemId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.MainEmblemId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					}
					
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					ProtocolParser.SkipKey(stream, key);
				}
				// If a field's value crossed the limit, Position ends up beyond it. That case is
				// reported here rather than accepted silently.
				if (stream.Position != limit)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				
				return instance;
			}
    
			public static Pb.PBCreateClan.ClanEmblem DeserializeLength(Stream stream, int length, Pb.PBCreateClan.ClanEmblem instance)
			{
				// Same loop as the length-delimited form, except the caller supplies the length
				// instead of reading a prefix from the stream.
				long limit = stream.Position + length;
				while (stream.Position < limit)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
				
					switch (keyByte)
					{
					
						case 8:
							instance.BgEmblemId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.MainEmblemId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					}
					
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					ProtocolParser.SkipKey(stream, key);
				}
				if (stream.Position != limit)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				
				return instance;
			}
			
			public static void Serialize(Stream stream, Pb.PBCreateClan.ClanEmblem instance)
			{
				var msField = ProtocolParser.Stack.Pop();
				
				// Both fields are always written, even when zero, each as a key byte followed by a
				// varint. The int is cast to ulong, so a negative id takes the 64-bit
				// sign-extended form.
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.BgEmblemId);
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.MainEmblemId);
				ProtocolParser.Stack.Push(msField);
			}
            
			public static byte[] SerializeToBytes(Pb.PBCreateClan.ClanEmblem instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
            
			/// <summary>
			/// Writes a varint byte count followed by the encoded message, which is the framing
			/// DeserializeLengthDelimited expects.
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, Pb.PBCreateClan.ClanEmblem instance)
			{
				byte[] buffer = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
				stream.Write(buffer, 0, buffer.Length);
			}			
		}
		/// <summary>
		/// Name and Motto must be non-null when serializing, otherwise Serialize throws
		/// ArgumentNullException.
		/// </summary>
		public string Name { get; set; }

		public string Motto { get; set; }

		public Place place { get; set; }

		public Requirement requirement { get; set; }

		public Frequency frequency { get; set; }

		public ClanEmblem Emblem { get; set; }

		
		//PacketDefine
		public override uint CmdNo
		{
			get{ return (uint)CommandNo.COMMAND_NO; }
		}
		
		/// <summary>
		/// MemoryStream.ToArray still returns the contents after Close, so closing the stream first
		/// does not lose the data.
		/// </summary>
		public override byte[] Serializer()
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, this);
				ms.Close();
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Fills this instance in place and returns it. Fields absent from the buffer keep their
		/// previous values, and an existing Emblem is merged into rather than replaced.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer)
		{
			return Deserialize(i_Buffer, this);
		}
		//PacketDefine
		
		public static Pb.PBCreateClan Deserialize(Stream stream)
		{
			Pb.PBCreateClan instance = new Pb.PBCreateClan();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static Pb.PBCreateClan DeserializeLengthDelimited(Stream stream)
		{
			Pb.PBCreateClan instance = new Pb.PBCreateClan();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
    
		public static Pb.PBCreateClan DeserializeLength(Stream stream, int length)
		{
			Pb.PBCreateClan instance = new Pb.PBCreateClan();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static Pb.PBCreateClan Deserialize(byte[] buffer)
		{
			Pb.PBCreateClan instance = new Pb.PBCreateClan();
			using (var ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}
		public static Pb.PBCreateClan Deserialize(byte[] buffer, Pb.PBCreateClan instance)
		{
			using (var ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}
    
		public static Pb.PBCreateClan Deserialize(Stream stream, Pb.PBCreateClan instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				
				// Key bytes decode as field << 3 | wiretype. 10 and 18 are fields 1 and 2 as
				// length-delimited strings, 24, 32 and 40 are fields 3 to 5 as varints, and 50 is
				// field 6 as a length-delimited nested message.
				switch (keyByte)
				{
				
					case 10:
						instance.Name = ProtocolParser.ReadString(stream);
						continue;
					case 18:
						instance.Motto = ProtocolParser.ReadString(stream);
						continue;
					case 24:
						// The varint is cast straight to the enum, so a number with no named
						// member is stored as it is rather than rejected.
						instance.place = (PBCreateClan.Place)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.requirement = (PBCreateClan.Requirement)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.frequency = (PBCreateClan.Frequency)ProtocolParser.ReadUInt64(stream);
						continue;
					case 50:
						// When an emblem already exists, the nested bytes are merged into it, so
						// only the fields present in those bytes overwrite its values.
						if(instance.Emblem == null)
							instance.Emblem = Pb.PBCreateClan.ClanEmblem.DeserializeLengthDelimited(stream);
						else
							Pb.PBCreateClan.ClanEmblem.DeserializeLengthDelimited(stream, instance.Emblem);
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}

			
			return instance;
		}
		public static Pb.PBCreateClan DeserializeLengthDelimited(Stream stream, Pb.PBCreateClan instance)
		{
			// Example: a prefix of 20 read when Position is then 5 means the body ends at offset
			// 25.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
			
				switch (keyByte)
				{
				
					case 10:
						instance.Name = ProtocolParser.ReadString(stream);
						continue;
					case 18:
						instance.Motto = ProtocolParser.ReadString(stream);
						continue;
					case 24:
						instance.place = (PBCreateClan.Place)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.requirement = (PBCreateClan.Requirement)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.frequency = (PBCreateClan.Frequency)ProtocolParser.ReadUInt64(stream);
						continue;
					case 50:
						if(instance.Emblem == null)
							instance.Emblem = Pb.PBCreateClan.ClanEmblem.DeserializeLengthDelimited(stream);
						else
							Pb.PBCreateClan.ClanEmblem.DeserializeLengthDelimited(stream, instance.Emblem);
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != limit)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			
			return instance;
		}
    
		public static Pb.PBCreateClan DeserializeLength(Stream stream, int length, Pb.PBCreateClan instance)
		{
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
			
				switch (keyByte)
				{
				
					case 10:
						instance.Name = ProtocolParser.ReadString(stream);
						continue;
					case 18:
						instance.Motto = ProtocolParser.ReadString(stream);
						continue;
					case 24:
						instance.place = (PBCreateClan.Place)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.requirement = (PBCreateClan.Requirement)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.frequency = (PBCreateClan.Frequency)ProtocolParser.ReadUInt64(stream);
						continue;
					case 50:
						if(instance.Emblem == null)
							instance.Emblem = Pb.PBCreateClan.ClanEmblem.DeserializeLengthDelimited(stream);
						else
							Pb.PBCreateClan.ClanEmblem.DeserializeLengthDelimited(stream, instance.Emblem);
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != limit)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			
			return instance;
		}
		
		public static void Serialize(Stream stream, Pb.PBCreateClan instance)
		{
			// The scratch stream taken from the shared ProtocolParser.Stack is reused for the
			// nested emblem and returned to the stack at the end.
			var msField = ProtocolParser.Stack.Pop();
			
		    // A null string throws ArgumentNullException. An empty string is allowed and is
		    // written with a zero length.
		    if(instance.Name == null)
			    throw new ArgumentNullException("Name", "Required by proto specification.");
			stream.WriteByte(10);
			// Strings are encoded as UTF-8 and written by WriteBytes with their byte length in
			// front, which matches what ReadString reads back.
			ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Name));
		    if(instance.Motto == null)
			    throw new ArgumentNullException("Motto", "Required by proto specification.");
			stream.WriteByte(18);
			ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Motto));
		    
			// The three enums are always written, even at value 0, so a reader always receives
			// fields 3 to 5.
			stream.WriteByte(24);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.place);
			stream.WriteByte(32);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.requirement);
			stream.WriteByte(40);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.frequency);
		    // A null Emblem is simply left out. A reader then keeps its own Emblem null or
		    // unchanged.
		    if(instance.Emblem != null)
		    {
				stream.WriteByte(50);
				// The nested message's length must be known before its bytes are written, so the
				// emblem is first serialized into the cleared scratch stream and that stream's
				// Length becomes the prefix. Example: BgEmblemId 3 and MainEmblemId 5 encode as
				// bytes 8,3,16,5, so a prefix of 4 is written, then those four bytes.
				msField.SetLength(0);
				Pb.PBCreateClan.ClanEmblem.Serialize(msField, instance.Emblem);
				uint Bytes_Emblem = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, Bytes_Emblem);
				// GetBuffer returns the whole internal array, which can be longer than the data it
				// holds, so only Bytes_Emblem bytes are copied.
				stream.Write(msField.GetBuffer(), 0, (int)Bytes_Emblem);
			}
		    ProtocolParser.Stack.Push(msField);
		}
        
		public static byte[] SerializeToBytes(Pb.PBCreateClan instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
        
		/// <summary>
		/// Serializes into a separate buffer first so that the total byte count can be written as a
		/// varint prefix ahead of the body.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, Pb.PBCreateClan instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
