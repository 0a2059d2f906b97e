/*
 * Reads and writes a battle-result message and its nested records in the protocol-buffer wire
 * format, using SilentOrbit's ProtocolParser for varints, keys and skipping. Each message class
 * has the same set of static entry points: the stream-based Deserialize,
 * DeserializeLengthDelimited and DeserializeLength do the parsing, and the other overloads only
 * wrap a byte array or create a fresh instance before calling them. Serialize writes each field as
 * a key byte followed by its value. Nested messages are first written into a MemoryStream borrowed
 * from ProtocolParser.Stack so that their byte length can be written before their bytes. The
 * PBBase overrides at the end connect the top-level message to the command number, byte conversion
 * and a readable text dump.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Pb {
	/// <summary>
	/// Top-level message with a list of teams, a few scalar ids, a float time and a game type.
	/// Field numbers 1 and 3 to 7 are used on the wire, and each has a one-byte key that the switch
	/// statements match directly.
	/// </summary>
	[Serializable]
	public class PBBattleResult : PBBase {
		/// <summary>
		/// Teams stays null after construction. The deserializers create the list on first use, and
		/// Serialize skips it when it is null, so a fresh instance serializes with no team entries.
		/// </summary>
		public PBBattleResult() {
		}

		/// <summary>
		/// Wire field 1, length-delimited, repeated. Each key byte 10 in the input appends one
		/// Team, and each item in the list is written under its own key byte 10.
		/// </summary>
		public List<PBBattleResult.Team> Teams { get; set; }
		/// <summary>
		/// Wire field 3, a varint. It is written as (ulong) of the int, so a negative value
		/// sign-extends to a ten-byte varint, and the (int) cast on read recovers it.
		/// </summary>
		public int GameRuleId { get; set; }
		/// <summary>
		/// Wire field 4, a varint, handled the same way as GameRuleId.
		/// </summary>
		public int StoryId { get; set; }
		/// <summary>
		/// Wire field 5, a varint. It is cast straight between long and ulong, so the full 64-bit
		/// range round-trips.
		/// </summary>
		public long RoomId { get; set; }
		/// <summary>
		/// Wire field 6 with wire type 5 (fixed 32-bit). It is read and written as four raw bytes
		/// through BinaryReader.ReadSingle and BinaryWriter.Write(float), not as a varint.
		/// </summary>
		public float Time { get; set; }
		/// <summary>
		/// Wire field 7, a varint. GetDesc formats it through the EMultiPlayMode enum.
		/// </summary>
		public int GameType { get; set; }
		/// <summary>
		/// Reports the command number from the nested CommandNo enum, cast to uint for the PBBase
		/// contract.
		/// </summary>
		public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }

		/// <summary>
		/// Parses from the current position to the end of the stream into a new instance. It does
		/// not stop at any message boundary, so the stream must hold exactly one message.
		/// </summary>
		public static PBBattleResult Deserialize(Stream stream) {
			PBBattleResult instance = new PBBattleResult();
			PBBattleResult.Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Reads a varint length prefix and then exactly that many bytes into a new instance, which
		/// lets several messages sit back to back in one stream.
		/// </summary>
		public static PBBattleResult DeserializeLengthDelimited(Stream stream) {
			PBBattleResult instance = new PBBattleResult();
			PBBattleResult.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		/// <summary>
		/// Parses exactly length bytes starting at the current position, for callers that already
		/// know the size and have no prefix in the stream.
		/// </summary>
		public static PBBattleResult DeserializeLength(Stream stream, int length) {
			PBBattleResult instance = new PBBattleResult();
			PBBattleResult.DeserializeLength(stream, length, instance);
			return instance;
		}

		/// <summary>
		/// Wraps the whole buffer in a MemoryStream and reads to its end. The using block disposes
		/// that stream once parsing returns.
		/// </summary>
		public static PBBattleResult Deserialize(byte[] buffer) {
			PBBattleResult instance = new PBBattleResult();
			using(MemoryStream ms = new MemoryStream(buffer))
				PBBattleResult.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Merges the buffer into an existing instance: scalar fields that appear are overwritten
		/// and repeated fields are appended to the lists already there.
		/// </summary>
		public static PBBattleResult Deserialize(byte[] buffer, PBBattleResult instance) {
			using(MemoryStream ms = new MemoryStream(buffer))
				return PBBattleResult.Deserialize(ms, instance);
		}

		/// <summary>
		/// Core loop shared in shape by every Deserialize(Stream, instance) in this file. It reads
		/// one key byte, dispatches on it, and repeats until ReadByte reports end of stream. A
		/// clean end between fields is the only normal exit, and fields may arrive in any order or
		/// more than once; a repeated scalar keeps the last value read.
		/// </summary>
		public static PBBattleResult Deserialize(Stream stream, PBBattleResult instance) {
			// Used only for the fixed32 Time field. The varint fields go through ProtocolParser on
			// the same stream, so both kinds of read advance one shared position.
			BinaryReader binaryReader = new BinaryReader(stream);
			// Creates the list only when it is missing, so a caller-supplied instance keeps its
			// earlier teams and new ones are added after them.
			if(instance.Teams == null)
				instance.Teams = new List<PBBattleResult.Team>();
			while(true) {
				// A return of -1 means the stream has ended. Here that ends the message; the
				// length-bounded variants treat it as an error.
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				// Matching the raw byte works because a key is (field << 3) | wireType, and for
				// field numbers below 16 that key fits in a single varint byte.
				switch(keyByte) {
				// 10 = (1 << 3) | 2, which is field 1 with the length-delimited wire type.
				// Team.DeserializeLengthDelimited reads its own length prefix and stops at the end
				// of that team.
				case 10:
					instance.Teams.Add(Team.DeserializeLengthDelimited(stream));
					continue;
				case 24:
					// ReadUInt64 returns the whole varint. The (int) cast keeps the low 32 bits in
					// an unchecked context, so 4294967303 (2^32 + 7) would become 7.
					instance.GameRuleId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 32:
					instance.StoryId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 40:
					// A direct long cast of the ulong, so a value of 2^63 or more comes back
					// negative rather than being cut down.
					instance.RoomId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				// 53 = (6 << 3) | 5, which is field 6 with the fixed32 wire type.
				case 53:
					// BinaryReader reads the four bytes in little-endian order, which matches how
					// the writer in Serialize stores Time.
					instance.Time = binaryReader.ReadSingle();
					continue;
				case 56:
					instance.GameType = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				default:
					// Any key byte not listed above is handed to ReadKey together with the rest of
					// the stream. ReadKey can continue a multi-byte key and splits out the field
					// number and wire type.
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					// Field number 0 is not allowed in the wire format, so seeing it means the
					// reader has lost its place in the data.
					if(field == 0U)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					// Unknown but valid fields are skipped according to their wire type. This lets
					// data carrying extra fields still be read.
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			return instance;
		}

		/// <summary>
		/// Same dispatch as Deserialize(Stream, instance), but bounded by a varint length prefix.
		/// It stops once the stream position reaches the computed limit, which requires a stream
		/// that reports Position.
		/// </summary>
		public static PBBattleResult DeserializeLengthDelimited(Stream stream, PBBattleResult instance) {
			BinaryReader binaryReader = new BinaryReader(stream);
			if(instance.Teams == null)
				instance.Teams = new List<PBBattleResult.Team>();
			// Example: if the prefix byte 0x05 is read when Position is 10, Position becomes 11
			// and limit = 5 + 11 = 16, so bytes 11 through 15 form the message.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			// Each branch reads one whole field, so a field that crosses the limit is still read
			// in full before this check runs again.
			while(stream.Position < limit) {
				int keyByte = stream.ReadByte();
				// Ending before the limit means the prefix promised more bytes than the stream
				// holds, so this is an error and not a normal stop.
				if(keyByte == -1)
					throw new EndOfStreamException();
				switch(keyByte) {
				case 10:
					instance.Teams.Add(Team.DeserializeLengthDelimited(stream));
					continue;
				case 24:
					instance.GameRuleId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 32:
					instance.StoryId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 40:
					instance.RoomId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 53:
					instance.Time = binaryReader.ReadSingle();
					continue;
				case 56:
					instance.GameType = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if(field == 0U)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			// A field that ran past the limit leaves Position above it. This check turns that
			// overrun into an exception instead of silently taking part of the next message.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		/// <summary>
		/// Same bounded loop as DeserializeLengthDelimited, except that the byte count comes from
		/// the caller and no prefix is read.
		/// </summary>
		public static PBBattleResult DeserializeLength(Stream stream, int length, PBBattleResult instance) {
			BinaryReader binaryReader = new BinaryReader(stream);
			if(instance.Teams == null)
				instance.Teams = new List<PBBattleResult.Team>();
			// With length 0 the limit equals the start position, so the loop does not run and the
			// instance comes back with only the Teams list set up.
			long limit = stream.Position + length;
			while(stream.Position < limit) {
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new EndOfStreamException();
				switch(keyByte) {
				case 10:
					instance.Teams.Add(Team.DeserializeLengthDelimited(stream));
					continue;
				case 24:
					instance.GameRuleId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 32:
					instance.StoryId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 40:
					instance.RoomId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 53:
					instance.Time = binaryReader.ReadSingle();
					continue;
				case 56:
					instance.GameType = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if(field == 0U)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		/// <summary>
		/// Writes the fields in field-number order. Teams come first, one length-prefixed entry per
		/// team; every scalar field follows, even when it is zero. A null instance is not handled,
		/// so callers must pass one.
		/// </summary>
		public static void Serialize(Stream stream, PBBattleResult instance) {
			BinaryWriter binaryWriter = new BinaryWriter(stream);
			// A scratch buffer borrowed from the shared ProtocolParser.Stack. Each team is written
			// into it so its length is known before the length prefix goes out, and it is pushed
			// back at the end of the method.
			MemoryStream msField = ProtocolParser.Stack.Pop();
			if(instance.Teams != null) {
				// Only the Teams list is guarded against null. A null Team inside the list is
				// passed straight to Team.Serialize.
				foreach(Team team in instance.Teams) {
					stream.WriteByte(10);
					// Resets the length so the reused buffer holds only the current team and none
					// of the bytes from the previous one.
					msField.SetLength(0L);
					Team.Serialize(msField, team);
					// The length is measured after the team has been written, then written as a
					// varint before the team's bytes, the same layout DeserializeLengthDelimited
					// expects.
					uint length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length);
					// GetBuffer returns the backing array, which can be longer than the data in
					// it, so only the first length bytes are copied out.
					stream.Write(msField.GetBuffer(), 0, (int)length);
				}
			}
			// Key 24 is (3 << 3) | 0, a varint field. The scalar fields are written whatever their
			// value, so a zero still costs a key byte and one value byte.
			stream.WriteByte(24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.GameRuleId);
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.StoryId);
			stream.WriteByte(40);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.RoomId);
			// Key 53 marks the four-byte float that follows. The BinaryWriter wraps the same
			// stream, so these bytes land right after the key byte.
			stream.WriteByte(53);
			binaryWriter.Write(instance.Time);
			stream.WriteByte(56);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.GameType);
			// Returns the scratch buffer to the stack so later Serialize calls can reuse it.
			ProtocolParser.Stack.Push(msField);
		}

		/// <summary>
		/// Serializes into a fresh MemoryStream and copies out exactly the written bytes; the
		/// stream is disposed after ToArray has run.
		/// </summary>
		public static byte[] SerializeToBytes(PBBattleResult instance) {
			using(MemoryStream ms = new MemoryStream()) {
				PBBattleResult.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Writes the byte count as a varint and then the bytes. This is the counterpart of
		/// DeserializeLengthDelimited, so a message written here can be read back with that method.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PBBattleResult instance) {
			byte[] buffer = PBBattleResult.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

		/// <summary>
		/// Holds the single command number returned by CmdNo.
		/// </summary>
		public enum CommandNo {
			COMMAND_NO = 30100,
		}

		/// <summary>
		/// Result of one team. It is written on the wire as its integer value, so WIN is sent as 0.
		/// </summary>
		public enum Result {
			WIN = 0,
			LOSE = 1,
			DRAW = 2,
			NO_GAME = 3
		}

		/// <summary>
		/// One team of the battle: its Result (field 1) and its players (field 2, repeated and
		/// length-delimited).
		/// </summary>
		[System.Serializable]
		public class Team {
			public Team() {
			}

			/// <summary>
			/// Wire field 1, a varint. It is cast to and from the Result enum without a range
			/// check.
			/// </summary>
			public PBBattleResult.Result Result { get; set; }

			/// <summary>
			/// Wire field 2, repeated. Each key byte 18 appends one PlayerInfo, and Serialize
			/// writes each entry under its own key.
			/// </summary>
			public List<PBBattleResult.PlayerInfo> PlayerInfos { get; set; }

			public static Team Deserialize(Stream stream) {
				Team instance = new Team();
				Team.Deserialize(stream, instance);
				return instance;
			}

			public static Team DeserializeLengthDelimited(Stream stream) {
				Team instance = new Team();
				Team.DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static Team DeserializeLength(Stream stream, int length) {
				Team instance = new Team();
				Team.DeserializeLength(stream, length, instance);
				return instance;
			}

			public static Team Deserialize(byte[] buffer) {
				Team instance = new Team();
				using(MemoryStream ms = new MemoryStream(buffer))
					Team.Deserialize(ms, instance);
				return instance;
			}

			public static Team Deserialize(byte[] buffer, Team instance) {
				using(MemoryStream ms = new MemoryStream(buffer))
					return Team.Deserialize(ms, instance);
			}

			/// <summary>
			/// Reads fields until the end of the stream, in the same way as the top-level
			/// Deserialize. Team has no fixed32 field, so no BinaryReader is created.
			/// </summary>
			public static Team Deserialize(Stream stream, Team instance) {
				if(instance.PlayerInfos == null)
					instance.PlayerInfos = new List<PBBattleResult.PlayerInfo>();
				while(true) {
					int keyByte = stream.ReadByte();
					if(keyByte == -1)
						break;
					switch(keyByte) {
					// 8 = (1 << 3) | 0, field 1 as a varint.
					case 8:
						// The number is cast to the enum without validation, so an unknown value
						// such as 7 is stored and later prints as "7".
						instance.Result = (PBBattleResult.Result)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					// 18 = (2 << 3) | 2. Each occurrence carries one length-prefixed PlayerInfo
					// that reads its own prefix.
					case 18:
						instance.PlayerInfos.Add(PlayerInfo.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0U)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
				return instance;
			}

			/// <summary>
			/// Bounded by the varint prefix read first; the limit is prefix plus the position just
			/// after it. This is the form PBBattleResult uses for each team.
			/// </summary>
			public static Team DeserializeLengthDelimited(Stream stream, Team instance) {
				if(instance.PlayerInfos == null)
					instance.PlayerInfos = new List<PBBattleResult.PlayerInfo>();
				// ReadUInt32 returns an unsigned value that is widened to long, so adding Position
				// cannot wrap around for any prefix a uint can hold.
				long limit = ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;
				while(stream.Position < limit) {
					int keyByte = stream.ReadByte();
					if(keyByte == -1)
						throw new EndOfStreamException();
					switch(keyByte) {
					case 8:
						instance.Result = (PBBattleResult.Result)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.PlayerInfos.Add(PlayerInfo.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0U)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
				// A player entry that ran past this team's limit surfaces here as an exception,
				// not as bytes silently taken from the next field.
				if(stream.Position != limit)
					throw new ProtocolBufferException("Read past max limit");
				return instance;
			}

			/// <summary>
			/// Bounded by a caller-given byte count starting at the current position; no prefix is
			/// read.
			/// </summary>
			public static Team DeserializeLength(Stream stream, int length, Team instance) {
				if(instance.PlayerInfos == null)
					instance.PlayerInfos = new List<PBBattleResult.PlayerInfo>();
				long limit = stream.Position + length;
				while(stream.Position < limit) {
					int keyByte = stream.ReadByte();
					if(keyByte == -1)
						throw new EndOfStreamException();
					switch(keyByte) {
					case 8:
						instance.Result = (PBBattleResult.Result)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.PlayerInfos.Add(PlayerInfo.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0U)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
				if(stream.Position != limit)
					throw new ProtocolBufferException("Read past max limit");
				return instance;
			}

			/// <summary>
			/// Writes Result first and then one length-prefixed entry per player, using a scratch
			/// buffer from ProtocolParser.Stack that is pushed back at the end.
			/// </summary>
			public static void Serialize(Stream stream, Team instance) {
				MemoryStream msField = ProtocolParser.Stack.Pop();
				stream.WriteByte(8);
				// The cast goes through int before ulong so that the enum value is widened as a
				// signed number; a Result of LOSE is written as key 8 followed by byte 1.
				ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.Result);
				// A null PlayerInfos list writes no players at all, which reads back as an empty
				// list.
				if(instance.PlayerInfos != null) {
					foreach(PlayerInfo playerInfo in instance.PlayerInfos) {
						stream.WriteByte(18);
						// Clears the shared buffer before each player so each length prefix counts
						// only that player's bytes.
						msField.SetLength(0L);
						PlayerInfo.Serialize(msField, playerInfo);
						uint length = (uint)msField.Length;
						ProtocolParser.WriteUInt32(stream, length);
						stream.Write(msField.GetBuffer(), 0, (int)length);
					}
				}
				ProtocolParser.Stack.Push(msField);
			}

			public static byte[] SerializeToBytes(Team instance) {
				using(MemoryStream ms = new MemoryStream()) {
					Team.Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, Team instance) {
				byte[] buffer = Team.SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
				stream.Write(buffer, 0, buffer.Length);
			}
		}

		/// <summary>
		/// One player's result: the ids, the flags and score, a required GameStats block, and
		/// repeated weapon ids, respawn records and boost-item records. Field numbers 1 and 4 to 11
		/// are used; 2 and 3 do not appear here, so data carrying them is skipped like any other
		/// unknown field.
		/// </summary>
		[Serializable]
		public class PlayerInfo {
			public PlayerInfo() {
			}

			/// <summary>
			/// Wire field 1, a varint read and written as a full 64-bit value.
			/// </summary>
			public long PlayerId { get; set; }

			/// <summary>
			/// Wire field 4, a repeated varint in unpacked form: one key byte 32 and one value for
			/// each id.
			/// </summary>
			public List<long> UseWeaponIds { get; set; }

			/// <summary>
			/// Wire field 5, a varint.
			/// </summary>
			public int CharacterId { get; set; }

			/// <summary>
			/// Wire field 6, a varint bool read with ReadBool and written with WriteBool.
			/// </summary>
			public bool IsScoreTop { get; set; }

			/// <summary>
			/// Wire field 7, a varint stored as int rather than bool.
			/// </summary>
			public int IsMaster { get; set; }

			/// <summary>
			/// Wire field 8, a varint.
			/// </summary>
			public int Score { get; set; }

			/// <summary>
			/// Wire field 9, an embedded message. Serialize throws when it is null, so it must be
			/// set before sending.
			/// </summary>
			public PBBattleResult.PlayerInfo.GameStats GameStat { get; set; }

			/// <summary>
			/// Wire field 10, repeated length-delimited RespawnInfo records.
			/// </summary>
			public List<PBBattleResult.PlayerInfo.RespawnInfo> RespawnInfos { get; set; }

			/// <summary>
			/// Wire field 11, repeated length-delimited BoostItemInfo records.
			/// </summary>
			public List<PBBattleResult.PlayerInfo.BoostItemInfo> BoostItemInfos { get; set; }

			public static PlayerInfo Deserialize(Stream stream) {
				PlayerInfo instance = new PlayerInfo();
				PlayerInfo.Deserialize(stream, instance);
				return instance;
			}

			public static PlayerInfo DeserializeLengthDelimited(Stream stream) {
				PlayerInfo instance = new PlayerInfo();
				PlayerInfo.DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static PlayerInfo DeserializeLength(Stream stream, int length) {
				PlayerInfo instance = new PlayerInfo();
				PlayerInfo.DeserializeLength(stream, length, instance);
				return instance;
			}

			public static PlayerInfo Deserialize(byte[] buffer) {
				PlayerInfo instance = new PlayerInfo();
				using(MemoryStream ms = new MemoryStream(buffer))
					PlayerInfo.Deserialize(ms, instance);
				return instance;
			}

			public static PlayerInfo Deserialize(byte[] buffer, PlayerInfo instance) {
				using(MemoryStream ms = new MemoryStream(buffer))
					return PlayerInfo.Deserialize(ms, instance);
			}

			/// <summary>
			/// Creates whichever of the three lists are null, then reads fields until the stream
			/// ends. A GameStat already on the instance is merged into rather than replaced.
			/// </summary>
			public static PlayerInfo Deserialize(Stream stream, PlayerInfo instance) {
				if(instance.UseWeaponIds == null)
					instance.UseWeaponIds = new List<long>();
				if(instance.RespawnInfos == null)
					instance.RespawnInfos = new List<PBBattleResult.PlayerInfo.RespawnInfo>();
				if(instance.BoostItemInfos == null)
					instance.BoostItemInfos = new List<PBBattleResult.PlayerInfo.BoostItemInfo>();
				while(true) {
					int keyByte = stream.ReadByte();
					if(keyByte == -1)
						break;
					switch(keyByte) {
					case 8:
						instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					// 32 = (4 << 3) | 0. Each occurrence adds one weapon id, so ids seen twice are
					// kept twice.
					case 32:
						instance.UseWeaponIds.Add((long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
						continue;
					case 40:
						instance.CharacterId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					// 48 = (6 << 3) | 0. ReadBool reads the varint and turns it into a bool.
					case 48:
						instance.IsScoreTop = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 56:
						instance.IsMaster = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.Score = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					// 74 = (9 << 3) | 2. If two GameStat blocks appear, the second is merged into
					// the first: its scalars overwrite and its lists append, following the usual
					// rule for embedded messages.
					case 74:
						if(instance.GameStat == null)
							instance.GameStat = GameStats.DeserializeLengthDelimited(stream);
						else
							GameStats.DeserializeLengthDelimited(stream, instance.GameStat);
						continue;
					// 82 = (10 << 3) | 2, one RespawnInfo per occurrence.
					case 82:
						instance.RespawnInfos.Add(RespawnInfo.DeserializeLengthDelimited(stream));
						continue;
					// 90 = (11 << 3) | 2, one BoostItemInfo per occurrence.
					case 90:
						instance.BoostItemInfos.Add(BoostItemInfo.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0U)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
				return instance;
			}

			/// <summary>
			/// Same fields as Deserialize(Stream, instance), bounded by the length prefix read
			/// first. This is the form Team uses for each player.
			/// </summary>
			public static PlayerInfo DeserializeLengthDelimited(Stream stream, PlayerInfo instance) {
				if(instance.UseWeaponIds == null)
					instance.UseWeaponIds = new List<long>();
				if(instance.RespawnInfos == null)
					instance.RespawnInfos = new List<PBBattleResult.PlayerInfo.RespawnInfo>();
				if(instance.BoostItemInfos == null)
					instance.BoostItemInfos = new List<PBBattleResult.PlayerInfo.BoostItemInfo>();
				// The limit covers only this player, so the nested GameStats and item records must
				// all end inside it or the final check throws.
				long limit = ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;
				while(stream.Position < limit) {
					int keyByte = stream.ReadByte();
					if(keyByte == -1)
						throw new EndOfStreamException();
					switch(keyByte) {
					case 8:
						instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.UseWeaponIds.Add((long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
						continue;
					case 40:
						instance.CharacterId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
						instance.IsScoreTop = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 56:
						instance.IsMaster = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.Score = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 74:
						if(instance.GameStat == null)
							instance.GameStat = GameStats.DeserializeLengthDelimited(stream);
						else
							GameStats.DeserializeLengthDelimited(stream, instance.GameStat);
						continue;
					case 82:
						instance.RespawnInfos.Add(RespawnInfo.DeserializeLengthDelimited(stream));
						continue;
					case 90:
						instance.BoostItemInfos.Add(BoostItemInfo.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0U)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
				if(stream.Position != limit)
					throw new ProtocolBufferException("Read past max limit");
				return instance;
			}

			/// <summary>
			/// Same fields, bounded by a byte count given by the caller instead of a prefix.
			/// </summary>
			public static PlayerInfo DeserializeLength(Stream stream, int length, PlayerInfo instance) {
				if(instance.UseWeaponIds == null)
					instance.UseWeaponIds = new List<long>();
				if(instance.RespawnInfos == null)
					instance.RespawnInfos = new List<PBBattleResult.PlayerInfo.RespawnInfo>();
				if(instance.BoostItemInfos == null)
					instance.BoostItemInfos = new List<PBBattleResult.PlayerInfo.BoostItemInfo>();
				// The limit is absolute, counted from the current position, so callers must
				// position the stream at the start of the player bytes first.
				long limit = stream.Position + length;
				while(stream.Position < limit) {
					int keyByte = stream.ReadByte();
					if(keyByte == -1)
						throw new EndOfStreamException();
					switch(keyByte) {
					case 8:
						instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.UseWeaponIds.Add((long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
						continue;
					case 40:
						instance.CharacterId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
						instance.IsScoreTop = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						continue;
					case 56:
						instance.IsMaster = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.Score = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 74:
						if(instance.GameStat == null)
							instance.GameStat = GameStats.DeserializeLengthDelimited(stream);
						else
							GameStats.DeserializeLengthDelimited(stream, instance.GameStat);
						continue;
					case 82:
						instance.RespawnInfos.Add(RespawnInfo.DeserializeLengthDelimited(stream));
						continue;
					case 90:
						instance.BoostItemInfos.Add(BoostItemInfo.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0U)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
				if(stream.Position != limit)
					throw new ProtocolBufferException("Read past max limit");
				return instance;
			}

			/// <summary>
			/// Writes fields in number order: PlayerId, each weapon id, the four scalar fields, the
			/// required GameStat, then the respawn and boost-item records. Nested messages go
			/// through a scratch buffer from ProtocolParser.Stack so their lengths can be written
			/// first.
			/// </summary>
			public static void Serialize(Stream stream, PlayerInfo instance) {
				MemoryStream msField = ProtocolParser.Stack.Pop();
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
				if(instance.UseWeaponIds != null) {
					// Each id is written as its own key-and-value pair, so three ids cost three
					// key bytes.
					foreach(long weaponId in instance.UseWeaponIds) {
						stream.WriteByte(32);
						ProtocolParser.WriteUInt64(stream, (ulong)weaponId);
					}
				}
				stream.WriteByte(40);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacterId);
				stream.WriteByte(48);
				ProtocolParser.WriteBool(stream, instance.IsScoreTop);
				stream.WriteByte(56);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.IsMaster);
				stream.WriteByte(64);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.Score);
				// This check runs after the earlier fields have been written, so when it throws
				// the output stream already holds the bytes of those fields.
				if(instance.GameStat == null)
					throw new ArgumentNullException("GameStat", "Required by proto specification.");
				stream.WriteByte(74);
				// The scratch buffer is emptied before GameStats is written into it, so the length
				// below counts only the stats bytes.
				msField.SetLength(0L);
				GameStats.Serialize(msField, instance.GameStat);
				// The measured length is written as a varint before the stats bytes, matching what
				// GameStats.DeserializeLengthDelimited expects on read.
				uint length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				stream.Write(msField.GetBuffer(), 0, (int)length);
				if(instance.RespawnInfos != null) {
					// The same scratch buffer is reused for each respawn record after GameStat,
					// and it is cleared at the start of each pass.
					foreach(RespawnInfo respawnInfo in instance.RespawnInfos) {
						stream.WriteByte(82);
						msField.SetLength(0L);
						RespawnInfo.Serialize(msField, respawnInfo);
						uint respawnInfoLength = (uint)msField.Length;
						ProtocolParser.WriteUInt32(stream, respawnInfoLength);
						stream.Write(msField.GetBuffer(), 0, (int)respawnInfoLength);
					}
				}
				if(instance.BoostItemInfos != null) {
					// Boost-item records are written last, each with key byte 90 and its own
					// length prefix.
					foreach(BoostItemInfo boostItemInfo in instance.BoostItemInfos) {
						stream.WriteByte(90);
						msField.SetLength(0L);
						BoostItemInfo.Serialize(msField, boostItemInfo);
						uint boostItemInfoLength = (uint)msField.Length;
						ProtocolParser.WriteUInt32(stream, boostItemInfoLength);
						stream.Write(msField.GetBuffer(), 0, (int)boostItemInfoLength);
					}
				}
				// Returns the borrowed buffer to ProtocolParser.Stack for later callers.
				ProtocolParser.Stack.Push(msField);
			}

			public static byte[] SerializeToBytes(PlayerInfo instance) {
				using(MemoryStream ms = new MemoryStream()) {
					PlayerInfo.Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, PlayerInfo instance) {
				byte[] buffer = PlayerInfo.SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
				stream.Write(buffer, 0, buffer.Length);
			}

			/// <summary>
			/// Per-player counters: seventeen fields, of which five are repeated lists of
			/// type/count pairs. Fields 1 to 15 use one-byte keys matched directly in the switch.
			/// Fields 16 and 17 have two-byte keys and are found only through the default branch.
			/// </summary>
			[Serializable]
			public class GameStats {
				public GameStats() {
				}

				/// <summary>
				/// Wire field 1, a varint.
				/// </summary>
				public int DeathCount { get; set; }

				/// <summary>
				/// Wire field 2, repeated CountWeaponType records.
				/// </summary>
				public List<PBBattleResult.PlayerInfo.GameStats.CountWeaponType> PlayerKillCount { get; set; }

				/// <summary>
				/// Wire field 3, repeated CountWeaponType records.
				/// </summary>
				public List<PBBattleResult.PlayerInfo.GameStats.CountWeaponType> PlayerKillCountHeadShot { get; set; }

				/// <summary>
				/// Wire field 4, repeated CountWeaponType records.
				/// </summary>
				public List<PBBattleResult.PlayerInfo.GameStats.CountWeaponType> MatchWinCountOnlyWeapon { get; set; }

				/// <summary>
				/// Wire field 5, repeated CountFieldObjectType records.
				/// </summary>
				public List<PBBattleResult.PlayerInfo.GameStats.CountFieldObjectType> FieldObjectKillCount { get; set; }

				/// <summary>
				/// Wire field 6, repeated CountFieldObjectType records.
				/// </summary>
				public List<PBBattleResult.PlayerInfo.GameStats.CountFieldObjectType> FieldObjectRepairCount { get; set; }

				public int PlayerKillCountMine { get; set; }

				public int PlayerKillCountStealth { get; set; }

				public int PlayerKillCountContinuous { get; set; }

				public int PlayerDownCount { get; set; }

				public int PlayerRescueCount { get; set; }

				public int MineUseCount { get; set; }

				public int MedicKitUseCount { get; set; }

				public int RepairSystemUseCount { get; set; }

				public int HeadQuarterDamage { get; set; }

				/// <summary>
				/// Wire field 16. Its key (16 &lt;&lt; 3) = 128 no longer fits in seven bits, so it
				/// is written as the two varint bytes 128, 1.
				/// </summary>
				public int ScoreTotal { get; set; }

				/// <summary>
				/// Wire field 17. Its key (17 &lt;&lt; 3) = 136 is written as the two varint bytes
				/// 136, 1.
				/// </summary>
				public int StealthUseCount { get; set; }

				public static GameStats Deserialize(Stream stream) {
					GameStats instance = new GameStats();
					GameStats.Deserialize(stream, instance);
					return instance;
				}

				public static GameStats DeserializeLengthDelimited(Stream stream) {
					GameStats instance = new GameStats();
					GameStats.DeserializeLengthDelimited(stream, instance);
					return instance;
				}

				public static GameStats DeserializeLength(Stream stream, int length) {
					GameStats instance = new GameStats();
					GameStats.DeserializeLength(stream, length, instance);
					return instance;
				}

				public static GameStats Deserialize(byte[] buffer) {
					GameStats instance = new GameStats();
					using(MemoryStream ms = new MemoryStream(buffer))
						GameStats.Deserialize(ms, instance);
					return instance;
				}

				public static GameStats Deserialize(byte[] buffer, GameStats instance) {
					using(MemoryStream ms = new MemoryStream(buffer))
						return GameStats.Deserialize(ms, instance);
				}

				/// <summary>
				/// Creates the five lists if they are null, then reads until the stream ends. The
				/// one-byte keys 8 to 120 are matched directly; the default branch handles fields
				/// 16 and 17 and skips anything else.
				/// </summary>
				public static GameStats Deserialize(Stream stream, GameStats instance) {
					if(instance.PlayerKillCount == null)
						instance.PlayerKillCount = new List<PBBattleResult.PlayerInfo.GameStats.CountWeaponType>();
					if(instance.PlayerKillCountHeadShot == null)
						instance.PlayerKillCountHeadShot = new List<PBBattleResult.PlayerInfo.GameStats.CountWeaponType>();
					if(instance.MatchWinCountOnlyWeapon == null)
						instance.MatchWinCountOnlyWeapon = new List<PBBattleResult.PlayerInfo.GameStats.CountWeaponType>();
					if(instance.FieldObjectKillCount == null)
						instance.FieldObjectKillCount = new List<PBBattleResult.PlayerInfo.GameStats.CountFieldObjectType>();
					if(instance.FieldObjectRepairCount == null)
						instance.FieldObjectRepairCount = new List<PBBattleResult.PlayerInfo.GameStats.CountFieldObjectType>();
					while(true) {
						int keyByte = stream.ReadByte();
						if(keyByte == -1)
							break;
						switch(keyByte) {
						// 8 = (1 << 3) | 0, DeathCount as a varint.
						case 8:
							instance.DeathCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						// 18, 26 and 34 are fields 2, 3 and 4 with the length-delimited wire type.
						// All three read CountWeaponType records but add them to different lists.
						case 18:
							instance.PlayerKillCount.Add(PBBattleResult.PlayerInfo.GameStats.CountWeaponType.DeserializeLengthDelimited(stream));
							continue;
						case 26:
							instance.PlayerKillCountHeadShot.Add(PBBattleResult.PlayerInfo.GameStats.CountWeaponType.DeserializeLengthDelimited(stream));
							continue;
						case 34:
							instance.MatchWinCountOnlyWeapon.Add(PBBattleResult.PlayerInfo.GameStats.CountWeaponType.DeserializeLengthDelimited(stream));
							continue;
						// 42 and 50 are fields 5 and 6, which read CountFieldObjectType records.
						case 42:
							instance.FieldObjectKillCount.Add(PBBattleResult.PlayerInfo.GameStats.CountFieldObjectType.DeserializeLengthDelimited(stream));
							continue;
						case 50:
							instance.FieldObjectRepairCount.Add(PBBattleResult.PlayerInfo.GameStats.CountFieldObjectType.DeserializeLengthDelimited(stream));
							continue;
						// From here to key 120 each case is a varint field, from field 7 up to
						// field 15 (120 = 15 << 3).
						case 56:
							instance.PlayerKillCountMine = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
							instance.PlayerKillCountStealth = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 72:
							instance.PlayerKillCountContinuous = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 80:
							instance.PlayerDownCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 88:
							instance.PlayerRescueCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 96:
							instance.MineUseCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 104:
							instance.MedicKitUseCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 112:
							instance.RepairSystemUseCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 120:
							instance.HeadQuarterDamage = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							// For a first byte of 128 or 136, ReadKey reads the following byte as
							// part of the same key and returns fields 16 or 17.
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							// The value is read only when the wire type is varint. Either way the
							// branch goes on to the next key without calling SkipKey.
							if(field == 16U) {
								if(key.WireType == Wire.Varint)
									instance.ScoreTotal = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							}
							// Same handling as field 16, for StealthUseCount.
							if(field == 17U) {
								if(key.WireType == Wire.Varint)
									instance.StealthUseCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							}
							// Field 0 can only come from corrupt or misaligned input.
							if(field == 0U)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
						}
					}
					return instance;
				}

				/// <summary>
				/// Same dispatch as Deserialize(Stream, instance), bounded by a varint length
				/// prefix. This is the form PlayerInfo uses for field 9.
				/// </summary>
				public static GameStats DeserializeLengthDelimited(Stream stream, GameStats instance) {
					if(instance.PlayerKillCount == null)
						instance.PlayerKillCount = new List<PBBattleResult.PlayerInfo.GameStats.CountWeaponType>();
					if(instance.PlayerKillCountHeadShot == null)
						instance.PlayerKillCountHeadShot = new List<PBBattleResult.PlayerInfo.GameStats.CountWeaponType>();
					if(instance.MatchWinCountOnlyWeapon == null)
						instance.MatchWinCountOnlyWeapon = new List<PBBattleResult.PlayerInfo.GameStats.CountWeaponType>();
					if(instance.FieldObjectKillCount == null)
						instance.FieldObjectKillCount = new List<PBBattleResult.PlayerInfo.GameStats.CountFieldObjectType>();
					if(instance.FieldObjectRepairCount == null)
						instance.FieldObjectRepairCount = new List<PBBattleResult.PlayerInfo.GameStats.CountFieldObjectType>();
					// Example: a prefix of 40 read when the position becomes 100 sets the limit to
					// 140, and the loop stops when Position reaches 140.
					long limit = ProtocolParser.ReadUInt32(stream);
					limit += stream.Position;
					while(stream.Position < limit) {
						int keyByte = stream.ReadByte();
						if(keyByte == -1)
							throw new EndOfStreamException();
						switch(keyByte) {
						case 8:
							instance.DeathCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.PlayerKillCount.Add(PBBattleResult.PlayerInfo.GameStats.CountWeaponType.DeserializeLengthDelimited(stream));
							continue;
						case 26:
							instance.PlayerKillCountHeadShot.Add(PBBattleResult.PlayerInfo.GameStats.CountWeaponType.DeserializeLengthDelimited(stream));
							continue;
						case 34:
							instance.MatchWinCountOnlyWeapon.Add(PBBattleResult.PlayerInfo.GameStats.CountWeaponType.DeserializeLengthDelimited(stream));
							continue;
						case 42:
							instance.FieldObjectKillCount.Add(PBBattleResult.PlayerInfo.GameStats.CountFieldObjectType.DeserializeLengthDelimited(stream));
							continue;
						case 50:
							instance.FieldObjectRepairCount.Add(PBBattleResult.PlayerInfo.GameStats.CountFieldObjectType.DeserializeLengthDelimited(stream));
							continue;
						case 56:
							instance.PlayerKillCountMine = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
							instance.PlayerKillCountStealth = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 72:
							instance.PlayerKillCountContinuous = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 80:
							instance.PlayerDownCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 88:
							instance.PlayerRescueCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 96:
							instance.MineUseCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 104:
							instance.MedicKitUseCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 112:
							instance.RepairSystemUseCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 120:
							instance.HeadQuarterDamage = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 16U) {
								if(key.WireType == Wire.Varint)
									instance.ScoreTotal = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							}
							if(field == 17U) {
								if(key.WireType == Wire.Varint)
									instance.StealthUseCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							}
							if(field == 0U)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
						}
					}
					// Any overrun of the prefix by the last field read is reported here.
					if(stream.Position != limit)
						throw new ProtocolBufferException("Read past max limit");
					return instance;
				}

				/// <summary>
				/// Same dispatch, bounded by a caller-given byte count from the current position.
				/// </summary>
				public static GameStats DeserializeLength(Stream stream, int length, GameStats instance) {
					if(instance.PlayerKillCount == null)
						instance.PlayerKillCount = new List<PBBattleResult.PlayerInfo.GameStats.CountWeaponType>();
					if(instance.PlayerKillCountHeadShot == null)
						instance.PlayerKillCountHeadShot = new List<PBBattleResult.PlayerInfo.GameStats.CountWeaponType>();
					if(instance.MatchWinCountOnlyWeapon == null)
						instance.MatchWinCountOnlyWeapon = new List<PBBattleResult.PlayerInfo.GameStats.CountWeaponType>();
					if(instance.FieldObjectKillCount == null)
						instance.FieldObjectKillCount = new List<PBBattleResult.PlayerInfo.GameStats.CountFieldObjectType>();
					if(instance.FieldObjectRepairCount == null)
						instance.FieldObjectRepairCount = new List<PBBattleResult.PlayerInfo.GameStats.CountFieldObjectType>();
					// The limit is absolute; length 0 yields an instance with empty lists and
					// unchanged scalars.
					long limit = stream.Position + length;
					while(stream.Position < limit) {
						int keyByte = stream.ReadByte();
						if(keyByte == -1)
							throw new EndOfStreamException();
						switch(keyByte) {
						case 8:
							instance.DeathCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.PlayerKillCount.Add(PBBattleResult.PlayerInfo.GameStats.CountWeaponType.DeserializeLengthDelimited(stream));
							continue;
						case 26:
							instance.PlayerKillCountHeadShot.Add(PBBattleResult.PlayerInfo.GameStats.CountWeaponType.DeserializeLengthDelimited(stream));
							continue;
						case 34:
							instance.MatchWinCountOnlyWeapon.Add(PBBattleResult.PlayerInfo.GameStats.CountWeaponType.DeserializeLengthDelimited(stream));
							continue;
						case 42:
							instance.FieldObjectKillCount.Add(PBBattleResult.PlayerInfo.GameStats.CountFieldObjectType.DeserializeLengthDelimited(stream));
							continue;
						case 50:
							instance.FieldObjectRepairCount.Add(PBBattleResult.PlayerInfo.GameStats.CountFieldObjectType.DeserializeLengthDelimited(stream));
							continue;
						case 56:
							instance.PlayerKillCountMine = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
							instance.PlayerKillCountStealth = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 72:
							instance.PlayerKillCountContinuous = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 80:
							instance.PlayerDownCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 88:
							instance.PlayerRescueCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 96:
							instance.MineUseCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 104:
							instance.MedicKitUseCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 112:
							instance.RepairSystemUseCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 120:
							instance.HeadQuarterDamage = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 16U) {
								if(key.WireType == Wire.Varint)
									instance.ScoreTotal = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							}
							if(field == 17U) {
								if(key.WireType == Wire.Varint)
									instance.StealthUseCount = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							}
							if(field == 0U)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
						}
					}
					if(stream.Position != limit)
						throw new ProtocolBufferException("Read past max limit");
					return instance;
				}

				/// <summary>
				/// Writes fields 1 to 17 in order. The repeated lists go through a scratch buffer
				/// from ProtocolParser.Stack for their length prefixes, and every scalar is written
				/// even when it is zero.
				/// </summary>
				public static void Serialize(Stream stream, GameStats instance) {
					MemoryStream msField = ProtocolParser.Stack.Pop();
					stream.WriteByte(8);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.DeathCount);
					// A null list writes nothing and reads back as an empty list, because the
					// deserializers create the lists.
					if(instance.PlayerKillCount != null) {
						foreach(GameStats.CountWeaponType countWeaponType in instance.PlayerKillCount) {
							stream.WriteByte(18);
							// The buffer is cleared for each pair, so each length prefix counts
							// one record only.
							msField.SetLength(0L);
							GameStats.CountWeaponType.Serialize(msField, countWeaponType);
							uint length = (uint)msField.Length;
							ProtocolParser.WriteUInt32(stream, length);
							stream.Write(msField.GetBuffer(), 0, (int)length);
						}
					}
					if(instance.PlayerKillCountHeadShot != null) {
						foreach(GameStats.CountWeaponType countWeaponType in instance.PlayerKillCountHeadShot) {
							stream.WriteByte(26);
							msField.SetLength(0L);
							GameStats.CountWeaponType.Serialize(msField, countWeaponType);
							uint length = (uint)msField.Length;
							ProtocolParser.WriteUInt32(stream, length);
							stream.Write(msField.GetBuffer(), 0, (int)length);
						}
					}
					if(instance.MatchWinCountOnlyWeapon != null) {
						foreach(GameStats.CountWeaponType countWeaponType in instance.MatchWinCountOnlyWeapon) {
							stream.WriteByte(34);
							msField.SetLength(0L);
							GameStats.CountWeaponType.Serialize(msField, countWeaponType);
							uint length = (uint)msField.Length;
							ProtocolParser.WriteUInt32(stream, length);
							stream.Write(msField.GetBuffer(), 0, (int)length);
						}
					}
					if(instance.FieldObjectKillCount != null) {
						foreach(GameStats.CountFieldObjectType countFieldObjectType in instance.FieldObjectKillCount) {
							stream.WriteByte(42);
							msField.SetLength(0L);
							GameStats.CountFieldObjectType.Serialize(msField, countFieldObjectType);
							uint length = (uint)msField.Length;
							ProtocolParser.WriteUInt32(stream, length);
							stream.Write(msField.GetBuffer(), 0, (int)length);
						}
					}
					if(instance.FieldObjectRepairCount != null) {
						foreach(GameStats.CountFieldObjectType countFieldObjectType in instance.FieldObjectRepairCount) {
							stream.WriteByte(50);
							msField.SetLength(0L);
							GameStats.CountFieldObjectType.Serialize(msField, countFieldObjectType);
							uint length = (uint)msField.Length;
							ProtocolParser.WriteUInt32(stream, length);
							stream.Write(msField.GetBuffer(), 0, (int)length);
						}
					}
					// Scalar fields 7 to 15 follow the lists, each as a one-byte key and a varint
					// value.
					stream.WriteByte(56);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerKillCountMine);
					stream.WriteByte(64);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerKillCountStealth);
					stream.WriteByte(72);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerKillCountContinuous);
					stream.WriteByte(80);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerDownCount);
					stream.WriteByte(88);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerRescueCount);
					stream.WriteByte(96);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.MineUseCount);
					stream.WriteByte(104);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.MedicKitUseCount);
					stream.WriteByte(112);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.RepairSystemUseCount);
					stream.WriteByte(120);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.HeadQuarterDamage);
					// Field 16 needs the two-byte key 128, 1 because 16 << 3 is 128, which does
					// not fit in one varint byte.
					stream.WriteByte(128);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.ScoreTotal);
					// Field 17's key 136 is likewise written as 136, 1.
					stream.WriteByte(136);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.StealthUseCount);
					// Returns the scratch buffer to ProtocolParser.Stack.
					ProtocolParser.Stack.Push(msField);
				}

				/// <summary>
				/// Serializes into a fresh MemoryStream and returns a copy of exactly the bytes
				/// written.
				/// </summary>
				public static byte[] SerializeToBytes(GameStats instance) {
					using(MemoryStream ms = new MemoryStream()) {
						GameStats.Serialize(ms, instance);
						return ms.ToArray();
					}
				}

				/// <summary>
				/// Writes a varint byte count followed by the bytes, the counterpart of
				/// GameStats.DeserializeLengthDelimited.
				/// </summary>
				public static void SerializeLengthDelimited(Stream stream, GameStats instance) {
					byte[] buffer = GameStats.SerializeToBytes(instance);
					ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
					stream.Write(buffer, 0, buffer.Length);
				}

				/// <summary>
				/// A pair of a type number and a count, stored in the three weapon-related lists of
				/// GameStats. Type is field 1 and Num is field 2, both varints.
				/// </summary>
				[Serializable]
				public class CountWeaponType {
					public CountWeaponType() {
					}

					public int Type { get; set; }

					public int Num { get; set; }

					public static CountWeaponType Deserialize(Stream stream) {
						CountWeaponType instance = new CountWeaponType();
						CountWeaponType.Deserialize(stream, instance);
						return instance;
					}

					public static CountWeaponType DeserializeLengthDelimited(Stream stream) {
						CountWeaponType instance = new CountWeaponType();
						CountWeaponType.DeserializeLengthDelimited(stream, instance);
						return instance;
					}

					public static CountWeaponType DeserializeLength(Stream stream, int length) {
						CountWeaponType instance = new CountWeaponType();
						CountWeaponType.DeserializeLength(stream, length, instance);
						return instance;
					}

					public static CountWeaponType Deserialize(byte[] buffer) {
						CountWeaponType instance = new CountWeaponType();
						using(MemoryStream ms = new MemoryStream(buffer))
							CountWeaponType.Deserialize(ms, instance);
						return instance;
					}

					public static CountWeaponType Deserialize(byte[] buffer, CountWeaponType instance) {
						using(MemoryStream ms = new MemoryStream(buffer))
							return CountWeaponType.Deserialize(ms, instance);
					}

					/// <summary>
					/// Reads until the end of the stream. Key 8 sets Type, key 16 sets Num, and any
					/// other field is skipped.
					/// </summary>
					public static CountWeaponType Deserialize(Stream stream, CountWeaponType instance) {
						while(true) {
							int keyByte = stream.ReadByte();
							if(keyByte == -1)
								break;
							switch(keyByte) {
							case 8:
								instance.Type = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 16:
								instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							default:
								Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
								uint field = key.Field;
								if(field == 0U)
									throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
								ProtocolParser.SkipKey(stream, key);
								continue;
							}
						}
						return instance;
					}

					/// <summary>
					/// Bounded by a varint prefix. GameStats calls this once per list entry, so
					/// each pair's bytes must end exactly at its prefix limit.
					/// </summary>
					public static CountWeaponType DeserializeLengthDelimited(Stream stream, CountWeaponType instance) {
						long limit = ProtocolParser.ReadUInt32(stream);
						limit += stream.Position;
						while(stream.Position < limit) {
							int keyByte = stream.ReadByte();
							if(keyByte == -1)
								throw new EndOfStreamException();
							switch(keyByte) {
							case 8:
								instance.Type = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 16:
								instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							default:
								Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
								uint field = key.Field;
								if(field == 0U)
									throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
								ProtocolParser.SkipKey(stream, key);
								continue;
							}
						}
						if(stream.Position != limit)
							throw new ProtocolBufferException("Read past max limit");
						return instance;
					}

					/// <summary>
					/// Bounded by a caller-given byte count from the current position.
					/// </summary>
					public static CountWeaponType DeserializeLength(Stream stream, int length, CountWeaponType instance) {
						long limit = stream.Position + length;
						while(stream.Position < limit) {
							int keyByte = stream.ReadByte();
							if(keyByte == -1)
								throw new EndOfStreamException();
							switch(keyByte) {
							case 8:
								instance.Type = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 16:
								instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							default:
								Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
								uint field = key.Field;
								if(field == 0U)
									throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
								ProtocolParser.SkipKey(stream, key);
								continue;
							}
						}
						if(stream.Position != limit)
							throw new ProtocolBufferException("Read past max limit");
						return instance;
					}

					/// <summary>
					/// Writes both fields even when they are zero. For example, Type 3 and Num 5
					/// give the bytes 8, 3, 16, 5.
					/// </summary>
					public static void Serialize(Stream stream, CountWeaponType instance) {
						MemoryStream msField = ProtocolParser.Stack.Pop();
						stream.WriteByte(8);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
						stream.WriteByte(16);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
						ProtocolParser.Stack.Push(msField);
					}

					/// <summary>
					/// Returns the bytes of one pair, without a length prefix.
					/// </summary>
					public static byte[] SerializeToBytes(CountWeaponType instance) {
						using(MemoryStream ms = new MemoryStream()) {
							CountWeaponType.Serialize(ms, instance);
							return ms.ToArray();
						}
					}

					/// <summary>
					/// Writes a varint length followed by the pair's bytes, the counterpart of
					/// DeserializeLengthDelimited.
					/// </summary>
					public static void SerializeLengthDelimited(Stream stream, CountWeaponType instance) {
						byte[] buffer = CountWeaponType.SerializeToBytes(instance);
						ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
						stream.Write(buffer, 0, buffer.Length);
					}
				}

				/// <summary>
				/// Same layout as CountWeaponType (Type as field 1, Num as field 2), as a separate
				/// class used by the two field-object lists of GameStats.
				/// </summary>
				[Serializable]
				public class CountFieldObjectType {
					public CountFieldObjectType() {
					}

					public int Type { get; set; }

					public int Num { get; set; }

					public static CountFieldObjectType Deserialize(Stream stream) {
						CountFieldObjectType instance = new CountFieldObjectType();
						CountFieldObjectType.Deserialize(stream, instance);
						return instance;
					}

					public static CountFieldObjectType DeserializeLengthDelimited(Stream stream) {
						CountFieldObjectType instance = new CountFieldObjectType();
						CountFieldObjectType.DeserializeLengthDelimited(stream, instance);
						return instance;
					}

					public static CountFieldObjectType DeserializeLength(Stream stream, int length) {
						CountFieldObjectType instance = new CountFieldObjectType();
						CountFieldObjectType.DeserializeLength(stream, length, instance);
						return instance;
					}

					public static CountFieldObjectType Deserialize(byte[] buffer) {
						CountFieldObjectType instance = new CountFieldObjectType();
						using(MemoryStream ms = new MemoryStream(buffer))
							CountFieldObjectType.Deserialize(ms, instance);
						return instance;
					}

					public static CountFieldObjectType Deserialize(byte[] buffer, CountFieldObjectType instance) {
						using(MemoryStream ms = new MemoryStream(buffer))
							return CountFieldObjectType.Deserialize(ms, instance);
					}

					/// <summary>
					/// Reads until the end of the stream. Keys 8 and 16 set Type and Num, and other
					/// fields are skipped.
					/// </summary>
					public static CountFieldObjectType Deserialize(Stream stream, CountFieldObjectType instance) {
						while(true) {
							int keyByte = stream.ReadByte();
							if(keyByte == -1)
								break;
							switch(keyByte) {
							case 8:
								instance.Type = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 16:
								instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							default:
								Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
								uint field = key.Field;
								if(field == 0U)
									throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
								ProtocolParser.SkipKey(stream, key);
								continue;
							}
						}
						return instance;
					}

					/// <summary>
					/// Bounded by a varint prefix and called once per FieldObjectKillCount or
					/// FieldObjectRepairCount entry.
					/// </summary>
					public static CountFieldObjectType DeserializeLengthDelimited(Stream stream, CountFieldObjectType instance) {
						long limit = ProtocolParser.ReadUInt32(stream);
						limit += stream.Position;
						while(stream.Position < limit) {
							int keyByte = stream.ReadByte();
							if(keyByte == -1)
								throw new EndOfStreamException();
							switch(keyByte) {
							case 8:
								instance.Type = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 16:
								instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							default:
								Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
								uint field = key.Field;
								if(field == 0U)
									throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
								ProtocolParser.SkipKey(stream, key);
								continue;
							}
						}
						if(stream.Position != limit)
							throw new ProtocolBufferException("Read past max limit");
						return instance;
					}

					/// <summary>
					/// Bounded by a caller-given byte count instead of a prefix.
					/// </summary>
					public static CountFieldObjectType DeserializeLength(Stream stream, int length, CountFieldObjectType instance) {
						long limit = stream.Position + length;
						while(stream.Position < limit) {
							int keyByte = stream.ReadByte();
							if(keyByte == -1)
								throw new EndOfStreamException();
							switch(keyByte) {
							case 8:
								instance.Type = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							case 16:
								instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
								continue;
							default:
								Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
								uint field = key.Field;
								if(field == 0U)
									throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
								ProtocolParser.SkipKey(stream, key);
								continue;
							}
						}
						if(stream.Position != limit)
							throw new ProtocolBufferException("Read past max limit");
						return instance;
					}

					/// <summary>
					/// Writes Type then Num unconditionally. Two small values such as 2 and 1
					/// produce the four bytes 8, 2, 16, 1.
					/// </summary>
					public static void Serialize(Stream stream, CountFieldObjectType instance) {
						MemoryStream msField = ProtocolParser.Stack.Pop();
						stream.WriteByte(8);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.Type);
						stream.WriteByte(16);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
						ProtocolParser.Stack.Push(msField);
					}

					/// <summary>
					/// Returns the record's bytes with no length prefix.
					/// </summary>
					public static byte[] SerializeToBytes(CountFieldObjectType instance) {
						using(MemoryStream ms = new MemoryStream()) {
							CountFieldObjectType.Serialize(ms, instance);
							return ms.ToArray();
						}
					}

					/// <summary>
					/// Writes a varint length followed by the record's bytes.
					/// </summary>
					public static void SerializeLengthDelimited(Stream stream, CountFieldObjectType instance) {
						byte[] buffer = CountFieldObjectType.SerializeToBytes(instance);
						ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
						stream.Write(buffer, 0, buffer.Length);
					}
				}
			}

			/// <summary>
			/// One respawn record for a player: a RespawnType (field 1) and an item id (field 2),
			/// both varints.
			/// </summary>
			[System.Serializable]
			public class RespawnInfo {
				public RespawnInfo() {
				}

				/// <summary>
				/// Written as the enum's integer value and cast back without a range check on read.
				/// </summary>
				public RespawnInfo.RespawnType Type { get; set; }

				/// <summary>
				/// Wire field 2, a varint.
				/// </summary>
				public int ItemId { get; set; }

				public static RespawnInfo Deserialize(Stream stream) {
					RespawnInfo instance = new RespawnInfo();
					RespawnInfo.Deserialize(stream, instance);
					return instance;
				}

				public static RespawnInfo DeserializeLengthDelimited(Stream stream) {
					RespawnInfo instance = new RespawnInfo();
					RespawnInfo.DeserializeLengthDelimited(stream, instance);
					return instance;
				}

				public static RespawnInfo DeserializeLength(Stream stream, int length) {
					RespawnInfo instance = new RespawnInfo();
					RespawnInfo.DeserializeLength(stream, length, instance);
					return instance;
				}

				public static RespawnInfo Deserialize(byte[] buffer) {
					RespawnInfo instance = new RespawnInfo();
					using(MemoryStream ms = new MemoryStream(buffer))
						RespawnInfo.Deserialize(ms, instance);
					return instance;
				}

				public static RespawnInfo Deserialize(byte[] buffer, RespawnInfo instance) {
					using(MemoryStream ms = new MemoryStream(buffer))
						return RespawnInfo.Deserialize(ms, instance);
				}

				/// <summary>
				/// Reads until the end of the stream. Key 8 sets Type and key 16 sets ItemId; other
				/// fields are skipped.
				/// </summary>
				public static RespawnInfo Deserialize(Stream stream, RespawnInfo instance) {
					while(true) {
						int keyByte = stream.ReadByte();
						if(keyByte == -1)
							break;
						switch(keyByte) {
						case 8:
							// An unknown number such as 5 is kept in Type as it is and prints as
							// "5" in GetDesc.
							instance.Type = (PBBattleResult.PlayerInfo.RespawnInfo.RespawnType)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.ItemId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0U)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
						}
					}
					return instance;
				}

				/// <summary>
				/// Bounded by a varint prefix. This is the form PlayerInfo uses for each entry of
				/// field 10.
				/// </summary>
				public static RespawnInfo DeserializeLengthDelimited(Stream stream, RespawnInfo instance) {
					long limit = ProtocolParser.ReadUInt32(stream);
					limit += stream.Position;
					while(stream.Position < limit) {
						int keyByte = stream.ReadByte();
						if(keyByte == -1)
							throw new EndOfStreamException();
						switch(keyByte) {
						case 8:
							instance.Type = (PBBattleResult.PlayerInfo.RespawnInfo.RespawnType)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.ItemId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0U)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
						}
					}
					if(stream.Position != limit)
						throw new ProtocolBufferException("Read past max limit");
					return instance;
				}

				/// <summary>
				/// Bounded by a caller-given byte count from the current position.
				/// </summary>
				public static RespawnInfo DeserializeLength(Stream stream, int length, RespawnInfo instance) {
					long limit = stream.Position + length;
					while(stream.Position < limit) {
						int keyByte = stream.ReadByte();
						if(keyByte == -1)
							throw new EndOfStreamException();
						switch(keyByte) {
						case 8:
							instance.Type = (PBBattleResult.PlayerInfo.RespawnInfo.RespawnType)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.ItemId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0U)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
						}
					}
					if(stream.Position != limit)
						throw new ProtocolBufferException("Read past max limit");
					return instance;
				}

				/// <summary>
				/// Writes Type and ItemId unconditionally; a TICKET record with ItemId 9 becomes 8,
				/// 2, 16, 9.
				/// </summary>
				public static void Serialize(Stream stream, RespawnInfo instance) {
					MemoryStream msField = ProtocolParser.Stack.Pop();
					stream.WriteByte(8);
					// The cast through int before ulong widens the enum as a signed value before
					// writing it as a varint.
					ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.Type);
					stream.WriteByte(16);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemId);
					ProtocolParser.Stack.Push(msField);
				}

				/// <summary>
				/// Returns the record's bytes with no length prefix.
				/// </summary>
				public static byte[] SerializeToBytes(RespawnInfo instance) {
					using(MemoryStream ms = new MemoryStream()) {
						RespawnInfo.Serialize(ms, instance);
						return ms.ToArray();
					}
				}

				/// <summary>
				/// Writes a varint length followed by the record's bytes.
				/// </summary>
				public static void SerializeLengthDelimited(Stream stream, RespawnInfo instance) {
					byte[] buffer = RespawnInfo.SerializeToBytes(instance);
					ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
					stream.Write(buffer, 0, buffer.Length);
				}

				/// <summary>
				/// Values of RespawnInfo.Type. NONE is 0, which is also what a record decoded
				/// without field 1 keeps.
				/// </summary>
				public enum RespawnType {
					NONE = 0,
					GOLD = 1,
					TICKET = 2
				}
			}

			/// <summary>
			/// One boost-item record for a player: an item id (field 1) and a count (field 2), both
			/// varints.
			/// </summary>
			[System.Serializable]
			public class BoostItemInfo {
				public BoostItemInfo() {
				}

				public int ItemId { get; set; }

				public int Num { get; set; }

				public static BoostItemInfo Deserialize(Stream stream) {
					BoostItemInfo instance = new BoostItemInfo();
					BoostItemInfo.Deserialize(stream, instance);
					return instance;
				}

				public static BoostItemInfo DeserializeLengthDelimited(Stream stream) {
					BoostItemInfo instance = new BoostItemInfo();
					BoostItemInfo.DeserializeLengthDelimited(stream, instance);
					return instance;
				}

				public static BoostItemInfo DeserializeLength(Stream stream, int length) {
					BoostItemInfo instance = new BoostItemInfo();
					BoostItemInfo.DeserializeLength(stream, length, instance);
					return instance;
				}

				public static BoostItemInfo Deserialize(byte[] buffer) {
					BoostItemInfo instance = new BoostItemInfo();
					using(MemoryStream ms = new MemoryStream(buffer))
						BoostItemInfo.Deserialize(ms, instance);
					return instance;
				}

				public static BoostItemInfo Deserialize(byte[] buffer, BoostItemInfo instance) {
					using(MemoryStream ms = new MemoryStream(buffer))
						return BoostItemInfo.Deserialize(ms, instance);
				}

				/// <summary>
				/// Reads until the end of the stream. Key 8 sets ItemId and key 16 sets Num; other
				/// fields are skipped.
				/// </summary>
				public static BoostItemInfo Deserialize(Stream stream, BoostItemInfo instance) {
					while(true) {
						int keyByte = stream.ReadByte();
						if(keyByte == -1)
							break;
						switch(keyByte) {
						case 8:
							instance.ItemId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0U)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
						}
					}
					return instance;
				}

				/// <summary>
				/// Bounded by a varint prefix. This is the form PlayerInfo uses for each entry of
				/// field 11.
				/// </summary>
				public static BoostItemInfo DeserializeLengthDelimited(Stream stream, BoostItemInfo instance) {
					long limit = ProtocolParser.ReadUInt32(stream);
					limit += stream.Position;
					while(stream.Position < limit) {
						int keyByte = stream.ReadByte();
						if(keyByte == -1)
							throw new EndOfStreamException();
						switch(keyByte) {
						case 8:
							instance.ItemId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0U)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
						}
					}
					if(stream.Position != limit)
						throw new ProtocolBufferException("Read past max limit");
					return instance;
				}

				/// <summary>
				/// Bounded by a caller-given byte count from the current position.
				/// </summary>
				public static BoostItemInfo DeserializeLength(Stream stream, int length, BoostItemInfo instance) {
					long limit = stream.Position + length;
					while(stream.Position < limit) {
						int keyByte = stream.ReadByte();
						if(keyByte == -1)
							throw new EndOfStreamException();
						switch(keyByte) {
						case 8:
							instance.ItemId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0U)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
						}
					}
					if(stream.Position != limit)
						throw new ProtocolBufferException("Read past max limit");
					return instance;
				}

				/// <summary>
				/// Writes ItemId then Num unconditionally, each with a one-byte key.
				/// </summary>
				public static void Serialize(Stream stream, BoostItemInfo instance) {
					MemoryStream msField = ProtocolParser.Stack.Pop();
					stream.WriteByte(8);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemId);
					stream.WriteByte(16);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
					ProtocolParser.Stack.Push(msField);
				}

				/// <summary>
				/// Returns the record's bytes with no length prefix.
				/// </summary>
				public static byte[] SerializeToBytes(BoostItemInfo instance) {
					using(MemoryStream ms = new MemoryStream()) {
						BoostItemInfo.Serialize(ms, instance);
						return ms.ToArray();
					}
				}

				/// <summary>
				/// Writes a varint length followed by the record's bytes.
				/// </summary>
				public static void SerializeLengthDelimited(Stream stream, BoostItemInfo instance) {
					byte[] buffer = BoostItemInfo.SerializeToBytes(instance);
					ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
					stream.Write(buffer, 0, buffer.Length);
				}
			}
		}

		/// <summary>
		/// PBBase hook that turns this message into bytes without a length prefix, using the static
		/// Serialize on this instance.
		/// </summary>
		public override byte[] Serializer() {
			using(MemoryStream ms = new MemoryStream()) {
				Serialize(ms, this);
				// MemoryStream.ToArray still returns the data after Close, so closing first does
				// not lose the bytes.
				ms.Close();
				return ms.ToArray();
			}
		}

		/// <summary>
		/// PBBase hook that merges the buffer into this same instance and returns it. Lists already
		/// set on it keep their items and receive the new ones after them.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer) {
			return Deserialize(i_Buffer, this);
		}

		/// <summary>
		/// Builds a text summary for logs: a header with the scalar fields, a detailed dump of the
		/// first team's players, and then only the player ids of the second team.
		/// </summary>
		public override string GetDesc() {
			System.Text.StringBuilder strFormat = new System.Text.StringBuilder();
			strFormat.Append("Game Rule ID === " + this.GameRuleId.ToString());
			strFormat.Append(" Story ID === " + this.StoryId.ToString());
			strFormat.Append(" Room ID === " + this.RoomId.ToString());

			strFormat.Append(" Time === " + this.Time.ToString());
			// GameType is cast to EMultiPlayMode, and enum ToString prints the bare number when
			// the value is not defined.
			strFormat.Append(" Type === " + ((EMultiPlayMode)this.GameType).ToString());

			strFormat.Append("\n");

			// The summary assumes at least two teams. With fewer, only the header line is
			// returned, and any third team is ignored.
			if (this.Teams.Count < 2)
				return strFormat.ToString();
			// Only the first two teams are read; the first is labelled A and the second B.
			PBBattleResult.Team teamA = this.Teams[0];
			PBBattleResult.Team teamB = this.Teams[1];

			strFormat.Append("Team A Result === " + teamA.Result.ToString());
			// Player details are listed only when HasContents reports items in the list.
			if (teamA.PlayerInfos.HasContents()) {
				strFormat.Append("Team A Players " + "\n");
				foreach (PBBattleResult.PlayerInfo playerInfo in teamA.PlayerInfos) {
					// Null entries in the list are skipped rather than printed.
					if (playerInfo == null) {
						continue;
					}
					strFormat.Append("id : " + playerInfo.PlayerId).Append("\n");
					if (playerInfo.UseWeaponIds.HasContents()) {
						strFormat.Append("Use Weapon : ");
						foreach (long id in playerInfo.UseWeaponIds) {
							strFormat.Append(id + " ");
						}
						strFormat.Append("\n");
					}

					if (playerInfo.BoostItemInfos.HasContents()) {
						strFormat.Append("Use Boost Item : ");
						foreach (PBBattleResult.PlayerInfo.BoostItemInfo p in playerInfo.BoostItemInfos) {
							strFormat.Append(" id : " + p.ItemId + " cnt : " + p.Num);
						}
						strFormat.Append("\n");
					}

					if (playerInfo.RespawnInfos.HasContents()) {
                        // No line break is appended after the respawn records, so the next section
                        // continues on the same line.
                        strFormat.Append("Respawn Info : ");
						foreach (PBBattleResult.PlayerInfo.RespawnInfo p in playerInfo.RespawnInfos) {
							strFormat.Append(" type : " + p.Type.ToString() + " id : " + p.ItemId.ToString());
						}
					}

					// GameStat may be null on a received message that carried no field 9, so its
					// lists are dumped only when it is present.
					var stats = playerInfo.GameStat;
					if (stats != null) {
						if (stats.PlayerKillCount.HasContents()) {
                            strFormat.Append("PlayerKillCount : ");
							foreach (var p in stats.PlayerKillCount) {
								strFormat.Append(" type : " + p.Type + " num : " + p.Num);
							}
							 strFormat.Append("\n");
						}
						if (stats.PlayerKillCountHeadShot.HasContents()) {
							strFormat.Append("PlayerKillCountHeadShot : ");
							foreach (var p in stats.PlayerKillCountHeadShot) {
								strFormat.Append(" type : " + p.Type + " num : " + p.Num);
							}
							strFormat.Append("\n");
						}
						if (stats.MatchWinCountOnlyWeapon.HasContents()) {
							strFormat.Append("MatchWinCountOnlyWeapon : ");
							foreach (var p in stats.MatchWinCountOnlyWeapon) {
								strFormat.Append(" type : " + p.Type + " num : " + p.Num);
							}
							strFormat.Append("\n");
						}
						if (stats.FieldObjectKillCount.HasContents()) {
							strFormat.Append("FieldObjectKillCount : ");
							foreach (var p in stats.FieldObjectKillCount) {
								strFormat.Append(" type : " + p.Type + " num : " + p.Num);
							}
							strFormat.Append("\n");
						}
						if (stats.FieldObjectRepairCount.HasContents()) {
							strFormat.Append("FieldObjectRepairCount : ");
							foreach (var p in stats.FieldObjectRepairCount) {
								strFormat.Append(" type : " + p.Type + " num : " + p.Num);
							}
							strFormat.Append("\n");
						}
					}
				}
			}
			strFormat.Append("\n");
			// For the second team only its result and the bare player ids are printed, separated
			// by spaces on one line.
			strFormat.Append("Team B Result === "  + teamB.Result.ToString());
			if (teamB.PlayerInfos.HasContents()) {
				// Null player entries are skipped here as well, so the printed ids can be fewer
				// than the list count.
				strFormat.Append("Team B Player IDs : ");
				foreach (PBBattleResult.PlayerInfo playerInfo in teamB.PlayerInfos) {
					if (playerInfo == null)
						continue;
					strFormat.Append(playerInfo.PlayerId + " ");
				}
			}
			strFormat.Append("\n");

			return strFormat.ToString();
		}
	}
}
