/*
 * Converts a one-field status reply to and from Protocol Buffers wire format with the SilentOrbit
 * ProtocolParser helpers; the status is an enum carried as field 1. The three Deserialize loops
 * differ only in where they stop: at the end of the stream, at a varint length prefix, or at a
 * length the caller gives. The PBBase overrides wrap them with command number 50011, one above
 * PBCreateClan's 50010.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Pb
{
	[global::System.Serializable]
	public class PBCreateClanResp : PBBase
	{
		public PBCreateClanResp(){}
		public enum CommandNo
		{
			COMMAND_NO = 50011,
		}
		/// <summary>
		/// SUCCESS is 0, so a freshly constructed instance reports SUCCESS. So does an instance
		/// newly built from bytes that lack field 1.
		/// </summary>
		public enum Status
		{
			SUCCESS = 0,
			ERROR_NAME_OVERLAP = 1,
			ERROR_CREATE = 2,
			ERROR_NG_WORD_MATCH_FOR_NAME = 3,
			ERROR_NG_WORD_MATCH_FOR_MOTTO = 4,
			ERROR_MAX_SIZE_FOR_NAME = 5,
			ERROR_MAX_SIZE_FOR_MOTTO = 6,
			ERROR_CLAN_NAME_NOT_FOUND = 7,
			ERROR_DONT_HAVE_ENOUGH_MEDAL = 8,
		}
		public Status status { get; set; }

		
		//PacketDefine
		public override uint CmdNo
		{
			get{ return (uint)CommandNo.COMMAND_NO; }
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
		
		/// <summary>
		/// Updates this instance in place. If the buffer lacks field 1, status keeps its current
		/// value.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer)
		{
			return Deserialize(i_Buffer, this);
		}
		//PacketDefine
		
		public static Pb.PBCreateClanResp Deserialize(Stream stream)
		{
			Pb.PBCreateClanResp instance = new Pb.PBCreateClanResp();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static Pb.PBCreateClanResp DeserializeLengthDelimited(Stream stream)
		{
			Pb.PBCreateClanResp instance = new Pb.PBCreateClanResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
    
		public static Pb.PBCreateClanResp DeserializeLength(Stream stream, int length)
		{
			Pb.PBCreateClanResp instance = new Pb.PBCreateClanResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static Pb.PBCreateClanResp Deserialize(byte[] buffer)
		{
			Pb.PBCreateClanResp instance = new Pb.PBCreateClanResp();
			using (var ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}
		public static Pb.PBCreateClanResp Deserialize(byte[] buffer, Pb.PBCreateClanResp instance)
		{
			using (var ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}
    
		/// <summary>
		/// Reads until the stream ends, so any bytes after the message would be parsed as further
		/// fields.
		/// </summary>
		public static Pb.PBCreateClanResp Deserialize(Stream stream, Pb.PBCreateClanResp instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				
				// Key byte 8 is field 1 with wire type 0. The varint is cast to Status without a
				// range check, so a value with no named member, such as 9, is kept as a number.
				switch (keyByte)
				{
				
					case 8:
						instance.status = (PBCreateClanResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				
				// Any other key is decoded fully and field 0 is rejected as corrupt. The value is
				// then skipped according to its wire type.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}

			
			return instance;
		}
		public static Pb.PBCreateClanResp DeserializeLengthDelimited(Stream stream, Pb.PBCreateClanResp instance)
		{
			// The prefix plus the current Position gives the absolute end offset. A field that
			// runs past it triggers the Read past max limit exception below.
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
						instance.status = (PBCreateClanResp.Status)ProtocolParser.ReadUInt64(stream);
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
    
		public static Pb.PBCreateClanResp DeserializeLength(Stream stream, int length, Pb.PBCreateClanResp instance)
		{
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
			
				switch (keyByte)
				{
				
					case 8:
						instance.status = (PBCreateClanResp.Status)ProtocolParser.ReadUInt64(stream);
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
		
		public static void Serialize(Stream stream, Pb.PBCreateClanResp instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			
			// Status is always written, so even SUCCESS produces the two bytes 8, 0.
			stream.WriteByte(8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
		    ProtocolParser.Stack.Push(msField);
		}
        
		public static byte[] SerializeToBytes(Pb.PBCreateClanResp instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
        
		/// <summary>
		/// Prefixes the encoded reply with its varint byte count. With SUCCESS the output is the
		/// bytes 2, 8, 0.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, Pb.PBCreateClanResp instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
