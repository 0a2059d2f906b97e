/*
 * Reads and writes a player-ranking response in the protocol buffer wire format: a list of ranked
 * players, the caller's own player entry and a status code. Each of the three nested levels
 * (response, Player, ClanEmblem) has the same set of static Deserialize variants that end at end
 * of stream, at a varint length prefix or at an explicit length. It also has Serialize and
 * SerializeToBytes, plus SerializeLengthDelimited, which adds a length prefix. Nested messages are
 * read with the length-delimited reader of the inner type and written through a scratch
 * MemoryStream taken from ProtocolParser.Stack, so their byte length is known before the prefix is
 * written. The PBBase overrides at the end connect the response to socket messaging through a
 * fixed command number.
 */
#pragma warning disable 1591, 0612, 3021

#region Designer generated code

using System.Collections.Generic;

using SilentOrbit.ProtocolBuffers;

namespace Pb {
  /// <summary>
  /// Root message. Field 1 holds the repeated player entries, field 2 the caller's own entry and
  /// field 3 the status varint.
  /// </summary>
  [global::System.Serializable]
  public class PBPlayerRankingResp : PBBase {
    public PBPlayerRankingResp() {}
    

    /// <summary>
    /// One ranking row. It is used both for the entries in Players and for Mydata, and it nests an
    /// optional ClanEmblem as field 11.
    /// </summary>
    [global::System.Serializable]
    public class Player {
      public Player() {}
      
      /// <summary>
      /// Two optional string fields. Field 1 is BgEmblemPath and field 2 is MainEmblemPath, and
      /// each is written only when it is not null.
      /// </summary>
      [global::System.Serializable]
      public class ClanEmblem {
        public ClanEmblem() {}
        

        /// <summary>
        /// Builds a fresh emblem from every remaining byte of the stream. This variant suits only a
        /// stream that holds nothing after the message.
        /// </summary>
        public static ClanEmblem Deserialize(global::System.IO.Stream stream)
        {
          ClanEmblem instance = new ClanEmblem();
          Deserialize(stream, instance);
          return instance;
        }
        
        /// <summary>
        /// Reads a varint byte count first and then exactly that many bytes. This is the form the
        /// Player reader uses for field 11.
        /// </summary>
        public static ClanEmblem DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
          ClanEmblem instance = new ClanEmblem();
          DeserializeLengthDelimited(stream, instance);
          return instance;
        }
        
        public static ClanEmblem DeserializeLength(global::System.IO.Stream stream, int length)
        {
          ClanEmblem instance = new ClanEmblem();
          DeserializeLength(stream, length, instance);
          return instance;
        }
        
        /// <summary>
        /// Wraps the array in a MemoryStream and reads it to its end. An empty array yields an
        /// emblem whose paths are both null.
        /// </summary>
        public static ClanEmblem Deserialize(byte[] buffer)
        {
          ClanEmblem instance = new ClanEmblem();
          using (var ms = new global::System.IO.MemoryStream(buffer))
            Deserialize(ms, instance);
          return instance;
        }
        
        /// <summary>
        /// Fills a caller-supplied instance. Fields absent from the buffer keep their previous
        /// values, and fields present overwrite them.
        /// </summary>
        public static ClanEmblem Deserialize(byte[] buffer, ClanEmblem instance)
        {
          using (var ms = new global::System.IO.MemoryStream(buffer))
            Deserialize(ms, instance);
          return instance;
        }
        
        /// <summary>
        /// Loops until ReadByte returns -1, so hitting the end of the stream is the normal way to
        /// finish and not an error.
        /// </summary>
        public static ClanEmblem Deserialize(global::System.IO.Stream stream, ClanEmblem instance)
        {
          while (true)
          {
            int keyByte = stream.ReadByte();
            if (keyByte == -1)
              break;
            
            // Switches on the raw key byte, which is (field number << 3) | wire type. Field
            // numbers 1 to 15 fit in that one byte, so known fields are matched without decoding
            // the key.
            switch (keyByte)
            {
              // 10 = field 1 with wire type 2 (length-delimited), read as a length-prefixed UTF-8
              // string. 18 below is field 2 with the same wire type.
              case 10:
                
                instance.BgEmblemPath = ProtocolParser.ReadString(stream);
                continue;
              case 18:
                
                instance.MainEmblemPath = ProtocolParser.ReadString(stream);
                continue;
              // Any other byte is decoded as a full varint key. Unknown fields, or known fields
              // with an unexpected wire type, are skipped, so newer senders stay readable.
              default:
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                uint fieldId = key.Field;
                // A zero field number cannot appear in valid protobuf data and usually means the
                // reader lost its place in the stream.
                if (fieldId == 0)
                  throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                
                ProtocolParser.SkipKey(stream, key);
                continue;
            }
          }
          return instance;
        }
        

        public static ClanEmblem DeserializeLengthDelimited(global::System.IO.Stream stream, ClanEmblem instance)
        {
          // The varint prefix is turned into an absolute end position by adding the current
          // Position. The stream must report Position, and the loop reads until it reaches that
          // mark.
          long length = ProtocolParser.ReadUInt32(stream);
          length += stream.Position;
          while (length > stream.Position)
          {
            int keyByte = stream.ReadByte();
            // Inside a length-bounded message, running out of bytes means the data was truncated,
            // so it throws instead of breaking out.
            if (keyByte == -1)
              throw new global::System.IO.EndOfStreamException();
            
            switch (keyByte)
            {
              case 10:
                
                instance.BgEmblemPath = ProtocolParser.ReadString(stream);
                continue;
              case 18:
                
                instance.MainEmblemPath = ProtocolParser.ReadString(stream);
                continue;
              default:
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                uint fieldId = key.Field;
                if (fieldId == 0)
                  throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                
                ProtocolParser.SkipKey(stream, key);
                continue;
            }
          }
          // A field whose encoded size crosses the end mark leaves Position beyond it. The
          // mismatch is reported instead of the message being accepted.
          if (stream.Position != length)
            throw new ProtocolBufferException("Read past max limit");
          return instance;
        }
        

        public static ClanEmblem DeserializeLength(global::System.IO.Stream stream, int length, ClanEmblem instance)
        {
          // Same bounded loop as the length-delimited form, but the byte count comes from the
          // caller and not from a prefix.
          long limit = stream.Position + length;
          while (limit > stream.Position)
          {
            int keyByte = stream.ReadByte();
            if (keyByte == -1)
              throw new global::System.IO.EndOfStreamException();
            
            switch (keyByte)
            {
              case 10:
                
                instance.BgEmblemPath = ProtocolParser.ReadString(stream);
                continue;
              case 18:
                
                instance.MainEmblemPath = ProtocolParser.ReadString(stream);
                continue;
              default:
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                uint fieldId = key.Field;
                if (fieldId == 0)
                  throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                
                ProtocolParser.SkipKey(stream, key);
                continue;
            }
          }
          if (stream.Position != limit)
            throw new ProtocolBufferException("Read past max limit");
          return instance;
        }
        
        /// <summary>
        /// Writes only the fields. No length prefix is written for the emblem itself, and a null
        /// path writes nothing, so an emblem with both paths null serializes to zero bytes.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, ClanEmblem instance)
        {
          System.IO.MemoryStream msStack = ProtocolParser.Stack.Pop();
          
          if (instance.BgEmblemPath != null)
          {
            
            stream.WriteByte(10);
            ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.BgEmblemPath));
          }
          if (instance.MainEmblemPath != null)
          {
            
            stream.WriteByte(18);
            ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.MainEmblemPath));
          }
          ProtocolParser.Stack.Push(msStack);
        }
        

        /// <summary>
        /// Returns the bare field bytes without a length prefix, which is the form the
        /// Deserialize(byte[]) overloads read back.
        /// </summary>
        public static byte[] SerializeToBytes(ClanEmblem instance)
        {
          using (var ms = new global::System.IO.MemoryStream())
          {
            Serialize(ms, instance);
            return ms.ToArray();
          }
        }
        
        /// <summary>
        /// Serializes into a temporary array to learn its size, then writes the size as a varint
        /// followed by the bytes.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, ClanEmblem instance)
        {
          byte[] buffer = SerializeToBytes(instance);
          ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
          stream.Write(buffer, 0, buffer.Length);
        }
        /// <summary>
        /// Null means absent. Serialize writes no key for it.
        /// </summary>
        public string BgEmblemPath { get; set; }

        public string MainEmblemPath { get; set; }
      }
    
      public static Player Deserialize(global::System.IO.Stream stream)
      {
        Player instance = new Player();
        Deserialize(stream, instance);
        return instance;
      }
      
      public static Player DeserializeLengthDelimited(global::System.IO.Stream stream)
      {
        Player instance = new Player();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }
      
      public static Player DeserializeLength(global::System.IO.Stream stream, int length)
      {
        Player instance = new Player();
        DeserializeLength(stream, length, instance);
        return instance;
      }
      
      public static Player Deserialize(byte[] buffer)
      {
        Player instance = new Player();
        using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }
      
      public static Player Deserialize(byte[] buffer, Player instance)
      {
        using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }
      
      /// <summary>
      /// Reads to end of stream. Tags 8 through 72 are varint fields 1 to 9, while 18 (Name), 82
      /// (ClanName) and 90 (Emblem) are length-delimited fields 2, 10 and 11.
      /// </summary>
      public static Player Deserialize(global::System.IO.Stream stream, Player instance)
      {
        while (true)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          
          switch (keyByte)
          {
            case 8:
              
              // The unsigned varint is reinterpreted as a signed 64-bit id, so ids written from
              // negative longs round-trip unchanged.
              instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
              continue;
            case 18:
              
              instance.Name = ProtocolParser.ReadString(stream);
              continue;
            case 24:
              
              // The cast keeps the low 32 bits of the varint. A ChangeRank of -1, sent as the
              // 10-byte varint 0xFFFFFFFFFFFFFFFF, comes back as -1. A value above int range wraps
              // instead of failing.
              instance.Level = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 32:
              
              instance.Win = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 40:
              
              instance.Lose = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 48:
              
              instance.BattlePoint = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 56:
              
              instance.LastCharacterId = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 64:
              
              instance.ChangeRank = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 72:
              
              instance.Rank = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 82:
              
              instance.ClanName = ProtocolParser.ReadString(stream);
              continue;
            case 90:
              // If Emblem already exists, a second field 11 merges into it and does not replace
              // it: paths present in the new bytes overwrite and missing ones are kept.
              if (instance.Emblem == null)
                instance.Emblem = PBPlayerRankingResp.Player.ClanEmblem.DeserializeLengthDelimited(stream);
              else
                Player.ClanEmblem.DeserializeLengthDelimited(stream, instance.Emblem);
              continue;
            default:
              Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
              uint fieldId = key.Field;
              if (fieldId == 0)
                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              
              ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
        return instance;
      }
      

      /// <summary>
      /// The length-delimited reader used by the response for each Players entry and for Mydata. It
      /// stops at the prefixed end, so the following fields of the outer message are left unread.
      /// </summary>
      public static Player DeserializeLengthDelimited(global::System.IO.Stream stream, Player instance)
      {
        long length = ProtocolParser.ReadUInt32(stream);
        length += stream.Position;
        while (length > stream.Position)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          
          switch (keyByte)
          {
            case 8:
              
              instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
              continue;
            case 18:
              
              instance.Name = ProtocolParser.ReadString(stream);
              continue;
            case 24:
              
              instance.Level = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 32:
              
              instance.Win = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 40:
              
              instance.Lose = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 48:
              
              instance.BattlePoint = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 56:
              
              instance.LastCharacterId = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 64:
              
              instance.ChangeRank = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 72:
              
              instance.Rank = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 82:
              
              instance.ClanName = ProtocolParser.ReadString(stream);
              continue;
            case 90:
              if (instance.Emblem == null)
                instance.Emblem = PBPlayerRankingResp.Player.ClanEmblem.DeserializeLengthDelimited(stream);
              else
                Player.ClanEmblem.DeserializeLengthDelimited(stream, instance.Emblem);
              continue;
            default:
              Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
              uint fieldId = key.Field;
              if (fieldId == 0)
                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              
              ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
        if (stream.Position != length)
          throw new ProtocolBufferException("Read past max limit");
        return instance;
      }
      

      /// <summary>
      /// Bounded by a caller-given length. The field handling is the same as in the other two
      /// Player readers.
      /// </summary>
      public static Player DeserializeLength(global::System.IO.Stream stream, int length, Player instance)
      {
        long limit = stream.Position + length;
        while (limit > stream.Position)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          
          switch (keyByte)
          {
            case 8:
              
              instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
              continue;
            case 18:
              
              instance.Name = ProtocolParser.ReadString(stream);
              continue;
            case 24:
              
              instance.Level = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 32:
              
              instance.Win = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 40:
              
              instance.Lose = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 48:
              
              instance.BattlePoint = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 56:
              
              instance.LastCharacterId = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 64:
              
              instance.ChangeRank = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 72:
              
              instance.Rank = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 82:
              
              instance.ClanName = ProtocolParser.ReadString(stream);
              continue;
            case 90:
              if (instance.Emblem == null)
                instance.Emblem = PBPlayerRankingResp.Player.ClanEmblem.DeserializeLengthDelimited(stream);
              else
                Player.ClanEmblem.DeserializeLengthDelimited(stream, instance.Emblem);
              continue;
            default:
              Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
              uint fieldId = key.Field;
              if (fieldId == 0)
                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              
              ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
        if (stream.Position != limit)
          throw new ProtocolBufferException("Read past max limit");
        return instance;
      }
      
      /// <summary>
      /// Writes all nine numeric fields every time, even when zero, so a default Player still costs
      /// at least 18 bytes. ClanName and Emblem are written only when non-null.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, Player instance)
      {
        // Scratch stream borrowed from a shared stack. The nested emblem is serialized into it so
        // its length can be written before its bytes.
        System.IO.MemoryStream msStack = ProtocolParser.Stack.Pop();
        
        
        stream.WriteByte(8);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
        // Name is mandatory. By the time this throws, the key and value for PlayerId have already
        // been written to the output stream.
        if (instance.Name == null)
          throw new System.ArgumentNullException("Name", "Required by proto specification.");
        
        stream.WriteByte(18);
        ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Name));
        
        stream.WriteByte(24);
        // Ints are cast to ulong before varint encoding. Level 300 becomes the two bytes AC 02,
        // while any negative value sign-extends and always takes 10 bytes.
        ProtocolParser.WriteUInt64(stream, (ulong)instance.Level);
        
        stream.WriteByte(32);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.Win);
        
        stream.WriteByte(40);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.Lose);
        
        stream.WriteByte(48);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.BattlePoint);
        
        stream.WriteByte(56);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.LastCharacterId);
        
        stream.WriteByte(64);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.ChangeRank);
        
        stream.WriteByte(72);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.Rank);
        if (instance.ClanName != null)
        {
          
          stream.WriteByte(82);
          ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.ClanName));
        }
        // 90 = field 11 with wire type 2. The emblem goes to the scratch stream first because its
        // varint length prefix must come before its bytes.
        if (instance.Emblem != null)
        {
          
          stream.WriteByte(90);
          // Clears whatever an earlier use left in the borrowed stream. Without this, old bytes
          // would be counted in the length and copied out.
          msStack.SetLength(0);
          PBPlayerRankingResp.Player.ClanEmblem.Serialize(msStack, instance.Emblem);
          
          // Example: an emblem serializing to 40 bytes writes the single length byte 40 and then
          // 40 bytes. Lengths of 128 or more need two or more prefix bytes.
          uint varKeyA = (uint)msStack.Length;
          ProtocolParser.WriteUInt32(stream, varKeyA);
          // GetBuffer exposes the whole internal array, which can be longer than the data, so only
          // the first varKeyA bytes are copied.
          stream.Write(msStack.GetBuffer(), 0, (int)varKeyA);
        }
        // Returns the scratch stream to the shared stack so later Serialize calls can reuse it.
        ProtocolParser.Stack.Push(msStack);
      }
      

      /// <summary>
      /// Player bytes without a length prefix. The Player Deserialize(byte[]) overloads read this
      /// form back.
      /// </summary>
      public static byte[] SerializeToBytes(Player instance)
      {
        using (var ms = new global::System.IO.MemoryStream())
        {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }
      
      /// <summary>
      /// Writes the same prefixed form that DeserializeLengthDelimited expects.
      /// </summary>
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, Player instance)
      {
        byte[] buffer = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
        stream.Write(buffer, 0, buffer.Length);
      }
      /// <summary>
      /// Written as the unsigned reinterpretation of the long, so negative ids take 10 bytes.
      /// </summary>
      public long PlayerId { get; set; }

      /// <summary>
      /// Required on write: Serialize throws ArgumentNullException when this is null.
      /// </summary>
      public string Name { get; set; }

      public int Level { get; set; }

      public int Win { get; set; }

      public int Lose { get; set; }

      public int BattlePoint { get; set; }

      public int LastCharacterId { get; set; }

      /// <summary>
      /// Signed value with no zigzag encoding. Negative values cost 10 bytes on the wire and
      /// round-trip through the int cast.
      /// </summary>
      public int ChangeRank { get; set; }

      public int Rank { get; set; }

      /// <summary>
      /// Optional. It is written as field 10 only when non-null.
      /// </summary>
      public string ClanName { get; set; }

      /// <summary>
      /// Optional nested message, field 11. The readers create it on first sight and merge later
      /// occurrences into it.
      /// </summary>
      public Player.ClanEmblem Emblem { get; set; }
    }
  
    /// <summary>
    /// Holds the command number that CmdNo reports for this message type.
    /// </summary>
    public enum CommandNo
    {
      
      COMMAND_NO = 51802,
    }
    

    /// <summary>
    /// Values carried in field 3. The readers cast any received number into this enum without a
    /// range check, so unlisted values can appear.
    /// </summary>
    public enum Status
    {
      
      SUCCESS = 0,
      
      FAILURE = 1,
    }
    
    public static PBPlayerRankingResp Deserialize(global::System.IO.Stream stream)
    {
      PBPlayerRankingResp instance = new PBPlayerRankingResp();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static PBPlayerRankingResp DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      PBPlayerRankingResp instance = new PBPlayerRankingResp();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static PBPlayerRankingResp DeserializeLength(global::System.IO.Stream stream, int length)
    {
      PBPlayerRankingResp instance = new PBPlayerRankingResp();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static PBPlayerRankingResp Deserialize(byte[] buffer)
    {
      PBPlayerRankingResp instance = new PBPlayerRankingResp();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static PBPlayerRankingResp Deserialize(byte[] buffer, PBPlayerRankingResp instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Makes sure Players exists before reading, so the list is non-null afterwards even when the
    /// stream holds no field 1.
    /// </summary>
    public static PBPlayerRankingResp Deserialize(global::System.IO.Stream stream, PBPlayerRankingResp instance)
    {
      if (instance.Players == null)
        instance.Players = new List<PBPlayerRankingResp.Player>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        
        switch (keyByte)
        {
          case 10:
            
            // Each field 1 occurrence appends one entry in stream order. Reading into an instance
            // that already has players adds to the existing list instead of replacing it.
            instance.Players.Add(PBPlayerRankingResp.Player.DeserializeLengthDelimited(stream));
            continue;
          case 18:
            // A repeated field 2 merges into the existing Mydata through the instance-taking
            // Player reader, and does not create a second object.
            if (instance.Mydata == null)
              instance.Mydata = PBPlayerRankingResp.Player.DeserializeLengthDelimited(stream);
            else
              Player.DeserializeLengthDelimited(stream, instance.Mydata);
            continue;
          case 24:
            
            // The varint is cast straight to the enum, and a later field 3 overwrites an earlier
            // one.
            instance.status = (PBPlayerRankingResp.Status)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            uint fieldId = key.Field;
            if (fieldId == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    

    /// <summary>
    /// Prefixed form of the response reader. The inner loop is the same, but it stops at the
    /// prefixed end and throws if the bytes run out early.
    /// </summary>
    public static PBPlayerRankingResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBPlayerRankingResp instance)
    {
      if (instance.Players == null)
        instance.Players = new List<PBPlayerRankingResp.Player>();
      long length = ProtocolParser.ReadUInt32(stream);
      length += stream.Position;
      while (length > stream.Position)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        switch (keyByte)
        {
          case 10:
            
            instance.Players.Add(PBPlayerRankingResp.Player.DeserializeLengthDelimited(stream));
            continue;
          case 18:
            if (instance.Mydata == null)
              instance.Mydata = PBPlayerRankingResp.Player.DeserializeLengthDelimited(stream);
            else
              Player.DeserializeLengthDelimited(stream, instance.Mydata);
            continue;
          case 24:
            
            instance.status = (PBPlayerRankingResp.Status)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            uint fieldId = key.Field;
            if (fieldId == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      if (stream.Position != length)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    

    /// <summary>
    /// Caller-bounded form. The limit is Position plus length, checked after the loop in the same
    /// way.
    /// </summary>
    public static PBPlayerRankingResp DeserializeLength(global::System.IO.Stream stream, int length, PBPlayerRankingResp instance)
    {
      if (instance.Players == null)
        instance.Players = new List<PBPlayerRankingResp.Player>();
      long limit = stream.Position + length;
      while (limit > stream.Position)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        switch (keyByte)
        {
          case 10:
            
            instance.Players.Add(PBPlayerRankingResp.Player.DeserializeLengthDelimited(stream));
            continue;
          case 18:
            if (instance.Mydata == null)
              instance.Mydata = PBPlayerRankingResp.Player.DeserializeLengthDelimited(stream);
            else
              Player.DeserializeLengthDelimited(stream, instance.Mydata);
            continue;
          case 24:
            
            instance.status = (PBPlayerRankingResp.Status)ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            uint fieldId = key.Field;
            if (fieldId == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    /// <summary>
    /// Writes Players, then Mydata, then status. Every player is serialized through the same
    /// scratch stream, one after another.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, PBPlayerRankingResp instance)
    {
      System.IO.MemoryStream msStack = ProtocolParser.Stack.Pop();
      
      // A null list and an empty list both write nothing. A reader then sees an empty list,
      // because the readers create one.
      if (instance.Players != null)
      {
        foreach (var vp in instance.Players)
        {
          
          stream.WriteByte(10);
          // Reset for every entry. Otherwise each player's length would include all earlier
          // players.
          msStack.SetLength(0);
          PBPlayerRankingResp.Player.Serialize(msStack, vp);
          
          // The prefix counts only this player's bytes. For example, a player taking 150 bytes
          // gets a two-byte varint prefix before its data.
          uint varKey = (uint)msStack.Length;
          ProtocolParser.WriteUInt32(stream, varKey);
          stream.Write(msStack.GetBuffer(), 0, (int)varKey);
        }
      }
      // Field 2 is omitted when null, and a reader then leaves Mydata null.
      if (instance.Mydata != null)
      {
        
        stream.WriteByte(18);
        msStack.SetLength(0);
        PBPlayerRankingResp.Player.Serialize(msStack, instance.Mydata);
        
        uint varKeyA = (uint)msStack.Length;
        ProtocolParser.WriteUInt32(stream, varKeyA);
        stream.Write(msStack.GetBuffer(), 0, (int)varKeyA);
      }
      
      // Status is always written, even SUCCESS (0), as key 24 followed by its varint.
      stream.WriteByte(24);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
      // Pushed back only after the whole message is written, since the stack entry is reused
      // between the Players loop and Mydata.
      ProtocolParser.Stack.Push(msStack);
    }
    

    /// <summary>
    /// Bare message bytes. Serializer produces the same bytes through its own MemoryStream.
    /// </summary>
    public static byte[] SerializeToBytes(PBPlayerRankingResp instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Adds a varint length prefix so the response can be read back with
    /// DeserializeLengthDelimited.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBPlayerRankingResp instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    
    /// <summary>
    /// Null until set or until a Deserialize call creates it. The readers append to it and never
    /// clear it.
    /// </summary>
    public List<PBPlayerRankingResp.Player> Players { get; set; }

    /// <summary>
    /// The caller's own ranking row, carried separately from the list in field 2.
    /// </summary>
    public PBPlayerRankingResp.Player Mydata { get; set; }

    /// <summary>
    /// Defaults to SUCCESS (0) when no field 3 is read.
    /// </summary>
    public PBPlayerRankingResp.Status status { get; set; }

    #region 소켓통신
    /// <summary>
    /// Reports the CommandNo value as an unsigned number, the same for every instance.
    /// </summary>
    public override uint CmdNo
    {
      get { return (uint)CommandNo.COMMAND_NO; }
    }
    /// <summary>
    /// Serializes this instance into a fresh MemoryStream and returns its contents.
    /// </summary>
    public override byte[] Serializer()
    {
      using (var ms = new System.IO.MemoryStream())
      {
        Serialize(ms, this);
        // MemoryStream.ToArray still returns the written bytes after Close, so closing first does
        // not lose data.
        ms.Close();
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Reads into this same object, so Players entries from earlier calls stay in the list and new
    /// ones are appended after them.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
      return Deserialize(i_Buffer, this);
    }
    #endregion
    
  }
  
}

#endregion
