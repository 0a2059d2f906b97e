/*
 * Reads and writes the message for command 150300, whose only content is a list of int reward
 * indexes sent as repeated field 1 varints. The Deserialize variants differ only in where reading
 * stops: at the end of the stream, at a varint length prefix, or at a byte count given by the
 * caller. All of them append to RewardIdx. Serialize writes one key byte and one varint per entry.
 * Serializer, Deserializer and CmdNo connect the message to the PBBase contract.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
#region Messages
namespace Pb {
  #region 消息
  /// <summary>
  ///= 150300 : 军团成就 =
  ///  领取军团成就奖励
  ///  COMMAND_NO = 150300;
  /// </summary>
  [global::System.Serializable]
  public class PBMissionClanReward : PBBase {
    public PBMissionClanReward() {}

    public static PBMissionClanReward Deserialize(global::System.IO.Stream stream)
    {
      var instance = new PBMissionClanReward();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBMissionClanReward DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new PBMissionClanReward();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBMissionClanReward DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new PBMissionClanReward();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PBMissionClanReward Deserialize(byte[] buffer)
    {
      var instance = new PBMissionClanReward();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static PBMissionClanReward Deserialize(byte[] buffer, PBMissionClanReward instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static PBMissionClanReward Deserialize(global::System.IO.Stream stream, PBMissionClanReward instance)
    {
      // An existing list is kept and appended to, so reusing an instance accumulates indexes
      // across calls.
      if (instance.RewardIdx == null)
        instance.RewardIdx = new List<int>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Only key byte 8 (field 1, varint wire type) is read as an index; any other key,
        // including field 1 with another wire type, is decoded and skipped.
        if (keyByte == 8)
        {
          // The value is truncated to int, and a negative index written by Serialize comes back
          // unchanged because the cast reverses the sign extension.
          instance.RewardIdx.Add((int)ProtocolParser.ReadUInt64(stream));
          continue;
        }
        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static PBMissionClanReward DeserializeLengthDelimited(global::System.IO.Stream stream, PBMissionClanReward instance)
    {
      if (instance.RewardIdx == null)
        instance.RewardIdx = new List<int>();
      // limit is the absolute end position of the message; for example, a prefix of 4 read with
      // Position then at 20 gives 24. Reading past it throws, and reaching end of stream before it
      // throws too.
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
        if (keyByte == 8)
        {
          instance.RewardIdx.Add((int)ProtocolParser.ReadUInt64(stream));
          continue;
        }
        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static PBMissionClanReward DeserializeLength(global::System.IO.Stream stream, int length, PBMissionClanReward instance)
    {
      if (instance.RewardIdx == null)
        instance.RewardIdx = new List<int>();
      // The caller supplies the byte count; otherwise the loop matches the length-delimited
      // reader.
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
        if (keyByte == 8)
        {
          instance.RewardIdx.Add((int)ProtocolParser.ReadUInt64(stream));
          continue;
        }
        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static void Serialize(global::System.IO.Stream stream, PBMissionClanReward instance)
    {
      var msField = ProtocolParser.Stack.Pop();
      // A null list and an empty list both write nothing, so both decode back to an empty list;
      // for example, [3, 7] encodes as 08 03 08 07.
      if (instance.RewardIdx != null)
      {
        foreach (var rewardIdx in instance.RewardIdx)
        {
          stream.WriteByte(8);
          ProtocolParser.WriteUInt64(stream, (ulong)rewardIdx);
        }
      }
      ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(PBMissionClanReward instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Prefixes the encoding with its length as a varint; for example, [3, 7] becomes 04 08 03 08
    /// 07.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBMissionClanReward instance)
    {
      var data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

      public enum CommandNo : int {
      COMMAND_NO = 150300,
    }
    public List<int> RewardIdx { get; set; }

    /// <summary>
    /// Exposes COMMAND_NO, 150300, through the PBBase contract.
    /// </summary>
    public override uint CmdNo { get => (uint)Pb.PBMissionClanReward.CommandNo.COMMAND_NO; }

    public override byte[] Serializer()
    {
      using (var m = new global::System.IO.MemoryStream())
      {
        // MemoryStream.ToArray still returns the written bytes after Close.
        Serialize(m, this);
        m.Close();
        return m.ToArray();
      }
    }

    /// <summary>
    /// Fills and returns this instance, so indexes from earlier calls stay in front of the newly
    /// read ones.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
        return PBMissionClanReward.Deserialize(i_Buffer, this);
    }
  }

  #endregion
  
}

#endregion Messages
#pragma warning restore 1591, 0612, 3021
#endregion Designer generated code
