/*
 * Builds and reads a protocol-buffer message that carries a list of TargetMaster values, each
 * written as its own field-1 varint with key byte 8. The PBBase overrides Serializer,
 * Deserializer, CmdNo and GetDesc route to the static Serialize and Deserialize family.
 * Deserialize(Stream, instance) reads until the stream runs out. ReadUntil instead stops at a byte
 * limit, which the length-prefixed and fixed-length readers compute. Readers append to the
 * instance's list and create it first when it is null.
 */
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Pb {
  [global::System.Serializable]
    public class PBMasterUpdateTime : PBBase {
      public enum CommandNo
      {
        COMMAND_NO = 100900,
      }
      
      public PBMasterUpdateTime() {}
      /// <summary>
      /// Starts the list with exactly one entry, so GACHA serializes to the two bytes 08 02. The
      /// parameterless constructor leaves TargetMasters null, and Serialize and GetDesc both accept
      /// that.
      /// </summary>
      public PBMasterUpdateTime(PBMasterUpdateTime.TargetMaster i_Target)
      {
        TargetMasters = new List<TargetMaster>();
        TargetMasters.Add(i_Target);
      }

      public enum TargetMaster {
        SHOP = 1,
        GACHA = 2,
        ASSET_BUNDLE = 3,
        ALL = 99,
      }

      public global::System.Collections.Generic.List<global::Pb.PBMasterUpdateTime.TargetMaster> TargetMasters { get; set; }

      public override uint CmdNo {
        get { return (uint)CommandNo.COMMAND_NO; }
      }

      public override byte[] Serializer() {
        using (MemoryStream stream = new MemoryStream()) {
          Serialize(stream, this);
          stream.Close();
          return stream.ToArray();
        }
      }

      /// <summary>
      /// Reads into this object, so decoded entries are appended to any TargetMasters already
      /// present rather than replacing them.
      /// </summary>
      public override object Deserializer(byte[] i_Buffer) {
        return Deserialize(i_Buffer, this);
      }

      public override string GetDesc() {
        // Returns the inherited NO_PARAM text for a null or empty list. Otherwise the names are
        // joined with commas, so [SHOP, ALL] gives "Targets: SHOP,ALL".
        if (CCollectionxtension.IsNullOrEmpty<TargetMaster>(TargetMasters)) {
          return NO_PARAM;
        }
        List<string> names = TargetMasters.ConvertAll<string>(target => target.ToString());
        return "Targets: " + string.Join(",", names.ToArray());
      }

      public static PBMasterUpdateTime Deserialize(Stream stream) {
        PBMasterUpdateTime instance = new PBMasterUpdateTime();
        Deserialize(stream, instance);
        return instance;
      }

      public static PBMasterUpdateTime DeserializeLengthDelimited(Stream stream) {
        PBMasterUpdateTime instance = new PBMasterUpdateTime();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static PBMasterUpdateTime DeserializeLength(Stream stream, int length) {
        PBMasterUpdateTime instance = new PBMasterUpdateTime();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      public static PBMasterUpdateTime Deserialize(byte[] buffer) {
        PBMasterUpdateTime instance = new PBMasterUpdateTime();
        using (MemoryStream stream = new MemoryStream(buffer)) {
          Deserialize(stream, instance);
        }
        return instance;
      }

      public static PBMasterUpdateTime Deserialize(byte[] buffer, PBMasterUpdateTime instance) {
        using (MemoryStream stream = new MemoryStream(buffer)) {
          Deserialize(stream, instance);
        }
        return instance;
      }

      public static PBMasterUpdateTime Deserialize(Stream stream, PBMasterUpdateTime instance) {
        if (instance.TargetMasters == null) {
          instance.TargetMasters = new List<TargetMaster>();
        }
        while (true) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1) {
            break;
          }
          // Key byte 8 is field 1 with varint wire type. The varint is cast through int, so a
          // number with no named TargetMaster member is still stored as that number. Field 1 in
          // packed form (key byte 10) does not match here and is skipped below, so its values are
          // dropped.
          if (keyByte == 8) {
            instance.TargetMasters.Add((TargetMaster)(int)ProtocolParser.ReadUInt64(stream));
            continue;
          }
          Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
          // Field number zero never occurs in valid protocol-buffer data, so it signals a
          // misaligned or corrupt stream.
          if (key.Field == 0) {
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          }
          ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }

      public static PBMasterUpdateTime DeserializeLengthDelimited(Stream stream, PBMasterUpdateTime instance) {
        if (instance.TargetMasters == null) {
          instance.TargetMasters = new List<TargetMaster>();
        }
        // The varint prefix gives the body size, and adding the position after the prefix makes it
        // an absolute end. For example, a prefix of 4 read from position 0 leaves position 1 and a
        // limit of 5.
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        return ReadUntil(stream, limit, instance);
      }

      public static PBMasterUpdateTime DeserializeLength(Stream stream, int length, PBMasterUpdateTime instance) {
        if (instance.TargetMasters == null) {
          instance.TargetMasters = new List<TargetMaster>();
        }
        long limit = stream.Position + length;
        return ReadUntil(stream, limit, instance);
      }

      private static PBMasterUpdateTime ReadUntil(Stream stream, long limit, PBMasterUpdateTime instance) {
        while (true) {
          // Landing exactly on the limit ends the message. Going beyond it means a field crossed
          // the boundary, and running out of stream before the limit raises EndOfStreamException.
          if (stream.Position >= limit) {
            if (stream.Position == limit) {
              break;
            }
            throw new ProtocolBufferException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1) {
            throw new EndOfStreamException();
          }
          if (keyByte == 8) {
            instance.TargetMasters.Add((TargetMaster)(int)ProtocolParser.ReadUInt64(stream));
            continue;
          }
          Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0) {
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          }
          ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }

      public static void Serialize(Stream stream, PBMasterUpdateTime instance) {
        MemoryStream buffer = ProtocolParser.Stack.Pop();
        if (instance.TargetMasters != null) {
          foreach (TargetMaster target in instance.TargetMasters) {
            // Each entry gets its own key byte, the unpacked repeated form the readers expect. A
            // null list writes nothing at all, giving an empty message.
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong)(int)target);
          }
        }
        ProtocolParser.Stack.Push(buffer);
      }

      public static byte[] SerializeToBytes(PBMasterUpdateTime instance) {
        using (MemoryStream stream = new MemoryStream()) {
          Serialize(stream, instance);
          return stream.ToArray();
        }
      }

      public static void SerializeLengthDelimited(Stream stream, PBMasterUpdateTime instance) {
        // Serializes into a separate array first because the varint length prefix must be known
        // before the body is written.
        byte[] data = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
  }

}
