/*
 * Encodes and decodes a battle result message in protocol buffer wire format: a varint result as
 * field 1, then repeated player-score submessages for team A (field 2) and team B (field 3). The
 * nested PlayerScore carries a varint player id (field 1) and score (field 2), and has the same
 * set of static readers and writers. The outer readers hand each team entry to
 * PlayerScore.DeserializeLengthDelimited. The outer writer frames each entry itself with a length
 * prefix, measured in a scratch stream borrowed from the parser's shared Stack. The PBBase
 * overrides give the command number, a text description, and byte-array conversion that reads into
 * and writes from the current object.
 */
using Pb;
using System.Collections.Generic;
using System.IO;
namespace Pb {

  [global::System.Serializable]
  public class PBUSTeamInfo : PBBase {
    public PBUSTeamInfo() {}
    
    /// <summary>
    /// Stored as a field 1 varint. The decoders cast the number they read straight to this type,
    /// with no check that it matches one of these three names.
    /// </summary>
    public enum BattleResult {
      WIN_TEAM_A = 0,
      WIN_TEAM_B = 1,
      DRAW = 2,
    }
    
    /// <summary>
    /// CmdNo returns this value as a uint.
    /// </summary>
    public enum CommandNo {
      COMMAND_NO = 600420,
    }
    
    /// <summary>
    /// One player's entry in a team list, written as field 1 PlayerId and field 2 Score, both
    /// varints. Inside the outer message it appears as a length-prefixed submessage.
    /// </summary>
    [global::System.Serializable]
    public class PlayerScore {
      public PlayerScore() {}
      public long PlayerId {
        get;
        set;
      }
      public int Score {
        get;
        set;
      }
      /// <summary>
      /// Reads fields until the stream ends, so the stream must hold one PlayerScore and nothing
      /// after it.
      /// </summary>
      public static PlayerScore Deserialize(Stream stream) {
        var instance = new PlayerScore();
        Deserialize(stream, instance);
        
        return instance;
      }
      public static PlayerScore DeserializeLengthDelimited(Stream stream) {
        var instance = new PlayerScore();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }
      public static PlayerScore DeserializeLength(Stream stream, int length) {
        var instance = new PlayerScore();
        DeserializeLength(stream, length, instance);
        return instance;
      }
      /// <summary>
      /// Wraps the whole array in a MemoryStream, so the entire buffer is taken as one message.
      /// </summary>
      public static PlayerScore Deserialize(byte[] buffer) {
        var instance = new PlayerScore();
        using(var ms = new MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }
      /// <summary>
      /// Fills the caller's instance, so fields absent from the buffer keep whatever values the
      /// instance already had.
      /// </summary>
      public static PlayerScore Deserialize(byte[] buffer, PlayerScore instance) {
        using(var ms = new MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }
      /// <summary>
      /// Tag bytes are protocol buffer keys (field number shifted left three bits, plus wire type 0
      /// for varint): 8 is field 1 and 16 is field 2. Any other byte is decoded as a full key and
      /// its value is skipped. Unknown fields, and known fields with another wire type, are
      /// therefore ignored.
      /// </summary>
      public static PlayerScore Deserialize(Stream stream, PlayerScore instance) {
        while (true) {
            int field = stream.ReadByte();
            switch (field) {
              // -1 means end of stream. This break leaves only the switch; the break after the
              // switch then ends the loop.
              case -1: break;
              case 8:
                instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              case 16:
                // A negative score is written as a sign-extended 64-bit varint. The cast back to
                // int keeps the low 32 bits, so -1 reads back as -1.
                instance.Score = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              default:
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
                // Field 0 cannot occur in valid data, so it is taken as a sign of a misaligned or
                // corrupt stream.
                if (key.Field == 0)
                  throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
          }
          break;
        }
        
        return instance;
      }
      public static PlayerScore DeserializeLengthDelimited(Stream stream, PlayerScore instance) {
        // The varint length prefix plus the current Position gives the absolute end of this
        // message, so the stream must report Position. Example: a prefix of 4 read with Position
        // then at 10 gives limit 14.
        long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
    limit += stream.Position;
    while (true) {
      // Stopping exactly at limit ends the message. A field that ran past it means the prefix and
      // the content disagree, which is an error.
      if (stream.Position >= limit) {
          if (stream.Position == limit) {
            break;
          } else {
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
          } 
      }
      int field = stream.ReadByte();
      switch (field) {
              // Unlike the unframed reader, reaching the end of the stream before limit is an
              // error.
              case -1: throw new System.IO.EndOfStreamException();
              case 8:
                instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              case 16:
                instance.Score = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              default:
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
                if (key.Field == 0)
                  throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
          }
        }
        
        return instance;
      }
      /// <summary>
      /// Works like the length-prefixed reader, but the byte count comes from the caller rather
      /// than from the stream.
      /// </summary>
      public static PlayerScore DeserializeLength(Stream stream, int length, PlayerScore instance) {
        long limit = stream.Position + length;
        while (true) {
          if (stream.Position >= limit) {
              if (stream.Position == limit) {
                break;
              } else {
                  throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
              }
          }
            int field = stream.ReadByte();
            switch (field) {
              case -1: throw new System.IO.EndOfStreamException();
              case 8:
                instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              case 16:
                instance.Score = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              default:
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
                if (key.Field == 0)
                  throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
          }
        }
        
        return instance;
      }
      /// <summary>
      /// Both fields are written every time, even when zero. Example: PlayerId 5 and Score 3 give
      /// the bytes 8, 5, 16, 3.
      /// </summary>
      public static void Serialize(Stream stream, PlayerScore instance) {
        var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
        stream.WriteByte(16);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Score);
        SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
      }
      public static byte[] SerializeToBytes(PlayerScore instance) {
        using(var ms = new MemoryStream()) {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }
      
      /// <summary>
      /// Serializes to a temporary array first, so the length is known before the prefix is
      /// written. With the example above, this writes 4 followed by the four bytes.
      /// </summary>
      public static void SerializeLengthDelimited(Stream stream, PlayerScore instance) {
        byte[] buffer = SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
        stream.Write(buffer, 0, buffer.Length);
      }
    }
    
    /// <summary>
    /// Field 1, which Serialize writes even when it holds WIN_TEAM_A (0).
    /// </summary>
    public Pb.PBUSTeamInfo.BattleResult battle_result {
      get;
      set;
    }
    
    /// <summary>
    /// Field 2 entries. This may be null on a new object; the readers then create the list, and
    /// Serialize writes no team A entries.
    /// </summary>
    public List<Pb.PBUSTeamInfo.PlayerScore> TeamAPlayers {
      get;
      set;
    }
    
    /// <summary>
    /// Field 3, handled the same way as TeamAPlayers.
    /// </summary>
    public List<Pb.PBUSTeamInfo.PlayerScore> TeamBPlayers {
      get;
      set;
    }
    
    public static PBUSTeamInfo Deserialize(Stream stream) {
      var instance = new PBUSTeamInfo();
      Deserialize(stream, instance);
      
      return instance;
    }
    public static PBUSTeamInfo DeserializeLengthDelimited(Stream stream) {
      var instance = new PBUSTeamInfo();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static PBUSTeamInfo DeserializeLength(Stream stream, int length) {
      var instance = new PBUSTeamInfo();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    public static PBUSTeamInfo Deserialize(byte[] buffer) {
      var instance = new PBUSTeamInfo();
      using(var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static PBUSTeamInfo Deserialize(byte[] buffer, PBUSTeamInfo instance) {
      using(var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Existing lists are kept and appended to. Decoding into an object that already holds players
    /// adds the new ones after them rather than replacing them. Tag 18 is field 2 and tag 26 is
    /// field 3, both with wire type 2 (length-delimited).
    /// </summary>
    public static PBUSTeamInfo Deserialize(Stream stream, PBUSTeamInfo instance) {
      if(instance.TeamAPlayers == null)
        instance.TeamAPlayers = new List<Pb.PBUSTeamInfo.PlayerScore>();
      if(instance.TeamBPlayers == null)
        instance.TeamBPlayers = new List<Pb.PBUSTeamInfo.PlayerScore>();
      while (true) {
          int field = stream.ReadByte();
          switch (field) {
            case -1: break;
            case 8:
              // If field 1 appears more than once, each read overwrites the last, so the final one
              // wins.
              instance.battle_result = (Pb.PBUSTeamInfo.BattleResult)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 18:
              // Each tag 18 or 26 is followed by one length-prefixed PlayerScore, and each
              // occurrence adds one entry, so list order follows stream order.
              instance.TeamAPlayers.Add(Pb.PBUSTeamInfo.PlayerScore.DeserializeLengthDelimited(stream));
              continue;
            case 26:
              instance.TeamBPlayers.Add(Pb.PBUSTeamInfo.PlayerScore.DeserializeLengthDelimited(stream));
              continue;
            default:
              SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
              if (key.Field == 0)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
        }
        break;
      }
      
      return instance;
    }
    /// <summary>
    /// The lists are prepared before the limit is read, so even a zero-length message leaves both
    /// lists non-null and empty.
    /// </summary>
    public static PBUSTeamInfo DeserializeLengthDelimited(Stream stream, PBUSTeamInfo instance) {
      if(instance.TeamAPlayers == null)
        instance.TeamAPlayers = new List<Pb.PBUSTeamInfo.PlayerScore>();
      if(instance.TeamBPlayers == null)
        instance.TeamBPlayers = new List<Pb.PBUSTeamInfo.PlayerScore>();
      // As in PlayerScore, limit is the absolute Position where this message ends. A nested player
      // read that overshoots it makes the check below throw.
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
    limit += stream.Position;
    while (true) {
      if (stream.Position >= limit) {
          if (stream.Position == limit) {
            break;
          } else {
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
          } 
      }
      int field = stream.ReadByte();
      switch (field) {
              case -1: throw new System.IO.EndOfStreamException();
              case 8:
                instance.battle_result = (Pb.PBUSTeamInfo.BattleResult)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              case 18:
                instance.TeamAPlayers.Add(Pb.PBUSTeamInfo.PlayerScore.DeserializeLengthDelimited(stream));
                continue;
              case 26:
                instance.TeamBPlayers.Add(Pb.PBUSTeamInfo.PlayerScore.DeserializeLengthDelimited(stream));
                continue;
              default:
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
                if (key.Field == 0)
                  throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
          }
        }
        
        return instance;
      }
      /// <summary>
      /// Uses a caller-given byte count as the bound instead of reading a prefix.
      /// </summary>
      public static PBUSTeamInfo DeserializeLength(Stream stream, int length, PBUSTeamInfo instance) {
        if(instance.TeamAPlayers == null)
          instance.TeamAPlayers = new List<Pb.PBUSTeamInfo.PlayerScore>();
        if(instance.TeamBPlayers == null)
          instance.TeamBPlayers = new List<Pb.PBUSTeamInfo.PlayerScore>();
        long limit = stream.Position + length;
        while (true) {
          if (stream.Position >= limit) {
              if (stream.Position == limit) {
                break;
              } else {
                  throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
              }
          }
            int field = stream.ReadByte();
            switch (field) {
              case -1: throw new System.IO.EndOfStreamException();
              case 8:
                instance.battle_result = (Pb.PBUSTeamInfo.BattleResult)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              case 18:
                instance.TeamAPlayers.Add(Pb.PBUSTeamInfo.PlayerScore.DeserializeLengthDelimited(stream));
                continue;
              case 26:
                instance.TeamBPlayers.Add(Pb.PBUSTeamInfo.PlayerScore.DeserializeLengthDelimited(stream));
                continue;
              default:
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
                if (key.Field == 0)
                  throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
          }
        }
        
        return instance;
      }
      /// <summary>
      /// Borrows a scratch MemoryStream from the parser's shared Stack and pushes it back after
      /// both lists are written, so the pop and push must stay paired.
      /// </summary>
      public static void Serialize(Stream stream, PBUSTeamInfo instance) {
        var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.battle_result);
        if(instance.TeamAPlayers != null)
          {
            foreach(Pb.PBUSTeamInfo.PlayerScore instanceTeamAPlayers in instance.TeamAPlayers)
            {
              // Each player is first serialized into the cleared scratch stream to learn its size.
              // Then the tag, the size as a varint, and only the first size bytes of the scratch
              // buffer are written, because GetBuffer can return a larger array. Example: PlayerId
              // 5 and Score 3 yield 18, 4, 8, 5, 16, 3.
              stream.WriteByte(18);
              msField.SetLength(0);
              Pb.PBUSTeamInfo.PlayerScore.Serialize(msField, instanceTeamAPlayers);
              uint sizeTeamAPlayers = (uint)msField.Length;
              SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizeTeamAPlayers);
              stream.Write(msField.GetBuffer(), 0, (int)sizeTeamAPlayers);
            }
          }
        // Team B uses the same framing, under tag 26.
        if(instance.TeamBPlayers != null)
          {
            foreach(Pb.PBUSTeamInfo.PlayerScore instanceTeamBPlayers in instance.TeamBPlayers)
            {
              stream.WriteByte(26);
              msField.SetLength(0);
              Pb.PBUSTeamInfo.PlayerScore.Serialize(msField, instanceTeamBPlayers);
              uint sizeTeamBPlayers = (uint)msField.Length;
              SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, sizeTeamBPlayers);
              stream.Write(msField.GetBuffer(), 0, (int)sizeTeamBPlayers);
            }
          }
        SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
      }
      public static byte[] SerializeToBytes(PBUSTeamInfo instance) {
        using(var ms = new MemoryStream()) {
          Serialize(ms, instance);
          return ms.ToArray();
        }
        
      }
      
      /// <summary>
      /// Encodes to a full array first so the outer length prefix can come before the body.
      /// </summary>
      public static void SerializeLengthDelimited(Stream stream, PBUSTeamInfo instance) {
        byte[] buffer = SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
        stream.Write(buffer, 0, buffer.Length);
      }
      /// <summary>
      /// Returns COMMAND_NO (600420) as a uint for PBBase.
      /// </summary>
      public override uint CmdNo {
          get { return (uint)CommandNo.COMMAND_NO; }
      }
      /// <summary>
      /// Builds a log-style line: the result, then each team A player, a newline, each team B
      /// player and a final newline. Example: result DRAW, team A with one player 7 scoring 10, and
      /// team B empty give "Result: DRAW ID: 7 Score : 10" followed by two newlines.
      /// </summary>
      public override string GetDesc() {
          var tSBN = new System.Text.StringBuilder();
          tSBN.Append("Result: " + battle_result);
          if (TeamAPlayers.HasContents()) {
              foreach (var player in TeamAPlayers) {
                  tSBN.Append(" ID: " + player.PlayerId + " Score : " + player.Score);
              }
          }
          tSBN.Append("\n");
          if (TeamBPlayers.HasContents()) {
              foreach (var player in TeamBPlayers) {
                  tSBN.Append(" ID: " + player.PlayerId + " Score : " + player.Score);
              }
          }
          tSBN.Append("\n");
          return tSBN.ToString();
      }

      /// <summary>
      /// MemoryStream.ToArray still returns the written bytes after Close, so the result holds the
      /// full encoding.
      /// </summary>
      public override byte[] Serializer() {
          using (var ms = new MemoryStream()) {
              Serialize(ms, this);
              ms.Close();
              return ms.ToArray();
          }
      }

      /// <summary>
      /// Reads into this object, so team lists that already hold players are appended to, not
      /// cleared. The return value is this same object.
      /// </summary>
      public override object Deserializer(byte[] i_Buffer) {
          return Deserialize(i_Buffer, this);
      }

  }
  
}
