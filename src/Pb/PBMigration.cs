/*
 * Carries three UTF-8 strings, Password, MigrationCode and Uiid, as protocol-buffer fields 1, 2
 * and 3 (key bytes 10, 18 and 26). Serialize refuses a null in any of them. The readers accept
 * messages with fields missing and leave those properties unchanged. As in the other message
 * classes, Deserialize(Stream, instance) reads to end of stream, while ReadUntil stops at a byte
 * limit set by the length-prefixed or fixed-length entry points.
 */
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Pb {
  [global::System.Serializable]
  public class PBMigration : PBBase  {
    public enum CommandNo
    {
      COMMAND_NO = 100310
    }
    public PBMigration() {}

    /// <summary>
    /// Left null by the constructor. It must be set before serializing, as must the two strings
    /// below.
    /// </summary>
    private string _Password;
    public string Password {
      get { return _Password; }
      set { _Password = value;}
    }

    private string _MigrationCode;
    public string MigrationCode {
      get { return _MigrationCode; }
      set { _MigrationCode = value; }
    }

    private string _Uiid;
    public string Uiid {
      get { return _Uiid; }
      set { _Uiid = value; }
    }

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
    /// Decodes into this object, overwriting only the fields the buffer contains and keeping
    /// earlier values for the rest.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer) {
      return Deserialize(i_Buffer, this);
    }

    public override string GetDesc() {
      // Masks any non-empty password as four asterisks and shows nothing for null or empty. A null
      // code or UIID concatenates as empty text. For example, "abc", "X1", "u" gives "PW: ****
      // Code: X1 UIID: u" plus a newline.
      return "PW: " + (string.IsNullOrEmpty(Password) ? "" : "****") + " Code: " + MigrationCode + " UIID: " + Uiid + "\n";
    }

    public static PBMigration Deserialize(Stream stream) {
      PBMigration instance = new PBMigration();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBMigration DeserializeLengthDelimited(Stream stream) {
      PBMigration instance = new PBMigration();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBMigration DeserializeLength(Stream stream, int length) {
      PBMigration instance = new PBMigration();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PBMigration Deserialize(byte[] buffer) {
      PBMigration instance = new PBMigration();
      using (MemoryStream stream = new MemoryStream(buffer)) {
        Deserialize(stream, instance);
      }
      return instance;
    }

    public static PBMigration Deserialize(byte[] buffer, PBMigration instance) {
      using (MemoryStream stream = new MemoryStream(buffer)) {
        Deserialize(stream, instance);
      }
      return instance;
    }

    public static PBMigration Deserialize(Stream stream, PBMigration instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          break;
        }
        switch (keyByte) {
        // Each string field is wire type 2, so ReadString takes a varint byte count followed by
        // that many bytes. A repeated field keeps its last value.
        case 10:
          instance.Password = ProtocolParser.ReadString(stream);
          continue;
        case 18:
          instance.MigrationCode = ProtocolParser.ReadString(stream);
          continue;
        case 26:
          instance.Uiid = ProtocolParser.ReadString(stream);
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

    public static PBMigration DeserializeLengthDelimited(Stream stream, PBMigration instance) {
      // The prefix is relative, so the limit is its value plus the position just after it.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }

    public static PBMigration DeserializeLength(Stream stream, int length, PBMigration instance) {
      long limit = stream.Position + length;
      return ReadUntil(stream, limit, instance);
    }

    private static PBMigration ReadUntil(Stream stream, long limit, PBMigration instance) {
      while (true) {
        // Ending exactly on the limit is the only normal exit. Reading past it, or running out of
        // stream first, both throw.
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
        switch (keyByte) {
        case 10:
          instance.Password = ProtocolParser.ReadString(stream);
          continue;
        case 18:
          instance.MigrationCode = ProtocolParser.ReadString(stream);
          continue;
        case 26:
          instance.Uiid = ProtocolParser.ReadString(stream);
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

    public static void Serialize(Stream stream, PBMigration instance) {
      MemoryStream buffer = ProtocolParser.Stack.Pop();
      // Each null check sits just before its own field. If MigrationCode or Uiid is null, the
      // earlier fields are already in the stream when the exception is thrown.
      if (instance.Password == null) {
        throw new global::System.ArgumentNullException("Password", "Required by proto specification.");
      }
      stream.WriteByte(10);
      // Writes a varint byte count, then the UTF-8 bytes, so an empty password becomes the two
      // bytes 0A 00.
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Password));
      if (instance.MigrationCode == null) {
        throw new global::System.ArgumentNullException("MigrationCode", "Required by proto specification.");
      }
      stream.WriteByte(18);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.MigrationCode));
      if (instance.Uiid == null) {
        throw new global::System.ArgumentNullException("Uiid", "Required by proto specification.");
      }
      stream.WriteByte(26);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Uiid));
      ProtocolParser.Stack.Push(buffer);
    }

    public static byte[] SerializeToBytes(PBMigration instance) {
      using (MemoryStream stream = new MemoryStream()) {
        Serialize(stream, instance);
        return stream.ToArray();
      }
    }

    public static void SerializeLengthDelimited(Stream stream, PBMigration instance) {
      // The body is built in its own array first so its length can precede it as a varint.
      byte[] data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }
}
