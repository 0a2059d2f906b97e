/*
 * Carries one status code under command number 600001 and converts it to and from the protocol
 * buffer wire format. Its only field, status, is field 1, written as a varint under key byte 8,
 * and readers decode any other key with ProtocolParser and skip it. Readers fill a new instance or
 * overwrite a given one. If the input has no key 8, status keeps its prior value: 0 on a new
 * instance, which matches none of the named results. The length-delimited pair prefixes the body
 * with its varint byte count.
 */
using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;


namespace Pb {
	[Serializable]
	public class PBUSRoomInfoResp  : PBBase {
		public enum CommandNo {
			COMMAND_NO = 600001
		}
	
		/// <summary>
		/// Names start at 1, so the default 0 of a fresh instance names no outcome. Undeclared
		/// numbers read from the wire are kept as unnamed values.
		/// </summary>
		public enum Status {
			SUCCESS = 1,
			ERROR_ROOM_INFO = 2,
			ERROR_DONT_HAVE_ENOUGH_STAMINA = 3,
			ERROR_ROOM_MASTER_NOT_FOUND = 4,
			FAILED = 5
		}
			
		private Status _status;
		public Status status {
			get {
				return _status;
			}
			set {
				_status = value;
			}
		}

		public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }
		
		/// <summary>
		/// 序列化协议
		/// </summary>
		public override byte[] Serializer()
		{
			using (var ms = new MemoryStream())
			{
				PBUSRoomInfoResp.Serialize(ms, this);
				ms.Close();
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// 客户端解析协议调用
		/// </summary>
		public override object Deserializer(byte[] i_Buffer)
		{
			// Overwrites this object from the buffer; if the buffer holds no status key, the
			// earlier status stays.
			return Deserialize(i_Buffer, this);
		}
		
		
		/// <summary>
		/// 显示协议内容
		/// </summary>
		public override string GetDesc()
		{
			StringBuilder desc = new StringBuilder();
			desc.Append ("Status: " + this.status);
			desc.Append("\n");
			return desc.ToString();
		}
		
		///<summary>
		/// 反序列化
		///</summary>
		public static PBUSRoomInfoResp Deserialize(Stream stream)
		{
			PBUSRoomInfoResp instance = new PBUSRoomInfoResp();
			Deserialize(stream, instance);
			return instance;
		}
		
		
		public static PBUSRoomInfoResp DeserializeLengthDelimited(Stream stream)
		{
			PBUSRoomInfoResp instance = new PBUSRoomInfoResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBUSRoomInfoResp DeserializeLength(Stream stream, int length)
		{
			PBUSRoomInfoResp instance = new PBUSRoomInfoResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBUSRoomInfoResp Deserialize(byte[] buffer)
		{
			PBUSRoomInfoResp instance = new PBUSRoomInfoResp();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBUSRoomInfoResp Deserialize(byte[] buffer, PBUSRoomInfoResp instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBUSRoomInfoResp Deserialize(Stream stream, PBUSRoomInfoResp instance)
		{
			while (true)
			{
				// ReadByte returning -1 marks the end of the stream and is the only normal way out
				// of this loop.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch(keyByte)
				{
					case 8:
						instance.status = (Status) ProtocolParser.ReadUInt64(stream);
						continue;
				}
			
				  
				// Any key other than 8 is completed by ReadKey. Field 0 is rejected, and otherwise
				// SkipKey discards the value so the next key can be read.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
								
				ProtocolParser.SkipKey(stream, key);
			}

			
			return instance;
		}
		
		public static PBUSRoomInfoResp DeserializeLengthDelimited(Stream stream, PBUSRoomInfoResp instance)
		{
			long length = ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}
		public static PBUSRoomInfoResp DeserializeLength(Stream stream, int length, PBUSRoomInfoResp instance)
		{
			// Parsing stops exactly at position plus length. Overrunning that limit throws, as
			// does reaching the end of input first. A length of 0 returns at once with status
			// unchanged.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();

				switch(keyByte)
				{
					case 8:
						instance.status = (Status) ProtocolParser.ReadUInt64(stream);
						continue;
				}
			
				  
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
								
				ProtocolParser.SkipKey(stream, key);
			}

			
			return instance;
		}

		
		public static void Serialize(Stream stream, PBUSRoomInfoResp instance)
		{
			// The popped value isn't used while writing; it goes back onto ProtocolParser.Stack
			// after the field is written.
			var msField = ProtocolParser.Stack.Pop();
		  
			stream.WriteByte(8);
			// Status is always written, even when it is 0, so even a default response takes two
			// bytes: key 8, then varint 0.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			ProtocolParser.Stack.Push(msField);
		}
		
		
		
		public static byte[] SerializeToBytes(PBUSRoomInfoResp instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PBUSRoomInfoResp instance)
		{
			// Serializing to a buffer first gives the byte count, which must precede the body for
			// DeserializeLengthDelimited to read it.
			byte[] buffer = PBUSRoomInfoResp.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
		
	}
	
}
