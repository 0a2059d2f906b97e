/*
 * Holds a player-info response message and converts it to and from the protocol-buffer wire format
 * using SilentOrbit's ProtocolParser. Every Deserialize variant reads one key byte at a time,
 * dispatches the known tags to properties or to the nested message readers, and skips unknown
 * fields. The three variants differ only in where they stop: at end of stream, at a length prefix
 * read from the stream, or at a length the caller gives. Serialize always writes the four scalar
 * fields, then writes each nested UseWeaponResult and BattleRewardResult as a length-prefixed
 * block, using a scratch MemoryStream borrowed from ProtocolParser.Stack. The PBBase overrides
 * (CmdNo, Serializer, Deserializer, GetDesc) connect these static helpers to instance-level
 * sending, receiving and debug output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Pb {
	[Serializable]
	public class PBUSPlayerInfoResp : PBBase
	{
		public PBUSPlayerInfoResp ()
		{
		}

		/// <summary>
		/// Reads fields until the stream ends, so the stream must contain exactly one message and
		/// nothing after it.
		/// </summary>
		public static PBUSPlayerInfoResp Deserialize (Stream stream)
		{
			PBUSPlayerInfoResp instance = new PBUSPlayerInfoResp();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Reads a varint length prefix first and stops after that many bytes, so messages can
		/// follow each other in the same stream.
		/// </summary>
		public static PBUSPlayerInfoResp DeserializeLengthDelimited (Stream stream)
		{
			PBUSPlayerInfoResp instance = new PBUSPlayerInfoResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		/// <summary>
		/// Like DeserializeLengthDelimited, but the caller supplies the byte count instead of a
		/// prefix being read.
		/// </summary>
		public static PBUSPlayerInfoResp DeserializeLength (Stream stream, int length)
		{
			PBUSPlayerInfoResp instance = new PBUSPlayerInfoResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBUSPlayerInfoResp Deserialize (byte[] buffer)
		{
			PBUSPlayerInfoResp instance = new PBUSPlayerInfoResp();
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Fills the given instance rather than a new one; Deserializer uses this to decode into
		/// the current object.
		/// </summary>
		public static PBUSPlayerInfoResp Deserialize (byte[] buffer, PBUSPlayerInfoResp instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBUSPlayerInfoResp Deserialize (Stream stream, PBUSPlayerInfoResp instance)
		{
			// Field 3 is preset to STORY_HISTORY_SUCCESS so it reads as success when the sender
			// omits it. The other scalars are not reset, so a reused instance keeps their earlier
			// values when the data leaves them out.
			instance.story_history_status = PBUSPlayerInfoResp.StoryHistoryStatus.STORY_HISTORY_SUCCESS;
			// The lists are created only when null and never cleared, so decoding into an instance
			// that already holds entries appends to them.
			if (instance.UseWeaponResults == null)
				instance.UseWeaponResults = new List<PBUSPlayerInfoResp.UseWeaponResult>();
			if (instance.BattleRewardResults == null)
				instance.BattleRewardResults = new List<PBUSPlayerInfoResp.BattleRewardResult>();
			while (true)
			{
				// A return of -1 means end of stream, and that ends the message normally in this
				// unbounded variant.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				// Each case label is a complete protobuf key, (field number << 3) | wire type; 8,
				// 16, 24 and 32 are fields 1–4 as varints, and 42 and 50 are fields 5 and 6 as
				// length-delimited (5<<3|2 = 42, 6<<3|2 = 50). A single byte is enough only
				// because every field number here is below 16.
				switch (keyByte)
				{
				case 8:
					// The varint is truncated to int and cast straight to the enum with no check,
					// so a value with no named member is kept as a bare number.
					instance.total_status = (PBUSPlayerInfoResp.TotalStatus)(int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.battle_result_status = (PBUSPlayerInfoResp.BattleResultStatus)(int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 24:
					instance.story_history_status = (PBUSPlayerInfoResp.StoryHistoryStatus)(int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 32:
					// Reversing the (ulong) cast in Serialize lets negative ids round-trip as
					// ten-byte varints.
					instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 42:
					// Each occurrence of tag 42 adds one element, which is how a repeated embedded
					// message is decoded; the nested reader consumes its own length prefix.
					instance.UseWeaponResults.Add(PBUSPlayerInfoResp.UseWeaponResult.DeserializeLengthDelimited(stream));
					continue;
				case 50:
					instance.BattleRewardResults.Add(PBUSPlayerInfoResp.BattleRewardResult.DeserializeLengthDelimited(stream));
					continue;
				}

				// Any other key byte is passed back to ReadKey, which can read more bytes for
				// multi-byte keys, so larger field numbers or other wire types are still parsed
				// and then skipped.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				// Field number 0 is never valid in protobuf, so seeing it means the reader has
				// lost its place in the stream.
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				// SkipKey uses the wire type to step over the unknown field's payload, which keeps
				// the reader aligned with later fields.
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static PBUSPlayerInfoResp DeserializeLengthDelimited (Stream stream, PBUSPlayerInfoResp instance)
		{
			instance.story_history_status = PBUSPlayerInfoResp.StoryHistoryStatus.STORY_HISTORY_SUCCESS;
			if (instance.UseWeaponResults == null)
				instance.UseWeaponResults = new List<PBUSPlayerInfoResp.UseWeaponResult>();
			if (instance.BattleRewardResults == null)
				instance.BattleRewardResults = new List<PBUSPlayerInfoResp.BattleRewardResult>();
			// The prefix is relative to the position just after it. For example, if the prefix
			// byte sits at position 10 and holds 5, the position after reading is 11 and the limit
			// becomes 16. This needs a stream that supports Position.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// The loop must land exactly on the limit; a field whose bytes run past the
				// boundary leaves Position beyond it and raises an error instead of reading into
				// the next message.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Unlike the unbounded variant, ending before the declared length is an error
				// here.
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
				case 8:
					instance.total_status = (PBUSPlayerInfoResp.TotalStatus)(int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.battle_result_status = (PBUSPlayerInfoResp.BattleResultStatus)(int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 24:
					instance.story_history_status = (PBUSPlayerInfoResp.StoryHistoryStatus)(int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 32:
					instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 42:
					instance.UseWeaponResults.Add(PBUSPlayerInfoResp.UseWeaponResult.DeserializeLengthDelimited(stream));
					continue;
				case 50:
					instance.BattleRewardResults.Add(PBUSPlayerInfoResp.BattleRewardResult.DeserializeLengthDelimited(stream));
					continue;
				}

				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static PBUSPlayerInfoResp DeserializeLength (Stream stream, int length, PBUSPlayerInfoResp instance)
		{
			instance.story_history_status = PBUSPlayerInfoResp.StoryHistoryStatus.STORY_HISTORY_SUCCESS;
			if (instance.UseWeaponResults == null)
				instance.UseWeaponResults = new List<PBUSPlayerInfoResp.UseWeaponResult>();
			if (instance.BattleRewardResults == null)
				instance.BattleRewardResults = new List<PBUSPlayerInfoResp.BattleRewardResult>();
			// The caller's length is added to the current position, so the stream must already be
			// at the first byte of the message.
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
					throw new EndOfStreamException();
				switch (keyByte)
				{
				case 8:
					instance.total_status = (PBUSPlayerInfoResp.TotalStatus)(int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.battle_result_status = (PBUSPlayerInfoResp.BattleResultStatus)(int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 24:
					instance.story_history_status = (PBUSPlayerInfoResp.StoryHistoryStatus)(int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 32:
					instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 42:
					instance.UseWeaponResults.Add(PBUSPlayerInfoResp.UseWeaponResult.DeserializeLengthDelimited(stream));
					continue;
				case 50:
					instance.BattleRewardResults.Add(PBUSPlayerInfoResp.BattleRewardResult.DeserializeLengthDelimited(stream));
					continue;
				}

				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static void Serialize (Stream stream, PBUSPlayerInfoResp instance)
		{
			// The borrowed scratch stream collects each nested message first, so its length is
			// known before the length prefix is written; it is returned to the pool at the end.
			MemoryStream msField = ProtocolParser.Stack.Pop();
			// The scalars are written even when they hold default values, so a decoder always
			// receives all four of them.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.total_status);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.battle_result_status);
			stream.WriteByte(24);
			ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.story_history_status);
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
			// A null list writes nothing, which decodes as an empty list because the Deserialize
			// methods create missing lists.
			if (instance.UseWeaponResults != null)
			{
				foreach (PBUSPlayerInfoResp.UseWeaponResult item in instance.UseWeaponResults)
				{
					stream.WriteByte(42);
					// The scratch stream is truncated before each item so that one item's bytes
					// don't carry over into the next.
					msField.SetLength(0);
					PBUSPlayerInfoResp.UseWeaponResult.Serialize(msField, item);
					// For example, an item whose three fields are 5, 1 and 100 encodes as 08 05 10
					// 01 18 64, which is six bytes. The output is then 2A 06 followed by those six
					// bytes.
					uint length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length);
					// GetBuffer returns the whole backing array, which can be longer than the
					// data, so exactly length bytes are copied.
					stream.Write(msField.GetBuffer(), 0, (int)length);
				}
			}
			if (instance.BattleRewardResults != null)
			{
				foreach (PBUSPlayerInfoResp.BattleRewardResult item in instance.BattleRewardResults)
				{
					stream.WriteByte(50);
					msField.SetLength(0);
					PBUSPlayerInfoResp.BattleRewardResult.Serialize(msField, item);
					uint length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length);
					stream.Write(msField.GetBuffer(), 0, (int)length);
				}
			}
			// Returns the scratch stream to the shared pool so that later Serialize calls can
			// reuse it.
			ProtocolParser.Stack.Push(msField);
		}

		/// <summary>
		/// Serializes into a new MemoryStream and returns a copy of the bytes written.
		/// </summary>
		public static byte[] SerializeToBytes (PBUSPlayerInfoResp instance)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// The whole message is serialized to a byte array first, because the varint length must be
		/// written before the body.
		/// </summary>
		public static void SerializeLengthDelimited (Stream stream, PBUSPlayerInfoResp instance)
		{
			byte[] data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

		/// <summary>
		/// Every enum member starts at 1, so on a new instance this is 0, a value with no name,
		/// until field 1 is decoded or set.
		/// </summary>
		public PBUSPlayerInfoResp.TotalStatus total_status { get; set; }

		public PBUSPlayerInfoResp.BattleResultStatus battle_result_status { get; set; }

		public PBUSPlayerInfoResp.StoryHistoryStatus story_history_status { get; set; }

		/// <summary>
		/// Written with field number 4 as a varint; a negative id takes ten bytes on the wire.
		/// </summary>
		public long PlayerId { get; set; }

		/// <summary>
		/// Null on a new instance until a Deserialize call creates it; Serialize accepts null and
		/// writes no elements.
		/// </summary>
		public List<PBUSPlayerInfoResp.UseWeaponResult> UseWeaponResults { get; set; }

		public List<PBUSPlayerInfoResp.BattleRewardResult> BattleRewardResults { get; set; }

		/// <summary>
		/// コマンド
		/// </summary>
		public override uint CmdNo { get { return (uint) CommandNo.COMMAND_NO; } }

		/// <summary>
		/// 送信時に各クラス個々のシリアライザを呼び出します。
		/// </summary>
		/// <returns></returns>
		public override byte[] Serializer ()
		{   
			using( var stream = new MemoryStream() )
			{           
				// Uses the static serializer with this instance, which gives an unframed message
				// with no length prefix.
				PBUSPlayerInfoResp.Serialize(stream, this);
				// MemoryStream.ToArray still works after Close, so the closed stream's contents
				// can be returned.
				stream.Close ();
				return stream.ToArray();
			}
		}

		/// <summary>
		/// 受信時に各クラス個々のデシリアライザを呼び出します。
		/// </summary>
		/// <param name="i_Buffer"></param>
		/// <returns></returns>
		public override object Deserializer (byte[] i_Buffer)
		{
			// Decodes into this same object and returns it, so the list and field behaviour of
			// reused instances described in Deserialize applies here.
			PBUSPlayerInfoResp pbi = PBUSPlayerInfoResp.Deserialize (i_Buffer, this);
			return pbi;
		}

		/// <summary>
		/// デバッグ用の文字列をつくります．
		/// </summary>
		public override string GetDesc () 
		{    
			StringBuilder Builder = new StringBuilder();
			// The enums are shown by member name, or as a number when the value has no name;
			// PlayerId and the reward list are not part of this text.
			Builder.Append("Total: " + total_status).Append(" Result: " + battle_result_status).Append(" Story: " + story_history_status).Append("\n");
			Builder.Append ("\n");

			if (UseWeaponResults.HasContents ()) {
				foreach (var io in UseWeaponResults) {
					// Only the id and durability of each weapon result are listed; UseWeaponStatus
					// is not shown.
					Builder.Append (" ID: " + io.UseWeaponId + " Durability : " + io.Durability).Append ("\n");
				}
			}
			Builder.Append ("\n");

			return Builder.ToString();
		}

		/// <summary>
		/// Embedded message for field 5 of the response. It has three varint fields: id, status and
		/// durability.
		/// </summary>
		[Serializable]
		public class UseWeaponResult
		{
			public UseWeaponResult ()
			{
			}

			public static PBUSPlayerInfoResp.UseWeaponResult Deserialize (Stream stream)
			{
				PBUSPlayerInfoResp.UseWeaponResult instance = new PBUSPlayerInfoResp.UseWeaponResult();
				Deserialize(stream, instance);
				return instance;
			}

			public static PBUSPlayerInfoResp.UseWeaponResult DeserializeLengthDelimited (Stream stream)
			{
				PBUSPlayerInfoResp.UseWeaponResult instance = new PBUSPlayerInfoResp.UseWeaponResult();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static PBUSPlayerInfoResp.UseWeaponResult DeserializeLength (Stream stream, int length)
			{
				PBUSPlayerInfoResp.UseWeaponResult instance = new PBUSPlayerInfoResp.UseWeaponResult();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static PBUSPlayerInfoResp.UseWeaponResult Deserialize (byte[] buffer)
			{
				PBUSPlayerInfoResp.UseWeaponResult instance = new PBUSPlayerInfoResp.UseWeaponResult();
				using (MemoryStream ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static PBUSPlayerInfoResp.UseWeaponResult Deserialize (byte[] buffer, PBUSPlayerInfoResp.UseWeaponResult instance)
			{
				using (MemoryStream ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			/// <summary>
			/// No field is preset here, so any field missing from the data keeps its value from the
			/// instance or its type default.
			/// </summary>
			public static PBUSPlayerInfoResp.UseWeaponResult Deserialize (Stream stream, PBUSPlayerInfoResp.UseWeaponResult instance)
			{
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					switch (keyByte)
					{
					case 8:
						// Field 1 of the nested message; the key bytes 8/16/24 are reused because
						// field numbers are scoped to each message.
						instance.UseWeaponId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						// Like the outer enums, the value is cast without validation, so undefined
						// codes are kept as numbers.
						instance.UseWeaponStatus = (PBUSPlayerInfoResp.UseWeaponStatus)(int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						// The ulong is truncated to int, which reverses Serialize's sign
						// extension; a negative durability therefore round-trips.
						instance.Durability = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}

					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
				}
				return instance;
			}

			public static PBUSPlayerInfoResp.UseWeaponResult DeserializeLengthDelimited (Stream stream, PBUSPlayerInfoResp.UseWeaponResult instance)
			{
				// Same absolute-limit calculation as the outer message: prefix value plus the
				// position right after the prefix.
				long limit = ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;
				while (true)
				{
					if (stream.Position >= limit)
					{
						if (stream.Position == limit)
							break;
						// Thrown when a field ends beyond the declared length, for example from a
						// corrupt prefix.
						throw new ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new EndOfStreamException();
					switch (keyByte)
					{
					case 8:
						instance.UseWeaponId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.UseWeaponStatus = (PBUSPlayerInfoResp.UseWeaponStatus)(int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.Durability = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}

					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
				}
				return instance;
			}

			public static PBUSPlayerInfoResp.UseWeaponResult DeserializeLength (Stream stream, int length, PBUSPlayerInfoResp.UseWeaponResult instance)
			{
				// The caller-given length bounds the read; EndOfStreamException is thrown if the
				// data ends first.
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
						throw new EndOfStreamException();
					switch (keyByte)
					{
					case 8:
						instance.UseWeaponId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.UseWeaponStatus = (PBUSPlayerInfoResp.UseWeaponStatus)(int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.Durability = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}

					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
				}
				return instance;
			}

			/// <summary>
			/// Writes all three fields as varints in field order, with no length prefix; the outer
			/// Serialize adds that prefix.
			/// </summary>
			public static void Serialize (Stream stream, PBUSPlayerInfoResp.UseWeaponResult instance)
			{
				MemoryStream msField = ProtocolParser.Stack.Pop();
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.UseWeaponId);
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.UseWeaponStatus);
				stream.WriteByte(24);
				// Casting int to ulong sign-extends, so a negative durability becomes a ten-byte
				// varint.
				ProtocolParser.WriteUInt64(stream, (ulong)instance.Durability);
				ProtocolParser.Stack.Push(msField);
			}

			public static byte[] SerializeToBytes (PBUSPlayerInfoResp.UseWeaponResult instance)
			{
				using (MemoryStream ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			/// <summary>
			/// Writes the byte count as a varint followed by the body, which is the layout that
			/// DeserializeLengthDelimited expects.
			/// </summary>
			public static void SerializeLengthDelimited (Stream stream, PBUSPlayerInfoResp.UseWeaponResult instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}

			public long UseWeaponId { get; set; }

			public PBUSPlayerInfoResp.UseWeaponStatus UseWeaponStatus { get; set; }

			/// <summary>
			/// Shown next to the id in GetDesc.
			/// </summary>
			public int Durability { get; set; }
		}

		/// <summary>
		/// Embedded message for field 6 of the response. It has three varint int fields: item type,
		/// item id and count.
		/// </summary>
		[Serializable]
		public class BattleRewardResult
		{
			public BattleRewardResult ()
			{
			}

			public static PBUSPlayerInfoResp.BattleRewardResult Deserialize (Stream stream)
			{
				PBUSPlayerInfoResp.BattleRewardResult instance = new PBUSPlayerInfoResp.BattleRewardResult();
				Deserialize(stream, instance);
				return instance;
			}

			public static PBUSPlayerInfoResp.BattleRewardResult DeserializeLengthDelimited (Stream stream)
			{
				PBUSPlayerInfoResp.BattleRewardResult instance = new PBUSPlayerInfoResp.BattleRewardResult();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static PBUSPlayerInfoResp.BattleRewardResult DeserializeLength (Stream stream, int length)
			{
				PBUSPlayerInfoResp.BattleRewardResult instance = new PBUSPlayerInfoResp.BattleRewardResult();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static PBUSPlayerInfoResp.BattleRewardResult Deserialize (byte[] buffer)
			{
				PBUSPlayerInfoResp.BattleRewardResult instance = new PBUSPlayerInfoResp.BattleRewardResult();
				using (MemoryStream ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			public static PBUSPlayerInfoResp.BattleRewardResult Deserialize (byte[] buffer, PBUSPlayerInfoResp.BattleRewardResult instance)
			{
				using (MemoryStream ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			/// <summary>
			/// As with the weapon result, absent fields are not reset, and the loop ends normally
			/// at end of stream.
			/// </summary>
			public static PBUSPlayerInfoResp.BattleRewardResult Deserialize (Stream stream, PBUSPlayerInfoResp.BattleRewardResult instance)
			{
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					switch (keyByte)
					{
					case 8:
						// Each value is read as a 64-bit varint and truncated to int, which
						// matches the sign-extending (ulong) casts in Serialize.
						instance.ItemType = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.ItemId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.Num = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}

					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
				}
				return instance;
			}

			public static PBUSPlayerInfoResp.BattleRewardResult DeserializeLengthDelimited (Stream stream, PBUSPlayerInfoResp.BattleRewardResult instance)
			{
				// The limit is measured from the position after the varint prefix, so it is an
				// absolute stream position.
				long limit = ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;
				while (true)
				{
					if (stream.Position >= limit)
					{
						if (stream.Position == limit)
							break;
						// Reaching past the limit means a field's payload crossed the message
						// boundary.
						throw new ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new EndOfStreamException();
					switch (keyByte)
					{
					case 8:
						instance.ItemType = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.ItemId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.Num = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}

					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
				}
				return instance;
			}

			public static PBUSPlayerInfoResp.BattleRewardResult DeserializeLength (Stream stream, int length, PBUSPlayerInfoResp.BattleRewardResult instance)
			{
				// The limit comes from the caller, so the stream must be positioned at the message
				// start.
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
						throw new EndOfStreamException();
					switch (keyByte)
					{
					case 8:
						instance.ItemType = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.ItemId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.Num = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}

					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
				}
				return instance;
			}

			public static void Serialize (Stream stream, PBUSPlayerInfoResp.BattleRewardResult instance)
			{
				// Takes and returns a pooled stream the same way the other Serialize methods do;
				// the fields are written straight to the target stream.
				MemoryStream msField = ProtocolParser.Stack.Pop();
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemType);
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemId);
				stream.WriteByte(24);
				// Written as field 3; the keys 8, 16 and 24 mark fields 1 to 3 with the varint
				// wire type.
				ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
				ProtocolParser.Stack.Push(msField);
			}

			public static byte[] SerializeToBytes (PBUSPlayerInfoResp.BattleRewardResult instance)
			{
				using (MemoryStream ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			/// <summary>
			/// Frames the message with its byte length, the same framing the outer Serialize writes
			/// by hand for each list entry.
			/// </summary>
			public static void SerializeLengthDelimited (Stream stream, PBUSPlayerInfoResp.BattleRewardResult instance)
			{
				byte[] data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}

			public int ItemType { get; set; }

			public int ItemId { get; set; }

			/// <summary>
			/// Decoded from key byte 24 and written back with the same key.
			/// </summary>
			public int Num { get; set; }
		}

		/// <summary>
		/// 戦闘結果
		/// </summary>
		public enum BattleResultStatus
		{	
			/// <summary>
			/// Decoded from field 2 of the response, and always written on serialize even when
			/// unset (then as 0).
			/// </summary>
			BATTLE_RESULT_SUCCESS = 1,
			BATTLE_RESULT_FAILED = 99
		}

		/// <summary>
		/// Holds the value that CmdNo returns for this message type.
		/// </summary>
		public enum CommandNo
		{
			COMMAND_NO = 600321
		}

		/// <summary>
		/// Field 3 of the response; the Deserialize methods preset it to STORY_HISTORY_SUCCESS
		/// before reading.
		/// </summary>
		public enum StoryHistoryStatus
		{
			STORY_HISTORY_SUCCESS = 1,
			ERROR_STORY_HISTORY_STORY_ID_NOT_FOUND = 2,
			ERROR_STORY_HISTORY_CHARACTER_ID_NOT_FOUND = 3,
			ERROR_STORY_HISTORY_CHARACTER_IS_OPEND = 4,
			STORY_HISTORY_FAILED = 99
		}

		/// <summary>
		/// Field 1 of the response; it has no preset, so its value before decoding is the type
		/// default.
		/// </summary>
		public enum TotalStatus
		{
			SUCCESS = 1,
			ERROR_PLAYER_NOT_FOUND = 2,
			ERROR_EXP_ADD_ERROR = 3,
			ERROR_USE_WEAPON_ERROR = 4,
			ERROR_USE_BOOST_ITEM = 5,
			ERROR_USE_RESPAWN_TIME_SHORTENING = 6,
			ERROR_BATTLE_REWARD = 7,
			FAILED = 99
		}

		/// <summary>
		/// Field 2 of UseWeaponResult, read as a varint and cast without checking against these
		/// members.
		/// </summary>
		public enum UseWeaponStatus
		{
			NO_FATIGUE = 1,
			FATIGUE = 2,
			BROKEN_INVARID = 3
		}
	}
}
