/*
 * Holds a reply made of three protobuf varint fields (status, CharacterId and ReinforceExp) and
 * converts it to and from bytes. Each static Deserialize overload creates or fills an instance and
 * ends in one of three loops. The loops differ only in where they stop: at the end of the stream,
 * at a varint length prefix, or at a length the caller passes in. Serialize writes the fields in
 * field-number order. SerializeToBytes, SerializeLengthDelimited and the PBBase overrides
 * Serializer and Deserializer all route through these same statics.
 */
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Pb {
  [global::System.Serializable]
  public class PBCharacterReinforceResp : PBBase {
    public PBCharacterReinforceResp() {}

    /// <summary>
    /// Reads fields until the stream ends, so everything from the current position onward is taken
    /// as one message.
    /// </summary>
    public static PBCharacterReinforceResp Deserialize(Stream stream) {
      var result = new PBCharacterReinforceResp();
      Deserialize(stream, result);
      return result;
    }

    public static PBCharacterReinforceResp DeserializeLengthDelimited(Stream stream) {
      var result = new PBCharacterReinforceResp();
      DeserializeLengthDelimited(stream, result);
      return result;
    }

    public static PBCharacterReinforceResp DeserializeLength(Stream stream, int length) {
      var result = new PBCharacterReinforceResp();
      DeserializeLength(stream, length, result);
      return result;
    }

    public static PBCharacterReinforceResp Deserialize(byte[] buffer) {
      var result = new PBCharacterReinforceResp();
      using (MemoryStream source = new MemoryStream(buffer)) {
        Deserialize(source, result);
      }
      return result;
    }

    /// <summary>
    /// Fills the given instance instead of a new one, so fields absent from the buffer keep the
    /// values the instance already had.
    /// </summary>
    public static PBCharacterReinforceResp Deserialize(byte[] buffer, PBCharacterReinforceResp instance) {
      using (MemoryStream source = new MemoryStream(buffer)) {
        Deserialize(source, instance);
      }
      return instance;
    }

    public static PBCharacterReinforceResp Deserialize(Stream stream, PBCharacterReinforceResp instance) {
      while (true) {
        // A value of -1 means end of stream, which is the only normal way out of this loop.
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Keys 8, 16 and 24 are fields 1, 2 and 3 with wire type 0 (the field number shifted left
        // by three), so they fit in one byte and are read straight as varints. If a field appears
        // twice, its last value wins.
        switch (keyByte) {
          case 8:
            instance.status = (Status)(int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.ReinforceExp = (int)ProtocolParser.ReadUInt64(stream);
            continue;
        }
        // Any other byte starts a key that may span more bytes. ReadKey finishes reading it and
        // SkipKey discards that field's payload, so unknown fields are passed over.
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        // Field number 0 is never valid in protobuf, so a zero here means the reader is misaligned
        // or the data is corrupt.
        if (key.Field == 0u)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static PBCharacterReinforceResp DeserializeLengthDelimited(Stream stream, PBCharacterReinforceResp instance) {
      // The varint prefix gives the message size in bytes, and adding the position after the
      // prefix turns it into an absolute end. For example, a prefix of 7 read at position 0 leaves
      // the position at 1, so the limit is 8.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true) {
        // Landing exactly on the limit ends the message. Going past it means some field ran beyond
        // the declared length.
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Inside a bounded message, running out of bytes before the limit is an error, unlike in
        // the unbounded loop.
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte) {
          case 8:
            instance.status = (Status)(int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.ReinforceExp = (int)ProtocolParser.ReadUInt64(stream);
            continue;
        }
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0u)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static PBCharacterReinforceResp DeserializeLength(Stream stream, int length, PBCharacterReinforceResp instance) {
      // Works like the length-delimited loop, except the caller supplies the length, so no prefix
      // is read.
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte) {
          case 8:
            instance.status = (Status)(int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.ReinforceExp = (int)ProtocolParser.ReadUInt64(stream);
            continue;
        }
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0u)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    /// <summary>
    /// Writes all three fields every time, even at default values. For example, SUCCESS,
    /// CharacterId 5 and ReinforceExp 300 encode to 08 01 10 05 18 AC 02. A negative int is
    /// sign-extended to ulong and so takes ten varint bytes. The popped scratch stream goes back
    /// onto the shared stack before returning.
    /// </summary>
    public static void Serialize(Stream stream, PBCharacterReinforceResp instance) {
      MemoryStream scratch = ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.status);
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacterId);
      stream.WriteByte(24);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.ReinforceExp);
      ProtocolParser.Stack.Push(scratch);
    }

    public static byte[] SerializeToBytes(PBCharacterReinforceResp instance) {
      using (MemoryStream target = new MemoryStream()) {
        Serialize(target, instance);
        return target.ToArray();
      }
    }

    /// <summary>
    /// Prefixes the payload with its byte length as a varint, so that DeserializeLengthDelimited
    /// can tell where it ends.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, PBCharacterReinforceResp instance) {
      byte[] payload = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)payload.Length);
      stream.Write(payload, 0, payload.Length);
    }
    
    private Pb.PBCharacterReinforceResp.Status _status;
    public Pb.PBCharacterReinforceResp.Status status {
      get { return _status; }
      set { _status = value; }
    }
    private int _CharacterId = default(int);
    public int CharacterId {
      get { return _CharacterId; }
      set { _CharacterId = value; }
    }
    private int _ReinforceExp = default(int);
    public int ReinforceExp {
      get { return _ReinforceExp; }
      set { _ReinforceExp = value; }
    }
	
    public enum CommandNo {
		COMMAND_NO = 90411,
	}
	public enum Status {
      SUCCESS = 1,
      ERROR_CHIP_NOT_FOUND = 2,
      ERROR_CHARACTER_NOT_FOUND = 3,
      ERROR_CAN_NOT_LEVEL_UP = 4,
      ERROR_DONT_HAVE_ENOUGH_MEDAL = 5,
      FAILURE = 6,
    }
	/// <summary>
	/// Same value as CommandNo.COMMAND_NO.
	/// </summary>
	public override uint CmdNo
		{
			get
			{
				return 90411;
            }
		}
   
		public override byte[] Serializer()
		{
			using(System.IO.MemoryStream vStream = new System.IO.MemoryStream())
			{				
				Serialize(vStream, this);
                // ToArray still works on a closed MemoryStream, so closing it first does not lose
                // the bytes.
                vStream.Close();
				return vStream.ToArray();
			}
        }

        /// <summary>
        /// Fills this instance in place and returns it; fields missing from the buffer keep their
        /// current values.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer) {
            return Deserialize(i_Buffer, this);
        }

        /// <summary>
        /// Only status is included, printed by enum name, such as "status: SUCCESS" followed by a
        /// newline. A value with no enum member prints as its number.
        /// </summary>
        public override string GetDesc()
    	{
	        var DataInfoBuilder = new System.Text.StringBuilder();
	        DataInfoBuilder.Append("status: " + status + "\n");
	        return DataInfoBuilder.ToString();
    	}
  }
  
}
