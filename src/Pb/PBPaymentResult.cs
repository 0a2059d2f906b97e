/*
 * Carries one required Receipt string as protocol buffer field 1 under command 140110, and renders
 * it as text through GetDesc. The Deserialize overloads lead into three parsing loops that stop at
 * the end of the stream, at a varint length prefix, or after a length the caller gives. Each loop
 * reads key 10 into Receipt and skips other fields. Serialize refuses a null Receipt with
 * ArgumentNullException, and SerializeToBytes, SerializeLengthDelimited and Serializer share that
 * precondition.
 */
using System.Text;
using System;

namespace Pb {
  [global::System.Serializable]
  public class PBPaymentResult : PBBase {
    
    public enum CommandNo {
      /// <summary>
      /// CmdNo returns this number as a literal, so both must be changed together.
      /// </summary>
      COMMAND_NO = 140110,
    }

    public PBPaymentResult() {
    }
    
    /// <summary>
    /// Reads until the stream ends, so nothing may follow the message in the stream.
    /// </summary>
    public static PBPaymentResult Deserialize(global::System.IO.Stream stream) {
      PBPaymentResult instance = new PBPaymentResult();
      PBPaymentResult.Deserialize(stream, instance);
      return instance;
    }

    public static PBPaymentResult DeserializeLengthDelimited(global::System.IO.Stream stream) {
      PBPaymentResult instance = new PBPaymentResult();
      PBPaymentResult.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBPaymentResult DeserializeLength(global::System.IO.Stream stream, int length) {
      PBPaymentResult instance = new PBPaymentResult();
      PBPaymentResult.DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// An empty buffer produces an instance whose Receipt is null, because field 1 never appears.
    /// </summary>
    public static PBPaymentResult Deserialize(byte[] buffer) {
      PBPaymentResult instance = new PBPaymentResult();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        PBPaymentResult.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Merges into the instance; a buffer without field 1 leaves the existing Receipt in place.
    /// </summary>
    public static PBPaymentResult Deserialize(byte[] buffer, PBPaymentResult instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        PBPaymentResult.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Used to merge from a buffer into an existing message instance
    /// </summary>
    public static PBPaymentResult Deserialize(global::System.IO.Stream stream, PBPaymentResult instance) {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // 10 is field 1 with wire type 2 (length-delimited): (1 << 3) | 2.
        switch (keyByte)
        {
          case 10:
            // Reads a length-delimited value as a string; if field 1 appears again, the later
            // receipt replaces the earlier one.
            instance.Receipt = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          default:
            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            global::System.UInt32 fieldId = key.Field;
            // A zero field id means the stream is misaligned, so the message is rejected.
            if (fieldId == 0) 
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              // Runs for each unknown field with a non-zero id and skips its payload by wire type.
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
        }
      }

		  return instance;
    }

    public static PBPaymentResult DeserializeLengthDelimited(global::System.IO.Stream stream, PBPaymentResult instance) {
      // The length prefix plus the position after it gives the absolute end; the stream must
      // report Position.
      long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      length += stream.Position;
      while (stream.Position < length) 
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.Receipt = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          default:
            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            global::System.UInt32 fieldId = key.Field;
            if (fieldId == 0) 
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
        }
      }
      
      // Rejects a receipt whose bytes reach past the declared length.
      if (stream.Position != length) 
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static PBPaymentResult DeserializeLength(global::System.IO.Stream stream, int length, PBPaymentResult instance) {
      // A length of 0 reads nothing and leaves Receipt untouched.
      long limit = stream.Position + length;
      while (stream.Position < limit) 
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.Receipt = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          default:
            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            global::System.UInt32 fieldId = key.Field;
            if (fieldId == 0) 
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
        }
      }
      
	    if (stream.Position != limit) 
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
	    return instance;
    }

    public static void Serialize(global::System.IO.Stream stream, PBPaymentResult instance) {
				var msInner = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // A null receipt is refused here, while an empty string is accepted and encodes as 0A 00.
      if (instance.Receipt == null)
        throw new global::System.ArgumentNullException("Receipt", "Required by proto specification.");
      stream.WriteByte(10);
      // Writes key 10, a varint byte count, then the UTF-8 bytes, so "ab" becomes 0A 02 61 62. The
      // count is of bytes, not characters, because non-ASCII characters take several bytes each.
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Receipt));
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msInner);
    }

    public static byte[] SerializeToBytes(PBPaymentResult instance) {
      using (var stream = new global::System.IO.MemoryStream()) {
        PBPaymentResult.Serialize(stream, instance);
        return stream.ToArray();
				}
      }

    /// <summary>
    /// Serializes to an array first so the varint byte count can precede the body; a receipt of
    /// "ab" gives 04 0A 02 61 62.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBPaymentResult instance) {
        byte[] data = PBPaymentResult.SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) data.Length);
        stream.Write(data, 0, data.Length);
      }

    public string Receipt {
      get; set;
    }

    public override uint CmdNo { 
			get { 
				return 140110;
			}
			}

		public override byte[] Serializer ()
		{
			using (var ms = new global::System.IO.MemoryStream()) {
				PBPaymentResult.Serialize (ms, this);
        // ToArray on a MemoryStream still returns its data after Close.
        ms.Close();
				return ms.ToArray ();
				}
			}

		public override object Deserializer (byte[] i_Buffer)
		{
				// Merges the buffer into this object and returns this same instance.
				return PBPaymentResult.Deserialize (i_Buffer, this);
				}
        
        public override string GetDesc ()
		{
				StringBuilder sb = new StringBuilder ();
     			
		    	// A null Receipt concatenates as empty text, producing "Receipt: " followed by a
		    	// newline.
		    	sb.Append("Receipt: " + Receipt).Append ("\n");
		    

		    	return sb.ToString();
				}
	}
			
}
