// DO NOT EDIT!  Generated from myClanResp.proto
namespace Pb
{
	[global::System.Serializable]
	public class PBMyClanResp : PBBase
	{
		public enum Status
		{
			SUCCESS = 0,
			ERROR_NOT_HAVE_JOINED = 1,
			FAILURE = 2,
		}
	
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
	
		[global::System.Serializable]
		public class Member
		{
			public enum Position
			{
				LEADER = 0,
				SUB_LEADER = 1,
				NORMAL = 2,
			}
		
			public long PlayerId { get; set; }
			public string Name { get; set; }
			public int Level { get; set; }
			public int GreetingFlg { get; set; }
			public PBMyClanResp.Member.Position position { get; set; }
			public int Win { get; set; }
			public int Lose { get; set; }
			public int BattlePoint { get; set; }
			public int LastCharacterId { get; set; }
		
			public Member() {}
			public static Member Deserialize(global::System.IO.Stream stream)
			{
				var instance = new Member();
				Deserialize(stream, instance);
				return instance;
			}
			
			public static Member DeserializeLengthDelimited(global::System.IO.Stream stream)
			{
				var instance = new Member();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}
			
			public static Member DeserializeLength(global::System.IO.Stream stream, int length)
			{
				var instance = new Member();
				DeserializeLength(stream, length, instance);
				return instance;
			}
			
			public static Member Deserialize(byte[] buffer)
			{
				var instance = new Member();
				using (var ms = new global::System.IO.MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			public static Member Deserialize(byte[] buffer, Member instance)
			{
				using (var ms = new global::System.IO.MemoryStream(buffer))
				{
					Deserialize(ms, instance);
					return instance;
				}
			}
			
			public static Member Deserialize(global::System.IO.Stream stream, Member instance)
			{
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					
					switch (keyByte)
					{
						case 8:
						
							instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
						
							instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 24:
						
							instance.Level = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
						
							instance.GreetingFlg = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
						
							instance.position = (PBMyClanResp.Member.Position)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 48:
						
							instance.Win = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 56:
						
							instance.Lose = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
						
							instance.BattlePoint = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 72:
						
							instance.LastCharacterId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
					}
					
					var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (field.Field == 0)
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
				}
				
				return instance;
			}
			
			public static Member DeserializeLengthDelimited(global::System.IO.Stream stream, Member instance)
			{
				long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;
				while (true)
				{
					if (stream.Position >= limit) {
						if (stream.Position == limit)
							break;
						else
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
						
							instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
						
							instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 24:
						
							instance.Level = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
						
							instance.GreetingFlg = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
						
							instance.position = (PBMyClanResp.Member.Position)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 48:
						
							instance.Win = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 56:
						
							instance.Lose = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
						
							instance.BattlePoint = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 72:
						
							instance.LastCharacterId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
					}
					
					var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (field.Field == 0)
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
				}
				
				return instance;
			}
			
			public static Member DeserializeLength(global::System.IO.Stream stream, int length, Member instance)
			{
				long limit = stream.Position + length;
				while (true)
				{
					if (stream.Position >= limit) {
						if (stream.Position == limit)
							break;
						else
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
						
							instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
						
							instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 24:
						
							instance.Level = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
						
							instance.GreetingFlg = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
						
							instance.position = (PBMyClanResp.Member.Position)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 48:
						
							instance.Win = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 56:
						
							instance.Lose = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
						
							instance.BattlePoint = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 72:
						
							instance.LastCharacterId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
					}
					
					var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (field.Field == 0)
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
				}
				
				return instance;
			}
			
			public static void Serialize(global::System.IO.Stream stream, Member instance)
			{
				var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
				
				stream.WriteByte(8);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
				
				if (instance.Name == null)
					throw new System.ArgumentNullException("Name", "Required by proto specification.");
				stream.WriteByte(18);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
				
				stream.WriteByte(24);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Level);
				
				stream.WriteByte(32);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.GreetingFlg);
				
				stream.WriteByte(40);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.position);
				
				stream.WriteByte(48);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Win);
				
				stream.WriteByte(56);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Lose);
				
				stream.WriteByte(64);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BattlePoint);
				
				stream.WriteByte(72);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.LastCharacterId);
				SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
			}
			
			
			public static byte[] SerializeToBytes(Member instance)
			{
				using(var ms = new global::System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			public static void SerializeLengthDelimited(global::System.IO.Stream stream, Member instance)
			{
				var data = SerializeToBytes(instance);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
			
		}
		
		[global::System.Serializable]
		public class ClanEmblem
		{
			public int BgEmblemId { get; set; }
			public int MainEmblemId { get; set; }
		
			public ClanEmblem() {}
			public static ClanEmblem Deserialize(global::System.IO.Stream stream)
			{
				var instance = new ClanEmblem();
				Deserialize(stream, instance);
				return instance;
			}
			
			public static ClanEmblem DeserializeLengthDelimited(global::System.IO.Stream stream)
			{
				var instance = new ClanEmblem();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}
			
			public static ClanEmblem DeserializeLength(global::System.IO.Stream stream, int length)
			{
				var instance = new ClanEmblem();
				DeserializeLength(stream, length, instance);
				return instance;
			}
			
			public static ClanEmblem Deserialize(byte[] buffer)
			{
				var instance = new ClanEmblem();
				using (var ms = new global::System.IO.MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			public static ClanEmblem Deserialize(byte[] buffer, ClanEmblem instance)
			{
				using (var ms = new global::System.IO.MemoryStream(buffer))
				{
					Deserialize(ms, instance);
					return instance;
				}
			}
			
			public static ClanEmblem Deserialize(global::System.IO.Stream stream, ClanEmblem instance)
			{
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					
					switch (keyByte)
					{
						case 8:
						
							instance.BgEmblemId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
						
							instance.MainEmblemId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
					}
					
					var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (field.Field == 0)
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
				}
				
				return instance;
			}
			
			public static ClanEmblem DeserializeLengthDelimited(global::System.IO.Stream stream, ClanEmblem instance)
			{
				long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;
				while (true)
				{
					if (stream.Position >= limit) {
						if (stream.Position == limit)
							break;
						else
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
						
							instance.BgEmblemId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
						
							instance.MainEmblemId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
					}
					
					var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (field.Field == 0)
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
				}
				
				return instance;
			}
			
			public static ClanEmblem DeserializeLength(global::System.IO.Stream stream, int length, ClanEmblem instance)
			{
				long limit = stream.Position + length;
				while (true)
				{
					if (stream.Position >= limit) {
						if (stream.Position == limit)
							break;
						else
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
						
							instance.BgEmblemId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
						
							instance.MainEmblemId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
					}
					
					var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (field.Field == 0)
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
				}
				
				return instance;
			}
			
			public static void Serialize(global::System.IO.Stream stream, ClanEmblem instance)
			{
				var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
				
				stream.WriteByte(8);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BgEmblemId);
				
				stream.WriteByte(16);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MainEmblemId);
				SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
			}
			
			
			public static byte[] SerializeToBytes(ClanEmblem instance)
			{
				using(var ms = new global::System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			public static void SerializeLengthDelimited(global::System.IO.Stream stream, ClanEmblem instance)
			{
				var data = SerializeToBytes(instance);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
			
		}
	
		public PBMyClanResp.Status status { get; set; }
		public string Name { get; set; }
		public int MaxMemberNum { get; set; }
		public string Motto { get; set; }
		public PBMyClanResp.Place place { get; set; }
		public PBMyClanResp.Requirement requirement { get; set; }
		public PBMyClanResp.Frequency frequency { get; set; }
		public System.Collections.Generic.List<PBMyClanResp.Member> Members { get; set; }
		public int CreatePrice { get; set; }
		public string Message { get; set; }
		public int ClanPoint { get; set; }
		public string BgEmblemPath { get; set; }
		public string MainEmblemPath { get; set; }
		public PBMyClanResp.ClanEmblem Emblem { get; set; }
	
		public enum CommandNo
		{
			COMMAND_NO = 50901,
		}
	
		public override uint CmdNo
		{
			get
			{
				return (uint)CommandNo.COMMAND_NO;
			}
		}
	
		public override byte[] Serializer()
		{
			using(var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, this);
				ms.Close();
				return ms.ToArray();
			}
		}
	
		public override object Deserializer(byte[] i_Buffer)
		{
			return Deserialize(i_Buffer, this);
		}
	
	
		
		public PBMyClanResp() {}
		public static PBMyClanResp Deserialize(global::System.IO.Stream stream)
		{
			var instance = new PBMyClanResp();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBMyClanResp DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new PBMyClanResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBMyClanResp DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new PBMyClanResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBMyClanResp Deserialize(byte[] buffer)
		{
			var instance = new PBMyClanResp();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBMyClanResp Deserialize(byte[] buffer, PBMyClanResp instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
			{
				Deserialize(ms, instance);
				return instance;
			}
		}
		
		public static PBMyClanResp Deserialize(global::System.IO.Stream stream, PBMyClanResp instance)
		{
			instance.place = PBMyClanResp.Place.HOKKAIDO;
			instance.requirement = PBMyClanResp.Requirement.FREE;
			instance.frequency = PBMyClanResp.Frequency.NOTHING;
			if(instance.Members == null)
				instance.Members = new System.Collections.Generic.List<PBMyClanResp.Member>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					case 8:
					
						instance.status = (PBMyClanResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
					
						instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 24:
					
						instance.MaxMemberNum = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 34:
					
						instance.Motto = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 40:
					
						instance.place = (PBMyClanResp.Place)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
					
						instance.requirement = (PBMyClanResp.Requirement)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
					
						instance.frequency = (PBMyClanResp.Frequency)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 66:
					
						instance.Members.Add(PBMyClanResp.Member.DeserializeLengthDelimited(stream));
						continue;
					case 72:
					
						instance.CreatePrice = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 82:
					
						instance.Message = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 88:
					
						instance.ClanPoint = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 98:
					
						instance.BgEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 106:
					
						instance.MainEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 114:
					
						if (instance.Emblem == null)
							instance.Emblem = PBMyClanResp.ClanEmblem.DeserializeLengthDelimited(stream);
						else
							PBMyClanResp.ClanEmblem.DeserializeLengthDelimited(stream, instance.Emblem);
						continue;
				}
				
				var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (field.Field == 0)
					throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
			}
			
			return instance;
		}
		
		public static PBMyClanResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBMyClanResp instance)
		{
			instance.place = PBMyClanResp.Place.HOKKAIDO;
			instance.requirement = PBMyClanResp.Requirement.FREE;
			instance.frequency = PBMyClanResp.Frequency.NOTHING;
			if(instance.Members == null)
				instance.Members = new System.Collections.Generic.List<PBMyClanResp.Member>();
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
					
						instance.status = (PBMyClanResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
					
						instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 24:
					
						instance.MaxMemberNum = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 34:
					
						instance.Motto = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 40:
					
						instance.place = (PBMyClanResp.Place)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
					
						instance.requirement = (PBMyClanResp.Requirement)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
					
						instance.frequency = (PBMyClanResp.Frequency)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 66:
					
						instance.Members.Add(PBMyClanResp.Member.DeserializeLengthDelimited(stream));
						continue;
					case 72:
					
						instance.CreatePrice = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 82:
					
						instance.Message = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 88:
					
						instance.ClanPoint = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 98:
					
						instance.BgEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 106:
					
						instance.MainEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 114:
					
						if (instance.Emblem == null)
							instance.Emblem = PBMyClanResp.ClanEmblem.DeserializeLengthDelimited(stream);
						else
							PBMyClanResp.ClanEmblem.DeserializeLengthDelimited(stream, instance.Emblem);
						continue;
				}
				
				var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (field.Field == 0)
					throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
			}
			
			return instance;
		}
		
		public static PBMyClanResp DeserializeLength(global::System.IO.Stream stream, int length, PBMyClanResp instance)
		{
			instance.place = PBMyClanResp.Place.HOKKAIDO;
			instance.requirement = PBMyClanResp.Requirement.FREE;
			instance.frequency = PBMyClanResp.Frequency.NOTHING;
			if(instance.Members == null)
				instance.Members = new System.Collections.Generic.List<PBMyClanResp.Member>();
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
					
						instance.status = (PBMyClanResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
					
						instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 24:
					
						instance.MaxMemberNum = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 34:
					
						instance.Motto = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 40:
					
						instance.place = (PBMyClanResp.Place)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
					
						instance.requirement = (PBMyClanResp.Requirement)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
					
						instance.frequency = (PBMyClanResp.Frequency)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 66:
					
						instance.Members.Add(PBMyClanResp.Member.DeserializeLengthDelimited(stream));
						continue;
					case 72:
					
						instance.CreatePrice = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 82:
					
						instance.Message = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 88:
					
						instance.ClanPoint = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 98:
					
						instance.BgEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 106:
					
						instance.MainEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 114:
					
						if (instance.Emblem == null)
							instance.Emblem = PBMyClanResp.ClanEmblem.DeserializeLengthDelimited(stream);
						else
							PBMyClanResp.ClanEmblem.DeserializeLengthDelimited(stream, instance.Emblem);
						continue;
				}
				
				var field = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (field.Field == 0)
					throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, field);
			}
			
			return instance;
		}
		
		public static void Serialize(global::System.IO.Stream stream, PBMyClanResp instance)
		{
			var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			
			stream.WriteByte(8);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			
			if (instance.Name != null)
			{
				stream.WriteByte(18);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
			}
			
			stream.WriteByte(24);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MaxMemberNum);
			
			if (instance.Motto != null)
			{
				stream.WriteByte(34);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Motto));
			}
			
			stream.WriteByte(40);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.place);
			
			stream.WriteByte(48);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.requirement);
			
			stream.WriteByte(56);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.frequency);
			
			if (instance.Members != null)
			{
				foreach (var member in instance.Members)
				{
					stream.WriteByte(66);
					msField.SetLength(0);
					PBMyClanResp.Member.Serialize(msField, member);
					uint size2 = (uint)msField.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size2);
					stream.Write(msField.GetBuffer(), 0, (int)size2);
				}
			}
			
			stream.WriteByte(72);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CreatePrice);
			
			if (instance.Message != null)
			{
				stream.WriteByte(82);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Message));
			}
			
			stream.WriteByte(88);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ClanPoint);
			
			if (instance.BgEmblemPath != null)
			{
				stream.WriteByte(98);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.BgEmblemPath));
			}
			
			if (instance.MainEmblemPath != null)
			{
				stream.WriteByte(106);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.MainEmblemPath));
			}
			
			if (instance.Emblem != null)
			{
				stream.WriteByte(114);
				msField.SetLength(0);
				PBMyClanResp.ClanEmblem.Serialize(msField, instance.Emblem);
				uint size2 = (uint)msField.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size2);
				stream.Write(msField.GetBuffer(), 0, (int)size2);
			}
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}
		
		
		public static byte[] SerializeToBytes(PBMyClanResp instance)
		{
			using(var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBMyClanResp instance)
		{
			var data = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
	}
	
}
