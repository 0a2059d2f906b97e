/*
 * Defines a protocol buffer response message that carries a status code and a list of banner
 * entries, and converts it to and from bytes with the SilentOrbit ProtocolParser helpers. Each
 * banner has two numeric fields and two strings. Each type reads in one of three ways: to the end
 * of the stream, up to a varint length prefix, or up to a length the caller gives. Every reading
 * loop dispatches on the one-byte field key and skips unknown fields. The outer message reads each
 * banner through the nested type's length-prefixed reader, and writes each banner into a scratch
 * stream taken from ProtocolParser.Stack so it can learn the banner's length first.
 */
#pragma warning disable CS0675
#pragma warning disable CS0169
#pragma warning disable CS1591
#pragma warning disable CS1570
#pragma warning disable CS1574
namespace Pb {
  /// <summary>
  /// Subclass of PBBase whose overrides further down supply the command number and the byte form
  /// used by the base type's callers.
  /// </summary>
  [global::System.Serializable]
	public class PBBannerInformationResp : PBBase {
		public PBBannerInformationResp() {}
  /// <summary>
  /// Holds the same number that CmdNo returns; the property returns its own literal instead of
  /// reading this enum, so the two must be changed together.
  /// </summary>
  public enum CommandNo {
	COMMAND_NO = 80001
  }


  /// <summary>
  /// Read from wire field 1 as a varint; a number outside these three is cast in unchanged, so a
  /// switch over Status needs a default case.
  /// </summary>
  public enum Status {
    SUCCESS = 0,
    DATA_NOT_FOUND = 1,
    FAILURE = 2
  }

  /// <summary>
  /// One banner entry on the wire as fields 1 to 4: Id and InfoDate as varints, JumpUrl and ImgPath
  /// as length-prefixed UTF-8 strings.
  /// </summary>
  [global::System.Serializable]
  public class Banner {
		public Banner() {}
		public long Id {get; set;}

		public long InfoDate {get; set;}

		public string JumpUrl {get; set;}

		public string ImgPath {get; set;}
  /// <summary>
  /// Reads fields until the stream ends, so the stream must hold this one message and nothing after
  /// it.
  /// </summary>
  public static Banner Deserialize(global::System.IO.Stream stream) {
		var result = new Pb.PBBannerInformationResp.Banner();
		Deserialize(stream, result);
		return result;
  }

  /// <summary>
  /// Expects a varint byte count before the message, the form SerializeLengthDelimited writes.
  /// </summary>
  public static Banner DeserializeLengthDelimited(global::System.IO.Stream stream) {
		var result = new Pb.PBBannerInformationResp.Banner();
		DeserializeLengthDelimited(stream, result);
		return result;
  }

  public static Banner DeserializeLength(global::System.IO.Stream stream, int length) {
		var result = new Pb.PBBannerInformationResp.Banner();
		DeserializeLength(stream, length, result);
		return result;
  }

  public static Banner Deserialize(byte[] buffer) {
		var result = new Pb.PBBannerInformationResp.Banner();
		using (var ms = new global::System.IO.MemoryStream(buffer))
			Deserialize(ms, result);
		return result;
  }

  /// <summary>
  /// Fills the given instance, so fields that are absent from the buffer keep the values the
  /// instance already had.
  /// </summary>
  public static Banner Deserialize(byte[] buffer, Banner instance) {
		using (var ms = new global::System.IO.MemoryStream(buffer))
			return Deserialize(ms, instance);
  }

  /// <summary>
  /// A key byte is the field number shifted left three bits plus the wire type: 8 is field 1
  /// varint, 16 is field 2 varint, 26 is field 3 length-delimited (3 &lt;&lt; 3 | 2), and 34 is
  /// field 4 length-delimited.
  /// </summary>
  public static Banner Deserialize(global::System.IO.Stream stream, Banner instance) {
			while (true)
			{
				// Running out of bytes between fields is the normal end of the message here,
				// unlike in the length-bounded readers below.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
          case 8:
            // The varint is read as unsigned and cast back, so a negative Id, written as a
            // ten-byte varint, comes back as the same long.
            instance.Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.InfoDate = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            instance.JumpUrl = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 34:
            instance.ImgPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
					  // Handles unknown fields, a known field number sent with another wire type,
					  // and keys longer than one byte; ReadKey continues from the byte already
					  // read, and SkipKey consumes the value by its wire type so the next key
					  // lines up.
					  default:
                    var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
                    // Field number 0 is not allowed in protobuf, so a zero here means the bytes
                    // are not a message of this shape or the reader is out of step.
                    if (field == 0)
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
					
		return instance;
  }

  public static Banner DeserializeLengthDelimited(global::System.IO.Stream stream, Banner instance) {
    // The prefix becomes an absolute end position once it is added to the position after the
    // prefix, so the stream must support Position; a prefix 09 that leaves Position at 5 gives a
    // limit of 14.
    long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
    limit += stream.Position;
		while (true)
		{
      // Stopping exactly at the limit ends the message; being past it means a value ran over the
      // declared length, and that throws.
      if (stream.Position >= limit)
      {
        if (stream.Position == limit)
            break;
        else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      }
			int keyByte = stream.ReadByte();
			// Inside a declared length, running out of bytes is an error, not the end of the
			// message.
			if (keyByte == -1)
				throw new global::System.IO.EndOfStreamException();
			switch (keyByte)
			{
          case 8:
            instance.Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.InfoDate = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            instance.JumpUrl = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 34:
            instance.ImgPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
					  default:
                    var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
                    if (field == 0)
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
					
		return instance;
  }

  public static Banner DeserializeLength(global::System.IO.Stream stream, int length, Banner instance) {
    // The caller supplies the byte count, counted from the current position; with Position 10 and
    // length 9, reading stops at 19.
    long limit = stream.Position + length;
		while (true)
		{
      if (stream.Position >= limit)
      {
        if (stream.Position == limit)
            break;
        else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      }
			int keyByte = stream.ReadByte();
			if (keyByte == -1)
				throw new global::System.IO.EndOfStreamException();
			switch (keyByte)
			{
          case 8:
            instance.Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.InfoDate = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            instance.JumpUrl = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 34:
            instance.ImgPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
					  default:
                    var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
                    if (field == 0)
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
					
		return instance;
  }

  /// <summary>
  /// Writes Id and InfoDate always, even when zero, then each string as its key, a varint byte
  /// count and its UTF-8 bytes. For example, Id 5, InfoDate 0, JumpUrl "a" and ImgPath "" give 08
  /// 05 10 00 1A 01 61 22 00, which is nine bytes.
  /// </summary>
  public static void Serialize(global::System.IO.Stream stream, Banner instance) {
			var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
      stream.WriteByte(16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.InfoDate);
      // A null string throws before its key is written, but the bytes for Id, InfoDate and any
      // earlier string are already on the stream by then.
      if(instance.JumpUrl == null)
        throw new global::System.ArgumentNullException("JumpUrl", "Required by proto specification.");
      stream.WriteByte(26);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.JumpUrl));
      if(instance.ImgPath == null)
        throw new global::System.ArgumentNullException("ImgPath", "Required by proto specification.");
      stream.WriteByte(34);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.ImgPath));
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
  }

  /// <summary>
  /// Builds the message in a new MemoryStream and returns a copy trimmed to the written length.
  /// </summary>
  public static byte[] SerializeToBytes(Banner instance) {
		using (var ms = new global::System.IO.MemoryStream())
		{
		  Serialize(ms, instance);
		  return ms.ToArray();
		}
  }

  /// <summary>
  /// Writes the byte count as a varint before the message, the form DeserializeLengthDelimited and
  /// the outer reader's field 2 expect.
  /// </summary>
  public static void SerializeLengthDelimited(global::System.IO.Stream stream, Banner instance) {
		byte[] buffer = SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
		stream.Write(buffer, 0, buffer.Length);
  }


		}

		/// <summary>
		/// Wire field 1 is written on every Serialize, so SUCCESS (0) still produces the two bytes
		/// 08 00.
		/// </summary>
		public Pb.PBBannerInformationResp.Status status {get; set;}

		/// <summary>
		/// Repeated wire field 2: each element is a separate key 18 followed by a length-prefixed
		/// Banner; a null list writes nothing, and reading creates an empty list first.
		/// </summary>
		public System.Collections.Generic.List<Banner> Banners {get; set;}
    public override uint CmdNo {
			get{
				return 80001;
			}
		}
    /// <summary>
    /// MemoryStream.ToArray still returns the contents after Close, so closing the stream before
    /// copying loses no bytes.
    /// </summary>
    public override byte[] Serializer() {
			using (var ms = new System.IO.MemoryStream()) {
				Serialize(ms, this);
				ms.Close();
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Reads into this object instead of a new one, so status is overwritten but banners are
		/// added after any already in Banners; calling it again on the same object appends the new
		/// buffer's banners to the old ones.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer) {
			return PBBannerInformationResp.Deserialize(i_Buffer, this);
		}

  public static PBBannerInformationResp Deserialize(global::System.IO.Stream stream) {
		var result = new Pb.PBBannerInformationResp();
		Deserialize(stream, result);
		return result;
  }

  public static PBBannerInformationResp DeserializeLengthDelimited(global::System.IO.Stream stream) {
		var result = new Pb.PBBannerInformationResp();
		DeserializeLengthDelimited(stream, result);
		return result;
  }

  public static PBBannerInformationResp DeserializeLength(global::System.IO.Stream stream, int length) {
		var result = new Pb.PBBannerInformationResp();
		DeserializeLength(stream, length, result);
		return result;
  }

  public static PBBannerInformationResp Deserialize(byte[] buffer) {
		var result = new Pb.PBBannerInformationResp();
		using (var ms = new global::System.IO.MemoryStream(buffer))
			Deserialize(ms, result);
		return result;
  }

  public static PBBannerInformationResp Deserialize(byte[] buffer, PBBannerInformationResp instance) {
		using (var ms = new global::System.IO.MemoryStream(buffer))
			return Deserialize(ms, instance);
  }

  public static PBBannerInformationResp Deserialize(global::System.IO.Stream stream, PBBannerInformationResp instance) {
		  	// Creates the list before reading so that field 2 can append to it; an existing list
		  	// is kept and added to.
		  	if(instance.Banners == null)
		  		instance.Banners = new System.Collections.Generic.List<Pb.PBBannerInformationResp.Banner>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
          case 8:
            // Casts the unsigned varint straight to the enum, with no check that the value is
            // defined.
            instance.status = (Pb.PBBannerInformationResp.Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            // Each occurrence of field 2 adds one new Banner, read through its own length prefix,
            // so the inner loop stops at that element's end and leaves the stream at the next
            // outer key.
            instance.Banners.Add(PBBannerInformationResp.Banner.DeserializeLengthDelimited(stream));
            continue;
					  default:
                    var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
                    if (field == 0)
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
					
		return instance;
  }

  public static PBBannerInformationResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBBannerInformationResp instance) {
		  	if(instance.Banners == null)
		  		instance.Banners = new System.Collections.Generic.List<Pb.PBBannerInformationResp.Banner>();
    // As in the Banner reader, the prefix becomes an absolute end position, so the stream must
    // report Position.
    long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
    limit += stream.Position;
		while (true)
		{
      if (stream.Position >= limit)
      {
        if (stream.Position == limit)
            break;
        else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      }
			int keyByte = stream.ReadByte();
			if (keyByte == -1)
				throw new global::System.IO.EndOfStreamException();
			switch (keyByte)
			{
          case 8:
            instance.status = (Pb.PBBannerInformationResp.Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.Banners.Add(PBBannerInformationResp.Banner.DeserializeLengthDelimited(stream));
            continue;
					  default:
                    var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
                    if (field == 0)
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
					
		return instance;
  }

  public static PBBannerInformationResp DeserializeLength(global::System.IO.Stream stream, int length, PBBannerInformationResp instance) {
		  	if(instance.Banners == null)
		  		instance.Banners = new System.Collections.Generic.List<Pb.PBBannerInformationResp.Banner>();
    // The caller's length bounds the whole message, and each banner inside it is still bounded by
    // its own prefix.
    long limit = stream.Position + length;
		while (true)
		{
      if (stream.Position >= limit)
      {
        if (stream.Position == limit)
            break;
        else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      }
			int keyByte = stream.ReadByte();
			if (keyByte == -1)
				throw new global::System.IO.EndOfStreamException();
			switch (keyByte)
			{
          case 8:
            instance.status = (Pb.PBBannerInformationResp.Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.Banners.Add(PBBannerInformationResp.Banner.DeserializeLengthDelimited(stream));
            continue;
					  default:
                    var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
                    if (field == 0)
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
					
		return instance;
  }

  /// <summary>
  /// With status SUCCESS and the nine-byte banner shown above, this writes 08 00 12 09 followed by
  /// those nine bytes, thirteen bytes in all.
  /// </summary>
  public static void Serialize(global::System.IO.Stream stream, PBBannerInformationResp instance) {
			// The scratch stream holds one banner at a time so its length is known before its
			// bytes are copied; Banner.Serialize pops its own stream, so it cannot write into this
			// one while it is in use.
			var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			if (instance.Banners!= null)
			{
        foreach (var i in instance.Banners)
        {
          stream.WriteByte(18);
          // Resetting the length reuses one scratch stream for every banner instead of allocating
          // a new one each time.
          msField.SetLength(0);
          PBBannerInformationResp.Banner.Serialize(msField, i);
          // GetBuffer returns the underlying array, which can be longer than the data, so only
          // Length bytes are copied.
          var buffer = msField.GetBuffer();
          var bufferLength = (uint)msField.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, bufferLength);
          stream.Write(buffer, 0, (int)bufferLength);
        }
			}
			// Returns the scratch stream to the stack for the next caller.
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
  }

  public static byte[] SerializeToBytes(PBBannerInformationResp instance) {
		using (var ms = new global::System.IO.MemoryStream())
		{
		  Serialize(ms, instance);
		  return ms.ToArray();
		}
  }

  /// <summary>
  /// Builds the whole message into a separate array first, because its length has to be written
  /// before it.
  /// </summary>
  public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBBannerInformationResp instance) {
		byte[] buffer = SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
		stream.Write(buffer, 0, buffer.Length);
  }


		}
}
#pragma warning restore CS0675
#pragma warning restore CS0169
#pragma warning restore CS1591
#pragma warning restore CS1570
#pragma warning restore CS1574
