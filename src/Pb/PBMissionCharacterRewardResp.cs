/*
 * Reads and writes the reply to command 150901 in protocol buffer wire format: an overall status
 * plus a repeated list of nested reward entries, each with its own status, item id, item type and
 * count. The Deserialize variants differ only in where reading stops: at the end of the stream, at
 * a varint length prefix, or at a byte count given by the caller. Serialize writes each field as a
 * key byte followed by a varint. It embeds each reward by first serializing it into a pooled
 * MemoryStream taken from ProtocolParser.Stack, so the reward's byte length can be written before
 * its bytes. Serializer, Deserializer and CmdNo are the PBBase overrides through which the
 * surrounding code sends and receives this message by command number.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
#region Messages
namespace Pb {
  #region 消息
  /// <summary>
  ///= 150901 : 角色成就系统 =
  ///  领取角色成就奖励
  ///  COMMAND_NO = 150901;
  /// </summary>
  [global::System.Serializable]
  public class PBMissionCharacterRewardResp : PBBase {
    public PBMissionCharacterRewardResp() {}

    /// <summary>
    /// Reads fields until the stream ends, so the stream must hold this message and nothing after
    /// it.
    /// </summary>
    public static PBMissionCharacterRewardResp Deserialize(global::System.IO.Stream stream)
    {
      var instance = new PBMissionCharacterRewardResp();
      Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Expects a varint byte count before the message body; the instance overload turns it into an
    /// end position and enforces it.
    /// </summary>
    public static PBMissionCharacterRewardResp DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new PBMissionCharacterRewardResp();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// The byte count comes from the caller instead of being read from the stream.
    /// </summary>
    public static PBMissionCharacterRewardResp DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new PBMissionCharacterRewardResp();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PBMissionCharacterRewardResp Deserialize(byte[] buffer)
    {
      var instance = new PBMissionCharacterRewardResp();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Fills the given instance in place and returns it: scalar fields are overwritten only where
    /// the buffer carries them, and rewards are appended to any already present.
    /// </summary>
    public static PBMissionCharacterRewardResp Deserialize(byte[] buffer, PBMissionCharacterRewardResp instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Each key byte is first matched against the two known fields. Byte 8 is field 1 with varint
    /// wire type ((1&lt;&lt;3)|0), and byte 18 is field 2, length-delimited ((2&lt;&lt;3)|2). Any
    /// other byte is decoded as a full key and its value is skipped, so unknown fields are
    /// tolerated, but field number 0 is rejected as a corrupt stream.
    /// </summary>
    public static PBMissionCharacterRewardResp Deserialize(global::System.IO.Stream stream, PBMissionCharacterRewardResp instance)
    {
      // A null list is replaced with an empty one, but an existing list is not cleared, so reusing
      // an instance keeps earlier rewards and appends the new ones.
      if (instance.RewardsList == null)
        instance.RewardsList = new List<Pb.PBMissionCharacterRewardResp.RewardItem>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        // End of stream between fields is the normal end of the message for this unbounded reader.
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 8:
            // The varint is truncated to int before the enum cast and no range check is made, so a
            // value other than SUCCESS or FAILURE is stored as is.
            instance.status = (Pb.PBMissionCharacterRewardResp.Status)(int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            // Each occurrence of field 2 adds one reward; the nested reader consumes the reward's
            // own length prefix and stops at its end.
            instance.RewardsList.Add(Pb.PBMissionCharacterRewardResp.RewardItem.DeserializeLengthDelimited(stream));
            continue;
        }
        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static PBMissionCharacterRewardResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBMissionCharacterRewardResp instance)
    {
      if (instance.RewardsList == null)
        instance.RewardsList = new List<Pb.PBMissionCharacterRewardResp.RewardItem>();
      // limit is the absolute stream position where this message ends. For example, a prefix of 6
      // that leaves Position at 10 gives a limit of 16. The stream's Position must be readable.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Landing exactly on limit ends the message; being beyond it means a value ran past the
        // declared length, which is treated as an error.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Unlike the unbounded reader, reaching end of stream before limit means the data was cut
        // short.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.status = (Pb.PBMissionCharacterRewardResp.Status)(int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.RewardsList.Add(Pb.PBMissionCharacterRewardResp.RewardItem.DeserializeLengthDelimited(stream));
            continue;
        }
        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static PBMissionCharacterRewardResp DeserializeLength(global::System.IO.Stream stream, int length, PBMissionCharacterRewardResp instance)
    {
      if (instance.RewardsList == null)
        instance.RewardsList = new List<Pb.PBMissionCharacterRewardResp.RewardItem>();
      // Same bounded loop as the length-delimited reader, with the byte count taken from the
      // caller.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.status = (Pb.PBMissionCharacterRewardResp.Status)(int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.RewardsList.Add(Pb.PBMissionCharacterRewardResp.RewardItem.DeserializeLengthDelimited(stream));
            continue;
        }
        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    /// <summary>
    /// status is always written, even when it is SUCCESS (0), so a reply with no rewards encodes as
    /// the two bytes 08 00.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, PBMissionCharacterRewardResp instance)
    {
      // The scratch stream is borrowed from the shared pool and is pushed back once all rewards
      // are written.
      var msField = ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.status);
      if (instance.RewardsList != null)
      {
        foreach (var item in instance.RewardsList)
        {
          stream.WriteByte(18);
          // Resetting the scratch stream for each reward makes its length equal to that one
          // reward's encoding.
          msField.SetLength(0);
          Pb.PBMissionCharacterRewardResp.RewardItem.Serialize(msField, item);
          // The length prefix must precede the bytes so that RewardItem.DeserializeLengthDelimited
          // can compute its limit. GetBuffer returns the whole backing array, which can be longer
          // than the data, so only length bytes are copied.
          uint length = (uint)msField.Length;
          ProtocolParser.WriteUInt32(stream, length);
          stream.Write(msField.GetBuffer(), 0, (int)length);
        }
      }
      ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(PBMissionCharacterRewardResp instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Prefixes the whole encoded message with its byte count as a varint. For example, status
    /// FAILURE with no rewards encodes as 08 01, so the output is 02 08 01.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBMissionCharacterRewardResp instance)
    {
      var data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

    public Pb.PBMissionCharacterRewardResp.Status status { get; set; }
    public List<Pb.PBMissionCharacterRewardResp.RewardItem> RewardsList { get; set; }
    
    /// <summary>
    /// Exposes COMMAND_NO, 150901, through the PBBase contract.
    /// </summary>
    public override uint CmdNo { get => (uint)Pb.PBMissionCharacterRewardResp.CommandNo.COMMAND_NO; }

      public override byte[] Serializer()
    {
      using (var m = new global::System.IO.MemoryStream())
      {
          // MemoryStream.ToArray still returns the written bytes after Close, so closing first
          // does not lose the data.
          Serialize(m, this);
          m.Close();
          return m.ToArray();
      }
    }

    /// <summary>
    /// Fills this instance rather than a new one and returns it as object; rewards from earlier
    /// calls stay in RewardsList.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
        return PBMissionCharacterRewardResp.Deserialize(i_Buffer, this);
    }
    public enum Status {
      SUCCESS = 0,
      FAILURE = 1,
    }

    public enum CommandNo : int {
      COMMAND_NO = 150901,
    }
    /// <summary>
    /// One reward entry, carried inside the parent as length-delimited field 2. Its own fields are
    /// all varints: key 8 is status, 16 is ItemId, 24 is ItemType and 32 is Num.
    /// </summary>
    [global::System.Serializable]
    public class RewardItem {
      public RewardItem() {}

      public static Pb.PBMissionCharacterRewardResp.RewardItem Deserialize(global::System.IO.Stream stream)
      {
        var instance = new Pb.PBMissionCharacterRewardResp.RewardItem();
        Deserialize(stream, instance);
        return instance;
      }

      public static Pb.PBMissionCharacterRewardResp.RewardItem DeserializeLengthDelimited(global::System.IO.Stream stream)
      {
        var instance = new Pb.PBMissionCharacterRewardResp.RewardItem();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static Pb.PBMissionCharacterRewardResp.RewardItem DeserializeLength(global::System.IO.Stream stream, int length)
      {
        var instance = new Pb.PBMissionCharacterRewardResp.RewardItem();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      public static Pb.PBMissionCharacterRewardResp.RewardItem Deserialize(byte[] buffer)
      {
        var instance = new Pb.PBMissionCharacterRewardResp.RewardItem();
        using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }

      public static Pb.PBMissionCharacterRewardResp.RewardItem Deserialize(byte[] buffer, Pb.PBMissionCharacterRewardResp.RewardItem instance)
      {
        using (var ms = new global::System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }

      /// <summary>
      /// Same key dispatch as the parent, but with four varint fields; status here uses the nested
      /// Status enum, which is separate from the parent's.
      /// </summary>
      public static Pb.PBMissionCharacterRewardResp.RewardItem Deserialize(global::System.IO.Stream stream, Pb.PBMissionCharacterRewardResp.RewardItem instance)
      {
        while (true)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          switch (keyByte)
          {
            case 8:
              instance.status = (Pb.PBMissionCharacterRewardResp.RewardItem.Status)(int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              // Reading as ulong and then casting to int undoes the sign extension done by
              // Serialize, so negative values round-trip.
              instance.ItemId = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 24:
              instance.ItemType = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 32:
              instance.Num = (int)ProtocolParser.ReadUInt64(stream);
              continue;
          }
          var key = ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }

      public static Pb.PBMissionCharacterRewardResp.RewardItem DeserializeLengthDelimited(global::System.IO.Stream stream, Pb.PBMissionCharacterRewardResp.RewardItem instance)
      {
        // When called from the parent, this reads the length that the parent's Serialize wrote in
        // front of the reward bytes.
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (true)
        {
          if (stream.Position >= limit)
          {
            if (stream.Position == limit)
              break;
            throw new ProtocolBufferException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte)
          {
            case 8:
              instance.status = (Pb.PBMissionCharacterRewardResp.RewardItem.Status)(int)ProtocolParser.ReadUInt64(stream);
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
          }
          var key = ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }

      public static Pb.PBMissionCharacterRewardResp.RewardItem DeserializeLength(global::System.IO.Stream stream, int length, Pb.PBMissionCharacterRewardResp.RewardItem instance)
      {
        long limit = stream.Position + length;
        while (true)
        {
          if (stream.Position >= limit)
          {
            if (stream.Position == limit)
              break;
            throw new ProtocolBufferException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte)
          {
            case 8:
              instance.status = (Pb.PBMissionCharacterRewardResp.RewardItem.Status)(int)ProtocolParser.ReadUInt64(stream);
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
          }
          var key = ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }

      /// <summary>
      /// All four fields are written even when zero. For example, status SUCCESS, ItemId 1001,
      /// ItemType 2 and Num 5 give 08 00 10 E9 07 18 02 20 05.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, Pb.PBMissionCharacterRewardResp.RewardItem instance)
      {
        var msField = ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.status);
        stream.WriteByte(16);
        // The cast sign-extends a negative int to 64 bits, so, for example, ItemId -1 is written
        // as a ten-byte varint.
        ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemId);
        stream.WriteByte(24);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemType);
        stream.WriteByte(32);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
        ProtocolParser.Stack.Push(msField);
      }

      public static byte[] SerializeToBytes(Pb.PBMissionCharacterRewardResp.RewardItem instance)
      {
        using (var ms = new global::System.IO.MemoryStream())
        {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }

      public static void SerializeLengthDelimited(global::System.IO.Stream stream, Pb.PBMissionCharacterRewardResp.RewardItem instance)
      {
        var data = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }

      public Pb.PBMissionCharacterRewardResp.RewardItem.Status status { get; set; }
      public int ItemId { get; set; }
      public int ItemType { get; set; }
      public int Num { get; set; }

            /// <summary>
            /// Values travel as their integer codes, and codes outside this list are kept on read
            /// without validation.
            /// </summary>
            public enum Status {
        SUCCESS = 0,
        ERROR_REWARD_RECEIVED = 1,
        ERROR_MISSION_NOT_ACHIEVED = 2,
        SUCCESS_IS_RECEIVE_BOX = 3,
        FAILURE = 4,
      }
    }
  }
    #endregion
}
#endregion Messages
#pragma warning restore 1591, 0612, 3021
#endregion Designer generated code
