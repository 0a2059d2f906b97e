/*
 * Encodes a message holding one Status enum as protocol buffer field 1 under command 140111. The
 * public Deserialize overloads lead into three loops that stop at the end of the stream, at a
 * varint length prefix, or after a length the caller gives. Each loop reads key 8 into status and
 * skips any other field. Serialize always writes the status, even when it is SUCCEEDED, and
 * GetDesc turns it into one line of text.
 */
using System.Text;

namespace Pb {
  [global::System.Serializable]
  public class PBPaymentResultResp : PBBase {
    
    public enum Status {
      /// <summary>
      /// This is the default value of status, so an instance parsed from input without field 1
      /// reports SUCCEEDED.
      /// </summary>
      SUCCEEDED = 0,
      RECEIPT_NOT_FOUND = 1,
      RECEIPT_IS_FINISHED = 2,
    }
  
    public enum CommandNo {
      /// <summary>
      /// Matches the literal that CmdNo returns, so the two must be changed together.
      /// </summary>
      COMMAND_NO = 140111,
    }

    public PBPaymentResultResp() {
    }
    
    /// <summary>
    /// Reading stops only at the end of the stream, so the stream must end after the message.
    /// </summary>
    public static PBPaymentResultResp Deserialize(global::System.IO.Stream stream) {
      PBPaymentResultResp instance = new PBPaymentResultResp();
      PBPaymentResultResp.Deserialize(stream, instance);
      return instance;
    }

    public static PBPaymentResultResp DeserializeLengthDelimited(global::System.IO.Stream stream) {
      PBPaymentResultResp instance = new PBPaymentResultResp();
      PBPaymentResultResp.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBPaymentResultResp DeserializeLength(global::System.IO.Stream stream, int length) {
      PBPaymentResultResp instance = new PBPaymentResultResp();
      PBPaymentResultResp.DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// An empty buffer yields status SUCCEEDED.
    /// </summary>
    public static PBPaymentResultResp Deserialize(byte[] buffer) {
      PBPaymentResultResp instance = new PBPaymentResultResp();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        PBPaymentResultResp.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Merges into the instance; status stays unchanged when the buffer lacks field 1.
    /// </summary>
    public static PBPaymentResultResp Deserialize(byte[] buffer, PBPaymentResultResp instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        PBPaymentResultResp.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Used to merge from a buffer into an existing message instance
    /// </summary>
    public static PBPaymentResultResp Deserialize(global::System.IO.Stream stream, PBPaymentResultResp instance) {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // 8 is field 1 with wire type 0 (varint): (1 << 3) | 0.
        switch (keyByte)
        {
          case 8:
            // The value is narrowed to int and cast to the enum without a range check, so an
            // unknown code such as 5 is kept as the number 5.
            instance.status = (PBPaymentResultResp.Status) (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            global::System.UInt32 fieldId = key.Field;
            // Field 0 is invalid in protobuf data and signals misaligned input.
            if (fieldId == 0) 
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              // Skips each unknown field with a non-zero id by its wire type, leaving the stream
              // at the next key.
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
        }
      }

		  return instance;
    }

    public static PBPaymentResultResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBPaymentResultResp instance) {
      // The absolute end is the varint prefix plus the position after it; for example, prefix 2
      // read at position 0 gives 3.
      long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      length += stream.Position;
      while (stream.Position < length) 
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.status = (PBPaymentResultResp.Status) (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
      
      // Rejects a status varint that runs past the declared length.
      if (stream.Position != length) 
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static PBPaymentResultResp DeserializeLength(global::System.IO.Stream stream, int length, PBPaymentResultResp instance) {
      // length is counted from the current position; 0 reads nothing.
      long limit = stream.Position + length;
      while (stream.Position < limit) 
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.status = (PBPaymentResultResp.Status) (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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

    public static void Serialize(global::System.IO.Stream stream, PBPaymentResultResp instance) {
				var msInner = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      // The enum converts through its int value: SUCCEEDED writes 08 00, RECEIPT_NOT_FOUND writes
      // 08 01 and RECEIPT_IS_FINISHED writes 08 02.
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (global::System.UInt64) instance.status);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msInner);
    }

    public static byte[] SerializeToBytes(PBPaymentResultResp instance) {
      using (var stream = new global::System.IO.MemoryStream()) {
        PBPaymentResultResp.Serialize(stream, instance);
        return stream.ToArray();
				}
      }

    /// <summary>
    /// The body is at least two bytes, and the prefix comes first, so RECEIPT_NOT_FOUND gives 02 08
    /// 01.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBPaymentResultResp instance) {
        byte[] data = PBPaymentResultResp.SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) data.Length);
        stream.Write(data, 0, data.Length);
      }

    /// <summary>
    /// ステータス
    /// </summary>
    public PBPaymentResultResp.Status status {
      get; set;
    }

    public override uint CmdNo { 
			get { 
				return 140111;
			}
			}

		public override byte[] Serializer ()
		{
			using (var ms = new global::System.IO.MemoryStream()) {
				PBPaymentResultResp.Serialize (ms, this);
        // Closing the MemoryStream does not discard its contents, so ToArray still returns them.
        ms.Close();
				return ms.ToArray ();
				}
			}

		public override object Deserializer (byte[] i_Buffer)
		{
				// Merges the buffer into this object and returns this same instance.
				return PBPaymentResultResp.Deserialize (i_Buffer, this);
				}
        public override string GetDesc ()
		{
				StringBuilder sb = new StringBuilder ();
     			
		    	// Enum concatenation uses the member name, for example "Status:
		    	// RECEIPT_IS_FINISHED", while an undefined code prints as its number.
		    	sb.Append("Status: " + status).Append ("\n");
		    

		    	return sb.ToString();
				}
	}
			
}
