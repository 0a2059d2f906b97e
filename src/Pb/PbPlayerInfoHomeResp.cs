/*
 * Reads and writes the PBPlayerInfoHomeResp message and its nested record types in the protocol
 * buffers wire format, using the SilentOrbit ProtocolParser helpers for varints, keys, strings and
 * skipping unknown values. Each type has three readers that share one field switch: one reads
 * until the stream ends, one first reads a varint length prefix and stops after that many bytes,
 * and one stops after a length the caller passes in. Nested messages are read through their
 * length-delimited reader. They are written by serializing into a scratch stream popped from
 * ProtocolParser.Stack, then copying out its length and bytes. Repeated fields are appended to
 * whatever lists the instance already holds, so reusing an instance accumulates entries. The top
 * type plugs into PBBase through CmdNo, Serializer, Deserializer and GetDesc.
 */
namespace Pb {
    /// <summary>
    /// The Serializable attribute only marks the type for .NET runtime serialization; none of the
    /// protobuf reading or writing below consults it.
    /// </summary>
    [global::System.Serializable]
    public class PBPlayerInfoHomeResp : PBBase {
        
        #region Deserialize
        /// <summary>
        /// Helper method for deserializing the object fields.
        /// </summary>
		public static PBPlayerInfoHomeResp Deserialize(System.IO.Stream stream)
		{
			// Starts from a new object, so the two-argument overload creates every list itself.
			// That overload reads until the stream reports end of data, so any bytes after this
			// message in the same stream are parsed as more fields of it.
			PBPlayerInfoHomeResp instance = new PBPlayerInfoHomeResp();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Helper method to deserialize a length-delimited object of this type from a stream.
		/// </summary>
		public static PBPlayerInfoHomeResp DeserializeLengthDelimited(System.IO.Stream stream)
		{
			// Delegates to the two-argument overload, which first reads a varint byte count. The
			// stream must therefore be positioned on that prefix, not on the first field key.
			return DeserializeLengthDelimited(stream, new PBPlayerInfoHomeResp());
		}

		/// <summary>
		/// Reads exactly length bytes of message body, with no prefix on the wire. The stream must
		/// support Position, because the end is computed as the current position plus length.
		/// </summary>
		public static PBPlayerInfoHomeResp DeserializeLength(System.IO.Stream stream, int length)
		{
			return DeserializeLength(stream, length, new PBPlayerInfoHomeResp());
		}

		/// <summary>
		/// Helper method to deserialize an object of this type from a byte array.
		/// </summary>
		public static PBPlayerInfoHomeResp Deserialize(byte[] buffer)
		{
			// Wrapping the whole array in a MemoryStream makes the end of the array the end of the
			// message, because the stream reader stops only when ReadByte returns -1.
			PBPlayerInfoHomeResp instance = new PBPlayerInfoHomeResp();
			// The using block disposes only the wrapper stream. The returned instance holds
			// strings and lists read from it, not the stream itself.
			using (var ms = new System.IO.MemoryStream(buffer)) {
				Deserialize(ms, instance);
			}
			return instance;
		}
		
		/// <summary>
		/// Helper method to deserialize an object of this type from a byte array.
		/// </summary>
		public static PBPlayerInfoHomeResp Deserialize(byte[] buffer, PBPlayerInfoHomeResp instance)
		{
			// Reads into the caller's instance. Scalar fields that appear in the buffer are
			// overwritten, repeated fields are appended after existing entries, and fields absent
			// from the buffer keep their old values. Deserializer at the bottom goes through this
			// overload.
			using (var ms = new System.IO.MemoryStream(buffer)) {
				Deserialize(ms, instance);
			}
			return instance;
		}

        /// <summary>
        /// Helper method for deserializing the object fields.
        /// </summary>
		public static PBPlayerInfoHomeResp Deserialize(System.IO.Stream stream, PBPlayerInfoHomeResp instance)
		{
			// The BinaryReader is used only for the 4-byte float of field 17 and is left
			// undisposed; disposing a BinaryReader closes the stream it wraps by default.
			var br = new System.IO.BinaryReader(stream);
			// Each repeated-field list is created if missing before any field is read, so the Add
			// calls in the switch never see null and an empty input still yields empty lists
			// rather than nulls. Lists that already exist are kept, not cleared.
			if (instance.HomeInfoList == null)
				instance.HomeInfoList = new System.Collections.Generic.List<PBPlayerInfoHomeResp.HomeInfo>();
			if (instance.Banners == null)
				instance.Banners = new System.Collections.Generic.List<PBPlayerInfoHomeResp.Banner>();
			if (instance.Schedule == null)
				instance.Schedule = new System.Collections.Generic.List<PBPlayerInfoHomeResp.BattleSchedule>();
			if (instance.LoginBonusList == null)
				instance.LoginBonusList = new System.Collections.Generic.List<PBPlayerInfoHomeResp.LoginBonusData>();
			if (instance.RepairedWeaponIds == null)
				instance.RepairedWeaponIds = new System.Collections.Generic.List<long>();
			
			// Each pass reads one key and then that field's value. This overload has no length
			// limit, so the loop ends only at end of stream or when a parser call throws.
			while (true)
			{
				// Keys are varints holding (field << 3) | wire type. For field numbers 1 to 15 the
				// whole key fits in one byte, at most 15 × 8 + 7 = 127, so the common fields are
				// matched on the raw byte without decoding.
				int keyByte = stream.ReadByte();
				// ReadByte returns -1 only when the stream is exhausted. For this overload that is
				// the normal end of the message, even between fields.
				if (keyByte == -1)
					break;
				
				// Case labels are precomputed keys. For example, 82 is field 10 with wire type 2
				// (10 × 8 + 2), and 120 is field 15 with wire type 0 (15 × 8 + 0).
				switch (keyByte)
				{
					case 8:
						// Field 1, a varint cast straight to the Status enum with no range check.
						// An unknown number such as 3 is stored as an undefined Status value
						// rather than rejected.
						instance.status = (PBPlayerInfoHomeResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						// Field 2. Truncating the 64-bit varint to int recovers negative values:
						// the writer casts -1 to ulong as 0xFFFFFFFFFFFFFFFF, and the int cast
						// keeps the low 32 bits, giving -1 again.
						instance.Exp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						// Field 3, using the same int truncation. If the same key appears twice,
						// the later value overwrites the earlier one.
						instance.LastCharacterId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						// Fields 4 to 9 follow the same pattern: a one-byte key, a varint value,
						// and the last occurrence wins.
						instance.TreasureTotalCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.TreasureOpenedCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
						instance.MissionCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						// Field 7 is a varint turned into a boolean by ReadBool.
						instance.ReviewPopup = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 64:
						instance.RewardCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 72:
						instance.InfomationCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 82:
						// Field 10, length-delimited. Only the key byte has been consumed here.
						// HomeInfo.DeserializeLengthDelimited reads the element's own length
						// prefix and stops at its end, and each occurrence appends one element.
						instance.HomeInfoList.Add(PBPlayerInfoHomeResp.HomeInfo.DeserializeLengthDelimited(stream));
						continue;
					case 90:
						// Field 11 has the same shape as field 10. Repeated occurrences build the
						// Banners list in wire order.
						instance.Banners.Add(PBPlayerInfoHomeResp.Banner.DeserializeLengthDelimited(stream));
						continue;
					case 98:
						// Field 12 appends one BattleSchedule per occurrence, read with that
						// element's own length prefix.
						instance.Schedule.Add(PBPlayerInfoHomeResp.BattleSchedule.DeserializeLengthDelimited(stream));
						continue;
					case 106:
						// Field 13 appends one LoginBonusData, whose reader in turn may fill its
						// own nested ItemList.
						instance.LoginBonusList.Add(PBPlayerInfoHomeResp.LoginBonusData.DeserializeLengthDelimited(stream));
						continue;
					case 112:
						// Fields 14 and 15 are the last whose keys fit in one byte (15 × 8 = 120).
						// From field 16 on, the key needs two bytes and can only be matched after
						// full decoding below.
						instance.PlayerRank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 120:
						instance.PrevPlayerRank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Every key byte not matched above lands here: multi-byte keys for fields
						// 16 to 19, unknown fields, or a known field number sent with an
						// unexpected wire type. ReadKey finishes decoding the varint key from the
						// byte already read. For example, field 17 with wire type 5 is key 141,
						// sent as bytes 141 and 1.
						global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0:
								// Field number 0 is never valid in the format. Seeing it means the
								// stream is misaligned or corrupt, so parsing stops with an
								// exception instead of skipping.
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							case 16:
								// Field 16 is accepted only as an unpacked varint, and each
								// occurrence adds one id. A packed encoding would arrive with wire
								// type 2, fail this check and be skipped, leaving the list
								// unchanged.
								if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
								{
									// The varint is reinterpreted as a signed long, so ids written
									// as negative longs round-trip bit for bit.
									instance.RepairedWeaponIds.Add((long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
									continue;
								}
								break;
							case 17:
								// Field 17 must use wire type 5, a fixed 4-byte value with no
								// varint encoding.
								if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Fixed32)
								{
									// BinaryReader.ReadSingle reads four bytes as a little-endian
									// IEEE float, which matches the fixed32 layout. It advances
									// the same stream the parser reads from.
									instance.PlayerRate = br.ReadSingle();
									continue;
								}
								break;
							case 18:
								if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
								{
									// Field 18, a boolean carried as a varint.
									instance.IsNewInfo = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
									continue;
								}
								break;
							case 19:
								// Field 19, the optional nested WeeklyRankRewardData, accepted
								// only with wire type 2.
								if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
								{
									// If an earlier occurrence already created RankReward, later
									// occurrences are merged into it: its scalars are overwritten
									// and its Rewardlist is extended. Otherwise a new object is
									// read from this occurrence.
									if(instance.RankReward == null)
										instance.RankReward = PBPlayerInfoHomeResp.WeeklyRankRewardData.DeserializeLengthDelimited(stream);
									else
										PBPlayerInfoHomeResp.WeeklyRankRewardData.DeserializeLengthDelimited(stream, instance.RankReward);
									continue;
								}
								break;
						}
						
						// Reached for unknown fields and for wrong wire types alike. SkipKey
						// consumes the value according to the key's wire type, so the next pass
						// starts on a key. The following break leaves only the switch; the loop
						// continues.
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
		// Returns the caller's instance, now filled in.
		return instance;
		}

		/// <summary>
		/// Uses the same field switch as the stream overload, but bounded: a varint length prefix
		/// is read first, and fields are parsed only until the stream has moved that many bytes
		/// further. This is the form that matches SerializeLengthDelimited output.
		/// </summary>
		public static PBPlayerInfoHomeResp DeserializeLengthDelimited(System.IO.Stream stream, PBPlayerInfoHomeResp instance)
		{
			// As in the unbounded reader, this BinaryReader exists only for the float of field 17.
			var br = new System.IO.BinaryReader(stream);
			// Lists are created before the prefix is read, so even a zero-length body yields empty
			// lists.
			if (instance.HomeInfoList == null)
				instance.HomeInfoList = new System.Collections.Generic.List<PBPlayerInfoHomeResp.HomeInfo>();
			if (instance.Banners == null)
				instance.Banners = new System.Collections.Generic.List<PBPlayerInfoHomeResp.Banner>();
			if (instance.Schedule == null)
				instance.Schedule = new System.Collections.Generic.List<PBPlayerInfoHomeResp.BattleSchedule>();
			if (instance.LoginBonusList == null)
				instance.LoginBonusList = new System.Collections.Generic.List<PBPlayerInfoHomeResp.LoginBonusData>();
			if (instance.RepairedWeaponIds == null)
				instance.RepairedWeaponIds = new System.Collections.Generic.List<long>();
			// The prefix is read as a 32-bit varint and widened to long, so adding it to Position
			// is done in 64-bit arithmetic.
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			// For example, if the prefix ends at Position 40 and length is 25, limit is 65 and the
			// body occupies bytes 40 to 64.
			long limit = stream.Position + length;
			while (true)
			{
				// Checked before each key. Landing exactly on limit ends the message. Being past
				// it means the last value crossed the declared boundary, and that is reported as
				// an error rather than read into whatever follows.
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				// Unlike the unbounded reader, end of stream before the limit is an error here,
				// because the prefix promised more bytes.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				
				// From here the dispatch matches Deserialize(Stream, instance) case for case. A
				// change to how any field is read has to be repeated in all three readers to keep
				// them consistent.
				switch (keyByte)
				{
					case 8:
						instance.status = (PBPlayerInfoHomeResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.Exp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.LastCharacterId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.TreasureTotalCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.TreasureOpenedCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
						instance.MissionCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.ReviewPopup = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 64:
						instance.RewardCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 72:
						instance.InfomationCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 82:
						// The nested reader consumes its own prefix and body, so with well-formed
						// data Position is still at or before this message's limit when it
						// returns.
						instance.HomeInfoList.Add(PBPlayerInfoHomeResp.HomeInfo.DeserializeLengthDelimited(stream));
						continue;
					case 90:
						instance.Banners.Add(PBPlayerInfoHomeResp.Banner.DeserializeLengthDelimited(stream));
						continue;
					case 98:
						instance.Schedule.Add(PBPlayerInfoHomeResp.BattleSchedule.DeserializeLengthDelimited(stream));
						continue;
					case 106:
						instance.LoginBonusList.Add(PBPlayerInfoHomeResp.LoginBonusData.DeserializeLengthDelimited(stream));
						continue;
					case 112:
						instance.PlayerRank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 120:
						instance.PrevPlayerRank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// As above, multi-byte keys for fields 16 to 19, unknown fields and
						// unexpected wire types are decoded in full here.
						global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0:
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							case 16:
								if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
								{
									// Field 16 adds one id per varint occurrence, exactly as in
									// the unbounded reader.
									instance.RepairedWeaponIds.Add((long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
									continue;
								}
								break;
							case 17:
								if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Fixed32)
								{
									// Field 17 is read as four little-endian float bytes from the
									// shared stream.
									instance.PlayerRate = br.ReadSingle();
									continue;
								}
								break;
							case 18:
								if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
								{
									instance.IsNewInfo = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
									continue;
								}
								break;
							case 19:
								if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
								{
									// Field 19 is merged into an existing RankReward, the same as
									// in the unbounded reader.
									if(instance.RankReward == null)
										instance.RankReward = PBPlayerInfoHomeResp.WeeklyRankRewardData.DeserializeLengthDelimited(stream);
									else
										PBPlayerInfoHomeResp.WeeklyRankRewardData.DeserializeLengthDelimited(stream, instance.RankReward);
									continue;
								}
								break;
						}
						
						// Skipped values still count toward the limit, so an unknown field that
						// runs past the body is caught by the check at the top of the next pass.
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
		// Returns the same instance that was passed in.
		return instance;
		}
		
		/// <summary>
		/// Bounded reader where the caller supplies the body length, for framing that stores the
		/// size outside the protobuf bytes. Nothing is read from the stream before the first key.
		/// </summary>
		public static PBPlayerInfoHomeResp DeserializeLength(System.IO.Stream stream, int length, PBPlayerInfoHomeResp instance)
		{
			var br = new System.IO.BinaryReader(stream);
			if (instance.HomeInfoList == null)
				instance.HomeInfoList = new System.Collections.Generic.List<PBPlayerInfoHomeResp.HomeInfo>();
			if (instance.Banners == null)
				instance.Banners = new System.Collections.Generic.List<PBPlayerInfoHomeResp.Banner>();
			if (instance.Schedule == null)
				instance.Schedule = new System.Collections.Generic.List<PBPlayerInfoHomeResp.BattleSchedule>();
			if (instance.LoginBonusList == null)
				instance.LoginBonusList = new System.Collections.Generic.List<PBPlayerInfoHomeResp.LoginBonusData>();
			if (instance.RepairedWeaponIds == null)
				instance.RepairedWeaponIds = new System.Collections.Generic.List<long>();
			// A length of 0 makes limit equal Position, so the loop returns at once with only the
			// lists created. A negative length puts limit behind Position, so the first check
			// throws.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				// End of stream before the caller's length is reached throws, as in the prefixed
				// reader.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				
				// Same dispatch as the other two readers; all three must stay in step.
				switch (keyByte)
				{
					case 8:
						instance.status = (PBPlayerInfoHomeResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.Exp = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.LastCharacterId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.TreasureTotalCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.TreasureOpenedCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
						instance.MissionCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.ReviewPopup = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 64:
						instance.RewardCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 72:
						instance.InfomationCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 82:
						instance.HomeInfoList.Add(PBPlayerInfoHomeResp.HomeInfo.DeserializeLengthDelimited(stream));
						continue;
					case 90:
						instance.Banners.Add(PBPlayerInfoHomeResp.Banner.DeserializeLengthDelimited(stream));
						continue;
					case 98:
						instance.Schedule.Add(PBPlayerInfoHomeResp.BattleSchedule.DeserializeLengthDelimited(stream));
						continue;
					case 106:
						instance.LoginBonusList.Add(PBPlayerInfoHomeResp.LoginBonusData.DeserializeLengthDelimited(stream));
						continue;
					case 112:
						instance.PlayerRank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 120:
						instance.PrevPlayerRank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Fields above 15 and unmatched keys follow the same decode-then-match
						// path as in the other readers.
						global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0:
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							case 16:
								if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
								{
									instance.RepairedWeaponIds.Add((long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
									continue;
								}
								break;
							case 17:
								if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Fixed32)
								{
									instance.PlayerRate = br.ReadSingle();
									continue;
								}
								break;
							case 18:
								if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
								{
									instance.IsNewInfo = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
									continue;
								}
								break;
							case 19:
								if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
								{
									if(instance.RankReward == null)
										instance.RankReward = PBPlayerInfoHomeResp.WeeklyRankRewardData.DeserializeLengthDelimited(stream);
									else
										PBPlayerInfoHomeResp.WeeklyRankRewardData.DeserializeLengthDelimited(stream, instance.RankReward);
									continue;
								}
								break;
						}
						
						// Unknown or mistyped fields are skipped and still count against the
						// caller's length.
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
		return instance;
		}

		#endregion

        #region Serialize
        /// <summary>
        /// Helper method for serializing the object fields.
        /// </summary>
		public static void Serialize(System.IO.Stream stream, PBPlayerInfoHomeResp instance)
		{
			// This BinaryWriter is used only for field 17's float and is not disposed.
			// BinaryWriter writes a float as four little-endian bytes, matching wire type 5.
			var bw = new System.IO.BinaryWriter(stream);
			// A scratch MemoryStream from the parser's stack. Nested messages are serialized into
			// it first, so their byte length is known before it is written as their length prefix.
			// It is pushed back at the end of the method.
			var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			
			{
				//Required
				stream.WriteByte(8);
				// Required scalars are written unconditionally, zero included, so even a
				// default-constructed object produces fields 1 to 9, 14, 15, 17 and 18. The enum
				// goes out as its underlying number.
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
				//Required
				stream.WriteByte(16);
				// A negative int is sign-extended by the ulong cast and so takes ten varint bytes.
				// The reader's int truncation restores the original value.
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Exp);
				//Required
				stream.WriteByte(24);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.LastCharacterId);
				//Required
				stream.WriteByte(32);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TreasureTotalCount);
				//Required
				stream.WriteByte(40);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TreasureOpenedCount);
				//Required
				stream.WriteByte(48);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MissionCount);
				//Required
				stream.WriteByte(56);
				// Booleans are written through WriteBool as a varint.
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.ReviewPopup);
				//Required
				stream.WriteByte(64);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RewardCount);
				//Required
				stream.WriteByte(72);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.InfomationCount);
			// A null list and an empty list both write nothing. The reader cannot tell them apart
			// and always produces an empty list.
			if (instance.HomeInfoList != null)			
			{
				foreach (var elem in instance.HomeInfoList)
				{
					// Each element is written as key 82, then a varint length, then the element
					// bytes; the key is repeated for every element.
					stream.WriteByte(82); //repeated HomeInfoList
					// Truncating to zero empties the scratch stream, so its length and contents
					// cover only this element and not the previous one.
					ms.SetLength(0);
					// HomeInfo.Serialize pops its own scratch stream from the stack, so this one
					// serves only as the destination of the element's bytes.
					PBPlayerInfoHomeResp.HomeInfo.Serialize(ms, elem);
					// The length is taken after writing. For example, a 7-byte element produces
					// key 82, length byte 7, then those 7 bytes.
					uint length = (uint)ms.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					// GetBuffer returns the internal array, which can be longer than the data, so
					// only the first length bytes are copied. Unlike ToArray, it makes no copy.
					stream.Write(ms.GetBuffer(), 0, (int)length);
				}
			}
			if (instance.Banners != null)			
			{
				foreach (var elem in instance.Banners)
				{
					// Key 90 is field 11 with wire type 2, framed the same way as the elements
					// above.
					stream.WriteByte(90); //repeated Banners
					ms.SetLength(0);
					PBPlayerInfoHomeResp.Banner.Serialize(ms, elem);
					uint length = (uint)ms.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					stream.Write(ms.GetBuffer(), 0, (int)length);
				}
			}
			if (instance.Schedule != null)			
			{
				foreach (var elem in instance.Schedule)
				{
					// Key 98 is field 12 with wire type 2, framed the same way.
					stream.WriteByte(98); //repeated Schedule
					ms.SetLength(0);
					PBPlayerInfoHomeResp.BattleSchedule.Serialize(ms, elem);
					uint length = (uint)ms.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					stream.Write(ms.GetBuffer(), 0, (int)length);
				}
			}
			if (instance.LoginBonusList != null)			
			{
				foreach (var elem in instance.LoginBonusList)
				{
					// Key 106 is field 13 with wire type 2. LoginBonusData.Serialize writes its
					// own nested item list into a separate scratch stream.
					stream.WriteByte(106); //repeated LoginBonusList
					ms.SetLength(0);
					PBPlayerInfoHomeResp.LoginBonusData.Serialize(ms, elem);
					uint length = (uint)ms.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					stream.Write(ms.GetBuffer(), 0, (int)length);
				}
			}
				//Required
				stream.WriteByte(112);
				// Fields 14 and 15 are written after the repeated fields, so the output stays in
				// ascending field order.
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerRank);
				//Required
				stream.WriteByte(120);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.PrevPlayerRank);
			// RepairedWeaponIds is written unpacked: one two-byte key per id, with no enclosing
			// length, which is the only form the readers accept.
			if (instance.RepairedWeaponIds != null)			
			{
				foreach (var elem in instance.RepairedWeaponIds)
				{
					// Bytes 128 then 1 are the varint encoding of key 128, field 16 with wire type
					// 0: the low seven bits are 0 with the continuation bit set, and 128 >> 7 is
					// 1.
					stream.WriteByte(128);
					stream.WriteByte(1);
					// The long is reinterpreted as ulong, so negative ids take ten bytes.
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)elem);
				}
			}
				//Required
				stream.WriteByte(141);
				// Bytes 141 and 1 encode key 141, which is field 17 with wire type 5 (17 × 8 + 5).
				stream.WriteByte(1);
	            // Four raw little-endian float bytes, not a varint. The writer wraps the same
	            // stream, so the bytes follow the key.
	            bw.Write(instance.PlayerRate);
				//Required
				stream.WriteByte(144);
				// Bytes 144 and 1 encode key 144, which is field 18 with wire type 0 (18 × 8).
				stream.WriteByte(1);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsNewInfo);
			// RankReward is optional: when it is null no field 19 is written, and a reader then
			// leaves RankReward null.
			if(instance.RankReward != null)
			{
				// Bytes 154 and 1 encode key 154, which is field 19 with wire type 2 (19 × 8 + 2).
				// The usual length prefix and body follow.
				stream.WriteByte(154);
				stream.WriteByte(1);
				// The same scratch stream is reused. All list elements are already written out, so
				// clearing it loses nothing.
				ms.SetLength(0);
				PBPlayerInfoHomeResp.WeeklyRankRewardData.Serialize(ms, instance.RankReward);
				uint length = (uint)ms.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
				stream.Write(ms.GetBuffer(), 0, (int)length);
			}
			}
			// Returns the scratch stream to the stack for the next Serialize call.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
		}
		

		/// <summary>
		/// Serializes into a fresh MemoryStream and returns exactly the written bytes through
		/// ToArray.
		/// </summary>
		public static byte[] SerializeToBytes(PBPlayerInfoHomeResp instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// The whole message is serialized to an array first because its length must be written
		/// before the body. The prefix is a 32-bit varint, matching what DeserializeLengthDelimited
		/// reads back.
		/// </summary>
		public static void SerializeLengthDelimited(System.IO.Stream stream, PBPlayerInfoHomeResp instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		#endregion
	
        /// <summary>
        /// HomeInfo has two fields: field 1 is a 64-bit varint and field 2 is a UTF-8 string that
        /// Serialize requires. It does not derive from PBBase, so it is read and written only
        /// through its own static helpers or the parent's field 10.
        /// </summary>
        [global::System.Serializable]
		public class HomeInfo 
		{

            #region Deserialize
            /// <summary>
            /// Helper method for deserializing the object fields.
            /// </summary>
			public static PBPlayerInfoHomeResp.HomeInfo Deserialize(System.IO.Stream stream)
			{
				// Reads until end of stream; the parent reads embedded elements with the
				// length-delimited overload instead.
				PBPlayerInfoHomeResp.HomeInfo instance = new PBPlayerInfoHomeResp.HomeInfo();
				Deserialize(stream, instance);
				return instance;
			}

			/// <summary>
			/// Helper method to deserialize a length-delimited object of this type from a stream.
			/// </summary>
			public static PBPlayerInfoHomeResp.HomeInfo DeserializeLengthDelimited(System.IO.Stream stream)
			{
				// Expects the stream on the element's varint length prefix.
				return DeserializeLengthDelimited(stream, new PBPlayerInfoHomeResp.HomeInfo());
			}

			public static PBPlayerInfoHomeResp.HomeInfo DeserializeLength(System.IO.Stream stream, int length)
			{
				// Reads exactly length bytes with no prefix.
				return DeserializeLength(stream, length, new PBPlayerInfoHomeResp.HomeInfo());
			}

			/// <summary>
			/// Helper method to deserialize an object of this type from a byte array.
			/// </summary>
			public static PBPlayerInfoHomeResp.HomeInfo Deserialize(byte[] buffer)
			{
				// The array's end is taken as the end of the message.
				PBPlayerInfoHomeResp.HomeInfo instance = new PBPlayerInfoHomeResp.HomeInfo();
				using (var ms = new System.IO.MemoryStream(buffer)) {
					Deserialize(ms, instance);
				}
				return instance;
			}
			
			/// <summary>
			/// Helper method to deserialize an object of this type from a byte array.
			/// </summary>
			public static PBPlayerInfoHomeResp.HomeInfo Deserialize(byte[] buffer, PBPlayerInfoHomeResp.HomeInfo instance)
			{
				// Overwrites whichever of the two fields appear in the buffer and leaves the other
				// as it was.
				using (var ms = new System.IO.MemoryStream(buffer)) {
					Deserialize(ms, instance);
				}
				return instance;
			}

            /// <summary>
            /// Helper method for deserializing the object fields.
            /// </summary>
			public static PBPlayerInfoHomeResp.HomeInfo Deserialize(System.IO.Stream stream, PBPlayerInfoHomeResp.HomeInfo instance)
			{
				
				// There are no lists here, so nothing is created before the loop. Fields missing
				// from the input keep whatever values the instance already had.
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					
					switch (keyByte)
					{
						case 8:
							// Key 8 is field 1, a varint reinterpreted as a signed long.
							instance.InfoDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							// Key 18 is field 2 with wire type 2 (2 × 8 + 2), a length-prefixed
							// string read by ReadString.
							instance.Contents = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						default:
							// Every other key is decoded in full and then checked. This type has
							// no field above 15, so no multi-byte key is ever a known field.
							global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
								// The single default case does both checks: field 0 throws, and
								// anything else is skipped by wire type.
								default:
									if(key.Field == 0)
										throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
									
									global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
				
			return instance;
			}

			public static PBPlayerInfoHomeResp.HomeInfo DeserializeLengthDelimited(System.IO.Stream stream, PBPlayerInfoHomeResp.HomeInfo instance)
			{
				// The parent calls this right after key 82. The prefix bounds the element so it
				// cannot read into the parent's next field.
				long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
				long limit = stream.Position + length;
				while (true)
				{
					// Landing exactly on the limit ends the element, and overrunning it throws.
					if(stream.Position >= limit)
					{
						if(stream.Position == limit)
							break;
						else
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					// End of stream inside a declared element is an error.
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
							instance.InfoDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.Contents = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						default:
							global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
								default:
									if(key.Field == 0)
										throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
									
									global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
				
			return instance;
			}
			
			public static PBPlayerInfoHomeResp.HomeInfo DeserializeLength(System.IO.Stream stream, int length, PBPlayerInfoHomeResp.HomeInfo instance)
			{
				// Caller-supplied length; a length of 0 returns the instance untouched.
				long limit = stream.Position + length;
				while (true)
				{
					if(stream.Position >= limit)
					{
						if(stream.Position == limit)
							break;
						else
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
							instance.InfoDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.Contents = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						default:
							global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
								default:
									if(key.Field == 0)
										throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
									
									global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
				
			return instance;
			}

			#endregion

            #region Serialize
            /// <summary>
            /// Helper method for serializing the object fields.
            /// </summary>
			public static void Serialize(System.IO.Stream stream, PBPlayerInfoHomeResp.HomeInfo instance)
			{
				var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
				
				{
					//Required
					stream.WriteByte(8);
					// InfoDate is always written, even when it is zero.
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.InfoDate);
					// if string is required
					if (instance.Contents == null)
						throw new global::System.ArgumentNullException("Contents", "Required by proto specification.");
					// Contents must be non-null. The check above throws ArgumentNullException
					// after field 1 has already been written to stream, so a failed call leaves
					// part of a message in the output.
					stream.WriteByte(18);
					// The string is encoded as UTF-8 and handed to WriteBytes. An empty string is
					// allowed and still produces key 18 with a zero length.
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Contents));
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
			}
			

			/// <summary>
			/// Returns exactly the bytes Serialize wrote to a fresh stream.
			/// </summary>
			public static byte[] SerializeToBytes(PBPlayerInfoHomeResp.HomeInfo instance)
			{
				using (var ms = new System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			/// <summary>
			/// Writes the varint length first, then the body, as DeserializeLengthDelimited
			/// expects.
			/// </summary>
			public static void SerializeLengthDelimited(System.IO.Stream stream, PBPlayerInfoHomeResp.HomeInfo instance)
			{
				byte[] buffer = SerializeToBytes(instance);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
				stream.Write(buffer, 0, buffer.Length);
			}
			#endregion

			/// <summary>
			/// Field 1. The code attaches no unit to it and only round-trips the 64-bit value.
			/// </summary>
			public long InfoDate { get; set; }

			/// <summary>
			/// Field 2. Serialize requires it; a reader leaves it null if the field is absent.
			/// </summary>
			public string Contents { get; set; }
		
		}
	
        /// <summary>
        /// Banner has four fields: Id (1) and InfoDate (2) are 64-bit varints, and JumpUrl (3) and
        /// ImgPath (4) are strings that Serialize requires. Its readers and writers have the same
        /// structure as HomeInfo's.
        /// </summary>
        [global::System.Serializable]
		public class Banner 
		{

            #region Deserialize
            /// <summary>
            /// Helper method for deserializing the object fields.
            /// </summary>
			public static PBPlayerInfoHomeResp.Banner Deserialize(System.IO.Stream stream)
			{
				// A new object read to end of stream.
				PBPlayerInfoHomeResp.Banner instance = new PBPlayerInfoHomeResp.Banner();
				Deserialize(stream, instance);
				return instance;
			}

			/// <summary>
			/// Helper method to deserialize a length-delimited object of this type from a stream.
			/// </summary>
			public static PBPlayerInfoHomeResp.Banner DeserializeLengthDelimited(System.IO.Stream stream)
			{
				// The stream must be on the element's length prefix; the parent calls this for
				// each key 90.
				return DeserializeLengthDelimited(stream, new PBPlayerInfoHomeResp.Banner());
			}

			public static PBPlayerInfoHomeResp.Banner DeserializeLength(System.IO.Stream stream, int length)
			{
				// Reads exactly length bytes with no prefix.
				return DeserializeLength(stream, length, new PBPlayerInfoHomeResp.Banner());
			}

			/// <summary>
			/// Helper method to deserialize an object of this type from a byte array.
			/// </summary>
			public static PBPlayerInfoHomeResp.Banner Deserialize(byte[] buffer)
			{
				PBPlayerInfoHomeResp.Banner instance = new PBPlayerInfoHomeResp.Banner();
				using (var ms = new System.IO.MemoryStream(buffer)) {
					Deserialize(ms, instance);
				}
				return instance;
			}
			
			/// <summary>
			/// Helper method to deserialize an object of this type from a byte array.
			/// </summary>
			public static PBPlayerInfoHomeResp.Banner Deserialize(byte[] buffer, PBPlayerInfoHomeResp.Banner instance)
			{
				// Reads into the given object, overwriting only the fields present.
				using (var ms = new System.IO.MemoryStream(buffer)) {
					Deserialize(ms, instance);
				}
				return instance;
			}

            /// <summary>
            /// Helper method for deserializing the object fields.
            /// </summary>
			public static PBPlayerInfoHomeResp.Banner Deserialize(System.IO.Stream stream, PBPlayerInfoHomeResp.Banner instance)
			{
				
				// Missing fields keep their current values: 0 for the longs and null for the
				// strings on a new object.
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					
					switch (keyByte)
					{
						case 8:
							// Keys 8 and 16 are fields 1 and 2. Both are varints read as ulong and
							// reinterpreted as long.
							instance.Id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.InfoDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 26:
							// Key 26 is field 3 (3 × 8 + 2) and key 34 is field 4 (4 × 8 + 2);
							// both are length-prefixed strings.
							instance.JumpUrl = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 34:
							instance.ImgPath = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						default:
							global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
								default:
									if(key.Field == 0)
										throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
									
									// Unknown fields are skipped by wire type, so extra fields in
									// the input are ignored.
									global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
				
			return instance;
			}

			public static PBPlayerInfoHomeResp.Banner DeserializeLengthDelimited(System.IO.Stream stream, PBPlayerInfoHomeResp.Banner instance)
			{
				// Prefix-bounded reader used for each Banner inside the parent's field 11.
				long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
				long limit = stream.Position + length;
				while (true)
				{
					// The limit check stops exactly at the element's end and throws if a value
					// overran it.
					if(stream.Position >= limit)
					{
						if(stream.Position == limit)
							break;
						else
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
							instance.Id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.InfoDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 26:
							instance.JumpUrl = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 34:
							instance.ImgPath = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						default:
							global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
								default:
									if(key.Field == 0)
										throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
									
									global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
				
			return instance;
			}
			
			public static PBPlayerInfoHomeResp.Banner DeserializeLength(System.IO.Stream stream, int length, PBPlayerInfoHomeResp.Banner instance)
			{
				// Caller-supplied length; the loop stops at Position plus length.
				long limit = stream.Position + length;
				while (true)
				{
					if(stream.Position >= limit)
					{
						if(stream.Position == limit)
							break;
						else
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
							instance.Id = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.InfoDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 26:
							instance.JumpUrl = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 34:
							instance.ImgPath = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						default:
							global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
								default:
									if(key.Field == 0)
										throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
									
									global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
				
			return instance;
			}

			#endregion

            #region Serialize
            /// <summary>
            /// Helper method for serializing the object fields.
            /// </summary>
			public static void Serialize(System.IO.Stream stream, PBPlayerInfoHomeResp.Banner instance)
			{
				var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
				
				{
					//Required
					stream.WriteByte(8);
					// Id and InfoDate are always written, even when zero.
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
					//Required
					stream.WriteByte(16);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.InfoDate);
					// if string is required
					if (instance.JumpUrl == null)
						throw new global::System.ArgumentNullException("JumpUrl", "Required by proto specification.");
					// Both strings are required. A null JumpUrl throws after fields 1 and 2 are
					// written, and a null ImgPath throws after fields 1 to 3 are written.
					stream.WriteByte(26);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.JumpUrl));
					// if string is required
					if (instance.ImgPath == null)
						throw new global::System.ArgumentNullException("ImgPath", "Required by proto specification.");
					stream.WriteByte(34);
					// ImgPath goes out as UTF-8 under key 34, a length-delimited value.
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.ImgPath));
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
			}
			

			/// <summary>
			/// Returns the serialized bytes of one Banner without a prefix.
			/// </summary>
			public static byte[] SerializeToBytes(PBPlayerInfoHomeResp.Banner instance)
			{
				using (var ms = new System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			/// <summary>
			/// Prefixes the body with its length, the framing the parent's readers expect for field
			/// 11.
			/// </summary>
			public static void SerializeLengthDelimited(System.IO.Stream stream, PBPlayerInfoHomeResp.Banner instance)
			{
				byte[] buffer = SerializeToBytes(instance);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
				stream.Write(buffer, 0, buffer.Length);
			}
			#endregion

			/// <summary>
			/// Field 1; the reader reinterprets its varint as a signed long.
			/// </summary>
			public long Id { get; set; }

			public long InfoDate { get; set; }

			/// <summary>
			/// Field 3, a string that Serialize requires to be non-null.
			/// </summary>
			public string JumpUrl { get; set; }

			/// <summary>
			/// Field 4, a string that Serialize also requires.
			/// </summary>
			public string ImgPath { get; set; }
		
		}
		
        /// <summary>
        /// BattleSchedule has two 64-bit varint fields, StartDate (1) and EndDate (2), and
        /// Serialize always writes both. With no strings or lists, it has no member whose null
        /// value can make Serialize throw.
        /// </summary>
        [global::System.Serializable]
		public class BattleSchedule 
		{

            #region Deserialize
            /// <summary>
            /// Helper method for deserializing the object fields.
            /// </summary>
			public static PBPlayerInfoHomeResp.BattleSchedule Deserialize(System.IO.Stream stream)
			{
				// A new object read to end of stream.
				PBPlayerInfoHomeResp.BattleSchedule instance = new PBPlayerInfoHomeResp.BattleSchedule();
				Deserialize(stream, instance);
				return instance;
			}

			/// <summary>
			/// Helper method to deserialize a length-delimited object of this type from a stream.
			/// </summary>
			public static PBPlayerInfoHomeResp.BattleSchedule DeserializeLengthDelimited(System.IO.Stream stream)
			{
				// The parent calls this for each key 98, with the stream on the element's length
				// prefix.
				return DeserializeLengthDelimited(stream, new PBPlayerInfoHomeResp.BattleSchedule());
			}

			public static PBPlayerInfoHomeResp.BattleSchedule DeserializeLength(System.IO.Stream stream, int length)
			{
				return DeserializeLength(stream, length, new PBPlayerInfoHomeResp.BattleSchedule());
			}

			/// <summary>
			/// Helper method to deserialize an object of this type from a byte array.
			/// </summary>
			public static PBPlayerInfoHomeResp.BattleSchedule Deserialize(byte[] buffer)
			{
				PBPlayerInfoHomeResp.BattleSchedule instance = new PBPlayerInfoHomeResp.BattleSchedule();
				using (var ms = new System.IO.MemoryStream(buffer)) {
					Deserialize(ms, instance);
				}
				return instance;
			}
			
			/// <summary>
			/// Helper method to deserialize an object of this type from a byte array.
			/// </summary>
			public static PBPlayerInfoHomeResp.BattleSchedule Deserialize(byte[] buffer, PBPlayerInfoHomeResp.BattleSchedule instance)
			{
				// Overwrites StartDate or EndDate only if they appear in the buffer.
				using (var ms = new System.IO.MemoryStream(buffer)) {
					Deserialize(ms, instance);
				}
				return instance;
			}

            /// <summary>
            /// Helper method for deserializing the object fields.
            /// </summary>
			public static PBPlayerInfoHomeResp.BattleSchedule Deserialize(System.IO.Stream stream, PBPlayerInfoHomeResp.BattleSchedule instance)
			{
				
				// The loop only assigns the two longs. It checks neither that StartDate precedes
				// EndDate nor that either field was present.
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					
					switch (keyByte)
					{
						case 8:
							// Keys 8 and 16 carry StartDate and EndDate as signed longs.
							instance.StartDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.EndDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
								default:
									if(key.Field == 0)
										throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
									
									global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
				
			return instance;
			}

			public static PBPlayerInfoHomeResp.BattleSchedule DeserializeLengthDelimited(System.IO.Stream stream, PBPlayerInfoHomeResp.BattleSchedule instance)
			{
				// Prefix-bounded form used for each element of the parent's field 12.
				long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
				long limit = stream.Position + length;
				while (true)
				{
					if(stream.Position >= limit)
					{
						if(stream.Position == limit)
							break;
						else
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
							instance.StartDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.EndDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
								default:
									if(key.Field == 0)
										throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
									
									global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
				
			return instance;
			}
			
			public static PBPlayerInfoHomeResp.BattleSchedule DeserializeLength(System.IO.Stream stream, int length, PBPlayerInfoHomeResp.BattleSchedule instance)
			{
				// Caller-supplied length; zero returns at once.
				long limit = stream.Position + length;
				while (true)
				{
					if(stream.Position >= limit)
					{
						if(stream.Position == limit)
							break;
						else
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
							instance.StartDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.EndDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
								default:
									if(key.Field == 0)
										throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
									
									global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
				
			return instance;
			}

			#endregion

            #region Serialize
            /// <summary>
            /// Helper method for serializing the object fields.
            /// </summary>
			public static void Serialize(System.IO.Stream stream, PBPlayerInfoHomeResp.BattleSchedule instance)
			{
				var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
				
				{
					//Required
					stream.WriteByte(8);
					// Negative longs become ten-byte varints through the ulong cast, and the
					// reader casts them back to long.
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.StartDate);
					//Required
					stream.WriteByte(16);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.EndDate);
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
			}
			

			/// <summary>
			/// Returns the bytes of one schedule entry without a prefix.
			/// </summary>
			public static byte[] SerializeToBytes(PBPlayerInfoHomeResp.BattleSchedule instance)
			{
				using (var ms = new System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			public static void SerializeLengthDelimited(System.IO.Stream stream, PBPlayerInfoHomeResp.BattleSchedule instance)
			{
				byte[] buffer = SerializeToBytes(instance);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
				stream.Write(buffer, 0, buffer.Length);
			}
			#endregion

			/// <summary>
			/// Field 1, written even when zero.
			/// </summary>
			public long StartDate { get; set; }

			/// <summary>
			/// Field 2, written even when zero.
			/// </summary>
			public long EndDate { get; set; }
		
		}
		
        /// <summary>
        /// LoginBonusData has a type enum (field 1), a repeated ItemData list (field 2), an int
        /// count (field 3) and a title string (field 4). Like the parent, its readers create
        /// ItemList before reading because it holds a repeated field.
        /// </summary>
        [global::System.Serializable]
		public class LoginBonusData 
		{

			/// <summary>
			/// Wire values 1 to 4. The default of an unset Type, 0, has no member here, yet it is
			/// still written and read back as 0.
			/// </summary>
			public enum LoginBonusType
			{
				
				Normal=1,
				Special=2,
				WeeklyPass=3,
				MonthlyPass=4,
			}

            #region Deserialize
            /// <summary>
            /// Helper method for deserializing the object fields.
            /// </summary>
			public static PBPlayerInfoHomeResp.LoginBonusData Deserialize(System.IO.Stream stream)
			{
				// A new object read to end of stream.
				PBPlayerInfoHomeResp.LoginBonusData instance = new PBPlayerInfoHomeResp.LoginBonusData();
				Deserialize(stream, instance);
				return instance;
			}

			/// <summary>
			/// Helper method to deserialize a length-delimited object of this type from a stream.
			/// </summary>
			public static PBPlayerInfoHomeResp.LoginBonusData DeserializeLengthDelimited(System.IO.Stream stream)
			{
				// The parent calls this for each key 106, with the stream on the element's length
				// prefix.
				return DeserializeLengthDelimited(stream, new PBPlayerInfoHomeResp.LoginBonusData());
			}

			public static PBPlayerInfoHomeResp.LoginBonusData DeserializeLength(System.IO.Stream stream, int length)
			{
				return DeserializeLength(stream, length, new PBPlayerInfoHomeResp.LoginBonusData());
			}

			/// <summary>
			/// Helper method to deserialize an object of this type from a byte array.
			/// </summary>
			public static PBPlayerInfoHomeResp.LoginBonusData Deserialize(byte[] buffer)
			{
				PBPlayerInfoHomeResp.LoginBonusData instance = new PBPlayerInfoHomeResp.LoginBonusData();
				using (var ms = new System.IO.MemoryStream(buffer)) {
					Deserialize(ms, instance);
				}
				return instance;
			}
			
			/// <summary>
			/// Helper method to deserialize an object of this type from a byte array.
			/// </summary>
			public static PBPlayerInfoHomeResp.LoginBonusData Deserialize(byte[] buffer, PBPlayerInfoHomeResp.LoginBonusData instance)
			{
				using (var ms = new System.IO.MemoryStream(buffer)) {
					Deserialize(ms, instance);
				}
				return instance;
			}

            /// <summary>
            /// Helper method for deserializing the object fields.
            /// </summary>
			public static PBPlayerInfoHomeResp.LoginBonusData Deserialize(System.IO.Stream stream, PBPlayerInfoHomeResp.LoginBonusData instance)
			{
				// ItemList is created if missing and otherwise appended to, so reusing an instance
				// accumulates items.
				if (instance.ItemList == null)
					instance.ItemList = new System.Collections.Generic.List<PBPlayerInfoHomeResp.LoginBonusData.ItemData>();
				
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					
					switch (keyByte)
					{
						case 8:
							// Key 8 is cast to LoginBonusType without a range check. Values
							// outside 1 to 4 are kept as undefined enum values.
							instance.Type = (PBPlayerInfoHomeResp.LoginBonusData.LoginBonusType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							// Key 18 (field 2, wire type 2) appends one ItemData, which reads its
							// own length prefix.
							instance.ItemList.Add(PBPlayerInfoHomeResp.LoginBonusData.ItemData.DeserializeLengthDelimited(stream));
							continue;
						case 24:
							// Key 24 is field 3, truncated from the 64-bit varint to int.
							instance.TotalItemNum = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 34:
							// Key 34 is field 4, the title string. If it is absent the title stays
							// null, and Serialize then omits it.
							instance.BonusTitle = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						default:
							global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
								default:
									if(key.Field == 0)
										throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
									
									global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
				
			return instance;
			}

			public static PBPlayerInfoHomeResp.LoginBonusData DeserializeLengthDelimited(System.IO.Stream stream, PBPlayerInfoHomeResp.LoginBonusData instance)
			{
				if (instance.ItemList == null)
					instance.ItemList = new System.Collections.Generic.List<PBPlayerInfoHomeResp.LoginBonusData.ItemData>();
				// Prefix-bounded reader used for each element of the parent's field 13. ItemList
				// is created before the prefix is read, so a zero-length element still has an
				// empty list.
				long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
				long limit = stream.Position + length;
				while (true)
				{
					if(stream.Position >= limit)
					{
						if(stream.Position == limit)
							break;
						else
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
							instance.Type = (PBPlayerInfoHomeResp.LoginBonusData.LoginBonusType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.ItemList.Add(PBPlayerInfoHomeResp.LoginBonusData.ItemData.DeserializeLengthDelimited(stream));
							continue;
						case 24:
							instance.TotalItemNum = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 34:
							instance.BonusTitle = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						default:
							global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
								default:
									if(key.Field == 0)
										throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
									
									global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
				
			return instance;
			}
			
			public static PBPlayerInfoHomeResp.LoginBonusData DeserializeLength(System.IO.Stream stream, int length, PBPlayerInfoHomeResp.LoginBonusData instance)
			{
				if (instance.ItemList == null)
					instance.ItemList = new System.Collections.Generic.List<PBPlayerInfoHomeResp.LoginBonusData.ItemData>();
				// Caller-supplied length, with ItemList created first as in the other readers.
				long limit = stream.Position + length;
				while (true)
				{
					if(stream.Position >= limit)
					{
						if(stream.Position == limit)
							break;
						else
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
							instance.Type = (PBPlayerInfoHomeResp.LoginBonusData.LoginBonusType)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.ItemList.Add(PBPlayerInfoHomeResp.LoginBonusData.ItemData.DeserializeLengthDelimited(stream));
							continue;
						case 24:
							instance.TotalItemNum = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 34:
							instance.BonusTitle = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						default:
							global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
								default:
									if(key.Field == 0)
										throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
									
									global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
				
			return instance;
			}

			#endregion

            #region Serialize
            /// <summary>
            /// Helper method for serializing the object fields.
            /// </summary>
			public static void Serialize(System.IO.Stream stream, PBPlayerInfoHomeResp.LoginBonusData instance)
			{
				// This scratch stream holds one ItemData at a time while its length is measured.
				var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
				
				{
					//Required
					stream.WriteByte(8);
					// Type is always written, even when 0.
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
				// A null ItemList writes nothing, the same as an empty one.
				if (instance.ItemList != null)				
				{
					foreach (var elem in instance.ItemList)
					{
						stream.WriteByte(18); //repeated ItemList
						// Cleared per item, so the length covers only that item.
						ms.SetLength(0);
						// ItemData.Serialize throws if the item's Name or Description is null. By
						// then key 18 and any earlier fields are already in stream.
						PBPlayerInfoHomeResp.LoginBonusData.ItemData.Serialize(ms, elem);
						uint length = (uint)ms.Length;
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
						// Only the used part of the scratch buffer is copied out.
						stream.Write(ms.GetBuffer(), 0, (int)length);
					}
				}
					//Required
					stream.WriteByte(24);
					// TotalItemNum is written independently of ItemList; nothing checks that it
					// matches the list's count.
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalItemNum);
				// BonusTitle is the only string among these types that is optional on write: it is
				// skipped when null instead of throwing.
				if(instance.BonusTitle != null)
				{
					stream.WriteByte(34);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.BonusTitle));
				}
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
			}
			

			/// <summary>
			/// Returns one LoginBonusData's bytes without a prefix.
			/// </summary>
			public static byte[] SerializeToBytes(PBPlayerInfoHomeResp.LoginBonusData instance)
			{
				using (var ms = new System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			/// <summary>
			/// Length prefix then body, the framing the parent's field 13 readers expect.
			/// </summary>
			public static void SerializeLengthDelimited(System.IO.Stream stream, PBPlayerInfoHomeResp.LoginBonusData instance)
			{
				byte[] buffer = SerializeToBytes(instance);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
				stream.Write(buffer, 0, buffer.Length);
			}
			#endregion

			/// <summary>
			/// Field 1, stored as the enum without validation.
			/// </summary>
			public PBPlayerInfoHomeResp.LoginBonusData.LoginBonusType Type { get; set; }

			/// <summary>
			/// Field 2. It is null after construction and replaced with an empty list by any of the
			/// readers.
			/// </summary>
			public System.Collections.Generic.List<PBPlayerInfoHomeResp.LoginBonusData.ItemData> ItemList { get; set; }

			/// <summary>
			/// Field 3, a count carried independently of ItemList.
			/// </summary>
			public int TotalItemNum { get; set; }

			/// <summary>
			/// Field 4; null means the field is absent on the wire.
			/// </summary>
			public string BonusTitle { get; set; }
		
            /// <summary>
            /// ItemData here is a login bonus item with seven fields; Serialize requires Name (2)
            /// and Description (5). Its first four field numbers and types match
            /// WeeklyRankRewardData.ItemData, so bytes written by either can be read by the other,
            /// with the extra fields 5 to 7 skipped or left unset. The two remain separate types in
            /// code.
            /// </summary>
            [global::System.Serializable]
			public class ItemData 
			{

                #region Deserialize
                /// <summary>
                /// Helper method for deserializing the object fields.
                /// </summary>
				public static PBPlayerInfoHomeResp.LoginBonusData.ItemData Deserialize(System.IO.Stream stream)
				{
					// A new item read to end of stream.
					PBPlayerInfoHomeResp.LoginBonusData.ItemData instance = new PBPlayerInfoHomeResp.LoginBonusData.ItemData();
					Deserialize(stream, instance);
					return instance;
				}

				/// <summary>
				/// Helper method to deserialize a length-delimited object of this type from a stream.
				/// </summary>
				public static PBPlayerInfoHomeResp.LoginBonusData.ItemData DeserializeLengthDelimited(System.IO.Stream stream)
				{
					// LoginBonusData calls this for each key 18, with the stream on the item's
					// length prefix.
					return DeserializeLengthDelimited(stream, new PBPlayerInfoHomeResp.LoginBonusData.ItemData());
				}

				public static PBPlayerInfoHomeResp.LoginBonusData.ItemData DeserializeLength(System.IO.Stream stream, int length)
				{
					return DeserializeLength(stream, length, new PBPlayerInfoHomeResp.LoginBonusData.ItemData());
				}

				/// <summary>
				/// Helper method to deserialize an object of this type from a byte array.
				/// </summary>
				public static PBPlayerInfoHomeResp.LoginBonusData.ItemData Deserialize(byte[] buffer)
				{
					PBPlayerInfoHomeResp.LoginBonusData.ItemData instance = new PBPlayerInfoHomeResp.LoginBonusData.ItemData();
					using (var ms = new System.IO.MemoryStream(buffer)) {
						Deserialize(ms, instance);
					}
					return instance;
				}
				
				/// <summary>
				/// Helper method to deserialize an object of this type from a byte array.
				/// </summary>
				public static PBPlayerInfoHomeResp.LoginBonusData.ItemData Deserialize(byte[] buffer, PBPlayerInfoHomeResp.LoginBonusData.ItemData instance)
				{
					// Overwrites only the fields present in the buffer.
					using (var ms = new System.IO.MemoryStream(buffer)) {
						Deserialize(ms, instance);
					}
					return instance;
				}

                /// <summary>
                /// Helper method for deserializing the object fields.
                /// </summary>
				public static PBPlayerInfoHomeResp.LoginBonusData.ItemData Deserialize(System.IO.Stream stream, PBPlayerInfoHomeResp.LoginBonusData.ItemData instance)
				{
					
					// Strings absent from the input stay null, and a later Serialize of that
					// object then throws for Name or Description.
					while (true)
					{
						int keyByte = stream.ReadByte();
						if (keyByte == -1)
							break;
						
						switch (keyByte)
						{
							case 8:
								// Key 8 is MasterId, truncated to int.
								instance.MasterId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 18:
								// Key 18 is Name, a length-prefixed string.
								instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 24:
								// Keys 24 and 32 are ItemType and Num, both truncated to int.
								instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 32:
								instance.Num = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 42:
								// Key 42 is field 5 with wire type 2 (5 × 8 + 2), the Description
								// string.
								instance.Description = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 48:
								// Keys 48 and 56 are fields 6 and 7, booleans read as varints.
								instance.IsReceved = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 56:
								instance.IsSpecial = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							default:
								global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
								switch (key.Field)
								{
									default:
										if(key.Field == 0)
											throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
										
										// Unknown fields are skipped, which is how a
										// WeeklyRankRewardData item can also be read here.
										global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
										break;
								}
								break;
						}
					}
					
				return instance;
				}

				public static PBPlayerInfoHomeResp.LoginBonusData.ItemData DeserializeLengthDelimited(System.IO.Stream stream, PBPlayerInfoHomeResp.LoginBonusData.ItemData instance)
				{
					// Prefix-bounded form used for each element of LoginBonusData's field 2.
					long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					long limit = stream.Position + length;
					while (true)
					{
						if(stream.Position >= limit)
						{
							if(stream.Position == limit)
								break;
							else
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
						}
						int keyByte = stream.ReadByte();
						if (keyByte == -1)
							throw new global::System.IO.EndOfStreamException();
						
						switch (keyByte)
						{
							case 8:
								instance.MasterId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 18:
								instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 24:
								instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 32:
								instance.Num = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 42:
								instance.Description = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 48:
								instance.IsReceved = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 56:
								instance.IsSpecial = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							default:
								global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
								switch (key.Field)
								{
									default:
										if(key.Field == 0)
											throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
										
										global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
										break;
								}
								break;
						}
					}
					
				return instance;
				}
				
				public static PBPlayerInfoHomeResp.LoginBonusData.ItemData DeserializeLength(System.IO.Stream stream, int length, PBPlayerInfoHomeResp.LoginBonusData.ItemData instance)
				{
					// Caller-supplied length, read without a prefix.
					long limit = stream.Position + length;
					while (true)
					{
						if(stream.Position >= limit)
						{
							if(stream.Position == limit)
								break;
							else
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
						}
						int keyByte = stream.ReadByte();
						if (keyByte == -1)
							throw new global::System.IO.EndOfStreamException();
						
						switch (keyByte)
						{
							case 8:
								instance.MasterId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 18:
								instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 24:
								instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 32:
								instance.Num = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 42:
								instance.Description = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 48:
								instance.IsReceved = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 56:
								instance.IsSpecial = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							default:
								global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
								switch (key.Field)
								{
									default:
										if(key.Field == 0)
											throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
										
										global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
										break;
								}
								break;
						}
					}
					
				return instance;
				}

				#endregion

                #region Serialize
                /// <summary>
                /// Helper method for serializing the object fields.
                /// </summary>
				public static void Serialize(System.IO.Stream stream, PBPlayerInfoHomeResp.LoginBonusData.ItemData instance)
				{
					var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
					
					{
						//Required
						stream.WriteByte(8);
						// MasterId is always written.
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MasterId);
						// if string is required
						if (instance.Name == null)
							throw new global::System.ArgumentNullException("Name", "Required by proto specification.");
						// A null Name throws after field 1 has been written; a null Description
						// throws after fields 1 to 4 have been written.
						stream.WriteByte(18);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
						//Required
						stream.WriteByte(24);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemType);
						//Required
						stream.WriteByte(32);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
						// if string is required
						if (instance.Description == null)
							throw new global::System.ArgumentNullException("Description", "Required by proto specification.");
						stream.WriteByte(42);
						// Description goes out UTF-8 encoded under key 42.
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Description));
						//Required
						stream.WriteByte(48);
						// Both booleans are written even when false.
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsReceved);
						//Required
						stream.WriteByte(56);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsSpecial);
					}
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
				}
				

				/// <summary>
				/// Returns one item's bytes without a prefix.
				/// </summary>
				public static byte[] SerializeToBytes(PBPlayerInfoHomeResp.LoginBonusData.ItemData instance)
				{
					using (var ms = new System.IO.MemoryStream())
					{
						Serialize(ms, instance);
						return ms.ToArray();
					}
				}
				
				public static void SerializeLengthDelimited(System.IO.Stream stream, PBPlayerInfoHomeResp.LoginBonusData.ItemData instance)
				{
					byte[] buffer = SerializeToBytes(instance);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
					stream.Write(buffer, 0, buffer.Length);
				}
				#endregion

				/// <summary>
				/// Field 1, an int.
				/// </summary>
				public int MasterId { get; set; }

				/// <summary>
				/// Field 2, required when writing.
				/// </summary>
				public string Name { get; set; }

				public int ItemType { get; set; }

				public int Num { get; set; }

				/// <summary>
				/// Field 5, required when writing.
				/// </summary>
				public string Description { get; set; }

				/// <summary>
				/// Field 6, a boolean written even when false.
				/// </summary>
				public bool IsReceved { get; set; }

				public bool IsSpecial { get; set; }
			
			}			
		}
	
        /// <summary>
        /// WeeklyRankRewardData is a reward block with an end date (field 1), a rank (field 2) and
        /// a repeated reward list (field 3). The parent holds at most one as RankReward, and its
        /// readers merge repeated field-19 occurrences into that same object, so Rewardlist can
        /// collect entries from several occurrences.
        /// </summary>
        [global::System.Serializable]
		public class WeeklyRankRewardData 
		{

            #region Deserialize
            /// <summary>
            /// Helper method for deserializing the object fields.
            /// </summary>
			public static PBPlayerInfoHomeResp.WeeklyRankRewardData Deserialize(System.IO.Stream stream)
			{
				// A new object read to end of stream.
				PBPlayerInfoHomeResp.WeeklyRankRewardData instance = new PBPlayerInfoHomeResp.WeeklyRankRewardData();
				Deserialize(stream, instance);
				return instance;
			}

			/// <summary>
			/// Helper method to deserialize a length-delimited object of this type from a stream.
			/// </summary>
			public static PBPlayerInfoHomeResp.WeeklyRankRewardData DeserializeLengthDelimited(System.IO.Stream stream)
			{
				// Used by the parent for the first field-19 occurrence, with the stream on the
				// length prefix.
				return DeserializeLengthDelimited(stream, new PBPlayerInfoHomeResp.WeeklyRankRewardData());
			}

			public static PBPlayerInfoHomeResp.WeeklyRankRewardData DeserializeLength(System.IO.Stream stream, int length)
			{
				return DeserializeLength(stream, length, new PBPlayerInfoHomeResp.WeeklyRankRewardData());
			}

			/// <summary>
			/// Helper method to deserialize an object of this type from a byte array.
			/// </summary>
			public static PBPlayerInfoHomeResp.WeeklyRankRewardData Deserialize(byte[] buffer)
			{
				PBPlayerInfoHomeResp.WeeklyRankRewardData instance = new PBPlayerInfoHomeResp.WeeklyRankRewardData();
				using (var ms = new System.IO.MemoryStream(buffer)) {
					Deserialize(ms, instance);
				}
				return instance;
			}
			
			/// <summary>
			/// Helper method to deserialize an object of this type from a byte array.
			/// </summary>
			public static PBPlayerInfoHomeResp.WeeklyRankRewardData Deserialize(byte[] buffer, PBPlayerInfoHomeResp.WeeklyRankRewardData instance)
			{
				// Overwrites EndDate and PlayerRank if present and appends any rewards to
				// Rewardlist.
				using (var ms = new System.IO.MemoryStream(buffer)) {
					Deserialize(ms, instance);
				}
				return instance;
			}

            /// <summary>
            /// Helper method for deserializing the object fields.
            /// </summary>
			public static PBPlayerInfoHomeResp.WeeklyRankRewardData Deserialize(System.IO.Stream stream, PBPlayerInfoHomeResp.WeeklyRankRewardData instance)
			{
				// Rewardlist is created if missing and existing entries are kept. That is what
				// makes the parent's merge of a second field 19 append rewards rather than replace
				// them.
				if (instance.Rewardlist == null)
					instance.Rewardlist = new System.Collections.Generic.List<PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData>();
				
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					
					switch (keyByte)
					{
						case 8:
							// Key 8 is EndDate, read as a signed long.
							instance.EndDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							// Key 16 is this block's PlayerRank, truncated to int. It is separate
							// from the parent's own PlayerRank field 14.
							instance.PlayerRank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 26:
							// Key 26 adds one ItemData per occurrence, each with its own length
							// prefix.
							instance.Rewardlist.Add(PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData.DeserializeLengthDelimited(stream));
							continue;
						default:
							global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
								default:
									if(key.Field == 0)
										throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
									
									global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
				
			return instance;
			}

			public static PBPlayerInfoHomeResp.WeeklyRankRewardData DeserializeLengthDelimited(System.IO.Stream stream, PBPlayerInfoHomeResp.WeeklyRankRewardData instance)
			{
				if (instance.Rewardlist == null)
					instance.Rewardlist = new System.Collections.Generic.List<PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData>();
				// Reached from the parent's field 19 either through the one-argument wrapper or,
				// when RankReward already exists, with that existing instance.
				long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
				long limit = stream.Position + length;
				while (true)
				{
					if(stream.Position >= limit)
					{
						if(stream.Position == limit)
							break;
						else
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
							instance.EndDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.PlayerRank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 26:
							instance.Rewardlist.Add(PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData.DeserializeLengthDelimited(stream));
							continue;
						default:
							global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
								default:
									if(key.Field == 0)
										throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
									
									global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
				
			return instance;
			}
			
			public static PBPlayerInfoHomeResp.WeeklyRankRewardData DeserializeLength(System.IO.Stream stream, int length, PBPlayerInfoHomeResp.WeeklyRankRewardData instance)
			{
				if (instance.Rewardlist == null)
					instance.Rewardlist = new System.Collections.Generic.List<PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData>();
				// Caller-supplied length; Rewardlist is created first as in the other readers.
				long limit = stream.Position + length;
				while (true)
				{
					if(stream.Position >= limit)
					{
						if(stream.Position == limit)
							break;
						else
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException();
					
					switch (keyByte)
					{
						case 8:
							instance.EndDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.PlayerRank = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 26:
							instance.Rewardlist.Add(PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData.DeserializeLengthDelimited(stream));
							continue;
						default:
							global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field)
							{
								default:
									if(key.Field == 0)
										throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
									
									global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
									break;
							}
							break;
					}
				}
				
			return instance;
			}

			#endregion

            #region Serialize
            /// <summary>
            /// Helper method for serializing the object fields.
            /// </summary>
			public static void Serialize(System.IO.Stream stream, PBPlayerInfoHomeResp.WeeklyRankRewardData instance)
			{
				// Scratch stream for measuring each reward item.
				var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
				
				{
					//Required
					stream.WriteByte(8);
					// EndDate and PlayerRank are always written.
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.EndDate);
					//Required
					stream.WriteByte(16);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerRank);
				// A null or empty Rewardlist produces no field 3.
				if (instance.Rewardlist != null)				
				{
					foreach (var elem in instance.Rewardlist)
					{
						stream.WriteByte(26); //repeated Rewardlist
						// Reset per element, so the prefix covers just that element.
						ms.SetLength(0);
						// ItemData.Serialize throws if the item's Name is null.
						PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData.Serialize(ms, elem);
						uint length = (uint)ms.Length;
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
						// Copies only the written bytes of the scratch buffer.
						stream.Write(ms.GetBuffer(), 0, (int)length);
					}
				}
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
			}
			

			/// <summary>
			/// Returns this block's bytes without a prefix; the parent adds key 154, 1 and the
			/// length itself.
			/// </summary>
			public static byte[] SerializeToBytes(PBPlayerInfoHomeResp.WeeklyRankRewardData instance)
			{
				using (var ms = new System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			public static void SerializeLengthDelimited(System.IO.Stream stream, PBPlayerInfoHomeResp.WeeklyRankRewardData instance)
			{
				byte[] buffer = SerializeToBytes(instance);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
				stream.Write(buffer, 0, buffer.Length);
			}
			#endregion

			/// <summary>
			/// Field 1, written even when zero.
			/// </summary>
			public long EndDate { get; set; }

			/// <summary>
			/// Field 2, an int distinct from the parent's rank fields.
			/// </summary>
			public int PlayerRank { get; set; }

			/// <summary>
			/// Field 3. Readers create it if needed and append to it, even across merged
			/// occurrences.
			/// </summary>
			public System.Collections.Generic.List<PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData> Rewardlist { get; set; }
		
            /// <summary>
            /// A reward item with four fields: MasterId (1), Name (2, required on write), ItemType
            /// (3) and Num (4).
            /// </summary>
            [global::System.Serializable]
			public class ItemData 
			{

                #region Deserialize
                /// <summary>
                /// Helper method for deserializing the object fields.
                /// </summary>
				public static PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData Deserialize(System.IO.Stream stream)
				{
					// A new item read to end of stream.
					PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData instance = new PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData();
					Deserialize(stream, instance);
					return instance;
				}

				/// <summary>
				/// Helper method to deserialize a length-delimited object of this type from a stream.
				/// </summary>
				public static PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData DeserializeLengthDelimited(System.IO.Stream stream)
				{
					// WeeklyRankRewardData calls this for each key 26, with the stream on the
					// item's length prefix.
					return DeserializeLengthDelimited(stream, new PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData());
				}

				public static PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData DeserializeLength(System.IO.Stream stream, int length)
				{
					return DeserializeLength(stream, length, new PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData());
				}

				/// <summary>
				/// Helper method to deserialize an object of this type from a byte array.
				/// </summary>
				public static PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData Deserialize(byte[] buffer)
				{
					PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData instance = new PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData();
					using (var ms = new System.IO.MemoryStream(buffer)) {
						Deserialize(ms, instance);
					}
					return instance;
				}
				
				/// <summary>
				/// Helper method to deserialize an object of this type from a byte array.
				/// </summary>
				public static PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData Deserialize(byte[] buffer, PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData instance)
				{
					using (var ms = new System.IO.MemoryStream(buffer)) {
						Deserialize(ms, instance);
					}
					return instance;
				}

                /// <summary>
                /// Helper method for deserializing the object fields.
                /// </summary>
				public static PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData Deserialize(System.IO.Stream stream, PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData instance)
				{
					
					// Fields absent from the input keep their previous values, so Name stays null
					// on a new object.
					while (true)
					{
						int keyByte = stream.ReadByte();
						if (keyByte == -1)
							break;
						
						switch (keyByte)
						{
							case 8:
								// MasterId, ItemType and Num are varints truncated to int.
								instance.MasterId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 18:
								// Name is the only length-delimited field of this item.
								instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 24:
								instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 32:
								instance.Num = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							default:
								global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
								switch (key.Field)
								{
									default:
										if(key.Field == 0)
											throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
										
										// Unknown keys, including fields 5 to 7 of a login bonus
										// item, are skipped.
										global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
										break;
								}
								break;
						}
					}
					
				return instance;
				}

				public static PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData DeserializeLengthDelimited(System.IO.Stream stream, PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData instance)
				{
					// Prefix-bounded form used for each element of the reward list.
					long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					long limit = stream.Position + length;
					while (true)
					{
						if(stream.Position >= limit)
						{
							if(stream.Position == limit)
								break;
							else
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
						}
						int keyByte = stream.ReadByte();
						if (keyByte == -1)
							throw new global::System.IO.EndOfStreamException();
						
						switch (keyByte)
						{
							case 8:
								instance.MasterId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 18:
								instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 24:
								instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 32:
								instance.Num = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							default:
								global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
								switch (key.Field)
								{
									default:
										if(key.Field == 0)
											throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
										
										global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
										break;
								}
								break;
						}
					}
					
				return instance;
				}
				
				public static PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData DeserializeLength(System.IO.Stream stream, int length, PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData instance)
				{
					// Caller-supplied length, read without a prefix.
					long limit = stream.Position + length;
					while (true)
					{
						if(stream.Position >= limit)
						{
							if(stream.Position == limit)
								break;
							else
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
						}
						int keyByte = stream.ReadByte();
						if (keyByte == -1)
							throw new global::System.IO.EndOfStreamException();
						
						switch (keyByte)
						{
							case 8:
								instance.MasterId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 18:
								instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
								continue;
							case 24:
								instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 32:
								instance.Num = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							default:
								global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
								switch (key.Field)
								{
									default:
										if(key.Field == 0)
											throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
										
										global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
										break;
								}
								break;
						}
					}
					
				return instance;
				}

				#endregion

                #region Serialize
                /// <summary>
                /// Helper method for serializing the object fields.
                /// </summary>
				public static void Serialize(System.IO.Stream stream, PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData instance)
				{
					var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
					
					{
						//Required
						stream.WriteByte(8);
						// MasterId is always written first.
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MasterId);
						// if string is required
						if (instance.Name == null)
							throw new global::System.ArgumentNullException("Name", "Required by proto specification.");
						// A null Name throws after MasterId has been written.
						stream.WriteByte(18);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
						//Required
						stream.WriteByte(24);
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemType);
						//Required
						stream.WriteByte(32);
						// Num is written even when zero.
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
					}
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
				}
				

				/// <summary>
				/// Returns one reward item's bytes without a prefix.
				/// </summary>
				public static byte[] SerializeToBytes(PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData instance)
				{
					using (var ms = new System.IO.MemoryStream())
					{
						Serialize(ms, instance);
						return ms.ToArray();
					}
				}
				
				public static void SerializeLengthDelimited(System.IO.Stream stream, PBPlayerInfoHomeResp.WeeklyRankRewardData.ItemData instance)
				{
					byte[] buffer = SerializeToBytes(instance);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
					stream.Write(buffer, 0, buffer.Length);
				}
				#endregion

				public int MasterId { get; set; }

				/// <summary>
				/// Field 2, required when writing.
				/// </summary>
				public string Name { get; set; }

				public int ItemType { get; set; }

				public int Num { get; set; }
			
			}			
		}
	
		/// <summary>
		/// The value CmdNo returns.
		/// </summary>
		public enum CommandNo
		{
			
			/// <summary>
			/// The command number that CmdNo reports; it is only cast to uint there.
			/// </summary>
			COMMAND_NO = 100111
		}
		
		/// <summary>
		/// Status values on the wire are 1 and 2. An unset status is 0, matches neither member, and
		/// is still serialized as 0.
		/// </summary>
		public enum Status
		{
			
			SUCCESS=1,
			FAILURE=2
		}
		

		/// <summary>
		/// Field 1, and the only value that GetDesc prints.
		/// </summary>
		public PBPlayerInfoHomeResp.Status status { get; set; }

		/// <summary>
		/// Field 2, round-tripped through a possibly ten-byte varint when negative.
		/// </summary>
		public int Exp { get; set; }

		public int LastCharacterId { get; set; }

		public int TreasureTotalCount { get; set; }

		public int TreasureOpenedCount { get; set; }

		public int MissionCount { get; set; }

		public bool ReviewPopup { get; set; }

		public int RewardCount { get; set; }

		public int InfomationCount { get; set; }

		/// <summary>
		/// Field 10. It is null until a reader runs or the caller assigns it, and Serialize treats
		/// null as empty.
		/// </summary>
		public System.Collections.Generic.List<PBPlayerInfoHomeResp.HomeInfo> HomeInfoList { get; set; }
		
		public System.Collections.Generic.List<PBPlayerInfoHomeResp.Banner> Banners { get; set; }
		
		public System.Collections.Generic.List<PBPlayerInfoHomeResp.BattleSchedule> Schedule { get; set; }
		
		/// <summary>
		/// Field 13; each element may carry its own item list.
		/// </summary>
		public System.Collections.Generic.List<PBPlayerInfoHomeResp.LoginBonusData> LoginBonusList { get; set; }

		/// <summary>
		/// Field 14, separate from RankReward.PlayerRank.
		/// </summary>
		public int PlayerRank { get; set; }

		public int PrevPlayerRank { get; set; }

		/// <summary>
		/// Field 16, written and read as one varint per id.
		/// </summary>
		public System.Collections.Generic.List<long> RepairedWeaponIds { get; set; }

		/// <summary>
		/// Field 17, carried as a 4-byte little-endian float.
		/// </summary>
		public float PlayerRate { get; set; }

		/// <summary>
		/// Field 18, written even when false.
		/// </summary>
		public bool IsNewInfo { get; set; }
		
		/// <summary>
		/// Field 19; null means the field is absent on the wire.
		/// </summary>
		public PBPlayerInfoHomeResp.WeeklyRankRewardData RankReward { get; set; }
		
		#region IPBBase Members

		public override uint CmdNo 
		{
			get
			{
				// Exposes CommandNo.COMMAND_NO through the PBBase override, converted to uint.
				return (uint)CommandNo.COMMAND_NO;
			}
		}

		public override byte[] Serializer()
		{
			// Serialize writes the message without a length prefix into this local stream.
			var ms = new System.IO.MemoryStream();
			Serialize(ms, this);
			ms.Close();
			// MemoryStream.ToArray still works after Close, so this returns exactly the bytes
			// Serialize wrote.
			return ms.ToArray();
		}
		
		public override object Deserializer(byte[] i_Buffer)
		{
			// Deserializes into this object itself. Repeated fields are appended to any entries
			// already present and RankReward is merged, so a fresh instance is needed to get only
			// the buffer's contents.
			return Deserialize(i_Buffer, this);
		}

		public override string GetDesc()
		{
			// Only the status goes into the description; no other field is printed.
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append("Status: " + this.status).Append("\n");
			return builder.ToString();
		}
		#endregion
	}
}
