/*
 * Defines a message with no fields under command number 50410. Serialize writes nothing, so
 * SerializeToBytes returns an empty array and SerializeLengthDelimited writes only a zero length
 * byte. Every Deserialize overload only walks the input and skips whatever keys it finds. Decoding
 * therefore just checks that the bytes form well-formed keys and values.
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
	public class PBLeaveClan : PBBase
	{
		public enum CommandNo
		{
			COMMAND_NO = 50410
		}
		public PBLeaveClan() {}
		

	    public override uint CmdNo
	    {
	        get { return (uint) CommandNo.COMMAND_NO; }
	    }

	    public override byte[] Serializer()
	    {
	        // Produces an empty array, since Serialize writes nothing.
	        using (var memoryStream = new System.IO.MemoryStream())
	        {
	            PBLeaveClan.Serialize(memoryStream, this);
	            memoryStream.Close();
	            return memoryStream.ToArray();
	        }
	    }

	    /// <summary>
	    /// Returns this object; with no fields, decoding changes nothing on it.
	    /// </summary>
	    public override object Deserializer(byte[] i_Buffer)
	    {
	        return Deserialize(i_Buffer, this);
	    }
    

		public static PBLeaveClan Deserialize(Stream stream)
		{
			PBLeaveClan instance = new PBLeaveClan();
			PBLeaveClan.Deserialize(stream, instance);
			return instance;
		}

		public static PBLeaveClan DeserializeLengthDelimited(Stream stream)
		{
			PBLeaveClan instance = new PBLeaveClan();
			PBLeaveClan.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBLeaveClan DeserializeLength(Stream stream, int length)
		{
			PBLeaveClan instance = new PBLeaveClan();
			PBLeaveClan.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBLeaveClan Deserialize(byte[] buffer)
		{
			PBLeaveClan instance = new PBLeaveClan();
			using (var ms = new MemoryStream(buffer))
				PBLeaveClan.Deserialize(ms, instance);
			return instance;
		}

		public static PBLeaveClan Deserialize(byte[] buffer, PBLeaveClan instance)
		{
			using (var ms = new MemoryStream(buffer))
				PBLeaveClan.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// The switch has only a default case, so every key is decoded and its value skipped; an
		/// empty stream returns at once.
		/// </summary>
		public static PBLeaveClan Deserialize(Stream stream, PBLeaveClan instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						// Field number 0 cannot occur in valid protocol buffers data, so it
						// signals a corrupt stream.
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static PBLeaveClan DeserializeLengthDelimited(Stream stream, PBLeaveClan instance)
		{
			// The prefix plus the position after it marks the end. The zero prefix written by
			// SerializeLengthDelimited gives an end equal to the current position, so the loop
			// does not run.
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}


            // Reached when a skipped value ran past the declared end.
            if (stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");



            return instance;
		}


		public static PBLeaveClan DeserializeLength(Stream stream, int length, PBLeaveClan instance)
		{
			// Same as the length-delimited form but with a caller-given size; length 0 reads
			// nothing.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte)
				{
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
	
		public static void Serialize(Stream stream, PBLeaveClan instance)
		{
			// Popped and pushed straight back, so ProtocolParser.Stack is left as it was and the
			// stream receives no bytes.
			var msRead = ProtocolParser.Stack.Pop();

		    ProtocolParser.Stack.Push(msRead);
        }
		
		public static byte[] SerializeToBytes(PBLeaveClan instance)
		{
			using (var ms = new MemoryStream())
			{
				PBLeaveClan.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, PBLeaveClan instance)
		{
			// The empty payload makes this write one prefix byte, 0, and no body.
			var data = PBLeaveClan.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}


	}
	
}

#pragma warning restore 1591
#pragma warning restore 1573
#pragma warning restore 0612
