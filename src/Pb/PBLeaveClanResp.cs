/*
 * Carries one status value as protocol buffers field 1 under command number 50411. Serialize
 * writes key byte 8 and the status as a varint. The Deserialize overloads share one key switch
 * that sets status on byte 8 and skips any other field, reading either to the end of the stream or
 * to a computed end position. Deserializer decodes into the existing object rather than a new one.
 */
#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 0612

namespace Pb
{
	using global::System;
	using global::System.IO;
	using global::System.Text;
	using global::System.Collections;
	using global::System.Collections.Generic;
	using global::SilentOrbit.ProtocolBuffers;

[global::System.Serializable]
	public class PBLeaveClanResp : PBBase
	{
		public enum CommandNo
		{
			COMMAND_NO = 50411
		}
		/// <summary>
		/// SUCCESS is 0, so a newly constructed response, and one decoded into a new instance from
		/// an empty buffer, both read as SUCCESS.
		/// </summary>
		public enum Status
		{
			SUCCESS = 0,
			ERROR_NOT_CLAN_MEMBER = 1,
		}

		public PBLeaveClanResp() {}
		

		private PBLeaveClanResp.Status _status;
		public PBLeaveClanResp.Status status
		{
			get { return _status; }
			set { _status = value; }
		}

	    public override uint CmdNo
	    {
	        get { return (uint) CommandNo.COMMAND_NO; }
	    }

	    public override byte[] Serializer()
	    {
	        using (var memoryStream = new System.IO.MemoryStream())
	        {
	            PBLeaveClanResp.Serialize(memoryStream, this);
	            memoryStream.Close();
	            return memoryStream.ToArray();
	        }
	    }

	    public override object Deserializer(byte[] i_Buffer)
	    {
	        // Fields absent from the buffer keep this object's current value.
	        return Deserialize(i_Buffer, this);
	    }
    

		public static PBLeaveClanResp Deserialize(Stream stream)
		{
			PBLeaveClanResp instance = new PBLeaveClanResp();
			PBLeaveClanResp.Deserialize(stream, instance);
			return instance;
		}

		public static PBLeaveClanResp DeserializeLengthDelimited(Stream stream)
		{
			PBLeaveClanResp instance = new PBLeaveClanResp();
			PBLeaveClanResp.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBLeaveClanResp DeserializeLength(Stream stream, int length)
		{
			PBLeaveClanResp instance = new PBLeaveClanResp();
			PBLeaveClanResp.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBLeaveClanResp Deserialize(byte[] buffer)
		{
			PBLeaveClanResp instance = new PBLeaveClanResp();
			using (var ms = new MemoryStream(buffer))
				PBLeaveClanResp.Deserialize(ms, instance);
			return instance;
		}

		public static PBLeaveClanResp Deserialize(byte[] buffer, PBLeaveClanResp instance)
		{
			using (var ms = new MemoryStream(buffer))
				PBLeaveClanResp.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Stops only when ReadByte returns -1, so every remaining byte of the stream belongs to
		/// this message.
		/// </summary>
		public static PBLeaveClanResp Deserialize(Stream stream, PBLeaveClanResp instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// Key byte 8 means field 1 with varint wire type (1 << 3 | 0).
					case 8:
						// The value is cast without a range check, so an unknown code such as 5 is
						// kept as (Status)5.
						instance.status = (PBLeaveClanResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static PBLeaveClanResp DeserializeLengthDelimited(Stream stream, PBLeaveClanResp instance)
		{
			// The body length plus the position after the prefix is the absolute end, e.g. prefix
			// 2 read leaving Position 1 gives 3.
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
						instance.status = (PBLeaveClanResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}


            // Position past the end means a value crossed the boundary, so the message is
            // rejected.
            if (stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");



            return instance;
		}


		public static PBLeaveClanResp DeserializeLength(Stream stream, int length, PBLeaveClanResp instance)
		{
			// The length comes from the caller; 0 leaves the instance untouched.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
						instance.status = (PBLeaveClanResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}


            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");



            return instance;
		}
	
		public static void Serialize(Stream stream, PBLeaveClanResp instance)
		{
			// Popped here and pushed back below, so the shared ProtocolParser.Stack ends as it
			// started.
			var msRead = ProtocolParser.Stack.Pop();

			stream.WriteByte(8);
			// Written even when status is SUCCESS, giving bytes 8, 0; ERROR_NOT_CLAN_MEMBER gives
			// 8, 1.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.status);

		    ProtocolParser.Stack.Push(msRead);
        }
		
		public static byte[] SerializeToBytes(PBLeaveClanResp instance)
		{
			using (var ms = new MemoryStream())
			{
				PBLeaveClanResp.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, PBLeaveClanResp instance)
		{
			// Building the body first yields its size for the varint prefix, e.g. prefix 2 then 8,
			// 0 for SUCCESS.
			var data = PBLeaveClanResp.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}


	}
	
}

#pragma warning restore 1591
#pragma warning restore 1573
#pragma warning restore 0612
