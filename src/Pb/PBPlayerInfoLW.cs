/*
 * Encodes and decodes a protocol-buffer message that has no fields, whose CmdNo is 100800. Each
 * static Deserialize overload either creates an instance or takes one, then runs one of three
 * stream loops. The loops read until the end of the stream, read a varint length prefix and then
 * that many bytes, or read a length the caller gives. Every loop reads a tag, rejects field number
 * 0 and skips the value, so the instance comes back unchanged. Serialize writes nothing to the
 * stream, so SerializeToBytes returns an empty array.
 */
using System;
using System.Collections;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pb{
	[System.Serializable]
	public class PBPlayerInfoLW : PBBase {
		public PBPlayerInfoLW () {

		}
	
		public static PBPlayerInfoLW Deserialize(Stream stream){
			PBPlayerInfoLW instance = new PBPlayerInfoLW();
			Deserialize(stream, instance);
			return instance;
		}
	
		public static PBPlayerInfoLW DeserializeLengthDelimited(Stream stream)
		{
			PBPlayerInfoLW instance = new PBPlayerInfoLW();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
	
		public static PBPlayerInfoLW DeserializeLength(Stream stream, int length)
		{
			PBPlayerInfoLW instance = new PBPlayerInfoLW();
			DeserializeLength(stream, length, instance);
			return instance;
		}
	
		public static PBPlayerInfoLW Deserialize(byte[] buffer)
		{
			PBPlayerInfoLW instance = new PBPlayerInfoLW();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		public static PBPlayerInfoLW Deserialize(byte[] buffer, PBPlayerInfoLW instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		/// <summary>
		/// The message ends only when ReadByte returns -1 at the end of the stream. ReadKey is
		/// handed the tag byte already read so that it can finish a multi-byte tag.
		/// </summary>
		public static PBPlayerInfoLW Deserialize(Stream stream, PBPlayerInfoLW instance)
		{
			while (true)
			{
				int field = stream.ReadByte();
				if (field == -1)
					break;
				
						var key = ProtocolParser.ReadKey((byte)field, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}

		public static PBPlayerInfoLW DeserializeLengthDelimited(Stream stream, PBPlayerInfoLW instance)
		{
			// The prefix is a varint byte count, and adding the position after it gives the
			// absolute end. For example, a prefix of 5 read from position 0 leaves position 1, so
			// the end is 6.
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int field = stream.ReadByte();
				if (field == -1)
					throw new EndOfStreamException();

				
						var key = ProtocolParser.ReadKey((byte)field, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
			}
			// A skipped value that runs past the end leaves the position beyond the limit, and
			// that is reported here instead of being accepted.
			if (stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");

			return instance;
		}

		public static PBPlayerInfoLW DeserializeLength(Stream stream, int length, PBPlayerInfoLW instance)
		{
			// The byte count comes from the caller, so no prefix is read and the limit is measured
			// from the current position.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int field = stream.ReadByte();
				if (field == -1)
					throw new EndOfStreamException();

				
						var key = ProtocolParser.ReadKey((byte)field, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");

			return instance;
		}

		
		public static void Serialize(Stream stream, PBPlayerInfoLW instance)
		{
			var msField = ProtocolParser.Stack.Pop();
						ProtocolParser.Stack.Push(msField);
		}

		
		public static byte[] SerializeToBytes(PBPlayerInfoLW instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// The body is empty here, so this writes only the varint for zero, a single 0x00 byte.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PBPlayerInfoLW instance)
		{
		    var data = SerializeToBytes(instance);
		    ProtocolParser.WriteUInt32(stream, (uint) data.Length);
		    stream.Write(data, 0, data.Length);
		}

		public enum CommandNo{
			COMMAND_NO=100800,
		}
		public override uint CmdNo{
			get{
				return (uint)CommandNo.COMMAND_NO;
			}
		}
	

		/// <summary>
		/// MemoryStream.ToArray still returns the contents after Close.
		/// </summary>
		public override byte[] Serializer (){
			using (var ms = new MemoryStream() ) {
				Serialize(ms, this);
				ms.Close();
				return ms.ToArray();
			}
		}

		/// <summary>
		/// This fills and returns this object instead of creating a new one.
		/// </summary>
		public override object Deserializer (byte[] i_Buffer){
			return Deserialize(i_Buffer,this);
		}

		public override string GetDesc(){
			return NO_PARAM;
		}

	}

}
