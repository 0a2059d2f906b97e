/*
 * Converts a shop-list response and its nested records to and from the protocol buffers wire
 * format, using the SilentOrbit ProtocolParser helpers. PBShopListResp carries lists of Shop,
 * PaidItem and PassItem records plus a clan level, and each Shop carries a list of ShopItemElement
 * entries. Each of these five classes has the same family of static Deserialize,
 * DeserializeLengthDelimited, DeserializeLength and Serialize methods. Reading takes one key byte
 * at a time, dispatches on it, hands nested records to their own DeserializeLengthDelimited and
 * skips any key it does not match. Writing encodes each nested record into a pooled MemoryStream
 * first, so that its length can be written ahead of its bytes, and the PBBase overrides at the end
 * connect the message to a command number, byte-array entry points and a text summary.
 */
namespace Pb
{
    using System;
    using SilentOrbit.ProtocolBuffers;
    using System.Collections.Generic;
    using System.IO;
    
    /// <summary>
    /// Top-level message with repeated Shops (field 1), scalar CurrentClanLevel (field 2), repeated
    /// PaidItems (field 3) and repeated PassItems (field 4). The field numbers are baked into the
    /// key bytes of the readers and of Serialize, so changing a number means changing every key
    /// byte for that field in all three readers and the writer together.
    /// </summary>
    [System.Serializable]
    public class PBShopListResp : PBBase
    {
        /// <summary>
        /// Leaves all three lists null. The Deserialize overloads create them before reading and
        /// Serialize skips a null list, so a freshly built instance serializes to the
        /// CurrentClanLevel field alone: the two bytes 16, 0 when the level is zero.
        /// </summary>
        public PBShopListResp()
        {
        }
        
        /// <summary>
        /// Reads until the stream reports end of data, so the stream must hold exactly this one
        /// message with no length prefix; any bytes after it would be parsed as more fields of the
        /// same message.
        /// </summary>
        public static PBShopListResp Deserialize(global::System.IO.Stream stream)
        {
            PBShopListResp instance = new PBShopListResp();
            // Delegates to the merging overload with a new instance, so the lists start empty and
            // every scalar starts at its default.
            PBShopListResp.Deserialize(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// Expects a varint byte count before the message body and stops at the end of that count,
        /// leaving the stream positioned on whatever follows, so several prefixed messages can be
        /// read one after another from one stream.
        /// </summary>
        public static PBShopListResp DeserializeLengthDelimited(System.IO.Stream stream)
        {
            PBShopListResp instance = new PBShopListResp();
            PBShopListResp.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// For callers that learned the body length some other way: nothing is read as a prefix,
        /// and the message runs from the current position to length bytes further on.
        /// </summary>
        public static PBShopListResp DeserializeLength(global::System.IO.Stream stream, int length)
        {
            PBShopListResp instance = new PBShopListResp();
            PBShopListResp.DeserializeLength(stream, length, instance);
            return instance;
        }
        
        /// <summary>
        /// The MemoryStream over the buffer ends exactly where the buffer ends, which is the
        /// unbounded reader's only stop condition. An empty buffer yields an instance with three
        /// empty lists and CurrentClanLevel zero.
        /// </summary>
        public static PBShopListResp Deserialize(byte[] buffer)
        {
            PBShopListResp instance = new PBShopListResp();
            using (var ms = new MemoryStream(buffer))
                PBShopListResp.Deserialize(ms, instance);
            return instance;
        }
        
        /// <summary>
        /// Fills a caller's instance instead of a new one. Lists are appended to and scalars are
        /// only overwritten when their key appears, so the result is the old contents merged with
        /// the buffer; Deserializer below relies on this overload.
        /// </summary>
        public static PBShopListResp Deserialize(byte[] buffer, PBShopListResp instance)
        {
            using (var ms = new MemoryStream(buffer))
                PBShopListResp.Deserialize(ms, instance);
            return instance;
        }
        
        /// <summary>
        /// Core unbounded reader. Each pass reads one key byte, decodes the value after it in the
        /// matching case, and loops again; the only normal exit is ReadByte returning -1 at a field
        /// boundary, so it never stops at a message boundary inside a longer stream.
        /// </summary>
        public static PBShopListResp Deserialize(System.IO.Stream stream, PBShopListResp instance)
        {
            // The lists are created before the loop so the Add calls below never meet null. Lists
            // already present on a reused instance are kept, so newly read records are appended
            // after the old ones.
            if (instance.Shops == null)
                instance.Shops = new List<PBShopListResp.Shop>();
            if (instance.PaidItems == null)
                instance.PaidItems = new List<PBShopListResp.PaidItem>();
            if (instance.PassItems == null)
                instance.PassItems = new List<PBShopListResp.PassItem>();
            while (true)
            {
                // Reads only the first byte of the key. For field numbers 1 to 15 the whole key,
                // the field number shifted left three bits ORed with the wire type, fits in this
                // one byte, which is why the cases below compare against plain byte values.
                var key = stream.ReadByte();
                if (key == -1)
                    break;
                switch (key)
                {
                    // 10 is field 1 with wire type 2 (1 << 3 | 2): one length-prefixed Shop. Each
                    // occurrence adds one more Shop, so the list keeps the order in which the
                    // records appear in the stream.
                    case 10:
                    {
                        #region Field Shops array<LengthDelimited.Default>
                        
                        // repeated .Pb.PBShopListResp.Shop Shops = 1
                        
                        instance.Shops.Add(PBShopListResp.Shop.DeserializeLengthDelimited(stream));
                        break;
                        #endregion
                    }
                    // 16 is field 2 with wire type 0 (varint). The value is read as 64 bits and
                    // cast to int unchecked, keeping only the low 32 bits: a wire value of
                    // 3000000000 becomes -1294967296, while a negative int written by Serialize
                    // comes back unchanged.
                    case 16:
                        #region Field CurrentClanLevel varint uint32
                        
                        // optional uint32 CurrentClanLevel = 2
                        
                        instance.CurrentClanLevel = (int) ProtocolParser.ReadUInt64(stream);
                        break;
                        #endregion
                    // 26 is field 3 with wire type 2 (3 << 3 | 2), read as one length-prefixed
                    // PaidItem and appended.
                    case 26:
                    {
                        #region Field PaidItems array<LengthDelimited.Default>
                        
                        // repeated .Pb.PBShopListResp.PaidItem PaidItems = 3
                        
                        instance.PaidItems.Add(PBShopListResp.PaidItem.DeserializeLengthDelimited(stream));
                        break;
                        #endregion
                    }
                    // 34 is field 4 with wire type 2 (4 << 3 | 2), read as one length-prefixed
                    // PassItem and appended.
                    case 34:
                    {
                        #region Field PassItems array<LengthDelimited.Default>
                        
                        // repeated .Pb.PBShopListResp.PassItem PassItems = 4
                        
                        instance.PassItems.Add(PBShopListResp.PassItem.DeserializeLengthDelimited(stream));
                        break;
                        #endregion
                    }
                
                    // Reached by any key byte not listed above: fields this class does not know,
                    // keys that need more than one byte, and known field numbers arriving with
                    // another wire type, such as 18 (field 2 as length-delimited), which is
                    // skipped rather than read into CurrentClanLevel.
                    default:
                        // ReadKey is handed the byte already consumed so it can finish decoding
                        // the key, including any further bytes of a multi-byte key, and split it
                        // into field number and wire type.
                        var fieldKey = ProtocolParser.ReadKey((byte) key, stream);
                        var field = fieldKey.Field;
                        // Field number 0 is not allowed by the protocol buffers format, so seeing
                        // it means the bytes at this point are not a key; stopping here avoids
                        // skipping by a wire type taken from arbitrary data.
                        if (field == 0)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        // Skips the value according to its wire type, so data carrying extra
                        // fields still parses. The skipped fields are not stored anywhere and do
                        // not reappear when the instance is serialized again.
                        ProtocolParser.SkipKey(stream, fieldKey);
                        break;
                }
            }
            
            return instance;
        }
        
        /// <summary>
        /// Bounded reader for a message embedded in a larger stream: the same cases as the
        /// unbounded reader, but it stops at the end given by the length prefix instead of at end
        /// of stream.
        /// </summary>
        public static PBShopListResp DeserializeLengthDelimited(System.IO.Stream stream, PBShopListResp instance)
        {
            if (instance.Shops == null)
                instance.Shops = new List<PBShopListResp.Shop>();
            if (instance.PaidItems == null)
                instance.PaidItems = new List<PBShopListResp.PaidItem>();
            if (instance.PassItems == null)
                instance.PassItems = new List<PBShopListResp.PassItem>();
            // The prefix is a varint count of the body bytes only, not including the prefix
            // itself.
            long length = ProtocolParser.ReadUInt32(stream);
            
            // Turns the count into an absolute end position. Example: a one-byte prefix at
            // position 0 holding 20 leaves Position at 1, so the loop reads until Position reaches
            // 21. This needs a stream whose Position can be read, such as a MemoryStream.
            length += stream.Position;
            // Stops as soon as Position reaches the end, so a following message in the same stream
            // is left unread for the next call.
            while (stream.Position < length)
            {
                var key = stream.ReadByte();
                // Inside a bounded message, running out of data is an error, because the prefix
                // promised more bytes than the stream holds.
                if (key == -1)
                    throw new EndOfStreamException();
                switch (key)
                {
                    // Same dispatch as the unbounded reader; the nested Shop reads its own prefix,
                    // and all of its bytes count toward this message's end position.
                    case 10:
                    {
                        #region Field Shops array<LengthDelimited.Default>
                        
                        // repeated .Pb.PBShopListResp.Shop Shops = 1
                        
                        instance.Shops.Add(PBShopListResp.Shop.DeserializeLengthDelimited(stream));
                        break;
                        #endregion
                    }
                    case 16:
                        #region Field CurrentClanLevel varint uint32
                        
                        // optional uint32 CurrentClanLevel = 2
                        
                        instance.CurrentClanLevel = (int) ProtocolParser.ReadUInt64(stream);
                        break;
                        #endregion
                    case 26:
                    {
                        #region Field PaidItems array<LengthDelimited.Default>
                        
                        // repeated .Pb.PBShopListResp.PaidItem PaidItems = 3
                        
                        instance.PaidItems.Add(PBShopListResp.PaidItem.DeserializeLengthDelimited(stream));
                        break;
                        #endregion
                    }
                    case 34:
                    {
                        #region Field PassItems array<LengthDelimited.Default>
                        
                        // repeated .Pb.PBShopListResp.PassItem PassItems = 4
                        
                        instance.PassItems.Add(PBShopListResp.PassItem.DeserializeLengthDelimited(stream));
                        break;
                        #endregion
                    }
                
                    // Unknown keys are skipped here as well; a skipped value that runs past this
                    // message's end is caught by the position check after the loop.
                    default:
                        var fieldKey = ProtocolParser.ReadKey((byte) key, stream);
                        var field = fieldKey.Field;
                        if (field == 0)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, fieldKey);
                        break;
                }
            }
            // A field whose value crosses the end makes Position overshoot the limit instead of
            // landing on it. With an end of 21, a key at position 19 followed by a one-byte length
            // of 4 and four string bytes leaves Position at 25, and this throws.
            if (stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
            
            return instance;
        }
        
        /// <summary>
        /// Same bounded loop with the byte count passed in by the caller, so no prefix is consumed
        /// and the count is measured from the stream's current position.
        /// </summary>
        public static PBShopListResp DeserializeLength(System.IO.Stream stream, int length, PBShopListResp instance)
        {
            if (instance.Shops == null)
                instance.Shops = new List<PBShopListResp.Shop>();
            if (instance.PaidItems == null)
                instance.PaidItems = new List<PBShopListResp.PaidItem>();
            if (instance.PassItems == null)
                instance.PassItems = new List<PBShopListResp.PassItem>();
            
            // The end position is computed in int arithmetic, so the current position plus length
            // has to stay within int range.
            length += (int)stream.Position;
            while (stream.Position < length)
            {
                var key = stream.ReadByte();
                if (key == -1)
                    throw new EndOfStreamException();
                switch (key)
                {
                    case 10:
                    {
                        #region Field Shops array<LengthDelimited.Default>
                        
                        // repeated .Pb.PBShopListResp.Shop Shops = 1
                        
                        instance.Shops.Add(PBShopListResp.Shop.DeserializeLengthDelimited(stream));
                        break;
                        #endregion
                    }
                    case 16:
                        #region Field CurrentClanLevel varint uint32
                        
                        // optional uint32 CurrentClanLevel = 2
                        
                        instance.CurrentClanLevel = (int) ProtocolParser.ReadUInt64(stream);
                        break;
                        #endregion
                    case 26:
                    {
                        #region Field PaidItems array<LengthDelimited.Default>
                        
                        // repeated .Pb.PBShopListResp.PaidItem PaidItems = 3
                        
                        instance.PaidItems.Add(PBShopListResp.PaidItem.DeserializeLengthDelimited(stream));
                        break;
                        #endregion
                    }
                    case 34:
                    {
                        #region Field PassItems array<LengthDelimited.Default>
                        
                        // repeated .Pb.PBShopListResp.PassItem PassItems = 4
                        
                        instance.PassItems.Add(PBShopListResp.PassItem.DeserializeLengthDelimited(stream));
                        break;
                        #endregion
                    }
                
                    default:
                        var fieldKey = ProtocolParser.ReadKey((byte) key, stream);
                        var field = fieldKey.Field;
                        if (field == 0)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, fieldKey);
                        break;
                }
            }
            // Same end check as the prefixed reader: the last field must finish exactly at
            // position plus length.
            if (stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
            
            return instance;
        }
        
        /// <summary>
        /// Writes the fields in field-number order: one record per Shop, then CurrentClanLevel,
        /// then one record per PaidItem and per PassItem. A null list and an empty list both write
        /// nothing for their field, and both read back as an empty list.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, PBShopListResp instance)
        {
            // A pooled MemoryStream used as scratch space: each nested record is encoded into it
            // first because its byte length has to be written before its bytes. It is handed back
            // to the pool at the end of the method.
            var stack = ProtocolParser.Stack.Pop();
            
            // repeated .Pb.PBShopListResp.Shop Shops = 1
            if (instance.Shops != null)
            {
                // Repeated records are written with one key per element, which matches the readers
                // adding one element per key 10.
                foreach (var shop in instance.Shops)
                {
                    stream.WriteByte(10);
                    // Truncates the scratch buffer so the previous shop's bytes are neither
                    // counted in this shop's length nor copied again.
                    stack.SetLength(0);
                    // Shop.Serialize throws ArgumentNullException for a shop whose Name,
                    // Description or IconResPath is null; by then this method has already written
                    // that shop's key byte 10 to the output.
                    PBShopListResp.Shop.Serialize(stack, shop);
                    // The length comes from what the nested call wrote, not from the capacity of
                    // the scratch buffer.
                    var size = (uint)stack.Length;
                    // Varint length prefix, which Shop.DeserializeLengthDelimited reads first on
                    // the way back in.
                    ProtocolParser.WriteUInt32(stream, size);
                    // GetBuffer returns the scratch stream's backing array, which can be longer
                    // than the data written, so only the first size bytes are copied: a 37-byte
                    // shop held in a 256-byte array copies 37 bytes.
                    stream.Write(stack.GetBuffer(), 0, (int)size);
                }
            }
            
            // optional uint32 CurrentClanLevel = 2
            
            stream.WriteByte(16);
            // Written with no condition, so it appears even when zero (bytes 16, 0). The cast to
            // ulong sign-extends a negative int: -1 becomes 0xFFFFFFFFFFFFFFFF and is written as a
            // 10-byte varint, which the readers' cast back to int turns into -1 again.
            ProtocolParser.WriteUInt64(stream, (ulong) instance.CurrentClanLevel);
            
            // repeated .Pb.PBShopListResp.PaidItem PaidItems = 3
            if (instance.PaidItems != null)
            {
                foreach (var paidItem in instance.PaidItems)
                {
                    // Same key, clear, encode, prefix and copy sequence as the shop loop, using
                    // key 26 for field 3. PaidItem.Serialize throws on a null Name or ProductId
                    // after this key byte has been written.
                    stream.WriteByte(26);
                    stack.SetLength(0);
                    PBShopListResp.PaidItem.Serialize(stack, paidItem);
                    var size = (uint)stack.Length;
                    ProtocolParser.WriteUInt32(stream, size);
                    stream.Write(stack.GetBuffer(), 0, (int)size);
                }
            }
            
            // repeated .Pb.PBShopListResp.PassItem PassItems = 4
            if (instance.PassItems != null)
            {
                foreach (var passItem in instance.PassItems)
                {
                    // Key 34 for field 4, with the same sequence. PassItem.Serialize throws on a
                    // null Name or ProductId in the same way.
                    stream.WriteByte(34);
                    stack.SetLength(0);
                    PBShopListResp.PassItem.Serialize(stack, passItem);
                    var size = (uint)stack.Length;
                    ProtocolParser.WriteUInt32(stream, size);
                    stream.Write(stack.GetBuffer(), 0, (int)size);
                }
            }
            // Returns the scratch stream to the pool for later calls; the nested Serialize calls
            // above took their own buffers with their own Pop.
            ProtocolParser.Stack.Push(stack);
        }
        
        /// <summary>
        /// Serializes into a fresh MemoryStream and returns ToArray, a copy holding exactly the
        /// bytes written and no length prefix.
        /// </summary>
        public static byte[] SerializeToBytes(PBShopListResp instance)
        {
            using (var ms = new MemoryStream())
            {
                PBShopListResp.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// The whole message is encoded into an array first because the prefix holds its byte
        /// count; then the count and the bytes are written. DeserializeLengthDelimited reads this
        /// layout back.
        /// </summary>
        public static void SerializeLengthDelimited(System.IO.Stream stream, PBShopListResp instance)
        {
            var data = PBShopListResp.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint) data.Length);
            stream.Write(data, 0, data.Length);
        }
        
        /// <summary>
        /// Nested record with four scalar fields (ElementId, MasterId, Num, ShopItemType), all
        /// uint32 on the wire and int in memory. It has no lists, so its readers need no setup
        /// before the loop; Shop keeps these records in its ShopItemElements list.
        /// </summary>
        [System.Serializable()]
        public class ShopItemElement
        {
            public ShopItemElement()
            {
            }
            
            /// <summary>
            /// Unbounded read that consumes the stream to its end, so it suits a buffer holding one
            /// element with no prefix.
            /// </summary>
            public static ShopItemElement Deserialize(System.IO.Stream stream)
            {
                ShopItemElement instance = new ShopItemElement();
                ShopItemElement.Deserialize(stream, instance);
                return instance;
            }
            
            /// <summary>
            /// Shop's readers call this once for each key 98, which is why each element must be
            /// written with a length prefix.
            /// </summary>
            public static ShopItemElement DeserializeLengthDelimited(System.IO.Stream stream)
            {
                ShopItemElement instance = new ShopItemElement();
                ShopItemElement.DeserializeLengthDelimited(stream, instance);
                return instance;
            }
            
            public static ShopItemElement DeserializeLength(System.IO.Stream stream, int length)
            {
                ShopItemElement instance = new ShopItemElement();
                ShopItemElement.DeserializeLength(stream, length, instance);
                return instance;
            }
            
            public static ShopItemElement Deserialize(byte[] buffer)
            {
                ShopItemElement instance = new ShopItemElement();
                using (var ms = new MemoryStream(buffer))
                    ShopItemElement.Deserialize(ms, instance);
                return instance;
            }
            
            public static ShopItemElement Deserialize(byte[] buffer, ShopItemElement instance)
            {
                using (var ms = new MemoryStream(buffer))
                    ShopItemElement.Deserialize(ms, instance);
                return instance;
            }
            
            /// <summary>
            /// Fields absent from the stream keep whatever the instance already held, zero on a
            /// fresh instance; a field that appears twice keeps the last value read.
            /// </summary>
            public static ShopItemElement Deserialize(System.IO.Stream stream, ShopItemElement instance)
            {
                while (true)
                {
                    var key = stream.ReadByte();
                    if (key == -1)
                        break;
                    switch (key)
                    {
                        // 8 is field 1 with wire type 0 (1 << 3 | 0). As with the other uint32
                        // fields, the low 32 bits of the varint become the int.
                        case 8:
                            #region Field ElementId varint uint32
                            
                            // optional uint32 ElementId = 1
                            
                            instance.ElementId = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        // 16 is field 2, varint (2 << 3 | 0).
                        case 16:
                            #region Field MasterId varint uint32
                            
                            // optional uint32 MasterId = 2
                            
                            instance.MasterId = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        // 24 is field 3, varint (3 << 3 | 0).
                        case 24:
                            #region Field Num varint uint32
                            
                            // optional uint32 Num = 3
                            
                            instance.Num = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        // 32 is field 4, varint (4 << 3 | 0). This is the highest field of the
                        // class, so every key it writes fits in a single byte.
                        case 32:
                            #region Field ShopItemType varint uint32
                            
                            // optional uint32 ShopItemType = 4
                            
                            instance.ShopItemType = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                    
                        // Any other byte, including keys this class never writes, is decoded by
                        // ReadKey and skipped, so the element stays readable when extra fields are
                        // present.
                        default:
                            var fieldKey = ProtocolParser.ReadKey((byte) key, stream);
                            var field = fieldKey.Field;
                            if (field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, fieldKey);
                            break;
                    }
                }
                
                return instance;
            }
            
            /// <summary>
            /// Reads a varint byte count, then fields until Position reaches the start plus that
            /// count; the check after the loop rejects an element whose last field ran past that
            /// end.
            /// </summary>
            public static ShopItemElement DeserializeLengthDelimited(System.IO.Stream stream, ShopItemElement instance)
            {
                long length = ProtocolParser.ReadUInt32(stream);
                
                // Example: a nine-byte element whose one-byte prefix sits at position 100 leaves
                // Position at 101 and ends at 110.
                length += stream.Position;
                while (stream.Position < length)
                {
                    var key = stream.ReadByte();
                    if (key == -1)
                        throw new EndOfStreamException();
                    switch (key)
                    {
                        case 8:
                            #region Field ElementId varint uint32
                            
                            // optional uint32 ElementId = 1
                            
                            instance.ElementId = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 16:
                            #region Field MasterId varint uint32
                            
                            // optional uint32 MasterId = 2
                            
                            instance.MasterId = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 24:
                            #region Field Num varint uint32
                            
                            // optional uint32 Num = 3
                            
                            instance.Num = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 32:
                            #region Field ShopItemType varint uint32
                            
                            // optional uint32 ShopItemType = 4
                            
                            instance.ShopItemType = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                    
                        default:
                            var fieldKey = ProtocolParser.ReadKey((byte) key, stream);
                            var field = fieldKey.Field;
                            if (field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, fieldKey);
                            break;
                    }
                }
                // An element whose last varint ran past its end fails here, after those bytes have
                // already been consumed from the stream.
                if (stream.Position != length)
                    throw new ProtocolBufferException("Read past max limit");
                
                return instance;
            }
            
            /// <summary>
            /// Caller supplies the byte count; no prefix is read, and the end is measured from the
            /// current position.
            /// </summary>
            public static ShopItemElement DeserializeLength(System.IO.Stream stream, int length, ShopItemElement instance)
            {
                
                // Same int arithmetic for the end position as the outer DeserializeLength.
                length += (int)stream.Position;
                while (stream.Position < length)
                {
                    var key = stream.ReadByte();
                    if (key == -1)
                        throw new EndOfStreamException();
                    switch (key)
                    {
                        case 8:
                            #region Field ElementId varint uint32
                            
                            // optional uint32 ElementId = 1
                            
                            instance.ElementId = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 16:
                            #region Field MasterId varint uint32
                            
                            // optional uint32 MasterId = 2
                            
                            instance.MasterId = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 24:
                            #region Field Num varint uint32
                            
                            // optional uint32 Num = 3
                            
                            instance.Num = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 32:
                            #region Field ShopItemType varint uint32
                            
                            // optional uint32 ShopItemType = 4
                            
                            instance.ShopItemType = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                    
                        default:
                            var fieldKey = ProtocolParser.ReadKey((byte) key, stream);
                            var field = fieldKey.Field;
                            if (field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, fieldKey);
                            break;
                    }
                }
                if (stream.Position != length)
                    throw new ProtocolBufferException("Read past max limit");
                
                return instance;
            }
            
            /// <summary>
            /// Writes all four fields with no condition, so an element always takes at least eight
            /// bytes. Example: ElementId 300 with the rest zero gives 8, 0xAC, 0x02, 16, 0, 24, 0,
            /// 32, 0, nine bytes, since 300 needs two varint bytes.
            /// </summary>
            public static void Serialize(System.IO.Stream stream, PBShopListResp.ShopItemElement instance)
            {
                var stack = ProtocolParser.Stack.Pop();
                
                // optional uint32 ElementId = 1
                
                stream.WriteByte(8);
                // A negative value is sign-extended to 64 bits and takes ten bytes after its key;
                // the readers' int cast restores it.
                ProtocolParser.WriteUInt64(stream, (ulong) instance.ElementId);
                
                // optional uint32 MasterId = 2
                
                stream.WriteByte(16);
                ProtocolParser.WriteUInt64(stream, (ulong) instance.MasterId);
                
                // optional uint32 Num = 3
                
                stream.WriteByte(24);
                ProtocolParser.WriteUInt64(stream, (ulong) instance.Num);
                
                // optional uint32 ShopItemType = 4
                
                stream.WriteByte(32);
                ProtocolParser.WriteUInt64(stream, (ulong) instance.ShopItemType);
                ProtocolParser.Stack.Push(stack);
            }
            
            /// <summary>
            /// Fresh stream and an exact-size copy of the encoded element.
            /// </summary>
            public static byte[] SerializeToBytes(PBShopListResp.ShopItemElement instance)
            {
                using (var ms = new MemoryStream())
                {
                    PBShopListResp.ShopItemElement.Serialize(ms, instance);
                    return ms.ToArray();
                }
            }
            
            /// <summary>
            /// Byte count, then bytes. Shop.Serialize builds the same layout for each element with
            /// its scratch buffer instead of calling this method.
            /// </summary>
            public static void SerializeLengthDelimited(System.IO.Stream stream, PBShopListResp.ShopItemElement instance)
            {
                var data = PBShopListResp.ShopItemElement.SerializeToBytes(instance);
                ProtocolParser.WriteUInt32(stream, (uint) data.Length);
                stream.Write(data, 0, data.Length);
            }
            
            // optional uint32 ElementId = 1
            public int ElementId { get; set; }
        
            // optional uint32 MasterId = 2
            public int MasterId { get; set; }
        
            // optional uint32 Num = 3
            public int Num { get; set; }
        
            // optional uint32 ShopItemType = 4
            public int ShopItemType { get; set; }
        }
        
        /// <summary>
        /// Nested record for one shop with fourteen fields: ShopId, SaleFlg, PriceGold, PriceMedal,
        /// BeforePriceGold, BeforePriceMedal, OpenDate and CloseDate held as long, the strings
        /// Name, Description and IconResPath, Recommend, RequiredClanLevel and the ShopItemElements
        /// list under field 12. Serialize requires the three strings to be non-null.
        /// </summary>
        [System.Serializable()]
        public class Shop
        {
            public Shop()
            {
            }
            
            public static Shop Deserialize(System.IO.Stream stream)
            {
                Shop instance = new Shop();
                Shop.Deserialize(stream, instance);
                return instance;
            }
            
            /// <summary>
            /// PBShopListResp's readers call this once for each key 10; the matching writer is the
            /// shop loop in PBShopListResp.Serialize.
            /// </summary>
            public static Shop DeserializeLengthDelimited(System.IO.Stream stream)
            {
                Shop instance = new Shop();
                Shop.DeserializeLengthDelimited(stream, instance);
                return instance;
            }
            
            public static Shop DeserializeLength(System.IO.Stream stream, int length)
            {
                Shop instance = new Shop();
                Shop.DeserializeLength(stream, length, instance);
                return instance;
            }
            
            public static Shop Deserialize(byte[] buffer)
            {
                Shop instance = new Shop();
                using (var ms = new MemoryStream(buffer))
                    Shop.Deserialize(ms, instance);
                return instance;
            }
            
            public static Shop Deserialize(byte[] buffer, Shop instance)
            {
                using (var ms = new MemoryStream(buffer))
                    Shop.Deserialize(ms, instance);
                return instance;
            }
            
            /// <summary>
            /// ShopItemElements is created before the loop so key 98 can append to it. On a reused
            /// instance the old elements stay and new ones follow them.
            /// </summary>
            public static Shop Deserialize(System.IO.Stream stream, Shop instance)
            {
                if (instance.ShopItemElements == null)
                    instance.ShopItemElements = new List<PBShopListResp.ShopItemElement>();
                while (true)
                {
                    // Only the first key byte is read; the keys in this class go up to 112 for
                    // field 14, all below 128, so each one fits in the single byte compared below.
                    var key = stream.ReadByte();
                    if (key == -1)
                        break;
                    switch (key)
                    {
                        // 8 is field 1, varint; ShopId keeps the low 32 bits of the value read.
                        case 8:
                            #region Field ShopId varint uint32
                            
                            // optional uint32 ShopId = 1
                            
                            instance.ShopId = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        // 16 is field 2, varint, decoded by ReadBool; SaleFlg is the only bool in
                        // this record.
                        case 16:
                            #region Field SaleFlg varint bool
                            
                            // optional bool SaleFlg = 2
                            
                            instance.SaleFlg = ProtocolParser.ReadBool(stream);
                            break;
                            #endregion
                        // 24 is field 3, varint; keys 32, 40 and 48 below are fields 4 to 6,
                        // decoded the same way into int.
                        case 24:
                            #region Field PriceGold varint uint32
                            
                            // optional uint32 PriceGold = 3
                            
                            instance.PriceGold = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 32:
                            #region Field PriceMedal varint uint32
                            
                            // optional uint32 PriceMedal = 4
                            
                            instance.PriceMedal = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 40:
                            #region Field BeforePriceGold varint uint32
                            
                            // optional uint32 BeforePriceGold = 5
                            
                            instance.BeforePriceGold = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 48:
                            #region Field BeforePriceMedal varint uint32
                            
                            // optional uint32 BeforePriceMedal = 6
                            
                            instance.BeforePriceMedal = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        // 56 is field 7, varint, declared int64. The 64-bit value is cast to long
                        // with no loss, so any long written by Serialize, negative ones included,
                        // reads back unchanged.
                        case 56:
                            #region Field OpenDate varint int64
                            
                            // optional int64 OpenDate = 7
                            
                            instance.OpenDate = (long) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        // 64 is field 8, varint, handled the same way as OpenDate.
                        case 64:
                            #region Field CloseDate varint int64
                            
                            // optional int64 CloseDate = 8
                            
                            instance.CloseDate = (long) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        // 74 is field 9 with wire type 2 (9 << 3 | 2): a length-delimited string.
                        // A second Name key replaces the earlier value.
                        case 74:
                            #region Field Name string
                            
                            // optional string Name = 9
                            instance.Name = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        // 82 is field 10 with wire type 2 (10 << 3 | 2).
                        case 82:
                            #region Field Description string
                            
                            // optional string Description = 10
                            instance.Description = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        // 88 is field 11, varint (11 << 3 | 0).
                        case 88:
                            #region Field Recommend varint uint32
                            
                            // optional uint32 Recommend = 11
                            
                            instance.Recommend = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        // 98 is field 12 with wire type 2 (12 << 3 | 2): one length-prefixed
                        // ShopItemElement per key, appended in stream order.
                        case 98:
                        {
                            #region Field ShopItemElements array<LengthDelimited.Default>
                            
                            // repeated .Pb.PBShopListResp.ShopItemElement ShopItemElements = 12
                            
                            instance.ShopItemElements.Add(PBShopListResp.ShopItemElement.DeserializeLengthDelimited(stream));
                            break;
                            #endregion
                        }
                        // 106 is field 13 with wire type 2 (13 << 3 | 2), a string.
                        case 106:
                            #region Field IconResPath string
                            
                            // optional string IconResPath = 13
                            instance.IconResPath = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        // 112 is field 14, varint; 14 << 3 = 112 is the largest key here and still
                        // fits in one byte.
                        case 112:
                            #region Field RequiredClanLevel varint uint32
                            
                            // optional uint32 RequiredClanLevel = 14
                            
                            instance.RequiredClanLevel = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                    
                        // Unmatched keys are decoded and skipped, the same way as in the outer
                        // message.
                        default:
                            var fieldKey = ProtocolParser.ReadKey((byte) key, stream);
                            var field = fieldKey.Field;
                            if (field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, fieldKey);
                            break;
                    }
                }
                
                return instance;
            }
            
            /// <summary>
            /// Bounded reader used for every Shop inside PBShopListResp. The nested elements read
            /// their own prefixes, and the final position check covers the whole shop, its elements
            /// included.
            /// </summary>
            public static Shop DeserializeLengthDelimited(System.IO.Stream stream, Shop instance)
            {
                if (instance.ShopItemElements == null)
                    instance.ShopItemElements = new List<PBShopListResp.ShopItemElement>();
                long length = ProtocolParser.ReadUInt32(stream);
                
                // Example: a shop whose prefix 0x80 0x01 (128) occupies positions 40 and 41 leaves
                // Position at 42, so the shop ends at 170.
                length += stream.Position;
                while (stream.Position < length)
                {
                    var key = stream.ReadByte();
                    if (key == -1)
                        throw new EndOfStreamException();
                    switch (key)
                    {
                        case 8:
                            #region Field ShopId varint uint32
                            
                            // optional uint32 ShopId = 1
                            
                            instance.ShopId = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 16:
                            #region Field SaleFlg varint bool
                            
                            // optional bool SaleFlg = 2
                            
                            instance.SaleFlg = ProtocolParser.ReadBool(stream);
                            break;
                            #endregion
                        case 24:
                            #region Field PriceGold varint uint32
                            
                            // optional uint32 PriceGold = 3
                            
                            instance.PriceGold = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 32:
                            #region Field PriceMedal varint uint32
                            
                            // optional uint32 PriceMedal = 4
                            
                            instance.PriceMedal = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 40:
                            #region Field BeforePriceGold varint uint32
                            
                            // optional uint32 BeforePriceGold = 5
                            
                            instance.BeforePriceGold = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 48:
                            #region Field BeforePriceMedal varint uint32
                            
                            // optional uint32 BeforePriceMedal = 6
                            
                            instance.BeforePriceMedal = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 56:
                            #region Field OpenDate varint int64
                            
                            // optional int64 OpenDate = 7
                            
                            instance.OpenDate = (long) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 64:
                            #region Field CloseDate varint int64
                            
                            // optional int64 CloseDate = 8
                            
                            instance.CloseDate = (long) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 74:
                            #region Field Name string
                            
                            // optional string Name = 9
                            instance.Name = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 82:
                            #region Field Description string
                            
                            // optional string Description = 10
                            instance.Description = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 88:
                            #region Field Recommend varint uint32
                            
                            // optional uint32 Recommend = 11
                            
                            instance.Recommend = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 98:
                        {
                            #region Field ShopItemElements array<LengthDelimited.Default>
                            
                            // repeated .Pb.PBShopListResp.ShopItemElement ShopItemElements = 12
                            
                            instance.ShopItemElements.Add(PBShopListResp.ShopItemElement.DeserializeLengthDelimited(stream));
                            break;
                            #endregion
                        }
                        case 106:
                            #region Field IconResPath string
                            
                            // optional string IconResPath = 13
                            instance.IconResPath = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 112:
                            #region Field RequiredClanLevel varint uint32
                            
                            // optional uint32 RequiredClanLevel = 14
                            
                            instance.RequiredClanLevel = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                    
                        default:
                            var fieldKey = ProtocolParser.ReadKey((byte) key, stream);
                            var field = fieldKey.Field;
                            if (field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, fieldKey);
                            break;
                    }
                }
                // Rejects a shop whose last field crossed its end.
                if (stream.Position != length)
                    throw new ProtocolBufferException("Read past max limit");
                
                return instance;
            }
            
            /// <summary>
            /// Caller-supplied byte count instead of a prefix; ShopItemElements is still created
            /// first so key 98 can append.
            /// </summary>
            public static Shop DeserializeLength(System.IO.Stream stream, int length, Shop instance)
            {
                if (instance.ShopItemElements == null)
                    instance.ShopItemElements = new List<PBShopListResp.ShopItemElement>();
                
                length += (int)stream.Position;
                while (stream.Position < length)
                {
                    var key = stream.ReadByte();
                    if (key == -1)
                        throw new EndOfStreamException();
                    switch (key)
                    {
                        case 8:
                            #region Field ShopId varint uint32
                            
                            // optional uint32 ShopId = 1
                            
                            instance.ShopId = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 16:
                            #region Field SaleFlg varint bool
                            
                            // optional bool SaleFlg = 2
                            
                            instance.SaleFlg = ProtocolParser.ReadBool(stream);
                            break;
                            #endregion
                        case 24:
                            #region Field PriceGold varint uint32
                            
                            // optional uint32 PriceGold = 3
                            
                            instance.PriceGold = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 32:
                            #region Field PriceMedal varint uint32
                            
                            // optional uint32 PriceMedal = 4
                            
                            instance.PriceMedal = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 40:
                            #region Field BeforePriceGold varint uint32
                            
                            // optional uint32 BeforePriceGold = 5
                            
                            instance.BeforePriceGold = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 48:
                            #region Field BeforePriceMedal varint uint32
                            
                            // optional uint32 BeforePriceMedal = 6
                            
                            instance.BeforePriceMedal = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 56:
                            #region Field OpenDate varint int64
                            
                            // optional int64 OpenDate = 7
                            
                            instance.OpenDate = (long) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 64:
                            #region Field CloseDate varint int64
                            
                            // optional int64 CloseDate = 8
                            
                            instance.CloseDate = (long) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 74:
                            #region Field Name string
                            
                            // optional string Name = 9
                            instance.Name = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 82:
                            #region Field Description string
                            
                            // optional string Description = 10
                            instance.Description = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 88:
                            #region Field Recommend varint uint32
                            
                            // optional uint32 Recommend = 11
                            
                            instance.Recommend = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 98:
                        {
                            #region Field ShopItemElements array<LengthDelimited.Default>
                            
                            // repeated .Pb.PBShopListResp.ShopItemElement ShopItemElements = 12
                            
                            instance.ShopItemElements.Add(PBShopListResp.ShopItemElement.DeserializeLengthDelimited(stream));
                            break;
                            #endregion
                        }
                        case 106:
                            #region Field IconResPath string
                            
                            // optional string IconResPath = 13
                            instance.IconResPath = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 112:
                            #region Field RequiredClanLevel varint uint32
                            
                            // optional uint32 RequiredClanLevel = 14
                            
                            instance.RequiredClanLevel = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                    
                        default:
                            var fieldKey = ProtocolParser.ReadKey((byte) key, stream);
                            var field = fieldKey.Field;
                            if (field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, fieldKey);
                            break;
                    }
                }
                if (stream.Position != length)
                    throw new ProtocolBufferException("Read past max limit");
                
                return instance;
            }
            
            /// <summary>
            /// Writes the fourteen fields in number order. Scalars are written with no condition;
            /// the three strings throw ArgumentNullException when null, and each check sits just
            /// before its own key, so a null IconResPath throws only after fields 1 to 12 are
            /// already in the stream.
            /// </summary>
            public static void Serialize(System.IO.Stream stream, PBShopListResp.Shop instance)
            {
                // Scratch buffer for encoding each ShopItemElement before its length is known; it
                // goes back to the pool on the last line.
                var stack = ProtocolParser.Stack.Pop();
                
                // optional uint32 ShopId = 1
                
                stream.WriteByte(8);
                // ShopId is written even when zero; a negative int is sign-extended to ten bytes.
                ProtocolParser.WriteUInt64(stream, (ulong) instance.ShopId);
                
                // optional bool SaleFlg = 2
                
                stream.WriteByte(16);
                // SaleFlg is written after key 16; ReadBool in the readers is its counterpart.
                ProtocolParser.WriteBool(stream, instance.SaleFlg);
                
                // optional uint32 PriceGold = 3
                
                stream.WriteByte(24);
                ProtocolParser.WriteUInt64(stream, (ulong) instance.PriceGold);
                
                // optional uint32 PriceMedal = 4
                
                stream.WriteByte(32);
                ProtocolParser.WriteUInt64(stream, (ulong) instance.PriceMedal);
                
                // optional uint32 BeforePriceGold = 5
                
                stream.WriteByte(40);
                ProtocolParser.WriteUInt64(stream, (ulong) instance.BeforePriceGold);
                
                // optional uint32 BeforePriceMedal = 6
                
                stream.WriteByte(48);
                ProtocolParser.WriteUInt64(stream, (ulong) instance.BeforePriceMedal);
                
                // optional int64 OpenDate = 7
                
                stream.WriteByte(56);
                // The cast to ulong keeps all 64 bits, so a negative OpenDate is written as a
                // 10-byte varint and restored exactly by the readers' cast to long.
                ProtocolParser.WriteUInt64(stream, (ulong) instance.OpenDate);
                
                // optional int64 CloseDate = 8
                
                stream.WriteByte(64);
                // Same treatment as OpenDate, under key 64.
                ProtocolParser.WriteUInt64(stream, (ulong) instance.CloseDate);
                
                // optional string Name = 9
                if (instance.Name == null)
                    throw new ArgumentNullException("Name", "Required by proto specification.");
                // Key 74 is written only after the null check has passed.
                stream.WriteByte(74);
                // The string is converted to UTF-8 before WriteBytes writes it as a wire type 2
                // value, so the length counts bytes rather than characters: "é" is written with
                // length 2.
                ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
                
                // optional string Description = 10
                if (instance.Description == null)
                    throw new ArgumentNullException("Description", "Required by proto specification.");
                stream.WriteByte(82);
                // Same UTF-8 step under key 82; an empty string passes the check, only null
                // throws.
                ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Description));
                
                // optional uint32 Recommend = 11
                
                stream.WriteByte(88);
                // Recommend under key 88, written even when zero.
                ProtocolParser.WriteUInt64(stream, (ulong) instance.Recommend);
                
                // repeated .Pb.PBShopListResp.ShopItemElement ShopItemElements = 12
                if (instance.ShopItemElements != null)
                {
                    // One key 98, length prefix and body per element, with the same scratch-buffer
                    // steps as the shop loop in PBShopListResp.Serialize; a null list writes
                    // nothing for field 12.
                    foreach (var element in instance.ShopItemElements)
                    {
                        stream.WriteByte(98);
                        // Clears the previous element so each length covers only the element just
                        // encoded.
                        stack.SetLength(0);
                        PBShopListResp.ShopItemElement.Serialize(stack, element);
                        var size = (uint)stack.Length;
                        ProtocolParser.WriteUInt32(stream, size);
                        // Copies only size bytes of the scratch buffer's backing array.
                        stream.Write(stack.GetBuffer(), 0, (int)size);
                    }
                }
                
                // optional string IconResPath = 13
                if (instance.IconResPath == null)
                    throw new ArgumentNullException("IconResPath", "Required by proto specification.");
                // Key 106 comes after the elements because field 13 follows field 12.
                stream.WriteByte(106);
                ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.IconResPath));
                
                // optional uint32 RequiredClanLevel = 14
                
                stream.WriteByte(112);
                // Last field, key 112, written even when zero.
                ProtocolParser.WriteUInt64(stream, (ulong) instance.RequiredClanLevel);
                // Returns the scratch buffer to the pool.
                ProtocolParser.Stack.Push(stack);
            }
            
            /// <summary>
            /// Fresh stream and an exact-size copy of the encoded shop, with no prefix.
            /// </summary>
            public static byte[] SerializeToBytes(PBShopListResp.Shop instance)
            {
                using (var ms = new MemoryStream())
                {
                    PBShopListResp.Shop.Serialize(ms, instance);
                    return ms.ToArray();
                }
            }
            
            /// <summary>
            /// Byte count, then bytes, matching Shop.DeserializeLengthDelimited.
            /// </summary>
            public static void SerializeLengthDelimited(System.IO.Stream stream, PBShopListResp.Shop instance)
            {
                var data = PBShopListResp.Shop.SerializeToBytes(instance);
                ProtocolParser.WriteUInt32(stream, (uint) data.Length);
                stream.Write(data, 0, data.Length);
            }
            
            // optional uint32 ShopId = 1
            public int ShopId { get; set; }
        
            // optional bool SaleFlg = 2
            public bool SaleFlg { get; set; }
        
            // optional uint32 PriceGold = 3
            public int PriceGold { get; set; }
        
            // optional uint32 PriceMedal = 4
            public int PriceMedal { get; set; }
        
            // optional uint32 BeforePriceGold = 5
            public int BeforePriceGold { get; set; }
        
            // optional uint32 BeforePriceMedal = 6
            public int BeforePriceMedal { get; set; }
        
            // optional int64 OpenDate = 7
            public long OpenDate { get; set; }
        
            // optional int64 CloseDate = 8
            public long CloseDate { get; set; }
        
            // optional string Name = 9
            public string Name { get; set; }
        
            // optional string Description = 10
            public string Description { get; set; }
        
            // optional uint32 Recommend = 11
            public int Recommend { get; set; }
        
            // repeated .Pb.PBShopListResp.ShopItemElement ShopItemElements = 12
            public List<PBShopListResp.ShopItemElement> ShopItemElements { get; set; }
        
            // optional string IconResPath = 13
            public string IconResPath { get; set; }
        
            // optional uint32 RequiredClanLevel = 14
            public int RequiredClanLevel { get; set; }
        }
        
        /// <summary>
        /// Nested record with Name, ProductId, Value, Description and IconPath. Serialize throws
        /// when Name or ProductId is null but simply leaves out Description and IconPath when they
        /// are null.
        /// </summary>
        [System.Serializable()]
        public class PaidItem
        {
            public PaidItem()
            {
            }
            
            public static PaidItem Deserialize(System.IO.Stream stream)
            {
                PaidItem instance = new PaidItem();
                PaidItem.Deserialize(stream, instance);
                return instance;
            }
            
            /// <summary>
            /// PBShopListResp's readers call this once for each key 26.
            /// </summary>
            public static PaidItem DeserializeLengthDelimited(System.IO.Stream stream)
            {
                PaidItem instance = new PaidItem();
                PaidItem.DeserializeLengthDelimited(stream, instance);
                return instance;
            }
            
            public static PaidItem DeserializeLength(System.IO.Stream stream, int length)
            {
                PaidItem instance = new PaidItem();
                PaidItem.DeserializeLength(stream, length, instance);
                return instance;
            }
            
            public static PaidItem Deserialize(byte[] buffer)
            {
                PaidItem instance = new PaidItem();
                using (var ms = new MemoryStream(buffer))
                    PaidItem.Deserialize(ms, instance);
                return instance;
            }
            
            public static PaidItem Deserialize(byte[] buffer, PaidItem instance)
            {
                using (var ms = new MemoryStream(buffer))
                    PaidItem.Deserialize(ms, instance);
                return instance;
            }
            
            /// <summary>
            /// No lists to prepare; absent fields keep their previous values and repeated keys keep
            /// the last value.
            /// </summary>
            public static PaidItem Deserialize(System.IO.Stream stream, PaidItem instance)
            {
                while (true)
                {
                    var key = stream.ReadByte();
                    if (key == -1)
                        break;
                    switch (key)
                    {
                        // Here 10 is field 1 with wire type 2, read as a string. Key values are
                        // local to each message class, so the same byte means a Shop record in
                        // PBShopListResp and Name here.
                        case 10:
                            #region Field Name string
                            
                            // optional string Name = 1
                            instance.Name = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        // 18 is field 2 with wire type 2 (2 << 3 | 2).
                        case 18:
                            #region Field ProductId string
                            
                            // optional string ProductId = 2
                            instance.ProductId = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        // 24 is field 3, varint, truncated to int like the other uint32 fields.
                        case 24:
                            #region Field Value varint uint32
                            
                            // optional uint32 Value = 3
                            
                            instance.Value = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        // 34 is field 4 with wire type 2. In PassItem, field 4 is SaleFlg under
                        // key 32, so reading one item class with the other's reader would put
                        // fields in the wrong place or skip them.
                        case 34:
                            #region Field Description string
                            
                            // optional string Description = 4
                            instance.Description = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        // 42 is field 5 with wire type 2 (5 << 3 | 2).
                        case 42:
                            #region Field IconPath string
                            
                            // optional string IconPath = 5
                            instance.IconPath = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                    
                        default:
                            var fieldKey = ProtocolParser.ReadKey((byte) key, stream);
                            var field = fieldKey.Field;
                            if (field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, fieldKey);
                            break;
                    }
                }
                
                return instance;
            }
            
            /// <summary>
            /// Bounded reader used for each PaidItem inside PBShopListResp; it ends at the prefix's
            /// end position.
            /// </summary>
            public static PaidItem DeserializeLengthDelimited(System.IO.Stream stream, PaidItem instance)
            {
                long length = ProtocolParser.ReadUInt32(stream);
                
                length += stream.Position;
                while (stream.Position < length)
                {
                    var key = stream.ReadByte();
                    if (key == -1)
                        throw new EndOfStreamException();
                    switch (key)
                    {
                        case 10:
                            #region Field Name string
                            
                            // optional string Name = 1
                            instance.Name = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 18:
                            #region Field ProductId string
                            
                            // optional string ProductId = 2
                            instance.ProductId = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 24:
                            #region Field Value varint uint32
                            
                            // optional uint32 Value = 3
                            
                            instance.Value = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 34:
                            #region Field Description string
                            
                            // optional string Description = 4
                            instance.Description = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 42:
                            #region Field IconPath string
                            
                            // optional string IconPath = 5
                            instance.IconPath = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                    
                        default:
                            var fieldKey = ProtocolParser.ReadKey((byte) key, stream);
                            var field = fieldKey.Field;
                            if (field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, fieldKey);
                            break;
                    }
                }
                // Rejects an item whose last field crossed its end.
                if (stream.Position != length)
                    throw new ProtocolBufferException("Read past max limit");
                
                return instance;
            }
            
            /// <summary>
            /// Caller-supplied byte count; no prefix is read.
            /// </summary>
            public static PaidItem DeserializeLength(System.IO.Stream stream, int length, PaidItem instance)
            {
                
                length += (int)stream.Position;
                while (stream.Position < length)
                {
                    var key = stream.ReadByte();
                    if (key == -1)
                        throw new EndOfStreamException();
                    switch (key)
                    {
                        case 10:
                            #region Field Name string
                            
                            // optional string Name = 1
                            instance.Name = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 18:
                            #region Field ProductId string
                            
                            // optional string ProductId = 2
                            instance.ProductId = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 24:
                            #region Field Value varint uint32
                            
                            // optional uint32 Value = 3
                            
                            instance.Value = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 34:
                            #region Field Description string
                            
                            // optional string Description = 4
                            instance.Description = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 42:
                            #region Field IconPath string
                            
                            // optional string IconPath = 5
                            instance.IconPath = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                    
                        default:
                            var fieldKey = ProtocolParser.ReadKey((byte) key, stream);
                            var field = fieldKey.Field;
                            if (field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, fieldKey);
                            break;
                    }
                }
                if (stream.Position != length)
                    throw new ProtocolBufferException("Read past max limit");
                
                return instance;
            }
            
            /// <summary>
            /// Name and ProductId throw when null, each checked just before its key; Value is
            /// written with no condition; Description and IconPath are left out when null, so a
            /// fresh reading instance keeps them null after a round trip.
            /// </summary>
            public static void Serialize(System.IO.Stream stream, PBShopListResp.PaidItem instance)
            {
                var stack = ProtocolParser.Stack.Pop();
                
                // optional string Name = 1
                if (instance.Name == null)
                    throw new ArgumentNullException("Name", "Required by proto specification.");
                // Key 10 (field 1, wire type 2), followed by the UTF-8 bytes of Name.
                stream.WriteByte(10);
                ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
                
                // optional string ProductId = 2
                if (instance.ProductId == null)
                    throw new ArgumentNullException("ProductId", "Required by proto specification.");
                stream.WriteByte(18);
                // UTF-8 bytes of ProductId under key 18.
                ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.ProductId));
                
                // optional uint32 Value = 3
                
                stream.WriteByte(24);
                // Value is written even when zero.
                ProtocolParser.WriteUInt64(stream, (ulong) instance.Value);
                
                // optional string Description = 4
                if(instance.Description != null)
                {
                    // Written only when set; an empty string is not null, so it still produces key
                    // 34.
                    stream.WriteByte(34);
                    ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Description));
                }
                
                // optional string IconPath = 5
                if(instance.IconPath != null)
                {
                    // Same rule for IconPath under key 42.
                    stream.WriteByte(42);
                    ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.IconPath));
                }
                ProtocolParser.Stack.Push(stack);
            }
            
            /// <summary>
            /// Fresh stream and an exact-size copy of the encoded item.
            /// </summary>
            public static byte[] SerializeToBytes(PBShopListResp.PaidItem instance)
            {
                using (var ms = new MemoryStream())
                {
                    PBShopListResp.PaidItem.Serialize(ms, instance);
                    return ms.ToArray();
                }
            }
            
            /// <summary>
            /// Byte count, then bytes, matching PaidItem.DeserializeLengthDelimited.
            /// </summary>
            public static void SerializeLengthDelimited(System.IO.Stream stream, PBShopListResp.PaidItem instance)
            {
                var data = PBShopListResp.PaidItem.SerializeToBytes(instance);
                ProtocolParser.WriteUInt32(stream, (uint) data.Length);
                stream.Write(data, 0, data.Length);
            }
            
            // optional string Name = 1
            public string Name { get; set; }
        
            // optional string ProductId = 2
            public string ProductId { get; set; }
        
            // optional uint32 Value = 3
            public int Value { get; set; }
        
            // optional string Description = 4
            public string Description { get; set; }
        
            // optional string IconPath = 5
            public string IconPath { get; set; }
        }
        
        /// <summary>
        /// Nested record shaped like PaidItem but with SaleFlg as field 4, which moves Description
        /// and IconPath to fields 5 and 6, and with CloseDate as a uint64 field 7 kept in a long.
        /// </summary>
        [System.Serializable()]
        public class PassItem
        {
            public PassItem()
            {
            }
            
            public static PassItem Deserialize(System.IO.Stream stream)
            {
                PassItem instance = new PassItem();
                PassItem.Deserialize(stream, instance);
                return instance;
            }
            
            public static PassItem DeserializeLengthDelimited(System.IO.Stream stream)
            {
                // PBShopListResp's readers call this once for each key 34.
                PassItem instance = new PassItem();
                PassItem.DeserializeLengthDelimited(stream, instance);
                return instance;
            }
            
            public static PassItem DeserializeLength(System.IO.Stream stream, int length)
            {
                PassItem instance = new PassItem();
                PassItem.DeserializeLength(stream, length, instance);
                return instance;
            }
            
            public static PassItem Deserialize(byte[] buffer)
            {
                PassItem instance = new PassItem();
                using (var ms = new MemoryStream(buffer))
                    PassItem.Deserialize(ms, instance);
                return instance;
            }
            
            public static PassItem Deserialize(byte[] buffer, PassItem instance)
            {
                using (var ms = new MemoryStream(buffer))
                    PassItem.Deserialize(ms, instance);
                return instance;
            }
            
            public static PassItem Deserialize(System.IO.Stream stream, PassItem instance)
            {
                while (true)
                {
                    var key = stream.ReadByte();
                    if (key == -1)
                        break;
                    switch (key)
                    {
                        // 10 is field 1 with wire type 2, the Name string.
                        case 10:
                            #region Field Name string
                            
                            // optional string Name = 1
                            instance.Name = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        // 18 is field 2 with wire type 2, the ProductId string.
                        case 18:
                            #region Field ProductId string
                            
                            // optional string ProductId = 2
                            instance.ProductId = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        // 24 is field 3, varint, keeping its low 32 bits as an int.
                        case 24:
                            #region Field Value varint uint32
                            
                            // optional uint32 Value = 3
                            
                            instance.Value = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        // 32 is field 4, varint, read as a bool.
                        case 32:
                            #region Field SaleFlg varint bool
                            
                            // optional bool SaleFlg = 4
                            
                            instance.SaleFlg = ProtocolParser.ReadBool(stream);
                            break;
                            #endregion
                        // 42 is field 5 with wire type 2 (5 << 3 | 2).
                        case 42:
                            #region Field Description string
                            
                            // optional string Description = 5
                            instance.Description = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        // 50 is field 6 with wire type 2 (6 << 3 | 2).
                        case 50:
                            #region Field IconPath string
                            
                            // optional string IconPath = 6
                            instance.IconPath = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        // 56 is field 7, varint, declared uint64 but kept in a long: values above
                        // long.MaxValue come back negative, so 2^63 reads as long.MinValue, and
                        // Serialize writes the same bits back out.
                        case 56:
                            #region Field CloseDate varint uint64
                            
                            // optional uint64 CloseDate = 7
                            
                            instance.CloseDate = (long) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                    
                        default:
                            var fieldKey = ProtocolParser.ReadKey((byte) key, stream);
                            var field = fieldKey.Field;
                            if (field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, fieldKey);
                            break;
                    }
                }
                
                return instance;
            }
            
            /// <summary>
            /// Bounded reader used for each PassItem inside PBShopListResp.
            /// </summary>
            public static PassItem DeserializeLengthDelimited(System.IO.Stream stream, PassItem instance)
            {
                long length = ProtocolParser.ReadUInt32(stream);
                
                length += stream.Position;
                while (stream.Position < length)
                {
                    var key = stream.ReadByte();
                    if (key == -1)
                        throw new EndOfStreamException();
                    switch (key)
                    {
                        case 10:
                            #region Field Name string
                            
                            // optional string Name = 1
                            instance.Name = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 18:
                            #region Field ProductId string
                            
                            // optional string ProductId = 2
                            instance.ProductId = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 24:
                            #region Field Value varint uint32
                            
                            // optional uint32 Value = 3
                            
                            instance.Value = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 32:
                            #region Field SaleFlg varint bool
                            
                            // optional bool SaleFlg = 4
                            
                            instance.SaleFlg = ProtocolParser.ReadBool(stream);
                            break;
                            #endregion
                        case 42:
                            #region Field Description string
                            
                            // optional string Description = 5
                            instance.Description = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 50:
                            #region Field IconPath string
                            
                            // optional string IconPath = 6
                            instance.IconPath = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 56:
                            #region Field CloseDate varint uint64
                            
                            // optional uint64 CloseDate = 7
                            
                            instance.CloseDate = (long) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                    
                        default:
                            var fieldKey = ProtocolParser.ReadKey((byte) key, stream);
                            var field = fieldKey.Field;
                            if (field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, fieldKey);
                            break;
                    }
                }
                // Rejects an item whose last field crossed its end.
                if (stream.Position != length)
                    throw new ProtocolBufferException("Read past max limit");
                
                return instance;
            }
            
            /// <summary>
            /// Caller-supplied byte count; no prefix is read.
            /// </summary>
            public static PassItem DeserializeLength(System.IO.Stream stream, int length, PassItem instance)
            {
                
                length += (int)stream.Position;
                while (stream.Position < length)
                {
                    var key = stream.ReadByte();
                    if (key == -1)
                        throw new EndOfStreamException();
                    switch (key)
                    {
                        case 10:
                            #region Field Name string
                            
                            // optional string Name = 1
                            instance.Name = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 18:
                            #region Field ProductId string
                            
                            // optional string ProductId = 2
                            instance.ProductId = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 24:
                            #region Field Value varint uint32
                            
                            // optional uint32 Value = 3
                            
                            instance.Value = (int) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                        case 32:
                            #region Field SaleFlg varint bool
                            
                            // optional bool SaleFlg = 4
                            
                            instance.SaleFlg = ProtocolParser.ReadBool(stream);
                            break;
                            #endregion
                        case 42:
                            #region Field Description string
                            
                            // optional string Description = 5
                            instance.Description = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 50:
                            #region Field IconPath string
                            
                            // optional string IconPath = 6
                            instance.IconPath = ProtocolParser.ReadString(stream);
                            break;
                            #endregion
                        case 56:
                            #region Field CloseDate varint uint64
                            
                            // optional uint64 CloseDate = 7
                            
                            instance.CloseDate = (long) ProtocolParser.ReadUInt64(stream);
                            break;
                            #endregion
                    
                        default:
                            var fieldKey = ProtocolParser.ReadKey((byte) key, stream);
                            var field = fieldKey.Field;
                            if (field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, fieldKey);
                            break;
                    }
                }
                if (stream.Position != length)
                    throw new ProtocolBufferException("Read past max limit");
                
                return instance;
            }
            
            /// <summary>
            /// In field-number order: Name and ProductId, which throw when null, then Value and
            /// SaleFlg with no condition, then Description and IconPath only when non-null, then
            /// CloseDate with no condition.
            /// </summary>
            public static void Serialize(System.IO.Stream stream, PBShopListResp.PassItem instance)
            {
                var stack = ProtocolParser.Stack.Pop();
                
                // optional string Name = 1
                if (instance.Name == null)
                    throw new ArgumentNullException("Name", "Required by proto specification.");
                stream.WriteByte(10);
                ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
                
                // optional string ProductId = 2
                if (instance.ProductId == null)
                    throw new ArgumentNullException("ProductId", "Required by proto specification.");
                stream.WriteByte(18);
                ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.ProductId));
                
                // optional uint32 Value = 3
                
                stream.WriteByte(24);
                // Value is written even when zero.
                ProtocolParser.WriteUInt64(stream, (ulong) instance.Value);
                
                // optional bool SaleFlg = 4
                
                stream.WriteByte(32);
                // SaleFlg under key 32, written whether true or false.
                ProtocolParser.WriteBool(stream, instance.SaleFlg);
                
                // optional string Description = 5
                if(instance.Description != null)
                {
                    // Key 42 only when Description is not null.
                    stream.WriteByte(42);
                    ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Description));
                }
                
                // optional string IconPath = 6
                if(instance.IconPath != null)
                {
                    // Key 50 only when IconPath is not null.
                    stream.WriteByte(50);
                    ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.IconPath));
                }
                
                // optional uint64 CloseDate = 7
                
                stream.WriteByte(56);
                // The cast from long to ulong keeps every bit, so a value read back as negative is
                // written out unchanged.
                ProtocolParser.WriteUInt64(stream, (ulong) instance.CloseDate);
                ProtocolParser.Stack.Push(stack);
            }
            
            /// <summary>
            /// Fresh stream and an exact-size copy of the encoded item.
            /// </summary>
            public static byte[] SerializeToBytes(PBShopListResp.PassItem instance)
            {
                using (var ms = new MemoryStream())
                {
                    PBShopListResp.PassItem.Serialize(ms, instance);
                    return ms.ToArray();
                }
            }
            
            /// <summary>
            /// Byte count, then bytes, matching PassItem.DeserializeLengthDelimited.
            /// </summary>
            public static void SerializeLengthDelimited(System.IO.Stream stream, PBShopListResp.PassItem instance)
            {
                var data = PBShopListResp.PassItem.SerializeToBytes(instance);
                ProtocolParser.WriteUInt32(stream, (uint) data.Length);
                stream.Write(data, 0, data.Length);
            }
            
            // optional string Name = 1
            public string Name { get; set; }
        
            // optional string ProductId = 2
            public string ProductId { get; set; }
        
            // optional uint32 Value = 3
            public int Value { get; set; }
        
            // optional bool SaleFlg = 4
            public bool SaleFlg { get; set; }
        
            // optional string Description = 5
            public string Description { get; set; }
        
            // optional string IconPath = 6
            public string IconPath { get; set; }
        
            // optional uint64 CloseDate = 7
            public long CloseDate { get; set; }
        }
        
        /// <summary>
        /// Holds the single value that CmdNo reports for this message type.
        /// </summary>
        public enum CommandNo
        {
        
            COMMAND_NO = 120101,
        }
        
        // repeated .Pb.PBShopListResp.Shop Shops = 1
        public List<PBShopListResp.Shop> Shops { get; set; }
        
        // optional uint32 CurrentClanLevel = 2
        public int CurrentClanLevel { get; set; }
        
        // repeated .Pb.PBShopListResp.PaidItem PaidItems = 3
        public List<PBShopListResp.PaidItem> PaidItems { get; set; }
        
        // repeated .Pb.PBShopListResp.PassItem PassItems = 4
        public List<PBShopListResp.PassItem> PassItems { get; set; }
        
        #region IPBMessage interface
        
        /// <summary>
        /// Reports COMMAND_NO converted to uint; the value belongs to the class and does not depend
        /// on the instance's contents.
        /// </summary>
        public override uint CmdNo {
            get {
    			return (uint)Pb.PBShopListResp.CommandNo.COMMAND_NO;
    		}
        }
        
        /// <summary>
        /// Encodes this instance with the static Serialize into a new MemoryStream and returns its
        /// bytes. No length prefix is added, so the buffer-based read in Deserializer is the
        /// matching reader.
        /// </summary>
        public override Byte[] Serializer()
        {
            using (var m = new System.IO.MemoryStream())
            {
                PBShopListResp.Serialize(m, this);
                // MemoryStream.ToArray still returns the written bytes after Close, so closing
                // first does not lose the data.
                m.Close();
                return m.ToArray();
            }
        }
        
        /// <summary>
        /// Reads the buffer into this same instance, not a new one, and returns it as object.
        /// Because lists are appended to, calling this twice on one instance leaves the shops, paid
        /// items and pass items of both buffers in the lists.
        /// </summary>
        public override object Deserializer(Byte[] i_Buffer)
        {
            return PBShopListResp.Deserialize(i_Buffer, this);
    	}
        
        /// <summary>
        /// Builds a readable summary: a header line, then one line per shop that has item elements,
        /// with that shop's elements appended on the same line. PaidItems, PassItems and
        /// CurrentClanLevel are not included.
        /// </summary>
        public override string GetDesc()
        {
           var str = new System.Text.StringBuilder();
    		
    		// When HasContents reports no contents for Shops, the whole text is "List is empty."
    		// with no trailing newline.
    		if (!Shops.HasContents())
    		{
    			str.Append("List is empty.");
    		}
    		else
    		{
    			// The count covers every shop in the list, including the shops skipped below, so
    			// it can exceed the number of shop lines that follow.
    			str.Append("Found items: " + Shops.Count + "\n");
    			foreach(var shop in Shops)
    			{
    				// Shops whose ShopItemElements has no contents are left out of the text
    				// entirely.
    				if (!shop.ShopItemElements.HasContents())
    					continue;
    				// Each id is followed by whatever PBStrBase.GetHex returns for it, and
    				// OpenDate and CloseDate pass through PBStrBase.GetDateTime before being
    				// appended.
    				str.Append("ShopID: " + shop.ShopId + PBStrBase.GetHex(shop.ShopId))
    					.Append(" Name: " + shop.Name)
    					.Append(" Desc: " + shop.Description)
    					.Append(" Sale: " + shop.SaleFlg)
    					.Append(" Gold: " + shop.PriceGold)
    					.Append(" Medal: " + shop.PriceMedal)
    					
    					.Append(" BeforeG: " + shop.BeforePriceGold)
    					.Append(" BeforeM: " + shop.BeforePriceMedal)
    					
    					.Append(" Open: " + PBStrBase.GetDateTime(shop.OpenDate))
    					.Append(" Close: " + PBStrBase.GetDateTime(shop.CloseDate))
    					.Append(" Recommend: " + shop.Recommend);
    				
    				// Element details run on in the shop's line, one group of ElemID, Type,
    				// MasterID and Num per element, in list order.
    				foreach(var element in shop.ShopItemElements)
    				{
    					str.Append(" ElemID: " + element.ElementId + PBStrBase.GetHex(element.ElementId))
    						.Append(" Type: " + element.ShopItemType)
    						.Append(" MasterID: " + element.MasterId + PBStrBase.GetHex(element.MasterId))
    						.Append(" Num: " + element.Num);
    				}
    				// Ends the shop's line after all of its elements.
    				str.Append("\n");
    			}
    		}
    		return str.ToString();
        }
        
        #endregion
    }
}
