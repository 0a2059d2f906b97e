/*
 * Defines a message holding a list of ints in repeated field 1, with the same set of readers and
 * writers as the reward reply message. Each value is written unpacked, as tag 8 followed by its
 * varint, and the readers add one list entry for each tag 8 they meet. Readers stop at end of
 * stream, at a varint length prefix, or at a length the caller gives, and skip fields with any
 * other key.
 */
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System;

namespace Pb {
  [global::System.Serializable]
  public class PBMissionDailyReward : PBBase {
    /// <summary>
    /// Null on a new instance. Readers create it, and Serialize writes nothing for a null or empty
    /// list, so both encode to zero bytes.
    /// </summary>
    public List<int> RewardIdx { get; set; }
    public enum CommandNo {
      COMMAND_NO = 150100,
    }
    /// <summary>
    /// Returns 150100 from CommandNo, overriding the PBBase member.
    /// </summary>
    public override uint CmdNo {
      get { return (uint)CommandNo.COMMAND_NO; }
    }
    
    public PBMissionDailyReward() {}
    public static PBMissionDailyReward Deserialize(Stream stream) {
      var instance = new PBMissionDailyReward();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static PBMissionDailyReward DeserializeLengthDelimited(Stream stream) {
      var instance = new PBMissionDailyReward();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static PBMissionDailyReward DeserializeLength(Stream stream, int length) {
      var instance = new PBMissionDailyReward();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static PBMissionDailyReward Deserialize(byte[] buffer) {
      var instance = new PBMissionDailyReward();
      using (var ms = new MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    
    public static PBMissionDailyReward Deserialize(byte[] buffer, PBMissionDailyReward instance) {
      using (var ms = new MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads until end of stream and appends to any existing list, so reusing an instance
    /// accumulates values. Order is preserved and duplicates are kept.
    /// </summary>
    public static PBMissionDailyReward Deserialize(Stream stream, PBMissionDailyReward instance) {
      if(instance.RewardIdx == null)
        instance.RewardIdx = new List<int>();
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte) {
          default: {
            // Tag 8 is field 1 as a varint. The test sits inside default but acts as a case label.
            // A packed encoding of field 1 uses tag 10, which takes the skip path and adds no
            // values.
            if (keyByte == 8) {
              // For example, the bytes 8 3 8 7 give RewardIdx [3, 7].
              instance.RewardIdx.Add((int)ProtocolParser.ReadUInt64(stream));
              continue;
            }
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      return instance;
    }
    public static PBMissionDailyReward DeserializeLengthDelimited(Stream stream, PBMissionDailyReward instance) {
      if(instance.RewardIdx == null)
        instance.RewardIdx = new List<int>();
      // The prefix becomes an absolute end offset: a prefix of 4 read when Position is then 1
      // gives a limit of 5.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte) {
          default: {
            if (keyByte == 8) {
              instance.RewardIdx.Add((int)ProtocolParser.ReadUInt64(stream));
              continue;
            }
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      // Rejects a value that ran past the limit instead of consuming bytes that belong to what
      // follows.
      if(stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    public static PBMissionDailyReward DeserializeLength(Stream stream, int length, PBMissionDailyReward instance) {
      if(instance.RewardIdx == null)
        instance.RewardIdx = new List<int>();
      // The caller supplies the byte count, and an overrun is checked after the loop.
      long limit = stream.Position + length;
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte) {
          default: {
            if (keyByte == 8) {
              instance.RewardIdx.Add((int)ProtocolParser.ReadUInt64(stream));
              continue;
            }
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      if(stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    
    /// <summary>
    /// RewardIdx [3, 7] is written as 8 3 8 7. Negative values are sign-extended to ten-byte
    /// varints and read back through the int cast.
    /// </summary>
    public static void Serialize(Stream stream, PBMissionDailyReward instance) {
      var msInput = ProtocolParser.Stack.Pop();
      if(instance.RewardIdx != null)
        foreach (var item in instance.RewardIdx) {
          stream.WriteByte(8);
          ProtocolParser.WriteUInt64(stream, (ulong)item);
        }
      ProtocolParser.Stack.Push(msInput);
    }
      public static byte[] SerializeToBytes(PBMissionDailyReward instance) {
        using (var ms = new MemoryStream()) {
          PBMissionDailyReward.Serialize(ms, instance);
          return ms.ToArray();
        }
      }
    /// <summary>
    /// A body of 4 bytes is preceded by the prefix byte 4, matching what DeserializeLengthDelimited
    /// expects.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, PBMissionDailyReward instance) {
      byte[] buffer = PBMissionDailyReward.SerializeToBytes(instance);
      uint length = (uint)buffer.Length;
      ProtocolParser.WriteUInt32(stream, length);
      stream.Write(buffer, 0, buffer.Length);
    }

    
    public override byte[] Serializer() {
      using(MemoryStream ms = new MemoryStream()) {
        PBMissionDailyReward.Serialize(ms, this);
        ms.Close();
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Fills this object and returns it, so values from earlier buffers remain and new ones are
    /// appended.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer) {
      return PBMissionDailyReward.Deserialize(i_Buffer, this);
    }
  }
}
