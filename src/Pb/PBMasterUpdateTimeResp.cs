/*
 * Encodes and decodes a reply that pairs a Status with a list of nested Table records, each
 * holding an UpdateTable kind and a long UpdateTime. On the wire the status is field 1 (key byte
 * 8), and every table is field 2 (key byte 18), written as a length-prefixed embedded message. The
 * outer readers hand each field-2 body to Table.DeserializeLengthDelimited, which reads only up to
 * that body's length and returns with the stream at the next outer key. Writers go the other way:
 * they serialize each Table into a pooled buffer to learn its size, then copy it out behind the
 * prefix.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Pb {
  [global::System.Serializable]
    public class PBMasterUpdateTimeResp : PBBase {
      public enum CommandNo
      {
        COMMAND_NO = 100901,
      }

			public enum Status {
        SUCCESS = 0,
        FAILED = 1,
      }

      public enum UpdateTable {
        SHOP = 1,
        GACHA = 2,
        ASSET_BUNDLE = 3,
      }

      [global::System.Serializable]
      public class Table {
        public Table() {}
        
        /// <summary>
        /// Defaults to 0, which has no named UpdateTable member, so a Table whose kind was never
        /// set serializes and prints as 0.
        /// </summary>
        private global::Pb.PBMasterUpdateTimeResp.UpdateTable _UpdateTable = default(global::Pb.PBMasterUpdateTimeResp.UpdateTable);
			  
        public global::Pb.PBMasterUpdateTimeResp.UpdateTable UpdateTable {
          get { return _UpdateTable; }
          set { _UpdateTable = value;}
        }
			  
        /// <summary>
        /// Sent as a varint of the raw 64-bit value. A negative time still round-trips through the
        /// ulong and long casts, but it takes ten bytes on the wire.
        /// </summary>
        private long _UpdateTime = default(long);
			  
        public long UpdateTime {
          get { return _UpdateTime; }
          set { _UpdateTime = value;}
        }

        public static Table Deserialize(Stream stream) {
          Table instance = new Table();
          Deserialize(stream, instance);
          return instance;
        }

        public static Table DeserializeLengthDelimited(Stream stream) {
          Table instance = new Table();
          DeserializeLengthDelimited(stream, instance);
          return instance;
        }

        public static Table DeserializeLength(Stream stream, int length) {
          Table instance = new Table();
          DeserializeLength(stream, length, instance);
          return instance;
        }

        public static Table Deserialize(byte[] buffer) {
          Table instance = new Table();
          using (MemoryStream stream = new MemoryStream(buffer)) {
            Deserialize(stream, instance);
          }
          return instance;
        }

        public static Table Deserialize(byte[] buffer, Table instance) {
          using (MemoryStream stream = new MemoryStream(buffer)) {
            Deserialize(stream, instance);
          }
          return instance;
        }

        /// <summary>
        /// Both fields are single varints, and if a field repeats, the later value overwrites the
        /// earlier one. This loop stops only at end of stream, so a Table embedded in a larger
        /// message must go through the length-limited readers instead.
        /// </summary>
        public static Table Deserialize(Stream stream, Table instance) {
          while (true) {
            int keyByte = stream.ReadByte();
            if (keyByte == -1) {
              break;
            }
            switch (keyByte) {
            case 8:
              instance.UpdateTable = (PBMasterUpdateTimeResp.UpdateTable)(int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.UpdateTime = (long)ProtocolParser.ReadUInt64(stream);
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

        public static Table DeserializeLengthDelimited(Stream stream, Table instance) {
          // The limit is the varint length plus the position after it. For example, a 5-byte body
          // whose prefix is read from position 2 leaves position 3 and ends at 8.
          long limit = ProtocolParser.ReadUInt32(stream);
          limit += stream.Position;
          return ReadUntil(stream, limit, instance);
        }

        public static Table DeserializeLength(Stream stream, int length, Table instance) {
          long limit = stream.Position + length;
          return ReadUntil(stream, limit, instance);
        }

        private static Table ReadUntil(Stream stream, long limit, Table instance) {
          while (true) {
            // Stopping exactly at the limit is what lets the outer reader resume at its next key.
            // Overshooting throws, and hitting end of stream first throws EndOfStreamException.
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
            case 8:
              instance.UpdateTable = (PBMasterUpdateTimeResp.UpdateTable)(int)ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.UpdateTime = (long)ProtocolParser.ReadUInt64(stream);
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

        /// <summary>
        /// Both fields are written every time, even when they hold 0, so a Table body is never
        /// empty. For example, GACHA with time 1000 gives 08 02 10 E8 07.
        /// </summary>
        public static void Serialize(Stream stream, Table instance) {
          MemoryStream buffer = ProtocolParser.Stack.Pop();
          stream.WriteByte(8);
          ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.UpdateTable);
          stream.WriteByte(16);
          ProtocolParser.WriteUInt64(stream, (ulong)instance.UpdateTime);
          ProtocolParser.Stack.Push(buffer);
        }

        public static byte[] SerializeToBytes(Table instance) {
          using (MemoryStream stream = new MemoryStream()) {
            Serialize(stream, instance);
            return stream.ToArray();
          }
        }

        /// <summary>
        /// Builds the whole body first so its byte count is known for the varint prefix.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, Table instance) {
          byte[] data = SerializeToBytes(instance);
          ProtocolParser.WriteUInt32(stream, (uint)data.Length);
          stream.Write(data, 0, data.Length);
        }
      }
        
		  
      public PBMasterUpdateTimeResp() {}
			
      /// <summary>
      /// Starts as SUCCESS (0), so a reply that omits field 1 reads back as successful.
      /// </summary>
      private PBMasterUpdateTimeResp.Status _status = default(PBMasterUpdateTimeResp.Status);
		  
      public PBMasterUpdateTimeResp.Status status {
        get { return _status; }
        set { _status = value;}
      }
			
      /// <summary>
      /// Stays null until a reader creates it. Readers append, so reusing an instance adds to the
      /// tables it already holds.
      /// </summary>
      public global::System.Collections.Generic.List<global::Pb.PBMasterUpdateTimeResp.Table> Tables { get; set; }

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
      /// Decodes into this object. The status is overwritten only if present, and new tables are
      /// appended to the existing list.
      /// </summary>
      public override object Deserializer(byte[] i_Buffer) {
        return Deserialize(i_Buffer, this);
      }

      public override string GetDesc() {
        StringBuilder builder = new StringBuilder();
        builder.Append("Status: " + status);
        // Each table adds a line with its kind and the text PBStrBase.GetDateTime makes from
        // UpdateTime. The result always ends with a newline, so a reply with no tables gives
        // "Status: SUCCESS" plus one newline.
        if (CCollectionxtension.HasContents<Table>(Tables)) {
          foreach (Table table in Tables) {
            builder.Append("\n");
            builder.Append("Table: " + table.UpdateTable + " Time: " + PBStrBase.GetDateTime(table.UpdateTime));
          }
        }
        return builder.Append("\n").ToString();
      }

      public static PBMasterUpdateTimeResp Deserialize(Stream stream) {
        PBMasterUpdateTimeResp instance = new PBMasterUpdateTimeResp();
        Deserialize(stream, instance);
        return instance;
      }

      public static PBMasterUpdateTimeResp DeserializeLengthDelimited(Stream stream) {
        PBMasterUpdateTimeResp instance = new PBMasterUpdateTimeResp();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static PBMasterUpdateTimeResp DeserializeLength(Stream stream, int length) {
        PBMasterUpdateTimeResp instance = new PBMasterUpdateTimeResp();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      public static PBMasterUpdateTimeResp Deserialize(byte[] buffer) {
        PBMasterUpdateTimeResp instance = new PBMasterUpdateTimeResp();
        using (MemoryStream stream = new MemoryStream(buffer)) {
          Deserialize(stream, instance);
        }
        return instance;
      }

      public static PBMasterUpdateTimeResp Deserialize(byte[] buffer, PBMasterUpdateTimeResp instance) {
        using (MemoryStream stream = new MemoryStream(buffer)) {
          Deserialize(stream, instance);
        }
        return instance;
      }

      public static PBMasterUpdateTimeResp Deserialize(Stream stream, PBMasterUpdateTimeResp instance) {
        if (instance.Tables == null) {
          instance.Tables = new List<Table>();
        }
        while (true) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1) {
            break;
          }
          switch (keyByte) {
          case 8:
            instance.status = (Status)(int)ProtocolParser.ReadUInt64(stream);
            continue;
          // Key 18 is field 2, length-delimited. The nested reader consumes the length prefix and
          // exactly that many bytes, so one Table is added per occurrence.
          case 18:
            instance.Tables.Add(Table.DeserializeLengthDelimited(stream));
            continue;
          }
          // Any other key is parsed in full, since it may span more bytes than the one already
          // read, and its value is skipped. This lets fields unknown to this class pass through
          // without error.
          Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0) {
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          }
          ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }

      public static PBMasterUpdateTimeResp DeserializeLengthDelimited(Stream stream, PBMasterUpdateTimeResp instance) {
        if (instance.Tables == null) {
          instance.Tables = new List<Table>();
        }
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        return ReadUntil(stream, limit, instance);
      }

      public static PBMasterUpdateTimeResp DeserializeLength(Stream stream, int length, PBMasterUpdateTimeResp instance) {
        if (instance.Tables == null) {
          instance.Tables = new List<Table>();
        }
        long limit = stream.Position + length;
        return ReadUntil(stream, limit, instance);
      }

      private static PBMasterUpdateTimeResp ReadUntil(Stream stream, long limit, PBMasterUpdateTimeResp instance) {
        while (true) {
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
          case 8:
            instance.status = (Status)(int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.Tables.Add(Table.DeserializeLengthDelimited(stream));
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

      public static void Serialize(Stream stream, PBMasterUpdateTimeResp instance) {
        MemoryStream buffer = ProtocolParser.Stack.Pop();
        // Status is written even when it is SUCCESS (0), so the encoded reply always begins with
        // key 8.
        stream.WriteByte(8);
        ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.status);
        if (instance.Tables != null) {
          foreach (Table table in instance.Tables) {
            stream.WriteByte(18);
            // The buffer is borrowed from ProtocolParser.Stack and reused for every table, so it
            // is cleared first. Only the first length bytes of GetBuffer are copied because the
            // underlying array can be larger than the written data.
            buffer.SetLength(0L);
            Table.Serialize(buffer, table);
            uint length = (uint)buffer.Length;
            // For example, status SUCCESS with one Table {GACHA, 1000} produces 08 00 12 05 08 02
            // 10 E8 07, where 05 is this prefix.
            ProtocolParser.WriteUInt32(stream, length);
            stream.Write(buffer.GetBuffer(), 0, (int)length);
          }
        }
        // Hands the borrowed buffer back to the shared stack for the next serializer.
        ProtocolParser.Stack.Push(buffer);
      }

      public static byte[] SerializeToBytes(PBMasterUpdateTimeResp instance) {
        using (MemoryStream stream = new MemoryStream()) {
          Serialize(stream, instance);
          return stream.ToArray();
        }
      }

      public static void SerializeLengthDelimited(Stream stream, PBMasterUpdateTimeResp instance) {
        byte[] data = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
  }

}
