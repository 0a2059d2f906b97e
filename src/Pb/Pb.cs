/*
 * Defines two protocol-buffer messages on PBBase: PBPlayerInfo carries a single varint field 1
 * held in PlayerId, and PBPlayerInfoHome carries no fields. Each type's static Deserialize
 * overloads read keys in a loop until the stream ends, until a varint length prefix is used up, or
 * until a caller-given byte count is used up, and they skip unknown fields. The static Serialize
 * writes the fields, and SerializeLengthDelimited prefixes that output with its length. The
 * instance overrides Serializer, Deserializer, CmdNo and GetDesc connect PBBase to these static
 * methods.
 */
using System;
using System.IO;

using SilentOrbit.ProtocolBuffers;


namespace Pb {
	[global::System.Serializable]
	public class PBPlayerInfo : PBBase {
		/// <summary>
		/// The static deserializers call this constructor and then fill PlayerId from the stream.
		/// </summary>
		public PBPlayerInfo() {}
		public PBPlayerInfo (long i_PlayerID)
		{
			this.PlayerId = i_PlayerID;
		}
		
		#region Implementation of IProto
		#region Static methods
		public static PBPlayerInfo Deserialize(Stream stream)
		{
		  var instance = new PBPlayerInfo();
		  Deserialize(stream, instance);
		  return instance;
		}

		public static PBPlayerInfo DeserializeLengthDelimited(Stream stream)
		{
		  var instance = new PBPlayerInfo();
		  DeserializeLengthDelimited(stream, instance);
		  return instance;
		}
		
		public static PBPlayerInfo DeserializeLength(Stream stream, int length)
		{
		  var instance = new PBPlayerInfo();
		  DeserializeLength(stream, length, instance);
		  return instance;
		}
		
		public static PBPlayerInfo Deserialize(byte[] buffer)
		{
		  var instance = new PBPlayerInfo();
		  using (var ms = new MemoryStream(buffer))
		  Deserialize(ms, instance);
		  return instance;
		}

		/// <summary>
		/// Fills the given instance rather than a new one, so a field absent from the buffer keeps
		/// its earlier value.
		/// </summary>
		public static PBPlayerInfo Deserialize(byte[] buffer, PBPlayerInfo instance)
		{
		  using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
		  return instance;
		}
		
		public static PBPlayerInfo Deserialize(Stream stream, PBPlayerInfo instance)
		{
			// Reads until ReadByte returns -1, so the whole rest of the stream is treated as one
			// message. An empty stream leaves the instance unchanged.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				// Key byte 8 is (field 1 << 3) | wire type 0 (varint), the single key this message
				// decodes.
				if (keyByte == 8) {
					// The value is read as an unsigned varint and cast back to long, so a negative
					// PlayerId written through the ulong cast in Serialize returns to the same
					// value.
					instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				
				// Any other key byte may begin a multi-byte key, so ReadKey parses it from here.
				// SkipKey then consumes that field's value by its wire type.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if(key.Field == 0)
				  throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
		  return instance;	
		}

		public static PBPlayerInfo DeserializeLengthDelimited(Stream stream, PBPlayerInfo instance)
		{
			// The varint prefix gives the body length. Adding the current Position turns it into
			// an absolute end offset, so the stream must support Position. For example, prefix 2
			// read with Position then 5 gives end 7.
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length) {
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				if (keyByte == 8) {
					instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if(key.Field == 0)
				  throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			// Position passes the end only when the last field ran over the stated length, and
			// that is reported as an error instead of being accepted.
			if (stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");
			
		  return instance;
		}

		public static PBPlayerInfo DeserializeLength(Stream stream, int length, PBPlayerInfo instance)
		{
		  // Works like the length-delimited reader, but the caller supplies the byte count and no
		  // prefix is read from the stream.
		  long limit = stream.Position + length;
		  while (stream.Position < limit) {
			int keyByte = stream.ReadByte();
			if (keyByte == -1)
					throw new EndOfStreamException();
			if (keyByte == 8) {
				instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
				continue;
		    }
			
			var key = ProtocolParser.ReadKey((byte)keyByte, stream);
			if(key.Field == 0)
			  throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			
			ProtocolParser.SkipKey(stream, key);
		  }
		  if (stream.Position != limit)
		    throw new ProtocolBufferException("Read past max limit");
		  return instance;
		}
		
		public static void Serialize(Stream stream, PBPlayerInfo instance)
		{
		MemoryStream msStream = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			// Field 1 is always written, even when PlayerId is 0.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
			ProtocolParser.Stack.Push(msStream);
		}
		
		public static byte[] SerializeToBytes(PBPlayerInfo instance)
		{
		  using (var ms = new MemoryStream())
		  {
			 Serialize(ms, instance);
			 return ms.ToArray();
		  }
		}
		
		public static void SerializeLengthDelimited(Stream stream, PBPlayerInfo instance)
		{
		  // Serializes to a buffer first so the length is known before the prefix is written. For
		  // example, PlayerId 5 gives bytes 08 05, and the stream receives 02 08 05.
		  byte[] buffer = SerializeToBytes(instance);
		  ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
		  stream.Write(buffer, 0, buffer.Length);
		}
		#endregion
		

		#region Implementation of methods

		public enum CommandNo
		{
			COMMAND_NO = 			100100,
		}
		
		/// <summary>
		/// PBBase exposes 100100 as this message's command number.
		/// </summary>
		public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }
		
		public override byte[] Serializer(){
			using (var ms = new MemoryStream()) {
				Serialize(ms, this);
				// MemoryStream.ToArray still works after Close, so the bytes are returned intact.
				ms.Close();
				return ms.ToArray();
			}
		}
		
		public override object Deserializer(byte[] i_Buffer){
			// Fills this object and returns it, so the result is the same instance.
			return Deserialize(i_Buffer, this);
		}
		
		public override string GetDesc() {
			// Returns a readable summary for PBBase callers, for example "PlayerID: 42".
			return "PlayerID: " + PlayerId;
		}
		#endregion
		#endregion
		

		#region Properties		
		public long PlayerId{ get; set; }
		#endregion
		


	}
	
	

}
//! Pb.PBPlayerInfoHome
namespace Pb {
	[global::System.Serializable]
	public class PBPlayerInfoHome : PBBase {
		#region Implementation of IProto
		#region Static methods
		public static PBPlayerInfoHome Deserialize(Stream stream)
		{
		  var instance = new PBPlayerInfoHome();
		  Deserialize(stream, instance);
		  return instance;
		}

		public static PBPlayerInfoHome DeserializeLengthDelimited(Stream stream)
		{
		  var instance = new PBPlayerInfoHome();
		  DeserializeLengthDelimited(stream, instance);
		  return instance;
		}
		
		public static PBPlayerInfoHome DeserializeLength(Stream stream, int length)
		{
		  var instance = new PBPlayerInfoHome();
		  DeserializeLength(stream, length, instance);
		  return instance;
		}
		
		public static PBPlayerInfoHome Deserialize(byte[] buffer)
		{
		  var instance = new PBPlayerInfoHome();
		  using (var ms = new MemoryStream(buffer))
		  Deserialize(ms, instance);
		  return instance;
		}

		public static PBPlayerInfoHome Deserialize(byte[] buffer, PBPlayerInfoHome instance)
		{
		  using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
		  return instance;
		}
		
		public static PBPlayerInfoHome Deserialize(Stream stream, PBPlayerInfoHome instance)
		{
			// With no declared fields, every key in the stream goes to ReadKey and SkipKey. Only
			// the field-0 check and a malformed key can make this method fail.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if(key.Field == 0)
				  throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
		  return instance;	
		}

		public static PBPlayerInfoHome DeserializeLengthDelimited(Stream stream, PBPlayerInfoHome instance)
		{
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length) {
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if(key.Field == 0)
				  throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");
			
		  return instance;
		}

		public static PBPlayerInfoHome DeserializeLength(Stream stream, int length, PBPlayerInfoHome instance)
		{
		  long limit = stream.Position + length;
		  while (stream.Position < limit) {
			int keyByte = stream.ReadByte();
			if (keyByte == -1)
					throw new EndOfStreamException();
			
			
			var key = ProtocolParser.ReadKey((byte)keyByte, stream);
			if(key.Field == 0)
			  throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			
			ProtocolParser.SkipKey(stream, key);
		  }
		  if (stream.Position != limit)
		    throw new ProtocolBufferException("Read past max limit");
		  return instance;
		}
		
		public static void Serialize(Stream stream, PBPlayerInfoHome instance)
		{
		// No field is written, so SerializeToBytes returns an empty array and
		// SerializeLengthDelimited writes only a zero length prefix.
		MemoryStream msStream = ProtocolParser.Stack.Pop();
			ProtocolParser.Stack.Push(msStream);
		}
		
		public static byte[] SerializeToBytes(PBPlayerInfoHome instance)
		{
		  using (var ms = new MemoryStream())
		  {
			 Serialize(ms, instance);
			 return ms.ToArray();
		  }
		}
		
		public static void SerializeLengthDelimited(Stream stream, PBPlayerInfoHome instance)
		{
		  byte[] buffer = SerializeToBytes(instance);
		  ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
		  stream.Write(buffer, 0, buffer.Length);
		}
		#endregion

		#region Implementation of methods
	    public enum CommandNo
		{
	        /// <summary>
	        /// 100110 is this message's command number, distinct from the 100100 of PBPlayerInfo.
	        /// </summary>
	        COMMAND_NO = 			100110,
		}
		
		public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }
		
		public override byte[] Serializer(){
			using (var ms = new MemoryStream()) {
				Serialize(ms, this);
				ms.Close();
				return ms.ToArray();
			}
		}
		
		public override object Deserializer(byte[] i_Buffer){
			return Deserialize(i_Buffer, this);
		}
		
		public override string GetDesc() {
			// This message has no fields to describe, so GetDesc returns the NO_PARAM value.
			return NO_PARAM;
		}	
		#endregion
		#endregion
		
	
	}
}
