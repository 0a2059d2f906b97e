/*
 * Defines the reply for command 50111, which carries only a status code, and converts it to and
 * from protocol-buffer bytes using the SilentOrbit helpers. The instance overrides Serializer and
 * Deserializer hand off to the static Serialize and Deserialize overloads. The readers accept key
 * byte 8 (field 1, varint), skip any other field and reject field number 0; the writer emits only
 * that one field.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
	[global::System.Serializable]
	public class PBClanInviteResp : PBBase
	{
		public PBClanInviteResp() {}
        
		/// <summary>
		/// Defaults to SUCCESS (0). Serialize writes it even then, so the shortest encoding is the
		/// two bytes 08 00.
		/// </summary>
		private PBClanInviteResp.Status _status = default(PBClanInviteResp.Status);

		public PBClanInviteResp.Status status
		{
			get { return _status; }
			set { _status = value; }
		}

        public enum CommandNo
        {
            COMMAND_NO = 50111
        }
        
		/// <summary>
		/// Read with a plain cast, so numbers outside 0–6 are kept as unnamed Status values.
		/// </summary>
		public enum Status
		{
			SUCCESS = 0,
			ERROR_PLAYER_NOT_FOUND = 1,
			ERROR_NOT_CLAN_MEMBER = 2,
			ERROR_HAVE_JOINED = 3,
			ERROR_EXCEED_INVITATION_NUM = 4,
			ERROR_CLAN_MEMBER_OVER = 5,
			FAILURE = 6
			
		}
		
		public override uint CmdNo{
			get{ return (uint)CommandNo.COMMAND_NO; }
		}

		public override byte[] Serializer() {
			using (var ms = new MemoryStream()) {
				Serialize(ms, this);
				// ToArray still works after Close, so the serialized bytes are kept.
				ms.Close();
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Changes status on this instance only if the buffer contains field 1, then returns this.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer) {
			return Deserialize(i_Buffer,this);
		}
	
		public static PBClanInviteResp Deserialize(System.IO.Stream stream)
		{
			var instance = new PBClanInviteResp();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBClanInviteResp DeserializeLengthDelimited(System.IO.Stream stream)
		{
			var instance = new PBClanInviteResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBClanInviteResp DeserializeLength(System.IO.Stream stream, int length)
		{
			var instance = new PBClanInviteResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBClanInviteResp Deserialize(byte[] buffer)
		{
			var instance = new PBClanInviteResp();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBClanInviteResp Deserialize(byte[] buffer, PBClanInviteResp instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		/// <summary>
		/// Reads until the stream ends; if the status key appears more than once, the last value is
		/// kept.
		/// </summary>
		public static PBClanInviteResp Deserialize(System.IO.Stream stream, PBClanInviteResp instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					case 8:
						instance.status = (PBClanInviteResp.Status) ProtocolParser.ReadUInt64(stream);
						continue;
				}
			
				SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static PBClanInviteResp DeserializeLengthDelimited(System.IO.Stream stream, PBClanInviteResp instance)
		{
			// Turns the varint prefix into an absolute stop position. Running out of data early
			// throws EndOfStreamException, and reading past the stop throws "Read past max limit".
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
						instance.status = (PBClanInviteResp.Status) ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		
		public static PBClanInviteResp DeserializeLength(System.IO.Stream stream, int length, PBClanInviteResp instance)
		{
			// Same bounded loop, measured from the current position using the length the caller
			// gave.
			long finalPosition = stream.Position + length;
			while (stream.Position < finalPosition)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
						instance.status = (PBClanInviteResp.Status) ProtocolParser.ReadUInt64(stream);
						continue;
				}

                SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != finalPosition)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		
		
        /// <summary>
        /// Writes key 8 and then the status as a varint; for example, ERROR_CLAN_MEMBER_OVER (5)
        /// becomes the two bytes 08 05.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, PBClanInviteResp instance)
		{
			var data = ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong) instance.status);
			
			ProtocolParser.Stack.Push(data);
		}
		
        public static byte[] SerializeToBytes(PBClanInviteResp instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(System.IO.Stream stream, PBClanInviteResp instance)
		{
			// Puts the byte count in front of the body, so status 5 gives 02 08 05.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
    
}
