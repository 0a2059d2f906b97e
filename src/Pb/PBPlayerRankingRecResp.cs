/*
 * Encodes and decodes one protocol buffer message: a ranking response with a status code, a
 * repeated list of player entries, a repeated list of banner entries and two strings, using the
 * SilentOrbit ProtocolParser helpers. Each message class here has the same shape. Thin Deserialize
 * overloads allocate an instance or wrap a byte array, then forward to one of three loops: read to
 * the end of the stream, read a varint length prefix first, or read a length the caller gives.
 * Serialize writes one-byte keys followed by their values. A nested message is serialized into a
 * MemoryStream borrowed from ProtocolParser.Stack so its length can be written before its bytes,
 * and it is read back through its DeserializeLengthDelimited. The outer class also overrides the
 * PBBase members Serializer, Deserializer and CmdNo, which encode from and decode into the current
 * instance.
 */
using Pb;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
    /// <summary>
    /// Top-level response message. The overrides of the PBBase members further down tie it to its
    /// base class, while the static methods give the plain stream and buffer entry points.
    /// </summary>
    [System.SerializableAttribute()]
    public class PBPlayerRankingRecResp : PBBase
    {
        #region Enum

        /// <summary>
        /// Values of field 1. Decoding casts the raw varint straight to this enum, so a number
        /// other than 0 or 1 is stored as it is and is not rejected.
        /// </summary>
        public enum Status
        {
            SUCCESS = 0, 
            FAILURE = 1, 

        }

        #endregion Enum


        #region GameCommand
        /// <summary>
        /// The single member is the value CmdNo reports for this message type.
        /// </summary>
        public enum CommandNo
        {
            COMMAND_NO = 52302,
        }
        #endregion GameCommand

        /// <summary>
        /// Field 1, written as a varint. Serialize always writes it, even when it is SUCCESS (0).
        /// </summary>
        public Status status { get; set; }

        /// <summary>
        /// Field 2, repeated: each element is one length-delimited Player. The Deserialize loops
        /// create the list when it is null and after that only append, so decoding into an object
        /// whose list already has entries keeps those entries.
        /// </summary>
        public global::System.Collections.Generic.List<Player> Players { get; set; }

        /// <summary>
        /// Field 3, repeated BannerData, handled like Players: created if null, appended to on
        /// read, and skipped on write when null.
        /// </summary>
        public global::System.Collections.Generic.List<BannerData> Banner { get; set; }

        /// <summary>
        /// Field 4, a UTF-8 string. It is left out of the output when null, while an empty string
        /// is still written as a key followed by a zero length.
        /// </summary>
        public string StartYMDHMS { get; set; }

        /// <summary>
        /// Field 5, encoded in exactly the same way as StartYMDHMS.
        /// </summary>
        public string EndYMDHMS { get; set; }

        #region Game Functions

        /// <summary>
        /// Reports the CommandNo member, 52302, as an unsigned number.
        /// </summary>
        public override uint CmdNo
        {
            get
            {
                return (uint)CommandNo.COMMAND_NO;
            }
        }

        /// <summary>
        /// Encodes this instance into a fresh MemoryStream. MemoryStream.ToArray still returns the
        /// written bytes after Close, so closing first loses no data.
        /// </summary>
        public override byte[] Serializer()
        {
            MemoryStream l_SendData = new MemoryStream();
            Serialize(l_SendData, this);
            l_SendData.Close();

            return l_SendData.ToArray();
        }

        /// <summary>
        /// Decodes the buffer into this same instance rather than a new one and returns it. Fields
        /// missing from the buffer keep their current values, and repeated entries are appended to
        /// the lists the object already holds.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer)
        {
            return Deserialize(i_Buffer, this);
        }

        #endregion Game Functions

        #region Proto Buffer Functions


		/// <summary>
		/// Allocates a new instance and reads until the stream ends, so the stream must hold this
		/// one message and nothing after it.
		/// </summary>
		public static PBPlayerRankingRecResp Deserialize(System.IO.Stream stream)
		{
			PBPlayerRankingRecResp instance = new PBPlayerRankingRecResp();
			Deserialize(stream, instance);
			return instance;
		}

        /// <summary>
        /// Allocates a new instance and reads a message preceded by its varint byte length. This is
        /// the framing SerializeLengthDelimited writes.
        /// </summary>
        public static PBPlayerRankingRecResp DeserializeLengthDelimited(System.IO.Stream stream)
        {
            PBPlayerRankingRecResp instance = new PBPlayerRankingRecResp();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// Allocates a new instance and reads exactly length bytes from the current position, with
        /// no prefix.
        /// </summary>
        public static PBPlayerRankingRecResp DeserializeLength(System.IO.Stream stream, int length)
        {
            PBPlayerRankingRecResp instance = new PBPlayerRankingRecResp();
            DeserializeLength(stream, length, instance);

            return instance;
        }

        /// <summary>
        /// Wraps the whole buffer in a MemoryStream and reads to its end. The stream is disposed
        /// before the instance is returned.
        /// </summary>
        public static PBPlayerRankingRecResp Deserialize(byte[] buffer)
        {
            PBPlayerRankingRecResp instance = new PBPlayerRankingRecResp();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                Deserialize(ms, instance);
            }

            return instance;
        }

		/// <summary>
		/// Same as the buffer overload above, but it fills the given instance, so existing values
		/// survive unless the buffer overwrites them.
		/// </summary>
		public static PBPlayerRankingRecResp Deserialize(byte[] buffer, PBPlayerRankingRecResp instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// Reads key and value pairs until ReadByte reports the end of the stream. Every known
		/// field here has a number below 16, so its key, (field &lt;&lt; 3) | wire type, fits in
		/// one byte and can be matched directly: 8 is field 1 as a varint, and 18, 26, 34 and 42
		/// are fields 2 to 5 as length-delimited values.
		/// </summary>
		public static PBPlayerRankingRecResp Deserialize(System.IO.Stream stream, PBPlayerRankingRecResp instance)
		{
			// The lists are created only when null, so a list already on the instance is reused
			// and appended to.
			if (instance.Players == null)
				instance.Players = new global::System.Collections.Generic.List<global::Pb.PBPlayerRankingRecResp.Player>();
			if (instance.Banner == null)
				instance.Banner = new global::System.Collections.Generic.List<global::Pb.PBPlayerRankingRecResp.BannerData>();
			while (true)
			{
				// Reaching the end of the stream between two fields is the only normal way out of
				// this loop.
				int keyByte = stream.ReadByte();
				
				if (keyByte == -1)
				{
					break;
				}

                switch (keyByte)
                {
                    // Key 8 carries status as a varint. A later occurrence overwrites an earlier
                    // one.
                    case 8:
			            instance.status = (global::Pb.PBPlayerRankingRecResp.Status) ProtocolParser.ReadUInt64(stream);
                        
			            continue;
                    // Key 18 carries one Player. The Player's own varint length prefix bounds how
                    // far its decoder reads, so the loop resumes right after it.
                    case 18:
                        instance.Players.Add(Player.DeserializeLengthDelimited(stream));
                        continue;
                    // Key 26 carries one BannerData element, framed and read the same way as a
                    // Player.
                    case 26:
                        instance.Banner.Add(global::Pb.PBPlayerRankingRecResp.BannerData.DeserializeLengthDelimited(stream));
                        continue;
                    // Keys 34 and 42 carry length-prefixed UTF-8 strings. A repeated key keeps
                    // only the last value.
                    case 34:
                        instance.StartYMDHMS = ProtocolParser.ReadString(stream);
                        continue;
                    case 42:
                        instance.EndYMDHMS = ProtocolParser.ReadString(stream);
                        continue;
                }

                // Any other byte starts a key outside the table. ReadKey takes this first byte and
                // reads any further varint bytes of the key, so fields numbered 16 and up, or
                // known fields with another wire type, are handled here. Example: byte 50 is field
                // 6 with wire type 2, which is then passed over by its length.
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				// Field number 0 is not valid in the protocol buffer format, so it is treated as a
				// corrupt stream instead of being skipped.
				if (field == 0)
				{
					
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
				}
				// Moves past the unknown value according to its wire type, so unknown fields are
				// ignored and do not fail the decode.
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

        /// <summary>
        /// Reads a varint byte count, then decodes fields until the stream position reaches the end
        /// of that span. It depends on stream.Position, so the stream must report its position.
        /// </summary>
        public static PBPlayerRankingRecResp DeserializeLengthDelimited(System.IO.Stream stream, PBPlayerRankingRecResp instance)
        {
            if (instance.Players == null)
                instance.Players = new global::System.Collections.Generic.List<global::Pb.PBPlayerRankingRecResp.Player>();
            if (instance.Banner == null)
                instance.Banner = new global::System.Collections.Generic.List<global::Pb.PBPlayerRankingRecResp.BannerData>();
            // limit becomes an absolute position. For example, a prefix of 20, with Position at
            // 101 after the prefix, gives a limit of 121.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Landing exactly on limit ends the message. Being past it means a value ran over
                // the declared length, and that is reported as an error.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    
					throw new ProtocolBufferException("Read past max limit");
					
                }
				//inline ReadKey because of its frequency in this loop
				int keyByte = stream.ReadByte();
				// Unlike the read-to-end overload, running out of bytes inside the declared span
				// is an error, because the prefix promised more bytes.
				if (keyByte == -1)
				{
					throw new System.IO.EndOfStreamException();
				}

                // The key table is the same as in Deserialize(Stream, instance), and nested
                // elements are again bounded by their own prefixes.
                switch (keyByte)
                {
                    case 8:
			            instance.status = (global::Pb.PBPlayerRankingRecResp.Status) ProtocolParser.ReadUInt64(stream);
                        
			            continue;
                    case 18:
                        instance.Players.Add(Player.DeserializeLengthDelimited(stream));
                        continue;
                    case 26:
                        instance.Banner.Add(global::Pb.PBPlayerRankingRecResp.BannerData.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.StartYMDHMS = ProtocolParser.ReadString(stream);
                        continue;
                    case 42:
                        instance.EndYMDHMS = ProtocolParser.ReadString(stream);
                        continue;
                }

                // Unknown keys are read in full and skipped. If a skipped value crosses limit, the
                // check at the top of the loop throws on the next pass.
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
				}
				ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        /// <summary>
        /// Works like DeserializeLengthDelimited, but the byte count comes from the caller, so no
        /// prefix is read. A length of 0 makes limit equal the current position, so the method
        /// returns at once with only the lists ensured.
        /// </summary>
        public static PBPlayerRankingRecResp DeserializeLength(System.IO.Stream stream, int length, PBPlayerRankingRecResp instance)
        {
            if (instance.Players == null)
                instance.Players = new global::System.Collections.Generic.List<global::Pb.PBPlayerRankingRecResp.Player>();
            if (instance.Banner == null)
                instance.Banner = new global::System.Collections.Generic.List<global::Pb.PBPlayerRankingRecResp.BannerData>();
            // limit is absolute: with Position at 40 and a length of 12, decoding stops at 52.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;

					throw new ProtocolBufferException("Read past max limit");
                    
                }
				//inline ReadKey because of its frequency in this loop
				int keyByte = stream.ReadByte();
				// Running out of bytes before limit is an error here as well.
				if (keyByte == -1)
				{
					throw new System.IO.EndOfStreamException();
				}

                switch (keyByte)
                {
                    case 8:
			            instance.status = (global::Pb.PBPlayerRankingRecResp.Status) ProtocolParser.ReadUInt64(stream);
                        
			            continue;
                    case 18:
                        instance.Players.Add(Player.DeserializeLengthDelimited(stream));
                        continue;
                    case 26:
                        instance.Banner.Add(global::Pb.PBPlayerRankingRecResp.BannerData.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.StartYMDHMS = ProtocolParser.ReadString(stream);
                        continue;
                    case 42:
                        instance.EndYMDHMS = ProtocolParser.ReadString(stream);
                        continue;
                }

                // Unknown keys are skipped and field 0 is refused, matching the other two loops.
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					
				}
				ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

		/// <summary>
		/// Writes every field with its one-byte key. status is always written, and the lists and
		/// strings only when they are non-null. A nested message needs its length before its bytes,
		/// so each one is first serialized into a MemoryStream taken from ProtocolParser.Stack.
		/// </summary>
		public static void Serialize(System.IO.Stream stream, PBPlayerRankingRecResp instance)
		{
            // This borrowed buffer serves every element below. Each nested Serialize pops its own
            // buffer from the same pool, so writing an element never overwrites the one this
            // method is filling.
            MemoryStream memStream = ProtocolParser.Stack.Pop();
            
			
			// Writes key 8, then the enum's numeric value as a varint. For SUCCESS this is the two
			// bytes 8 and 0.
			stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong) instance.status);
			if (instance.Players != null)
			{
				foreach (PBPlayerRankingRecResp.Player i_player in instance.Players)
				{
					// Each element gets its own key and length prefix, so an empty list writes
					// nothing and two players write key 18 twice.
					stream.WriteByte(18);
                    // SetLength(0) empties the buffer left over from the previous element. Without
                    // it, the length would include stale bytes.
                    memStream.SetLength(0);
					PBPlayerRankingRecResp.Player.Serialize(memStream, i_player);
					// The length must be written before the body. For a 300-byte player the prefix
					// is the two varint bytes 0xAC 0x02.
					uint size = (uint)memStream.Length;
					ProtocolParser.WriteUInt32(stream, size);
					// GetBuffer returns the internal array, which can be longer than the data, so
					// only the first size bytes are copied.
					stream.Write(memStream.GetBuffer(), 0, (int) size);
				}
			}
			if (instance.Banner != null)
			{
				foreach (global::Pb.PBPlayerRankingRecResp.BannerData i_Banner in instance.Banner)
				{
					// Uses the same element framing as Players, with key 26 and a fresh
					// SetLength(0) before each banner.
					stream.WriteByte(26);
                    memStream.SetLength(0);
					PBPlayerRankingRecResp.BannerData.Serialize(memStream, i_Banner);
                    uint size = (uint)memStream.Length;
                    ProtocolParser.WriteUInt32(stream, size);
					stream.Write(memStream.GetBuffer(), 0, (int) size);
				}
			}
            // Strings are encoded to UTF-8 and written by WriteBytes with their byte length in
            // front. A null string is omitted, so decoding into a new instance leaves it null.
            if (instance.StartYMDHMS != null)
            {
                stream.WriteByte(34);
                ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.StartYMDHMS));
            }
            if (instance.EndYMDHMS != null)
            {
                stream.WriteByte(42);
                ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.EndYMDHMS));
            }

            // Returns the borrowed buffer to the pool. Each Serialize in this file pushes back the
            // buffer it popped before it returns.
            ProtocolParser.Stack.Push(memStream);
		}

		/// <summary>
		/// Encodes into a private MemoryStream and returns a copy of the written bytes, with no
		/// length prefix.
		/// </summary>
		public static byte[] SerializeToBytes(PBPlayerRankingRecResp instance)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}


		/// <summary>
		/// Writes the message as a varint byte count followed by the body, the framing
		/// DeserializeLengthDelimited reads back.
		/// </summary>
		public static void SerializeLengthDelimited(System.IO.Stream stream, PBPlayerRankingRecResp instance)
		{
			byte[] data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data,0,data.Length);
		}
        #endregion Proto Buffer Functions

        /// <summary>
        /// One ranking entry, nested as field 2 of the response. Its Serialize requires Name and
        /// Detail and throws ArgumentNullException when either is null; ClanName and Emblem are
        /// optional.
        /// </summary>
        [System.SerializableAttribute()]
        #region Proto Structure

        public class Player
        {
            /// <summary>
            /// Field 1, a varint. It is read as UInt64 and cast to long, so a negative id survives
            /// the round trip through the unsigned cast in Serialize.
            /// </summary>
            public global::System.Int64 PlayerId { get; set; }

            /// <summary>
            /// Field 2, a string that Serialize requires to be non-null.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Field 3. Int fields are written as (ulong) of the value, so -1 becomes a ten-byte
            /// varint of all ones; reading it back through ReadUInt64 and an unchecked cast to
            /// Int32 gives -1 again.
            /// </summary>
            public global::System.Int32 Level { get; set; }

            /// <summary>
            /// Fields 4 to 7 (Win, Lose, BattlePoint, LastCharacterId) are plain varints that are
            /// always written, even when zero.
            /// </summary>
            public global::System.Int32 Win { get; set; }

            public global::System.Int32 Lose { get; set; }

            public global::System.Int32 BattlePoint { get; set; }

            public global::System.Int32 LastCharacterId { get; set; }

            /// <summary>
            /// Field 8, an optional string that is omitted on write when null.
            /// </summary>
            public string ClanName { get; set; }
			 
            /// <summary>
            /// Field 9, an optional nested message. When a second copy arrives in the stream, it is
            /// decoded into the existing object, so its set fields overwrite the old values and the
            /// rest remain.
            /// </summary>
            public PBPlayerRankingRecResp.Player.ClanEmblem Emblem { get; set; }

            /// <summary>
            /// Field 10, a nested message that Serialize requires.
            /// </summary>
            public PBPlayerRankingRecResp.Player.PlayerDetail Detail { get; set; }


			/// <summary>
			/// Reads until the stream ends, for a stream that holds one Player alone.
			/// </summary>
			public static Player Deserialize(System.IO.Stream stream)
			{
				Player instance = new Player();
				Deserialize(stream, instance);
				return instance;
			}

            /// <summary>
            /// Reads a Player preceded by its varint length. The response's decoders call this for
            /// each key 18.
            /// </summary>
            public static Player DeserializeLengthDelimited(System.IO.Stream stream)
            {
                Player instance = new Player();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }

            /// <summary>
            /// Reads exactly length bytes into a new Player, with no prefix.
            /// </summary>
            public static Player DeserializeLength(System.IO.Stream stream, int length)
            {
                Player instance = new Player();
                DeserializeLength(stream, length, instance);
                return instance;
            }

            /// <summary>
            /// Decodes a whole buffer as one Player, reading to its end.
            /// </summary>
            public static Player Deserialize(byte[] buffer)
            {
                Player instance = new Player();
                using (MemoryStream ms = new MemoryStream(buffer))
                        Deserialize(ms, instance);

                return instance;
            }

			/// <summary>
			/// Fills an existing Player from a whole buffer. Values the buffer does not carry stay
			/// as they were.
			/// </summary>
			public static Player Deserialize(byte[] buffer, Player instance)
			{    
				using (MemoryStream ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			/// <summary>
			/// The same read-to-end loop as the response's. Keys 8 and 24 to 56 are varints for
			/// fields 1 and 3 to 7, while 18, 66, 74 and 82 are the length-delimited fields 2, 8, 9
			/// and 10.
			/// </summary>
			public static Player Deserialize(System.IO.Stream stream, Player instance)
			{
				
				while (true)
				{
					int keyByte = stream.ReadByte();
					
					if (keyByte == -1)
					{
						break;
					}

                    switch (keyByte)
                    {
                        case 8:
                            instance.PlayerId = (global::System.Int64)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.Name = ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            instance.Level = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.Win = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.Lose = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.BattlePoint = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.LastCharacterId = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 66:
                            instance.ClanName = ProtocolParser.ReadString(stream);
                            continue;
                        case 74:
                            // If Emblem already exists, it is filled in place rather than
                            // replaced, which merges repeated occurrences of field 9.
                            if(instance.Emblem == null)
                                instance.Emblem = PBPlayerRankingRecResp.Player.ClanEmblem.DeserializeLengthDelimited(stream);
                            else
                                PBPlayerRankingRecResp.Player.ClanEmblem.DeserializeLengthDelimited(stream, instance.Emblem);
                            continue;
                        case 82:
                            // Detail is merged the same way when field 10 appears more than once.
                            if(instance.Detail == null)
                                instance.Detail = PBPlayerRankingRecResp.Player.PlayerDetail.DeserializeLengthDelimited(stream);
                            else
                                PBPlayerRankingRecResp.Player.PlayerDetail.DeserializeLengthDelimited(stream, instance.Detail);
                            continue;
                    }

                    // Keys outside the table are read in full and skipped, and field 0 is refused
                    // as corruption.
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
				}

				return instance;
			}

            /// <summary>
            /// Bounded by the varint length in front of the Player. The stream must report its
            /// position for the limit checks.
            /// </summary>
            public static Player DeserializeLengthDelimited(System.IO.Stream stream, Player instance)
            {
                // Example: a prefix of 35, with Position at 8 afterwards, stops the loop at
                // position 43.
                long limit = ProtocolParser.ReadUInt32(stream);
                limit += stream.Position;
                while (true)
                {
                    // Stopping exactly at limit is the normal end. Going beyond it means a value
                    // crossed the Player's boundary.
                    if (stream.Position >= limit)
                    {
                        if (stream.Position == limit)
                            break;
                        else
                            throw new ProtocolBufferException("Read past max limit");
                    }
				    //inline ReadKey because of its frequency in this loop
				    int keyByte = stream.ReadByte();
				    // An end of stream before limit throws, because the prefix promised more
				    // bytes.
				    if (keyByte == -1)
				    {
					    throw new System.IO.EndOfStreamException();
				    }
                    
                    switch (keyByte)
                    {
                        case 8:
                            instance.PlayerId = (global::System.Int64)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.Name = ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            instance.Level = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.Win = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.Lose = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.BattlePoint = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.LastCharacterId = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 66:
                            instance.ClanName = ProtocolParser.ReadString(stream);
                            continue;
                        case 74:
                            // Nested messages merge into an existing object here too, the same as
                            // in the read-to-end loop.
                            if(instance.Emblem == null)
                                instance.Emblem = PBPlayerRankingRecResp.Player.ClanEmblem.DeserializeLengthDelimited(stream);
                            else
                                PBPlayerRankingRecResp.Player.ClanEmblem.DeserializeLengthDelimited(stream, instance.Emblem);
                            continue;
                        case 82:
                            if(instance.Detail == null)
                                instance.Detail = PBPlayerRankingRecResp.Player.PlayerDetail.DeserializeLengthDelimited(stream);
                            else
                                PBPlayerRankingRecResp.Player.PlayerDetail.DeserializeLengthDelimited(stream, instance.Detail);
                            continue;
                    }

					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
                }
                return instance;
            }

            /// <summary>
            /// Reads exactly length bytes from the current position, with no prefix. A length of 0
            /// returns the instance unchanged.
            /// </summary>
            public static Player DeserializeLength(System.IO.Stream stream, int length, Player instance)
            {
                long limit = stream.Position + length;
                while (true)
                {
                    if (stream.Position >= limit)
                    {
                        if (stream.Position == limit)
                            break;
                        else
                            throw new ProtocolBufferException("Read past max limit");
                    }
				    //inline ReadKey because of its frequency in this loop
				    int keyByte = stream.ReadByte();
				    // An end of stream inside the span is an error, as in the prefixed overload.
				    if (keyByte == -1)
				    {
					    throw new System.IO.EndOfStreamException();
				    }
                    
                    switch (keyByte)
                    {
                        case 8:
                            instance.PlayerId = (global::System.Int64)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.Name = ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            instance.Level = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.Win = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.Lose = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.BattlePoint = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.LastCharacterId = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 66:
                            instance.ClanName = ProtocolParser.ReadString(stream);
                            continue;
                        case 74:
                            if(instance.Emblem == null)
                                instance.Emblem = PBPlayerRankingRecResp.Player.ClanEmblem.DeserializeLengthDelimited(stream);
                            else
                                PBPlayerRankingRecResp.Player.ClanEmblem.DeserializeLengthDelimited(stream, instance.Emblem);
                            continue;
                        case 82:
                            if(instance.Detail == null)
                                instance.Detail = PBPlayerRankingRecResp.Player.PlayerDetail.DeserializeLengthDelimited(stream);
                            else
                                PBPlayerRankingRecResp.Player.PlayerDetail.DeserializeLengthDelimited(stream, instance.Detail);
                            continue;
                    }

					// Unknown keys are skipped as in the other overloads, and field 0 throws.
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
                }
                return instance;
            }

			/// <summary>
			/// Writes fields 1 to 10 in order. PlayerId and the int fields are always written, Name
			/// and Detail must be non-null, and ClanName and Emblem are written only when set.
			/// Emblem and Detail go through the borrowed buffer so their length prefix comes first.
			/// </summary>
			public static void Serialize(System.IO.Stream stream, Player instance)
			{
                MemoryStream memStream = ProtocolParser.Stack.Pop();
                
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
                // This throws after PlayerId has already been written, so the target stream holds
                // part of a Player when it fires.
                if (instance.Name == null)
				    throw new ArgumentNullException("Name", "Required by proto specification.");
				stream.WriteByte(18);
				ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Name));
                
				stream.WriteByte(24);
				// Casting an int to ulong sign-extends, so a negative Level is written as a
				// ten-byte varint, while 5 is the single byte 5.
				ProtocolParser.WriteUInt64(stream, (ulong)instance.Level);
                
				stream.WriteByte(32);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.Win);
                
				stream.WriteByte(40);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.Lose);
                
				stream.WriteByte(48);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.BattlePoint);
                
				stream.WriteByte(56);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.LastCharacterId);
                
                if (instance.ClanName != null)
                {
				    stream.WriteByte(66);
				    ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.ClanName));
                }
                // Emblem is optional: when it is null, neither key 74 nor a length is written.
                if (instance.Emblem != null)
				{
					stream.WriteByte(74);
                    // The buffer is emptied before use, since a pooled buffer can still hold bytes
                    // from its previous use.
                    memStream.SetLength(0);
					PBPlayerRankingRecResp.Player.ClanEmblem.Serialize(memStream, instance.Emblem);
					uint size = (uint)memStream.Length;
					ProtocolParser.WriteUInt32(stream, size);
					stream.Write(memStream.GetBuffer(), 0, (int) size);
				}
                // Detail is required: a null value throws here, after fields 1 to 9 are already in
                // the stream.
                if (instance.Detail == null)
				    throw new ArgumentNullException("Detail", "Required by proto specification.");
				stream.WriteByte(82);
                // The buffer is emptied again so the Emblem bytes written above are not counted in
                // Detail's length.
                memStream.SetLength(0);
				PBPlayerRankingRecResp.Player.PlayerDetail.Serialize(memStream, instance.Detail);
                // Detail's length prefix precedes its bytes, the framing
                // PlayerDetail.DeserializeLengthDelimited reads back.
                uint sizeOfDetail = (uint)memStream.Length;
                ProtocolParser.WriteUInt32(stream, sizeOfDetail);
				stream.Write(memStream.GetBuffer(), 0, (int) sizeOfDetail);

                ProtocolParser.Stack.Push(memStream);
			}

			/// <summary>
			/// Encodes one Player without a length prefix and returns a copy of the bytes. It
			/// throws for the same null fields as Serialize.
			/// </summary>
			public static byte[] SerializeToBytes(Player instance)
			{
				using (MemoryStream ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();		
				}    
			}

			/// <summary>
			/// Uses prefix-then-body framing, so Player.DeserializeLengthDelimited can read the
			/// output back.
			/// </summary>
			public static void SerializeLengthDelimited(System.IO.Stream stream, Player instance)
			{
			    byte[] data = SerializeToBytes(instance);
			    ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			    stream.Write(data,0,data.Length);
			}

            

            /// <summary>
            /// Field 9 of Player: two optional UTF-8 strings, each omitted on write when null.
            /// </summary>
            [System.SerializableAttribute()]
            public class ClanEmblem
            {
                public string BgEmblemPath { get; set; }

                public string MainEmblemPath { get; set; }


			    /// <summary>
			    /// Reads until the stream ends, for a stream that holds only this emblem.
			    /// </summary>
			    public static ClanEmblem Deserialize(System.IO.Stream stream)
			    {
				    ClanEmblem instance = new ClanEmblem();
				    Deserialize(stream, instance);
				    return instance;
			    }

                /// <summary>
                /// Reads an emblem preceded by its varint length, the form Player's decoders use
                /// for key 74.
                /// </summary>
                public static ClanEmblem DeserializeLengthDelimited(System.IO.Stream stream)
                {
                    ClanEmblem instance = new ClanEmblem();
                    DeserializeLengthDelimited(stream, instance);
                    return instance;
                }

                /// <summary>
                /// Reads exactly length bytes with no prefix.
                /// </summary>
                public static ClanEmblem DeserializeLength(System.IO.Stream stream, int length)
                {
                    ClanEmblem instance = new ClanEmblem();
                    DeserializeLength(stream, length, instance);
                    return instance;
                }

                /// <summary>
                /// Decodes a whole buffer as one emblem.
                /// </summary>
                public static ClanEmblem Deserialize(byte[] buffer)
                {
                    ClanEmblem instance = new ClanEmblem();
                    using (MemoryStream ms = new MemoryStream(buffer))
                            Deserialize(ms, instance);

                    return instance;
                }

			    /// <summary>
			    /// Fills an existing emblem from a whole buffer.
			    /// </summary>
			    public static ClanEmblem Deserialize(byte[] buffer, ClanEmblem instance)
			    {    
				    using (MemoryStream ms = new MemoryStream(buffer))
					    Deserialize(ms, instance);
				    return instance;
			    }

			    /// <summary>
			    /// Keys 10 and 18 are fields 1 and 2, both length-delimited strings. Anything else
			    /// is skipped after its full key is read, and field 0 is refused.
			    /// </summary>
			    public static ClanEmblem Deserialize(System.IO.Stream stream, ClanEmblem instance)
			    {
				    
				    while (true)
				    {
					    int keyByte = stream.ReadByte();
					    
					    if (keyByte == -1)
					    {
						    break;
					    }

                        switch (keyByte)
                        {
                            case 10:
                                instance.BgEmblemPath = ProtocolParser.ReadString(stream);
                                continue;
                            case 18:
                                instance.MainEmblemPath = ProtocolParser.ReadString(stream);
                                continue;
                        }

                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
						{
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						ProtocolParser.SkipKey(stream, key);
					}

					return instance;
				}

                /// <summary>
                /// Bounded by a varint length prefix. The position must land exactly on the end of
                /// the span.
                /// </summary>
                public static ClanEmblem DeserializeLengthDelimited(System.IO.Stream stream, ClanEmblem instance)
                {
                    // Example: a prefix of 12, with Position at 5 afterwards, makes 17 the
                    // stopping point.
                    long limit = ProtocolParser.ReadUInt32(stream);
                    limit += stream.Position;
                    while (true)
                    {
                        if (stream.Position >= limit)
                        {
                            if (stream.Position == limit)
                                break;
                            else
                                throw new ProtocolBufferException("Read past max limit");
                        }
				        //inline ReadKey because of its frequency in this loop
				        int keyByte = stream.ReadByte();
				        // An end of stream inside the span throws.
				        if (keyByte == -1)
				        {
					        throw new System.IO.EndOfStreamException();
				        }
                        
                        switch (keyByte)
                        {
                            case 10:
                                instance.BgEmblemPath = ProtocolParser.ReadString(stream);
                                continue;
                            case 18:
                                instance.MainEmblemPath = ProtocolParser.ReadString(stream);
                                continue;
                        }

						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
						{
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						ProtocolParser.SkipKey(stream, key);
                    }
                    return instance;
                }

                /// <summary>
                /// Reads a number of bytes the caller gives, without a prefix.
                /// </summary>
                public static ClanEmblem DeserializeLength(System.IO.Stream stream, int length, ClanEmblem instance)
                {
                    long limit = stream.Position + length;
                    while (true)
                    {
                        if (stream.Position >= limit)
                        {
                            if (stream.Position == limit)
                                break;
                            else
                                throw new ProtocolBufferException("Read past max limit");
                        }
				        //inline ReadKey because of its frequency in this loop
				        int keyByte = stream.ReadByte();
				        // Running out of bytes before limit throws.
				        if (keyByte == -1)
				        {
					        throw new System.IO.EndOfStreamException();
				        }
                        
                        switch (keyByte)
                        {
                            case 10:
                                instance.BgEmblemPath = ProtocolParser.ReadString(stream);
                                continue;
                            case 18:
                                instance.MainEmblemPath = ProtocolParser.ReadString(stream);
                                continue;
                        }

						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
						{
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						ProtocolParser.SkipKey(stream, key);
                    }
                    return instance;
                }

			    /// <summary>
			    /// Writes each non-null string with its key. An instance with both strings null
			    /// encodes to zero bytes, which still decodes to an empty ClanEmblem because a zero
			    /// prefix ends the loop at once.
			    /// </summary>
			    public static void Serialize(System.IO.Stream stream, ClanEmblem instance)
			    {
                    MemoryStream memStream = ProtocolParser.Stack.Pop();
                    
                    if (instance.BgEmblemPath != null)
                    {
                        stream.WriteByte(10);
                        ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.BgEmblemPath));
                    }
                    if (instance.MainEmblemPath != null)
                    {
                        stream.WriteByte(18);
                        ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.MainEmblemPath));
                    }

                    ProtocolParser.Stack.Push(memStream);
			    }

			    /// <summary>
			    /// Returns the emblem's bytes without a length prefix.
			    /// </summary>
			    public static byte[] SerializeToBytes(ClanEmblem instance)
			    {
				    using (MemoryStream ms = new MemoryStream())
				    {
					    Serialize(ms, instance);
					    return ms.ToArray();		
				    }    
			    }

			    /// <summary>
			    /// Writes the byte count as a varint, then the body.
			    /// </summary>
			    public static void SerializeLengthDelimited(System.IO.Stream stream, ClanEmblem instance)
			    {
			        byte[] data = SerializeToBytes(instance);
			        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			        stream.Write(data,0,data.Length);
			    }
            }
            /// <summary>
            /// Field 10 of Player: one optional string and five counters that Serialize always
            /// writes.
            /// </summary>
            [System.SerializableAttribute()]
            public class PlayerDetail
            {
                public string Introduction { get; set; }

                public global::System.Int32 TotalMatchMvpCount { get; set; }

                public global::System.Int32 TotalPlayerKillCount { get; set; }

                public global::System.Int32 TotalPlayerHeadShotKillCount { get; set; }

                public global::System.Int32 BestPlayerContinousKillCount { get; set; }

                public global::System.Int32 TotalFieldObjectKillCount { get; set; }


			    /// <summary>
			    /// Reads until the stream ends, for a stream that holds only this detail.
			    /// </summary>
			    public static PlayerDetail Deserialize(System.IO.Stream stream)
			    {
				    PlayerDetail instance = new PlayerDetail();
				    Deserialize(stream, instance);
				    return instance;
			    }

                /// <summary>
                /// Reads a detail preceded by its varint length, the form Player's decoders use for
                /// key 82.
                /// </summary>
                public static PlayerDetail DeserializeLengthDelimited(System.IO.Stream stream)
                {
                    PlayerDetail instance = new PlayerDetail();
                    DeserializeLengthDelimited(stream, instance);
                    return instance;
                }

                /// <summary>
                /// Reads exactly length bytes with no prefix.
                /// </summary>
                public static PlayerDetail DeserializeLength(System.IO.Stream stream, int length)
                {
                    PlayerDetail instance = new PlayerDetail();
                    DeserializeLength(stream, length, instance);
                    return instance;
                }

                /// <summary>
                /// Decodes a whole buffer as one detail.
                /// </summary>
                public static PlayerDetail Deserialize(byte[] buffer)
                {
                    PlayerDetail instance = new PlayerDetail();
                    using (MemoryStream ms = new MemoryStream(buffer))
                            Deserialize(ms, instance);

                    return instance;
                }

			    /// <summary>
			    /// Fills an existing detail from a whole buffer.
			    /// </summary>
			    public static PlayerDetail Deserialize(byte[] buffer, PlayerDetail instance)
			    {    
				    using (MemoryStream ms = new MemoryStream(buffer))
					    Deserialize(ms, instance);
				    return instance;
			    }

			    /// <summary>
			    /// Key 10 is field 1 as a string, and keys 16 to 48 are fields 2 to 6 as varints,
			    /// each cast from UInt64 to Int32.
			    /// </summary>
			    public static PlayerDetail Deserialize(System.IO.Stream stream, PlayerDetail instance)
			    {
				    
				    while (true)
				    {
					    int keyByte = stream.ReadByte();
					    
					    if (keyByte == -1)
					    {
						    break;
					    }

                        switch (keyByte)
                        {
                            case 10:
                                instance.Introduction = ProtocolParser.ReadString(stream);
                                continue;
                            case 16:
                                // The unchecked cast keeps only the low 32 bits, so a varint of
                                // 4294967297 would be stored as 1.
                                instance.TotalMatchMvpCount = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 24:
                                instance.TotalPlayerKillCount = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 32:
                                instance.TotalPlayerHeadShotKillCount = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 40:
                                instance.BestPlayerContinousKillCount = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 48:
                                instance.TotalFieldObjectKillCount = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                                continue;
                        }

                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
						{
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						ProtocolParser.SkipKey(stream, key);
					}

					return instance;
				}

                /// <summary>
                /// A prefix-bounded read, the same as in the sibling classes.
                /// </summary>
                public static PlayerDetail DeserializeLengthDelimited(System.IO.Stream stream, PlayerDetail instance)
                {
                    // Example: a prefix of 9, with Position at 30 afterwards, stops at 39.
                    long limit = ProtocolParser.ReadUInt32(stream);
                    limit += stream.Position;
                    while (true)
                    {
                        if (stream.Position >= limit)
                        {
                            if (stream.Position == limit)
                                break;
                            else
                                throw new ProtocolBufferException("Read past max limit");
                        }
				        //inline ReadKey because of its frequency in this loop
				        int keyByte = stream.ReadByte();
				        // An end of stream before limit throws.
				        if (keyByte == -1)
				        {
					        throw new System.IO.EndOfStreamException();
				        }
                        
                        switch (keyByte)
                        {
                            case 10:
                                instance.Introduction = ProtocolParser.ReadString(stream);
                                continue;
                            case 16:
                                instance.TotalMatchMvpCount = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 24:
                                instance.TotalPlayerKillCount = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 32:
                                instance.TotalPlayerHeadShotKillCount = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 40:
                                instance.BestPlayerContinousKillCount = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 48:
                                instance.TotalFieldObjectKillCount = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                                continue;
                        }

						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
						{
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						ProtocolParser.SkipKey(stream, key);
                    }
                    return instance;
                }

                /// <summary>
                /// A prefix-free read of exactly length bytes.
                /// </summary>
                public static PlayerDetail DeserializeLength(System.IO.Stream stream, int length, PlayerDetail instance)
                {
                    long limit = stream.Position + length;
                    while (true)
                    {
                        if (stream.Position >= limit)
                        {
                            if (stream.Position == limit)
                                break;
                            else
                                throw new ProtocolBufferException("Read past max limit");
                        }
				        //inline ReadKey because of its frequency in this loop
				        int keyByte = stream.ReadByte();
				        // Running out of bytes inside the span throws.
				        if (keyByte == -1)
				        {
					        throw new System.IO.EndOfStreamException();
				        }
                        
                        switch (keyByte)
                        {
                            case 10:
                                instance.Introduction = ProtocolParser.ReadString(stream);
                                continue;
                            case 16:
                                instance.TotalMatchMvpCount = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 24:
                                instance.TotalPlayerKillCount = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 32:
                                instance.TotalPlayerHeadShotKillCount = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 40:
                                instance.BestPlayerContinousKillCount = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 48:
                                instance.TotalFieldObjectKillCount = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                                continue;
                        }

						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
						{
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						ProtocolParser.SkipKey(stream, key);
                    }
                    return instance;
                }

			    /// <summary>
			    /// Introduction is optional, and the five counters are always written with keys 16
			    /// to 48. Even a default PlayerDetail therefore encodes to ten bytes, each key
			    /// followed by a zero.
			    /// </summary>
			    public static void Serialize(System.IO.Stream stream, PlayerDetail instance)
			    {
                    MemoryStream memStream = ProtocolParser.Stack.Pop();
                    
                    if (instance.Introduction != null)
                    {
                        stream.WriteByte(10);
                        ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Introduction));
                    }
				    stream.WriteByte(16);
				    ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalMatchMvpCount);
				    
				    stream.WriteByte(24);
				    ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalPlayerKillCount);
				    
				    stream.WriteByte(32);
				    ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalPlayerHeadShotKillCount);
				    
				    stream.WriteByte(40);
				    ProtocolParser.WriteUInt64(stream, (ulong)instance.BestPlayerContinousKillCount);
				    
				    stream.WriteByte(48);
				    ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalFieldObjectKillCount);
				    

                    ProtocolParser.Stack.Push(memStream);
			    }

			    /// <summary>
			    /// Returns the detail's bytes without a length prefix.
			    /// </summary>
			    public static byte[] SerializeToBytes(PlayerDetail instance)
			    {
				    using (MemoryStream ms = new MemoryStream())
				    {
					    Serialize(ms, instance);
					    return ms.ToArray();		
				    }    
			    }

			    /// <summary>
			    /// Writes the byte count as a varint, then the body.
			    /// </summary>
			    public static void SerializeLengthDelimited(System.IO.Stream stream, PlayerDetail instance)
			    {
			        byte[] data = SerializeToBytes(instance);
			        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			        stream.Write(data,0,data.Length);
			    }
            }
            #endregion Proto Structure
        }

		/// <summary>
		/// Field 3 of the response: a varint RankingId and an optional string named ImagePass.
		/// </summary>
		[System.SerializableAttribute()]
        public class BannerData
        {
            public global::System.Int32 RankingId { get; set; }

            public string ImagePass { get; set; }


			/// <summary>
			/// Reads until the stream ends, for a stream that holds only this banner.
			/// </summary>
			public static BannerData Deserialize(System.IO.Stream stream)
			{
				BannerData instance = new BannerData();
				Deserialize(stream, instance);
				return instance;
			}

            /// <summary>
            /// Reads a banner preceded by its varint length. The response's decoders use this for
            /// each key 26.
            /// </summary>
            public static BannerData DeserializeLengthDelimited(System.IO.Stream stream)
            {
                BannerData instance = new BannerData();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }

            /// <summary>
            /// Reads exactly length bytes with no prefix.
            /// </summary>
            public static BannerData DeserializeLength(System.IO.Stream stream, int length)
            {
                BannerData instance = new BannerData();
                DeserializeLength(stream, length, instance);
                return instance;
            }

            /// <summary>
            /// Decodes a whole buffer as one banner.
            /// </summary>
            public static BannerData Deserialize(byte[] buffer)
            {
                BannerData instance = new BannerData();
                using (MemoryStream ms = new MemoryStream(buffer))
                        Deserialize(ms, instance);

                return instance;
            }

			/// <summary>
			/// Fills an existing banner from a whole buffer.
			/// </summary>
			public static BannerData Deserialize(byte[] buffer, BannerData instance)
			{    
				using (MemoryStream ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}

			/// <summary>
			/// Key 8 is field 1 as a varint and key 18 is field 2 as a string. Other keys are
			/// skipped, and field 0 is refused.
			/// </summary>
			public static BannerData Deserialize(System.IO.Stream stream, BannerData instance)
			{
				
				while (true)
				{
					int keyByte = stream.ReadByte();
					
					if (keyByte == -1)
					{
						break;
					}

                    switch (keyByte)
                    {
                        case 8:
                            instance.RankingId = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.ImagePass = ProtocolParser.ReadString(stream);
                            continue;
                    }

                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
				}

				return instance;
			}

            /// <summary>
            /// A read bounded by the varint prefix in front of the banner.
            /// </summary>
            public static BannerData DeserializeLengthDelimited(System.IO.Stream stream, BannerData instance)
            {
                // Example: a prefix of 7, with Position at 50 afterwards, gives a limit of 57.
                long limit = ProtocolParser.ReadUInt32(stream);
                limit += stream.Position;
                while (true)
                {
                    if (stream.Position >= limit)
                    {
                        if (stream.Position == limit)
                            break;
                        else
                            throw new ProtocolBufferException("Read past max limit");
                    }
				    //inline ReadKey because of its frequency in this loop
				    int keyByte = stream.ReadByte();
				    // An end of stream before limit throws.
				    if (keyByte == -1)
				    {
					    throw new System.IO.EndOfStreamException();
				    }
                    
                    switch (keyByte)
                    {
                        case 8:
                            instance.RankingId = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.ImagePass = ProtocolParser.ReadString(stream);
                            continue;
                    }

					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
                }
                return instance;
            }

            /// <summary>
            /// Reads exactly length bytes with no prefix.
            /// </summary>
            public static BannerData DeserializeLength(System.IO.Stream stream, int length, BannerData instance)
            {
                long limit = stream.Position + length;
                while (true)
                {
                    if (stream.Position >= limit)
                    {
                        if (stream.Position == limit)
                            break;
                        else
                            throw new ProtocolBufferException("Read past max limit");
                    }
				    //inline ReadKey because of its frequency in this loop
				    int keyByte = stream.ReadByte();
				    // Running out of bytes inside the span throws.
				    if (keyByte == -1)
				    {
					    throw new System.IO.EndOfStreamException();
				    }
                    
                    switch (keyByte)
                    {
                        case 8:
                            instance.RankingId = (global::System.Int32)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.ImagePass = ProtocolParser.ReadString(stream);
                            continue;
                    }

					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
                }
                return instance;
            }

			/// <summary>
			/// RankingId is always written and ImagePass only when non-null, so a default
			/// BannerData encodes to the two bytes 8 and 0.
			/// </summary>
			public static void Serialize(System.IO.Stream stream, BannerData instance)
			{
                MemoryStream memStream = ProtocolParser.Stack.Pop();
                
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.RankingId);
                
				if (instance.ImagePass != null)
				{
					stream.WriteByte(18);
					ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.ImagePass));
				}

                ProtocolParser.Stack.Push(memStream);
			}

			/// <summary>
			/// Returns the banner's bytes without a length prefix.
			/// </summary>
			public static byte[] SerializeToBytes(BannerData instance)
			{
				using (MemoryStream ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();		
				}    
			}

			/// <summary>
			/// Writes the byte count as a varint, then the body, for
			/// BannerData.DeserializeLengthDelimited to read.
			/// </summary>
			public static void SerializeLengthDelimited(System.IO.Stream stream, BannerData instance)
			{
			    byte[] data = SerializeToBytes(instance);
			    ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			    stream.Write(data,0,data.Length);
			}
        }
    }
}
