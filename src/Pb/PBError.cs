/*
 * Models an error message in Protocol Buffers form: a requested command number, a reason code, a
 * screen transition, detail text, a jump URL and optional nested maintenance info, and converts it
 * to and from that wire form. Every Deserialize overload ends in one of two loops: one reads to
 * the end of the stream, the other (ReadUntil) stops at an absolute stream position. Both loops
 * pass each key byte to ReadField, which sets one property. Serialize writes the fields in
 * field-number order and borrows a scratch MemoryStream from ProtocolParser.Stack to measure the
 * nested Maintenance message. The PBBase overrides reach the same logic through the shared base
 * type.
 */
namespace Pb {
  [global::System.Serializable]
  public class PBError : PBBase
  {
    /// <summary>
    /// Leaves every property at its default: zero numbers, ForceTransition.None, and null Detail,
    /// JumpUrl and MaintenanceInfo.
    /// </summary>
    public PBError() {}

    /// <summary>
    /// Reads until the stream ends, not up to a length, so everything from the current position on
    /// must belong to this one message.
    /// </summary>
    public static PBError Deserialize(global::System.IO.Stream stream)
    {
      var instance = new PBError();
      Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Expects a varint byte count in front of the message body, the form SerializeLengthDelimited
    /// writes.
    /// </summary>
    public static PBError DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new PBError();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// For callers that already know the body size, for example from an outer frame, so no prefix
    /// is read.
    /// </summary>
    public static PBError DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new PBError();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// The whole buffer is treated as one message.
    /// </summary>
    public static PBError Deserialize(byte[] buffer)
    {
      var instance = new PBError();
      using(var ms = new global::System.IO.MemoryStream(buffer))
      {
        Deserialize(ms, instance);
      }
      return instance;
    }

    /// <summary>
    /// Reads into an existing object, so fields missing from the buffer keep whatever values the
    /// instance already had.
    /// </summary>
    public static PBError Deserialize(byte[] buffer, PBError instance)
    {
      using(var ms = new global::System.IO.MemoryStream(buffer))
      {
        Deserialize(ms, instance);
      }
      return instance;
    }

    /// <summary>
    /// End of stream is the normal stop here, so an empty stream returns the instance unchanged.
    /// </summary>
    public static PBError Deserialize(global::System.IO.Stream stream, PBError instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        ReadField(stream, keyByte, instance);
      }
      return instance;
    }

    public static PBError DeserializeLengthDelimited(global::System.IO.Stream stream, PBError instance)
    {
      // The prefix is a byte count, and adding Position turns it into an absolute stop position.
      // Example: if the prefix is one byte at position 4, Position becomes 5, and a prefix of 12
      // gives a limit of 17. This needs a stream that supports Position.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }

    public static PBError DeserializeLength(global::System.IO.Stream stream, int length, PBError instance)
    {
      // A length of 0 returns the instance unchanged. A negative length puts the limit behind
      // Position, so ReadUntil throws at once.
      return ReadUntil(stream, stream.Position + length, instance);
    }

    /// <summary>
    /// Keeps reading fields until Position lands exactly on limit.
    /// </summary>
    private static PBError ReadUntil(global::System.IO.Stream stream, long limit, PBError instance)
    {
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          // Passing the limit means the last field ran across the message boundary, so the data
          // and the stated length disagree.
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Unlike the read-to-end loop, running out of bytes before the limit is an error here,
        // because the stated length promised more.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        ReadField(stream, keyByte, instance);
      }
      return instance;
    }

    /// <summary>
    /// A key byte is (field number &lt;&lt; 3) | wire type. The cases are the single-byte keys for
    /// fields 1 to 6: for example 8 is field 1 as a varint, and 34 is field 4 length-delimited (4
    /// &lt;&lt; 3 | 2).
    /// </summary>
    private static void ReadField(global::System.IO.Stream stream, int keyByte, PBError instance)
    {
      switch (keyByte)
      {
        case 8:
          // Serialize writes the value cast to ulong, so casting back to long restores negative
          // numbers.
          instance.RequestedCommandNo = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          return;
        case 16:
          // Example: Reason -1 is written as a 64-bit all-ones varint. It reads back as
          // ulong.MaxValue, and the int cast keeps the low 32 bits, giving -1 again.
          instance.Reason = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          return;
        case 24:
          // An integer with no matching ForceTransition member is stored as it is, with no error.
          instance.ForceTransiton = (ForceTransition)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          return;
        case 34:
          instance.Detail = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
          return;
        case 42:
          instance.JumpUrl = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
          return;
        case 50:
          // A second occurrence of field 6 updates the existing Maintenance object field by field
          // instead of replacing it.
          if (instance.MaintenanceInfo == null)
            instance.MaintenanceInfo = Maintenance.DeserializeLengthDelimited(stream);
          else
            Maintenance.DeserializeLengthDelimited(stream, instance.MaintenanceInfo);
          return;
      }
      // Any other byte, including the first byte of a multi-byte key for a higher field number, is
      // decoded by ReadKey, which may read further bytes.
      var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
      // Field number 0 is never valid in Protocol Buffers, so it shows that reading has lost its
      // place in the data.
      if (key.Field == 0)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      // Unknown fields are read past and dropped, so they do not survive a later Serialize.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
    }

    /// <summary>
    /// Fields 1 to 3 are always written, even when zero. Fields 4 to 6 are written only when they
    /// are not null.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, PBError instance)
    {
      // Pooled scratch stream, used only to measure the nested message. It is pushed back at the
      // end of the method.
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      // A negative value becomes a large ulong, which takes the longest varint form.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RequestedCommandNo);
      stream.WriteByte(16);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Reason);
      stream.WriteByte(24);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.ForceTransiton);
      if (instance.Detail != null)
      {
        stream.WriteByte(34);
        // Strings go out as UTF-8 through WriteBytes, which pairs with ReadString on the read
        // side.
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Detail));
      }
      if (instance.JumpUrl != null)
      {
        stream.WriteByte(42);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.JumpUrl));
      }
      if (instance.MaintenanceInfo != null)
      {
        stream.WriteByte(50);
        // Clears bytes left over from an earlier use of the pooled stream.
        msField.SetLength(0);
        Maintenance.Serialize(msField, instance.MaintenanceInfo);
        // The length prefix has to come before the body, so the body is written into the scratch
        // stream first to learn its size.
        uint length = (uint)msField.Length;
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
        // GetBuffer returns the whole backing array, which can be longer than the data, so only
        // the first length bytes are copied.
        stream.Write(msField.GetBuffer(), 0, (int)length);
      }
      // Returns the scratch stream so later Serialize calls can reuse it.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(PBError instance)
    {
      using(var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBError instance)
    {
      // The whole message is built in memory first so its size can be written before it.
      byte[] data = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
    
    private long _RequestedCommandNo;
    public long RequestedCommandNo
    {
      get { return _RequestedCommandNo; }
      set { _RequestedCommandNo = value; }
    }
    private int _Reason;
    public int Reason
    {
      get { return _Reason; }
      set { _Reason = value; }
    }
    /// <summary>
    /// The property name ForceTransiton is the one ReadField and Serialize use for field 3.
    /// </summary>
    private Pb.PBError.ForceTransition _ForceTransiton;
    public Pb.PBError.ForceTransition ForceTransiton
    {
      get { return _ForceTransiton; }
      set { _ForceTransiton = value; }
    }
    /// <summary>
    /// While this is null, Serialize leaves out field 4.
    /// </summary>
    private string _Detail = null;
    public string Detail
    {
      get { return _Detail; }
      set { _Detail = value; }
    }
    private string _JumpUrl = null;
    public string JumpUrl
    {
      get { return _JumpUrl; }
      set { _JumpUrl = value; }
    }
    /// <summary>
    /// While this is null, Serialize leaves out field 6. ReadField creates the object the first
    /// time that field is read.
    /// </summary>
    private Pb.PBError.Maintenance _MaintenanceInfo = null;
    public Pb.PBError.Maintenance MaintenanceInfo
    {
      get { return _MaintenanceInfo; }
      set { _MaintenanceInfo = value; }
    }
  
  	/// <summary>
  	/// Reports the value of the nested CommandNo enum as a uint.
  	/// </summary>
  	public override uint CmdNo
  	{
  		get { return (uint)Pb.PBError.CommandNo.COMMAND_NO; }
  	}
  	
    /// <summary>
    /// MemoryStream.ToArray still returns the contents after Close, so the order of these two calls
    /// is harmless.
    /// </summary>
    public override byte[] Serializer()
    {
      using(var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, this);
        ms.Close();
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Merges the buffer into this object rather than a new one and returns it, so fields missing
    /// from the buffer keep their current values.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
      return Deserialize(i_Buffer, this);
    }
    
    /// <summary>
    /// Returns the NO_PARAM value from the base class.
    /// </summary>
    public override string GetDesc()
    {
    	return NO_PARAM;
    }
      
    /// <summary>
    /// Nested message read by PBError.ReadField under key 50 and written as a length-prefixed body.
    /// It uses the same read loops and key handling as its outer class.
    /// </summary>
    [global::System.Serializable]
    public class Maintenance
    {
      public Maintenance() {}
      public enum EMaintenaceType { NONE = 0, PERIODIC = 1, EMERGENCY = 2 }   // Type: 0 unspecified

      public static Maintenance Deserialize(global::System.IO.Stream stream)
      {
        var instance = new Maintenance();
        Deserialize(stream, instance);
        return instance;
      }

      public static Maintenance DeserializeLengthDelimited(global::System.IO.Stream stream)
      {
        var instance = new Maintenance();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static Maintenance DeserializeLength(global::System.IO.Stream stream, int length)
      {
        var instance = new Maintenance();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      public static Maintenance Deserialize(byte[] buffer)
      {
        var instance = new Maintenance();
        using(var ms = new global::System.IO.MemoryStream(buffer))
        {
          Deserialize(ms, instance);
        }
        return instance;
      }

      public static Maintenance Deserialize(byte[] buffer, Maintenance instance)
      {
        using(var ms = new global::System.IO.MemoryStream(buffer))
        {
          Deserialize(ms, instance);
        }
        return instance;
      }

      /// <summary>
      /// Reads to end of stream. PBError uses the length-delimited overload instead, so reading
      /// stops at the field 6 boundary.
      /// </summary>
      public static Maintenance Deserialize(global::System.IO.Stream stream, Maintenance instance)
      {
        while (true)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          ReadField(stream, keyByte, instance);
        }
        return instance;
      }

      public static Maintenance DeserializeLengthDelimited(global::System.IO.Stream stream, Maintenance instance)
      {
        long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        return ReadUntil(stream, limit, instance);
      }

      public static Maintenance DeserializeLength(global::System.IO.Stream stream, int length, Maintenance instance)
      {
        return ReadUntil(stream, stream.Position + length, instance);
      }

      /// <summary>
      /// Same bounded loop as the outer class: it stops exactly at limit, throws if it passes the
      /// limit, and throws if the stream ends early.
      /// </summary>
      private static Maintenance ReadUntil(global::System.IO.Stream stream, long limit, Maintenance instance)
      {
        while (true)
        {
          if (stream.Position >= limit)
          {
            if (stream.Position == limit)
              break;
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          ReadField(stream, keyByte, instance);
        }
        return instance;
      }

      /// <summary>
      /// Keys 8, 16 and 24 are varint fields 1 to 3. Key 34 is the length-delimited string field 4.
      /// </summary>
      private static void ReadField(global::System.IO.Stream stream, int keyByte, Maintenance instance)
      {
        switch (keyByte)
        {
          case 8:
            instance.Type = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            return;
          case 16:
            // Casting from ulong to long restores negative numbers written by Serialize.
            instance.StartDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            return;
          case 24:
            instance.EndDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            return;
          case 34:
            instance.Message = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            return;
        }
        // Unknown keys are decoded and skipped the same way as in PBError.ReadField.
        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }

      /// <summary>
      /// Writes no length prefix of its own. When nested, PBError.Serialize measures this output
      /// and writes the prefix in front of it.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, Maintenance instance)
      {
        var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
        stream.WriteByte(16);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.StartDate);
        stream.WriteByte(24);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.EndDate);
        // Message is left out while null. Type and the two dates are always written.
        if (instance.Message != null)
        {
          stream.WriteByte(34);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Message));
        }
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
      }

      public static byte[] SerializeToBytes(Maintenance instance)
      {
        using(var ms = new global::System.IO.MemoryStream())
        {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }

      public static void SerializeLengthDelimited(global::System.IO.Stream stream, Maintenance instance)
      {
        // The body is built first so its size can be written ahead of it.
        byte[] data = SerializeToBytes(instance);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
      
      private int _Type;
      public int Type
      {
        get { return _Type; }
        set { _Type = value; }
      }
      private long _StartDate;
      public long StartDate
      {
        get { return _StartDate; }
        set { _StartDate = value; }
      }
      private long _EndDate;
      public long EndDate
      {
        get { return _EndDate; }
        set { _EndDate = value; }
      }
      private string _Message = null;
      public string Message
      {
        get { return _Message; }
        set { _Message = value; }
      }
    }

  	/// <summary>
  	/// Source of the value CmdNo reports.
  	/// </summary>
  	public enum CommandNo {
  		COMMAND_NO = 990000,
  	}

    /// <summary>
    /// Stored in field 3 as its integer value.
    /// </summary>
    public enum ForceTransition
    {
      // 遷移しない
      None = 0,

      // ホーム画面へ
      Home = 1,

      // ゲームTOPへ
      GameTop = 2,
    }
    
  }
}
