/*
 * Carries one integer character id as protocol buffers field 1 under command number 90620.
 * Encoding runs from Serializer or SerializeToBytes into Serialize, which writes key byte 8 and
 * then the id as a varint. Decoding runs from Deserializer through the byte-array overloads into
 * Deserialize(Stream, instance), which reads keys until the stream ends. The length-delimited and
 * fixed-length readers stop at a computed end position instead. Serialize takes an entry from the
 * shared ProtocolParser.Stack and puts it back before it returns.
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
	public class PBLastCharacter : PBBase
	{
		public enum CommandNo
		{
			COMMAND_NO = 90620
		}
		public PBLastCharacter() {}
		public PBLastCharacter(int i_CharaID) {CharacterId = i_CharaID;}
        
		private int _CharacterId;
		public int CharacterId
		{
			get { return _CharacterId; }
			set { _CharacterId = value; }
		}

	    public override uint CmdNo
	    {
	        get { return (uint) CommandNo.COMMAND_NO; }
	    }

	    public override byte[] Serializer()
	    {
	        using (var memoryStream = new System.IO.MemoryStream())
	        {
	            PBLastCharacter.Serialize(memoryStream, this);
	            // ToArray still returns the written bytes after Close, so closing first does not
	            // lose the payload.
	            memoryStream.Close();
	            return memoryStream.ToArray();
	        }
	    }

	    public override object Deserializer(byte[] i_Buffer)
	    {
	        // Fills this object rather than a new one and returns it; fields missing from the
	        // buffer keep their current values.
	        return Deserialize(i_Buffer, this);
	    }
        
    public override string GetDesc()
		{
			
            StringBuilder sb = new StringBuilder();
            sb.Append("CharaID: " + this.CharacterId + "(" + (ECharacter)this.CharacterId + ")").Append("\n");
			return sb.ToString();
		}
    

		public static PBLastCharacter Deserialize(Stream stream)
		{
			PBLastCharacter instance = new PBLastCharacter();
			PBLastCharacter.Deserialize(stream, instance);
			return instance;
		}

		public static PBLastCharacter DeserializeLengthDelimited(Stream stream)
		{
			PBLastCharacter instance = new PBLastCharacter();
			PBLastCharacter.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBLastCharacter DeserializeLength(Stream stream, int length)
		{
			PBLastCharacter instance = new PBLastCharacter();
			PBLastCharacter.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBLastCharacter Deserialize(byte[] buffer)
		{
			PBLastCharacter instance = new PBLastCharacter();
			using (var ms = new MemoryStream(buffer))
				PBLastCharacter.Deserialize(ms, instance);
			return instance;
		}

		public static PBLastCharacter Deserialize(byte[] buffer, PBLastCharacter instance)
		{
			using (var ms = new MemoryStream(buffer))
				PBLastCharacter.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until ReadByte returns -1, so the rest of the stream is taken as this message; an
		/// empty stream returns the instance unchanged.
		/// </summary>
		public static PBLastCharacter Deserialize(Stream stream, PBLastCharacter instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// Key byte 8 is field 1 with varint wire type (1 << 3 | 0); a repeated field 1
					// overwrites the earlier value.
					case 8:
						// The cast to int keeps the low 32 bits, so a negative id written
						// sign-extended comes back intact, e.g. -1 → 0xFFFFFFFFFFFFFFFF → -1.
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Other keys are decoded in full, since they may span several bytes, and
						// their values are skipped; field number 0 is never valid in protocol
						// buffers, so it is rejected.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static PBLastCharacter DeserializeLengthDelimited(Stream stream, PBLastCharacter instance)
		{
			// The varint prefix gives the body size, and adding the position after the prefix
			// gives the absolute end, e.g. prefix 2 read leaving Position 1 makes the end 3.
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
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}


            // A value that runs past the end leaves Position beyond it, and that case is rejected
            // here rather than reading into the next message.
            if (stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");



            return instance;
		}


		public static PBLastCharacter DeserializeLength(Stream stream, int length, PBLastCharacter instance)
		{
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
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
	
		public static void Serialize(Stream stream, PBLastCharacter instance)
		{
			// The entry popped from ProtocolParser.Stack is pushed back at the end, so the shared
			// stack holds the same entries after the call.
			var msRead = ProtocolParser.Stack.Pop();

			stream.WriteByte(8);
			// Written even when the id is 0; a negative id is sign-extended and takes ten varint
			// bytes.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacterId);

		    ProtocolParser.Stack.Push(msRead);
        }
		
		public static byte[] SerializeToBytes(PBLastCharacter instance)
		{
			using (var ms = new MemoryStream())
			{
				PBLastCharacter.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, PBLastCharacter instance)
		{
			// The body is built first so its byte count is known before the varint length prefix;
			// DeserializeLengthDelimited reads this layout back.
			var data = PBLastCharacter.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}


	}
	
}

#pragma warning restore 1591
#pragma warning restore 1573
#pragma warning restore 0612
