/*
 * Models a message whose wire form is empty but which holds a status value, set only through the
 * int constructor and reported by GetDesc. The Deserialize overloads skip every field on the
 * input, so status keeps the value the constructor gave it (Working after the parameterless
 * constructor). Serialize writes no bytes, so status is never sent and a received message cannot
 * carry it. CmdNo reports the command number from the nested enum.
 */
namespace Pb {
  [global::System.Serializable]
  public class PBErrorMaintenance : PBBase
  {
    public PBErrorMaintenance() {}

    /// <summary>
    /// Casts without a range check, so 5 is kept as (EStatus)5.
    /// </summary>
    public PBErrorMaintenance(int i_Status)
    {
	    status = (EStatus)i_Status;
    }
    
	  /// <summary>
	  /// Public field with a default of Working (0). Only the constructor and direct assignment
	  /// change it.
	  /// </summary>
	  public EStatus status;
	  public enum EStatus {
	    Working = 0,
	    Maintenance = 1,
	    Unknown = 2,
	  }

    public static PBErrorMaintenance Deserialize(global::System.IO.Stream stream)
    {
      var instance = new PBErrorMaintenance();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBErrorMaintenance DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new PBErrorMaintenance();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBErrorMaintenance DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new PBErrorMaintenance();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PBErrorMaintenance Deserialize(byte[] buffer)
    {
      var instance = new PBErrorMaintenance();
      using(var ms = new global::System.IO.MemoryStream(buffer))
      {
        Deserialize(ms, instance);
      }
      return instance;
    }

    public static PBErrorMaintenance Deserialize(byte[] buffer, PBErrorMaintenance instance)
    {
      using(var ms = new global::System.IO.MemoryStream(buffer))
      {
        Deserialize(ms, instance);
      }
      return instance;
    }

    /// <summary>
    /// Every field is skipped, so status is never set from the input.
    /// </summary>
    public static PBErrorMaintenance Deserialize(global::System.IO.Stream stream, PBErrorMaintenance instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        SkipField(stream, keyByte);
      }
      return instance;
    }

    public static PBErrorMaintenance DeserializeLengthDelimited(global::System.IO.Stream stream, PBErrorMaintenance instance)
    {
      // The prefix is a byte count made absolute by adding Position, as in the other messages.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }

    public static PBErrorMaintenance DeserializeLength(global::System.IO.Stream stream, int length, PBErrorMaintenance instance)
    {
      return ReadUntil(stream, stream.Position + length, instance);
    }

    private static PBErrorMaintenance ReadUntil(global::System.IO.Stream stream, long limit, PBErrorMaintenance instance)
    {
      while (true)
      {
        // Stops exactly at limit. Passing it or reaching end of stream first throws.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        SkipField(stream, keyByte);
      }
      return instance;
    }

    /// <summary>
    /// Decodes the full key, rejects field 0, then skips the value according to its wire type.
    /// </summary>
    private static void SkipField(global::System.IO.Stream stream, int keyByte)
    {
      var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
      if (key.Field == 0)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
    }

    /// <summary>
    /// Writes nothing, so status does not appear in the output. The pooled stream is pushed
    /// straight back.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, PBErrorMaintenance instance)
    {
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(PBErrorMaintenance instance)
    {
      using(var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBErrorMaintenance instance)
    {
      // The body is always empty, so only a length of zero is written.
      byte[] data = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
    
  	public enum CommandNo
  	{
  		COMMAND_NO = 990401,
  	}
  
  	/// <summary>
  	/// Reports the value of the nested CommandNo enum as a uint.
  	/// </summary>
  	public override uint CmdNo
  	{
  		get { return (uint)Pb.PBErrorMaintenance.CommandNo.COMMAND_NO; }
  	}
  	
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
    /// Leaves status untouched, because every field in the buffer is skipped.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
      return Deserialize(i_Buffer, this);
    }
    
    public override string GetDesc()
    {
    	// Example: Working gives "Status: WORKING" and Maintenance gives "Status: MAINTENANCE".
    	string result = "Status: ";
    	switch (status)
    	{
    		case EStatus.Working : result += "WORKING";
    			break;
    		case EStatus.Maintenance : result += "MAINTENANCE";
    			break;
    		// Any other value uses the enum's ToString: 2 gives "Status: Unknown", and an
    		// undefined 7 gives "Status: 7".
    		default: result += status;
    			break;
    	}
    	return result;
    }
  }
}
