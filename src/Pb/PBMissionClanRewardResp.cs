/*
 * Defines a reply message that carries a status code and a list of reward items, with readers and
 * writers for the protocol buffer wire format. Each reader parses tag bytes in a loop. A one-byte
 * tag selects a known field, and any other tag is decoded as a full key and its field is skipped.
 * The three readers differ only in where they stop: at end of stream, at a varint length prefix,
 * or at a length the caller gives. Writers emit the status first, then one length-prefixed record
 * per reward item, measuring each item in a scratch MemoryStream borrowed from
 * ProtocolParser.Stack. RewardItem repeats the same pattern for its four varint fields.
 */
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System;

namespace Pb {
  [global::System.Serializable]
  public class PBMissionClanRewardResp : PBBase {
    /// <summary>
    /// Status travels as a varint under field 1. Decoding casts the number straight to the enum, so
    /// a value outside these three is kept as a bare number rather than rejected.
    /// </summary>
    public enum Status {
      SUCCESS=0,
      FAILURE=1,
      ERROR_CLAN_ARRIVAL_DATE=2,
    }
    /// <summary>
    /// Stays SUCCESS (0) when the field is absent from the input.
    /// </summary>
    public Status status {get;set;}
    /// <summary>
    /// Null on a new instance. The stream readers create it before reading, and Serialize treats
    /// null as an empty list.
    /// </summary>
    public List<RewardItem> RewardsList { get; set; }
    public enum CommandNo {
      COMMAND_NO = 150301,
    }
    /// <summary>
    /// Returns 150301 from CommandNo, overriding the PBBase member.
    /// </summary>
    public override uint CmdNo {
      get { return (uint)CommandNo.COMMAND_NO; }
    }
    
    public PBMissionClanRewardResp() {}
    public static PBMissionClanRewardResp Deserialize(Stream stream) {
      var instance = new PBMissionClanRewardResp();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static PBMissionClanRewardResp DeserializeLengthDelimited(Stream stream) {
      var instance = new PBMissionClanRewardResp();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static PBMissionClanRewardResp DeserializeLength(Stream stream, int length) {
      var instance = new PBMissionClanRewardResp();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    /// <summary>
    /// An empty buffer yields an instance with status SUCCESS and an empty RewardsList.
    /// </summary>
    public static PBMissionClanRewardResp Deserialize(byte[] buffer) {
      var instance = new PBMissionClanRewardResp();
      using (var ms = new MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    
    public static PBMissionClanRewardResp Deserialize(byte[] buffer, PBMissionClanRewardResp instance) {
      using (var ms = new MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads until ReadByte returns -1, so the stream must hold this message and nothing after it.
    /// An existing list is kept. Reading into a reused instance therefore appends items to those
    /// already present, while status is overwritten.
    /// </summary>
    public static PBMissionClanRewardResp Deserialize(Stream stream, PBMissionClanRewardResp instance) {
      if(instance.RewardsList == null)
        instance.RewardsList = new List<RewardItem>();
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte) {
          // Tag 8 is field 1 with wire type 0 (varint): 1 << 3 | 0.
          case 8:
            instance.status = (Status)ProtocolParser.ReadUInt64(stream);
            continue;
          // Tag 18 is field 2 with wire type 2: 2 << 3 | 2. Each occurrence carries one RewardItem
          // prefixed by its byte length, and items are appended in the order they appear.
          case 18:
            instance.RewardsList.Add(Pb.PBMissionClanRewardResp.RewardItem.DeserializeLengthDelimited(stream));
            continue;
          // Any tag other than the single-byte known ones, including multi-byte keys, is decoded
          // as a full key and its payload skipped, so unknown fields are ignored. Field number 0
          // cannot occur in valid data and aborts the read.
          default: {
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
    public static PBMissionClanRewardResp DeserializeLengthDelimited(Stream stream, PBMissionClanRewardResp instance) {
      if(instance.RewardsList == null)
        instance.RewardsList = new List<RewardItem>();
      // The varint prefix counts the bytes after itself. Adding the current Position turns it into
      // an absolute end offset: a prefix of 6 read when Position is then 1 gives a limit of 7. The
      // stream must report Position.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        // Reaching end of stream before the limit is an error here, because the prefix promised
        // more bytes.
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte) {
          case 8:
            instance.status = (Status)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.RewardsList.Add(Pb.PBMissionClanRewardResp.RewardItem.DeserializeLengthDelimited(stream));
            continue;
          default: {
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      // A field that straddles the limit leaves Position beyond it. This check rejects that case
      // instead of silently consuming bytes that belong to what follows.
      if(stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    public static PBMissionClanRewardResp DeserializeLength(Stream stream, int length, PBMissionClanRewardResp instance) {
      if(instance.RewardsList == null)
        instance.RewardsList = new List<RewardItem>();
      // Works like the length-delimited reader, except the caller supplies the byte count instead
      // of it being read from the stream.
      long limit = stream.Position + length;
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte) {
          case 8:
            instance.status = (Status)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.RewardsList.Add(Pb.PBMissionClanRewardResp.RewardItem.DeserializeLengthDelimited(stream));
            continue;
          default: {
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
    /// Status is written even when it is SUCCESS (0), so the output always starts with byte 8
    /// followed by the status varint.
    /// </summary>
    public static void Serialize(Stream stream, PBMissionClanRewardResp instance) {
      // Scratch stream taken from a shared pool and pushed back at the end. If
      // RewardItem.Serialize throws, it is not returned.
      var msInput = ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
      if(instance.RewardsList != null)
        foreach (var item in instance.RewardsList) {
          stream.WriteByte(18);
          // Truncating resets the shared scratch stream, so each measured size covers only the
          // current item.
          msInput.SetLength(0);
          RewardItem.Serialize(msInput, item);
          uint size = (uint)msInput.Length;
          ProtocolParser.WriteUInt32(stream, size);
          // GetBuffer exposes the whole internal array, which can be longer than the data, so only
          // Length bytes are copied.
          stream.Write(msInput.GetBuffer(), 0, (int)msInput.Length);
        }
      ProtocolParser.Stack.Push(msInput);
    }
      /// <summary>
      /// Returns the bare body, with no length prefix.
      /// </summary>
      public static byte[] SerializeToBytes(PBMissionClanRewardResp instance) {
        using (var ms = new MemoryStream()) {
          PBMissionClanRewardResp.Serialize(ms, instance);
          return ms.ToArray();
        }
      }
    /// <summary>
    /// Serializes to an array first so the length is known before it is written. A 5-byte body
    /// produces the prefix byte 5 followed by those 5 bytes, which DeserializeLengthDelimited reads
    /// back.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, PBMissionClanRewardResp instance) {
      byte[] buffer = PBMissionClanRewardResp.SerializeToBytes(instance);
      uint length = (uint)buffer.Length;
      ProtocolParser.WriteUInt32(stream, length);
      stream.Write(buffer, 0, buffer.Length);
    }

    
    /// <summary>
    /// MemoryStream.ToArray still returns the contents after Close, so calling Close first loses
    /// nothing.
    /// </summary>
    public override byte[] Serializer() {
      using(MemoryStream ms = new MemoryStream()) {
        PBMissionClanRewardResp.Serialize(ms, this);
        ms.Close();
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Fills this object rather than a new one and returns it. Calling it twice on the same
    /// instance appends the reward items from both buffers.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer) {
      return PBMissionClanRewardResp.Deserialize(i_Buffer, this);
    }
    [global::System.Serializable]
    public class RewardItem {
      /// <summary>
      /// Independent of the outer message's Status, which numbers its values differently.
      /// </summary>
      public enum Status {
        SUCCESS=0,
        ERROR_REWARD_RECEIVED=1,
        ERROR_MISSION_NOT_ACHIEVED=2,
        SUCCESS_IS_RECEIVE_BOX=3,
        FAILURE=4,
      }
      public Status status {get;set;}
      
      public int ItemId {get;set;}
      
      public int ItemType {get;set;}
      
      public int Num {get;set;}
      
      
      public RewardItem() {}
      public static RewardItem Deserialize(Stream stream) {
        var instance = new RewardItem();
        Deserialize(stream, instance);
        return instance;
      }
      
      public static RewardItem DeserializeLengthDelimited(Stream stream) {
        var instance = new RewardItem();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }
      
      public static RewardItem DeserializeLength(Stream stream, int length) {
        var instance = new RewardItem();
        DeserializeLength(stream, length, instance);
        return instance;
      }
      
      public static RewardItem Deserialize(byte[] buffer) {
        var instance = new RewardItem();
        using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
        return instance;
      }
      
      public static RewardItem Deserialize(byte[] buffer, RewardItem instance) {
        using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
        return instance;
      }
      
      /// <summary>
      /// Uses the same stop rule as the outer unbounded reader. Fields missing from the input keep
      /// their current values, which are 0 on a new instance.
      /// </summary>
      public static RewardItem Deserialize(Stream stream, RewardItem instance) {
        while (true) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          switch (keyByte) {
            case 8:
              instance.status = (Status)ProtocolParser.ReadUInt64(stream);
              continue;
            // Tags 16, 24 and 32 are fields 2, 3 and 4 as varints (n << 3).
            case 16:
              // The varint is read as 64 bits and truncated to int. A negative value written by
              // Serialize, such as -1 sent as 0xFFFFFFFFFFFFFFFF, truncates back to -1.
              instance.ItemId = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 24:
              instance.ItemType = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 32:
              instance.Num = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            default: {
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
      public static RewardItem DeserializeLengthDelimited(Stream stream, RewardItem instance) {
        // The prefix is converted to an absolute end offset, as in the outer reader.
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (stream.Position < limit) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.status = (Status)ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.ItemId = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 24:
              instance.ItemType = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 32:
              instance.Num = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            default: {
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
      public static RewardItem DeserializeLength(Stream stream, int length, RewardItem instance) {
      // The caller gives the byte count, and a field that overruns it is rejected after the loop.
      long limit = stream.Position + length;
      while (stream.Position < limit) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.status = (Status)ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.ItemId = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 24:
              instance.ItemType = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 32:
              instance.Num = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            default: {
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
      /// All four fields are always written, zeros included. The ulong cast sign-extends a negative
      /// int, so such a value costs ten bytes.
      /// </summary>
      public static void Serialize(Stream stream, RewardItem instance) {
        var msInput = ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
        stream.WriteByte(16);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemId);
        stream.WriteByte(24);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemType);
        stream.WriteByte(32);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
        ProtocolParser.Stack.Push(msInput);
      }
        public static byte[] SerializeToBytes(RewardItem instance) {
          using (var ms = new MemoryStream()) {
            RewardItem.Serialize(ms, instance);
            return ms.ToArray();
          }
        }
      /// <summary>
      /// Writes the same bytes the outer Serialize places after each tag 18: a varint length, then
      /// the item body.
      /// </summary>
      public static void SerializeLengthDelimited(Stream stream, RewardItem instance) {
        byte[] buffer = RewardItem.SerializeToBytes(instance);
        uint length = (uint)buffer.Length;
        ProtocolParser.WriteUInt32(stream, length);
        stream.Write(buffer, 0, buffer.Length);
      }
    }
  }
    
}
