/*
 * Encodes and decodes a weapon-reinforce request as protocol buffer bytes: a weapon id plus two
 * lists of material entries, each entry an id and a count. Serialize writes field 1 as a varint
 * and each list item as a length-prefixed nested Material, building each item in a scratch stream
 * taken from ProtocolParser.Stack and pushed back at the end. The byte-array and length-delimited
 * writers wrap Serialize. The Deserialize overloads each run the same field loop, which dispatches
 * on the key byte, appends to the lists and skips unknown fields; they differ only in where they
 * stop: end of stream, a varint length prefix, or a given length. Material repeats this pattern
 * for its two varint fields, and GetDesc renders the message as one line of text.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

#region Messages
namespace Pb {

  /// <summary>
  ///请求强化武器
  /// </summary>
  [global::System.Serializable]
  public class PBWeaponReinforce : PBBase {

    /// <summary>
    ///武器ID
    /// </summary>
    public long WeaponId {
      get;
      set;
    }

    /// <summary>
    ///必须材料
    /// </summary>
    public System.Collections.Generic.List<Material> NecessaryMaterials {
      get;
      set;
    }

    /// <summary>
    ///额外输入材料
    /// </summary>
    public System.Collections.Generic.List<Material> AdditionalMaterials {
      get;
      set;
    }

    /// <summary>
    /// The value comes from the nested CommandNo enum, so changing COMMAND_NO there changes what
    /// this override reports.
    /// </summary>
    public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }

    /// <summary>
    /// Returns the full encoding from Serialize; MemoryStream still allows ToArray after Close, and
    /// ToArray copies only the written length.
    /// </summary>
    public override byte[] Serializer()
    {
        using (var ms = new global::System.IO.MemoryStream()) {
            Serialize(ms, this);
            ms.Close();
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Fills this instance rather than a new one and returns it; any list items already on this
    /// object are kept, and decoded items are appended after them.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
        return PBWeaponReinforce.Deserialize(i_Buffer, this);
    }

    //构造函数
    public PBWeaponReinforce() {}

    /// <summary>
    /// Reads until the stream reports end of data, so the stream must hold this message and nothing
    /// after it.
    /// </summary>
    public static PBWeaponReinforce Deserialize(System.IO.Stream stream) {
        var instance = new PBWeaponReinforce();
        Deserialize(stream, instance);
        return instance;
    }

    /// <summary>
    /// Expects a varint byte count before the message body, as SerializeLengthDelimited writes it.
    /// </summary>
    public static PBWeaponReinforce DeserializeLengthDelimited(System.IO.Stream stream)
    {
        var instance = new PBWeaponReinforce();
        DeserializeLengthDelimited(stream, instance);
        return instance;
    }

    /// <summary>
    /// The caller supplies the body length instead of a prefix being read; the stream must support
    /// Position.
    /// </summary>
    public static PBWeaponReinforce DeserializeLength(System.IO.Stream stream, int length) {
        var instance = new PBWeaponReinforce();
        DeserializeLength(stream, length, instance);
        return instance;
    }

    public static PBWeaponReinforce Deserialize(byte[] buffer) {
        var instance = new PBWeaponReinforce();
        using (var ms = new global::System.IO.MemoryStream(buffer))
            Deserialize(ms, instance);
        return instance;
    }

    /// <summary>
    /// Decodes into the given instance, whose existing list items are kept.
    /// </summary>
    public static PBWeaponReinforce Deserialize(byte[] buffer, PBWeaponReinforce instance)
    {
        using (var ms = new global::System.IO.MemoryStream(buffer))
            Deserialize(ms, instance);
        return instance;
    }

    /// <summary>
    /// Null lists are replaced by empty ones first, so both lists are non-null after decoding even
    /// when the bytes hold none of their fields.
    /// </summary>
    public static PBWeaponReinforce Deserialize(System.IO.Stream stream, PBWeaponReinforce instance)
    {
        if (instance.NecessaryMaterials == null)
            instance.NecessaryMaterials = new System.Collections.Generic.List<Material>();
        if (instance.AdditionalMaterials == null)
            instance.AdditionalMaterials = new System.Collections.Generic.List<Material>();

        // Handles one field per pass; each case consumes its whole value before continue.
        while (true)
        {
            int keyByte = stream.ReadByte();
            // End of data between fields is the normal way out here, since this form has no length
            // to stop at.
            if (keyByte == -1)
                break;

            switch (keyByte)
            {
                // Key 8 is field 1 with varint wire type (1 << 3 | 0). The unsigned value is cast
                // back to long, so a negative id written as its 64-bit two's complement comes back
                // unchanged. A repeated field 1 overwrites the earlier value.
                case 8: {
                    instance.WeaponId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                // Key 18 is field 2 with length-delimited wire type (2 << 3 | 2); each occurrence
                // is one Material with its own length prefix, appended in stream order.
                case 18: {
                    instance.NecessaryMaterials.Add(Material.DeserializeLengthDelimited(stream));
                    continue;
                }
                // Key 26 is field 3 (3 << 3 | 2), decoded the same way into the additional list.
                case 26: {
                    instance.AdditionalMaterials.Add(Material.DeserializeLengthDelimited(stream));
                    continue;
                }
                default: {
                    // Other keys, including multi-byte keys whose first byte is above 127, are
                    // parsed in full starting from the byte already read. Field number 0 is
                    // rejected. Any other unknown field is skipped by its wire type, so fields
                    // this class does not know do not stop decoding.
                    var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                    if(key.Field == 0)
                       throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                    continue;
                }
            }
        }

        return instance;
    }

    public static PBWeaponReinforce DeserializeLengthDelimited(System.IO.Stream stream, PBWeaponReinforce instance)
    {
        if (instance.NecessaryMaterials == null)
            instance.NecessaryMaterials = new System.Collections.Generic.List<Material>();
        if (instance.AdditionalMaterials == null)
            instance.AdditionalMaterials = new System.Collections.Generic.List<Material>();

        // The prefix is a byte count relative to the current position and is turned into an
        // absolute end; for example, a prefix of 9 read when Position reaches 1 gives a limit of
        // 10.
        long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while(stream.Position < limit)
        {
            int keyByte = stream.ReadByte();
            // Inside a declared length, end of data means the buffer is truncated, so this throws
            // instead of returning a partial message.
            if (keyByte == -1)
                throw new global::System.IO.EndOfStreamException();

            switch (keyByte)
            {
                case 8: {
                    instance.WeaponId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                case 18: {
                    instance.NecessaryMaterials.Add(Material.DeserializeLengthDelimited(stream));
                    continue;
                }
                case 26: {
                    instance.AdditionalMaterials.Add(Material.DeserializeLengthDelimited(stream));
                    continue;
                }
                default: {
                    var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                    if(key.Field == 0)
                       throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                    continue;
                }
            }
        }
        // A field whose value runs past the limit leaves Position beyond it, and that is reported
        // as an error rather than accepted.
        if(stream.Position != limit)
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

        return instance;
    }

    public static PBWeaponReinforce DeserializeLength(System.IO.Stream stream, int length, PBWeaponReinforce instance)
    {
        if (instance.NecessaryMaterials == null)
            instance.NecessaryMaterials = new System.Collections.Generic.List<Material>();
        if (instance.AdditionalMaterials == null)
            instance.AdditionalMaterials = new System.Collections.Generic.List<Material>();

        // Same loop as the length-delimited reader, with the end computed from the given length
        // instead of a prefix.
        long limit = stream.Position + length;
        while(stream.Position < limit)
        {
            int keyByte = stream.ReadByte();
            if (keyByte == -1)
                throw new global::System.IO.EndOfStreamException();

            switch (keyByte)
            {
                case 8: {
                    instance.WeaponId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                case 18: {
                    instance.NecessaryMaterials.Add(Material.DeserializeLengthDelimited(stream));
                    continue;
                }
                case 26: {
                    instance.AdditionalMaterials.Add(Material.DeserializeLengthDelimited(stream));
                    continue;
                }
                default: {
                    var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                    if(key.Field == 0)
                       throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                    continue;
                }
            }
        }
        if(stream.Position != limit)
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

        return instance;
    }

    /// <summary>
    /// Writes fields in number order. WeaponId is always written, even when zero, while a null or
    /// empty list writes nothing.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, PBWeaponReinforce instance) {
        // Each nested Material is written into this scratch stream first so that its length is
        // known before its bytes go out; the stream is handed back by the Push at the end.
        var msPool = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

        stream.WriteByte(8);
        // Values 0 to 127 take one varint byte, and a negative id cast to ulong takes the full
        // ten; for example, 300 is written as AC 02, giving 08 AC 02 for the whole field.
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.WeaponId);

        if (instance.NecessaryMaterials != null)
        {
            foreach (var item in instance.NecessaryMaterials)
            {
                stream.WriteByte(18);
                // Resetting the length before each item keeps the previous item's bytes out of
                // this one.
                msPool.SetLength(0);
                Material.Serialize(msPool, item);
                var length = (uint)msPool.Length;
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                // GetBuffer exposes the scratch stream's backing array without copying, so only
                // the first length bytes are valid and written. For example, MaterialId 7 with Num
                // 2 encodes as 08 07 10 02, so the item goes out as 12 04 08 07 10 02.
                stream.Write(msPool.GetBuffer(), 0, (int)length);
            }
        }

        if (instance.AdditionalMaterials != null)
        {
            foreach (var item in instance.AdditionalMaterials)
            {
                // Same framing as the loop above, under key 26.
                stream.WriteByte(26);
                msPool.SetLength(0);
                Material.Serialize(msPool, item);
                var length = (uint)msPool.Length;
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                stream.Write(msPool.GetBuffer(), 0, (int)length);
            }
        }

        SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msPool);
    }

    /// <summary>
    /// Produces the bytes without a length prefix, the form that Deserialize(byte[]) reads.
    /// </summary>
    public static byte[] SerializeToBytes(PBWeaponReinforce instance) {
        using (var ms = new global::System.IO.MemoryStream()) {
            Serialize(ms, instance);
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Serializes to an array first because the prefix must state the byte count before the body;
    /// the output matches what DeserializeLengthDelimited expects.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, PBWeaponReinforce instance)
    {
        var data = SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
    }

    /// <summary>
    /// Builds one line: the id, then each non-empty list as a tag followed by comma-joined entries,
    /// then a newline. For example, id 5 with no materials gives ID: 5 followed by a newline. No
    /// separator is written between the id and the first tag.
    /// </summary>
    public override string GetDesc()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append("ID: " + WeaponId);

        if (CCollectionxtension.HasContents(NecessaryMaterials))
        {
            builder.Append("[Necessary] ");
            // Each entry shows the material id in decimal, then whatever PBStrBase.GetHex returns
            // for it, then the count.
            var sake = NecessaryMaterials.ConvertAll(m => { return "MatID: " + m.MaterialId + Pb.PBStrBase.GetHex(m.MaterialId) + " Num: " + m.Num; });
            builder.Append(string.Join(",", sake.ToArray()));
        }

        if (CCollectionxtension.HasContents(AdditionalMaterials))
        {
            builder.Append("[Additional] ");
            var sake = AdditionalMaterials.ConvertAll(m => { return "MatID: " + m.MaterialId + Pb.PBStrBase.GetHex(m.MaterialId) + " Num: " + m.Num; });
            builder.Append(string.Join(",", sake.ToArray()));
        }

        builder.Append("\n");
        return builder.ToString();
    }
    #region Enums
    ///pb指令号
    public enum CommandNo {
      /// <summary>
      /// The command number reported through CmdNo.
      /// </summary>
      COMMAND_NO = 40110,
    }
    #endregion
    
    /// <summary>
    /// One material entry of either list, encoded as a nested message with two varint fields: field
    /// 1 for the id and field 2 for the count.
    /// </summary>
    [global::System.Serializable]
    public class Material {
      private int _MaterialId;

      /// <summary>
      ///素材ID
      /// </summary>
      public int MaterialId {
        get {
          return _MaterialId;
        }
        set {
          _MaterialId = value;
        }
      }

      private int _Num;

      /// <summary>
      ///输入数量
      /// </summary>
      public int Num {
        get {
          return _Num;
        }
        set {
          _Num = value;
        }
      }

      public static Material Deserialize(System.IO.Stream stream) {
          var instance = new Material();
          Deserialize(stream, instance);
          return instance;
      }

      public static Material DeserializeLengthDelimited(System.IO.Stream stream)
      {
          var instance = new Material();
          DeserializeLengthDelimited(stream, instance);
          return instance;
      }

      public static Material DeserializeLength(System.IO.Stream stream, int length) {
          var instance = new Material();
          DeserializeLength(stream, length, instance);
          return instance;
      }

      public static Material Deserialize(byte[] buffer) {
           var instance = new Material();
           using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
      }

      public static Material Deserialize(byte[] buffer, Material instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

      /// <summary>
      /// Nothing needs preparing here because both fields are plain ints; a field that is absent
      /// from the bytes keeps whatever value the instance already held.
      /// </summary>
      public static Material Deserialize(System.IO.Stream stream, Material instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                switch (keyByte)
                {
                    case 8: {
                        // ReadUInt64 followed by the (int) cast keeps only the low 32 bits, so a
                        // negative id that was written as ten bytes comes back as the same int.
                        instance.MaterialId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    // Key 16 is field 2 with varint wire type (2 << 3 | 0).
                    case 16: {
                        instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    default: {
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        if(key.Field == 0)
                           throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    }
                }
            }

            return instance;
        }

      public static Material DeserializeLengthDelimited(System.IO.Stream stream, Material instance)
        {
            // The outer class uses this reader for each list item. Its limit stops it at the end
            // of that item, so the outer loop resumes at the next field.
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8: {
                        instance.MaterialId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    case 16: {
                        instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                    default: {
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        if(key.Field == 0)
                           throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    }
                }
            }
            // Position beyond the limit means a value overran the item's declared length.
            if(stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

            return instance;
        }

      public static Material DeserializeLength(System.IO.Stream stream, int length, Material instance) 
      {
          // Same loop, bounded by a caller-given length instead of a prefix.
          long limit = stream.Position + length;
          while(stream.Position < limit)
          {
              int keyByte = stream.ReadByte();
              if (keyByte == -1)
                  throw new global::System.IO.EndOfStreamException();

              switch (keyByte)
              {
                  case 8: {
                      instance.MaterialId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  }
                  case 16: {
                      instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  }
                  default: {
                      var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                      if(key.Field == 0)
                         throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                      SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                      continue;
                  }
              }
          }
          if(stream.Position != limit)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

          return instance;
        }

      /// <summary>
      /// Both fields are always written, zero included, so an entry with id 0 and count 0 still
      /// takes four bytes: 08 00 10 00.
      /// </summary>
      public static void Serialize(System.IO.Stream stream, Material instance) {
          var msPool = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

          stream.WriteByte(8);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MaterialId);

          stream.WriteByte(16);
          // A negative count is sign-extended by the cast to ulong and takes ten bytes.
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);



          SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msPool);
      }

      public static byte[] SerializeToBytes(Material instance) {
            using (var ms = new global::System.IO.MemoryStream()) {
                Serialize(ms, instance);
                return ms.ToArray();
            }
      }

      /// <summary>
      /// Writes the same prefix-plus-body form that DeserializeLengthDelimited reads. The outer
      /// Serialize builds this framing itself through its scratch stream instead of calling this
      /// method.
      /// </summary>
      public static void SerializeLengthDelimited(System.IO.Stream stream, Material instance)
      {
          var data = SerializeToBytes(instance);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
          stream.Write(data, 0, data.Length);
      }

    }
    #endregion
    
  }

}

#endregion Designer generated code
