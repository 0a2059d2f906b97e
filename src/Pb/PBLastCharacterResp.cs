/*
 * Carries one status value as protocol buffers field 1 under command number 90621. Serialize
 * writes key byte 8 followed by the status as a varint. The Deserialize overloads read it back
 * through the same key switch, either to the end of the stream or to a computed end position.
 * Byte-array entry points wrap the data in a MemoryStream, and Deserializer fills the existing
 * object.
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
	public class PBLastCharacterResp : PBBase
	{
		public enum CommandNo
		{
			COMMAND_NO = 90621
		}
		/// <summary>
		/// Members start at 1, so a freshly constructed response holds 0, which matches none of
		/// them, until a status is set or decoded.
		/// </summary>
		public enum Status
		{
			SUCCESS = 1,
			ERROR_NO_JOINED_CHARACTER = 2,
			FAILURE = 3
		}

		public PBLastCharacterResp() {}
		

		private PBLastCharacterResp.Status _status;
		public PBLastCharacterResp.Status status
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
	            PBLastCharacterResp.Serialize(memoryStream, this);
	            memoryStream.Close();
	            return memoryStream.ToArray();
	        }
	    }

	    public override object Deserializer(byte[] i_Buffer)
	    {
	        // Fills this object and returns it; if the buffer lacks field 1, the status stays as
	        // it was.
	        return Deserialize(i_Buffer, this);
	    }

        public override string GetDesc()
        {
            StringBuilder sb = new StringBuilder();
            // Enum formatting prints the member name, or the bare number for a value outside the
            // enum, e.g. 5 prints "Status: 5".
            sb.Append("Status: " + this.status).Append("\n");
            return sb.ToString();
        }
    

		public static PBLastCharacterResp Deserialize(Stream stream)
		{
			PBLastCharacterResp instance = new PBLastCharacterResp();
			PBLastCharacterResp.Deserialize(stream, instance);
			return instance;
		}

		public static PBLastCharacterResp DeserializeLengthDelimited(Stream stream)
		{
			PBLastCharacterResp instance = new PBLastCharacterResp();
			PBLastCharacterResp.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBLastCharacterResp DeserializeLength(Stream stream, int length)
		{
			PBLastCharacterResp instance = new PBLastCharacterResp();
			PBLastCharacterResp.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBLastCharacterResp Deserialize(byte[] buffer)
		{
			PBLastCharacterResp instance = new PBLastCharacterResp();
			using (var ms = new MemoryStream(buffer))
				PBLastCharacterResp.Deserialize(ms, instance);
			return instance;
		}

		public static PBLastCharacterResp Deserialize(byte[] buffer, PBLastCharacterResp instance)
		{
			using (var ms = new MemoryStream(buffer))
				PBLastCharacterResp.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads to the end of the stream; an empty buffer leaves status at its prior value.
		/// </summary>
		public static PBLastCharacterResp Deserialize(Stream stream, PBLastCharacterResp instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					case 8:
						// No range check is made: any varint is cast to Status, so 9 is stored as
						// (Status)9.
						instance.status = (PBLastCharacterResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Unknown keys are decoded fully and skipped, so data with extra fields
						// still parses; field 0 is rejected as invalid.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static PBLastCharacterResp DeserializeLengthDelimited(Stream stream, PBLastCharacterResp instance)
		{
			// Position after the prefix plus the prefix value is the absolute end, e.g. prefix 2
			// leaving Position 1 gives 3; reading stops there.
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
						instance.status = (PBLastCharacterResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}


            // Overshooting the end means a value straddled the boundary, so the message is
            // refused.
            if (stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");



            return instance;
		}


		public static PBLastCharacterResp DeserializeLength(Stream stream, int length, PBLastCharacterResp instance)
		{
			// The caller supplies the size; a length of 0 skips the loop and returns the instance
			// unchanged.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
						instance.status = (PBLastCharacterResp.Status)ProtocolParser.ReadUInt64(stream);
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
	
		public static void Serialize(Stream stream, PBLastCharacterResp instance)
		{
			// Popped and pushed back as a pair, leaving the shared ProtocolParser.Stack as it was
			// found.
			var msRead = ProtocolParser.Stack.Pop();

			stream.WriteByte(8);
			// Always written, even for 0; e.g. SUCCESS gives bytes 8, 1.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.status);

		    ProtocolParser.Stack.Push(msRead);
        }
		
		public static byte[] SerializeToBytes(PBLastCharacterResp instance)
		{
			using (var ms = new MemoryStream())
			{
				PBLastCharacterResp.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, PBLastCharacterResp instance)
		{
			// Serializing to a separate array first gives the byte count for the varint prefix,
			// e.g. SUCCESS yields prefix 2 then 8, 1.
			var data = PBLastCharacterResp.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}


	}
	
}

#pragma warning restore 1591
#pragma warning restore 1573
#pragma warning restore 0612
