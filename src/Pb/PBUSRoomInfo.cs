/*
 * Holds one room's status, id and per-team player counts, ratings and bot counts, and converts
 * them to and from the protocol buffer wire format. Each field is written as a varint under a
 * one-byte key, and the readers recognise those same key bytes. Any other key is decoded with
 * ProtocolParser and skipped. Readers either fill a fresh instance or overwrite the fields of a
 * given one, so fields absent from the input keep their previous values. The PBBase overrides
 * route through these static methods, and the length-delimited writer and reader pair a varint
 * byte count with the message body.
 */
using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;


namespace Pb {
	[Serializable]
	public class PBUSRoomInfo  : PBBase {
		/// <summary>
		/// Returned by CmdNo as this message's command number.
		/// </summary>
		public enum CommandNo {
			COMMAND_NO = 600000
		}
	
		/// <summary>
		/// Sent as field 1. Decoding casts the varint straight to this enum, so a number outside 0
		/// to 4 is kept as an unnamed value rather than rejected.
		/// </summary>
		public enum Status {
			INIT = 0,
			CLOSE = 1,
			OPEN = 2,
			INGAME = 3,
			EXIT = 4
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
	
		private int _RoomId;
		public int RoomId {
			get {
				return _RoomId;
			}
			set {
				_RoomId = value;
			}
		}
	
		private int _PlayerCountTeam0;
		public int PlayerCountTeam0 {
			get {
				return _PlayerCountTeam0;
			}
			set {
				_PlayerCountTeam0 = value;
			}
		}
	
		private int _PlayerCountTeam1;
		public int PlayerCountTeam1 {
			get {
				return _PlayerCountTeam1;
			}
			set {
				_PlayerCountTeam1 = value;
			}
		}
	
		private int _RatingTeam0;
		public int RatingTeam0 {
			get {
				return _RatingTeam0;
			}
			set {
				_RatingTeam0 = value;
			}
		}
	
		private int _RatingTeam1;
		public int RatingTeam1 {
			get {
				return _RatingTeam1;
			}
			set {
				_RatingTeam1 = value;
			}
		}
	
		private int _BotCountTeam0;
		public int BotCountTeam0 {
			get {
				return _BotCountTeam0;
			}
			set {
				_BotCountTeam0 = value;
			}
		}
	
		private int _BotCountTeam1;
		public int BotCountTeam1 {
			get {
				return _BotCountTeam1;
			}
			set {
				_BotCountTeam1 = value;
			}
		}

		public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }
		
		/// <summary>
		/// 序列化协议
		/// </summary>
		public override byte[] Serializer()
		{
			// MemoryStream.ToArray still returns the written bytes after Close, so reading the
			// array after closing works.
			using (var ms = new MemoryStream())
			{
				PBUSRoomInfo.Serialize(ms, this);
				ms.Close();
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// 客户端解析协议调用
		/// </summary>
		public override object Deserializer(byte[] i_Buffer)
		{
			// Fills this object in place from the whole buffer, so any field missing from the
			// buffer keeps the value this instance already held.
			return Deserialize(i_Buffer, this);
		}
		
		
		/// <summary>
		/// 显示协议内容
		/// </summary>
		public override string GetDesc()
		{
			StringBuilder desc = new StringBuilder();
			desc.Append ("Status: " + this.status);
			desc.Append ("RoomId: " + this.RoomId);
			desc.Append(" PlayerCountT0: " + this.PlayerCountTeam0);
			desc.Append(" PlayerCountT1: " + this.PlayerCountTeam1);
			desc.Append(" RatingTeam0: " + this.RatingTeam0);
			desc.Append(" RatingTeam1: " + this.RatingTeam1);
			desc.Append(" BotCountT0: " + this.BotCountTeam0);
			desc.Append(" BotCountT1: " + this.BotCountTeam1);
			desc.Append("\n");
			return desc.ToString();
		}
		
		///<summary>
		/// 反序列化
		///</summary>
		public static PBUSRoomInfo Deserialize(Stream stream)
		{
			PBUSRoomInfo instance = new PBUSRoomInfo();
			Deserialize(stream, instance);
			return instance;
		}
		
		
		public static PBUSRoomInfo DeserializeLengthDelimited(Stream stream)
		{
			PBUSRoomInfo instance = new PBUSRoomInfo();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBUSRoomInfo DeserializeLength(Stream stream, int length)
		{
			PBUSRoomInfo instance = new PBUSRoomInfo();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBUSRoomInfo Deserialize(byte[] buffer)
		{
			PBUSRoomInfo instance = new PBUSRoomInfo();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBUSRoomInfo Deserialize(byte[] buffer, PBUSRoomInfo instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads keys until the stream ends, with no length limit. Each known key byte is (field
		/// number &lt;&lt; 3) | wire type 0, so 8 is field 1, 16 is field 2, and so on up to 64 for
		/// field 8. A key that appears twice overwrites the earlier value.
		/// </summary>
		public static PBUSRoomInfo Deserialize(Stream stream, PBUSRoomInfo instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch(keyByte)
				{
					case 8:
						instance.status = (Status) ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						// The varint is read as 64 bits and truncated to int. A negative int,
						// which Serialize writes sign-extended to 64 bits, therefore comes back as
						// the same value; for example, -1 stays -1.
						instance.RoomId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.PlayerCountTeam0 = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.PlayerCountTeam1 = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.RatingTeam0 = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
						instance.RatingTeam1 = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.BotCountTeam0 = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.BotCountTeam1 = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
			
				  
				// Any other byte starts the key of a field this class doesn't read. ReadKey
				// completes the key from this first byte and the stream, field 0 is rejected as
				// corrupt input, and SkipKey discards the value so parsing resumes at the next
				// key.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
								
				ProtocolParser.SkipKey(stream, key);
			}

			
			return instance;
		}
		
		public static PBUSRoomInfo DeserializeLengthDelimited(Stream stream, PBUSRoomInfo instance)
		{
			// Reads the varint byte count that SerializeLengthDelimited writes before the body,
			// then parses only that many bytes.
			long length = ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}
		public static PBUSRoomInfo DeserializeLength(Stream stream, int length, PBUSRoomInfo instance)
		{
			// Needs a stream that reports Position. For example, at Position 10 with length 4,
			// parsing stops exactly at 14. A value ending past 14 throws, and running out of input
			// before 14 throws EndOfStreamException. A length of 0 returns at once with nothing
			// changed.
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
					case 16:
						instance.RoomId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.PlayerCountTeam0 = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.PlayerCountTeam1 = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.RatingTeam0 = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
						instance.RatingTeam1 = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.BotCountTeam0 = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.BotCountTeam1 = (int)ProtocolParser.ReadUInt64(stream);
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

		
		/// <summary>
		/// Writes all eight fields in key order, including zero values, each as its key byte
		/// followed by a varint. Ints and the enum are cast to ulong, so negative numbers are
		/// sign-extended to 64 bits.
		/// </summary>
		public static void Serialize(Stream stream, PBUSRoomInfo instance)
		{
			// The popped value isn't used while writing; it is pushed back onto
			// ProtocolParser.Stack after the last field.
			var msField = ProtocolParser.Stack.Pop();
		  
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.RoomId);
			stream.WriteByte(24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerCountTeam0);
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerCountTeam1);
			stream.WriteByte(40);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.RatingTeam0);
			stream.WriteByte(48);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.RatingTeam1);
			stream.WriteByte(56);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BotCountTeam0);
			stream.WriteByte(64);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BotCountTeam1);
			ProtocolParser.Stack.Push(msField);
		}
		
		
		
		public static byte[] SerializeToBytes(PBUSRoomInfo instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PBUSRoomInfo instance)
		{
			// The body is serialized into a buffer first because its byte count has to be written
			// ahead of it, matching what DeserializeLengthDelimited reads.
			byte[] buffer = PBUSRoomInfo.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
		
	}
	
}
