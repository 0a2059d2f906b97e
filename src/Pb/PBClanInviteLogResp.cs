/*
 * Defines the reply for command 51201 and converts it to and from protocol-buffer bytes using the
 * SilentOrbit helpers. The reply holds a status code and a list of nested InviteLog records.
 * Decoding starts at Deserializer or a static Deserialize overload. The outer loop reads the
 * status and passes each field-2 entry to InviteLog.DeserializeLengthDelimited, which stops at
 * that entry's own length prefix. Encoding works the other way: the outer Serialize writes the
 * status, then serializes each InviteLog into a pooled scratch buffer from ProtocolParser.Stack so
 * that it can write the entry's length before its bytes. Every reader skips unknown fields and
 * rejects field number 0.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
    /// <summary>
    /// A message class derived from PBBase. CmdNo, Serializer and Deserializer are its overrides,
    /// and the static methods below hold the actual wire format.
    /// </summary>
    [Serializable]
	public class PBClanInviteLogResp : PBBase
	{
		public PBClanInviteLogResp() {}
		
		/// <summary>
		/// Starts as SUCCESS (0), so an instance that never read a status field still reports
		/// success, and Serialize still writes it as the bytes 08 00.
		/// </summary>
		private PBClanInviteLogResp.Status _status = default(PBClanInviteLogResp.Status);
		public PBClanInviteLogResp.Status status
		{
			get { return _status; }
			set { _status = value; }
		}
		/// <summary>
		/// Stays null until a Deserialize overload creates it; when it is null or empty, Serialize
		/// writes no field-2 entries.
		/// </summary>
		private List<PBClanInviteLogResp.InviteLog> _InviteLogs;
		public List<PBClanInviteLogResp.InviteLog> InviteLogs
		{
			get { return _InviteLogs; }
			set { _InviteLogs = value; }
		}

        /// <summary>
        /// The value CmdNo returns.
        /// </summary>
        public enum CommandNo
        {
            COMMAND_NO = 51201
        }

		/// <summary>
		/// Decoded with a plain cast, so a wire value outside 0–3 is kept as an unnamed Status
		/// value and is not rejected.
		/// </summary>
		public enum Status
		{
			SUCCESS = 0,
			SUCCESS_LOG_NOT_FOUND = 1,
			ERROR_HAVE_JOINED = 2,
			FAILURE = 3	
		}
	
        /// <summary>
        /// One record of the list. Its nine fields use the single-byte keys 8 through 72, where
        /// each key is the field number times 8 plus the wire type; for example, Motto is field 5
        /// with wire type 2, which gives 42.
        /// </summary>
        [Serializable]
		public class InviteLog
		{
			public InviteLog() {}

			private int _ClanId;
			public int ClanId
			{
				get { return _ClanId; }
				set { _ClanId = value; }
			}

			private string _ClanName;
			public string ClanName
			{
				get { return _ClanName; }
				set { _ClanName = value; }
			}

			private int _MemberNum;
			public int MemberNum
			{
				get { return _MemberNum; }
				set { _MemberNum = value; }
			}

			private int _MaxMemberNum;
			public int MaxMemberNum
			{
				get { return _MaxMemberNum; }
				set { _MaxMemberNum = value; }
			}

			private string _Motto;
			public string Motto
			{
				get { return _Motto; }
				set { _Motto = value; }
			}

			private long _LimitDate;
			public long LimitDate
			{
				get { return _LimitDate; }
				set { _LimitDate = value; }
			}

			/// <summary>
			/// Place has no member for 0, so a new InviteLog holds an unnamed 0 here, and Serialize
			/// writes that 0 out as it is.
			/// </summary>
			private PBClanInviteLogResp.Place _Place;
			public PBClanInviteLogResp.Place Place
			{
				get { return _Place; }
				set { _Place = value; }
			}

			private PBClanInviteLogResp.Frequency _Frequency;
			public PBClanInviteLogResp.Frequency Frequency
			{
				get { return _Frequency; }
				set { _Frequency = value; }
			}

			private int _ApplyFlg;
			public int ApplyFlg
			{
				get { return _ApplyFlg; }
				set { _ApplyFlg = value; }
			}

			/// <summary>
			/// Reads until the stream reports the end of its data, so the stream must hold exactly
			/// one InviteLog with nothing after it.
			/// </summary>
			public static PBClanInviteLogResp.InviteLog Deserialize(System.IO.Stream stream)
			{
				var instance = new PBClanInviteLogResp.InviteLog();
				Deserialize(stream, instance);
				return instance;
			}

            /// <summary>
            /// Expects a varint byte count in front of the fields, which is the form the outer
            /// message writes for each list entry.
            /// </summary>
            public static PBClanInviteLogResp.InviteLog DeserializeLengthDelimited(System.IO.Stream stream)
            {
                var instance = new PBClanInviteLogResp.InviteLog();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }

            /// <summary>
            /// The caller supplies the byte count, so no prefix is read from the stream.
            /// </summary>
            public static PBClanInviteLogResp.InviteLog DeserializeLength(System.IO.Stream stream, int length)
            {
                var instance = new PBClanInviteLogResp.InviteLog();
                DeserializeLength(stream, length, instance);
                return instance;
            }

            public static PBClanInviteLogResp.InviteLog Deserialize(byte[] buffer)
            {
                var instance = new PBClanInviteLogResp.InviteLog();
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// Fills the supplied instance, so fields missing from buffer keep whatever values they
            /// had before.
            /// </summary>
            public static PBClanInviteLogResp.InviteLog Deserialize(byte[] buffer, PBClanInviteLogResp.InviteLog instance)
            {
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// Each scalar field is overwritten every time its key appears, so when a key occurs
            /// twice the last value wins.
            /// </summary>
            public static PBClanInviteLogResp.InviteLog Deserialize(System.IO.Stream stream, PBClanInviteLogResp.InviteLog instance)
            {
                while (true)
                {
                    // Keys for fields 1–9 fit in one byte, so the switch compares the raw byte;
                    // any other byte falls through to the general key path below.
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        break;

                    switch (keyByte)
                    {
                       
                        case 8:
                            // The varint is read as 64 bits and then truncated. Serialize writes a
                            // negative int in its sign-extended 64-bit form, so -1 goes out as
                            // 0xFFFFFFFFFFFFFFFF and comes back as -1.
                            instance.ClanId = (int) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.ClanName = ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            instance.MemberNum = (int) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.MaxMemberNum = (int) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 42:
                            instance.Motto = ProtocolParser.ReadString(stream);
                            continue;
                        case 48:
                            instance.LimitDate = (long) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            // There is no range check, so any number becomes a Place, whether or
                            // not it names a member.
                            instance.Place = (PBClanInviteLogResp.Place) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 64:
                            instance.Frequency = (PBClanInviteLogResp.Frequency) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 72:
                            instance.ApplyFlg = (int) ProtocolParser.ReadUInt64(stream);
                            continue;
                    }

                    // ReadKey finishes decoding a key that may span more bytes, starting from the
                    // byte already consumed. SkipKey then discards the value according to its wire
                    // type, so decoding continues past fields this class does not know.
                    SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
                    uint field = key.Field;
                    // A field number of 0 cannot be a valid key, so it means the stream is
                    // misaligned or corrupt.
                    if (field == 0)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                }
                return instance;
            }

            public static PBClanInviteLogResp.InviteLog DeserializeLengthDelimited(System.IO.Stream stream, PBClanInviteLogResp.InviteLog instance)
            {
                // Turns the prefix into an absolute end position: a prefix of 40, with Position at
                // 10 after reading it, gives a stop at 50. This requires a stream whose Position
                // can be read.
                long length = ProtocolParser.ReadUInt32(stream);
                length += stream.Position;
                while (stream.Position < length)
                {
                    int keyByte = stream.ReadByte();
                    // Unlike the unbounded reader, this one treats running out of data before the
                    // end position as an error.
                    if (keyByte == -1)
                        throw new EndOfStreamException();

                    switch (keyByte)
                    {
                        
                        case 8:
                            instance.ClanId = (int) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.ClanName = ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            instance.MemberNum = (int) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.MaxMemberNum = (int) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 42:
                            instance.Motto = ProtocolParser.ReadString(stream);
                            continue;
                        case 48:
                            instance.LimitDate = (long) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.Place = (PBClanInviteLogResp.Place) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 64:
                            instance.Frequency = (PBClanInviteLogResp.Frequency) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 72:
                            instance.ApplyFlg = (int) ProtocolParser.ReadUInt64(stream);
                            continue;
                    }

                    SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
                    uint field = key.Field;
                    if (field == 0)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                }
                // A field whose value ran past the end position leaves Position beyond it, and
                // that case is reported here.
                if (stream.Position != length)
                    throw new ProtocolBufferException("Read past max limit");
                return instance;
            }

            public static PBClanInviteLogResp.InviteLog DeserializeLength(System.IO.Stream stream, int length, PBClanInviteLogResp.InviteLog instance)
            {
                // Uses the same bounded loop as DeserializeLengthDelimited, but measures from the
                // current position with the length the caller gave.
                long finalPosition = stream.Position + length;
                while (stream.Position < finalPosition)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();

                    switch (keyByte)
                    {
                        
                        case 8:
                            instance.ClanId = (int) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.ClanName = ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            instance.MemberNum = (int) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.MaxMemberNum = (int) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 42:
                            instance.Motto = ProtocolParser.ReadString(stream);
                            continue;
                        case 48:
                            instance.LimitDate = (long) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 56:
                            instance.Place = (PBClanInviteLogResp.Place) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 64:
                            instance.Frequency = (PBClanInviteLogResp.Frequency) ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 72:
                            instance.ApplyFlg = (int) ProtocolParser.ReadUInt64(stream);
                            continue;
                    }

                    SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
                    uint field = key.Field;
                    if (field == 0)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                }
                if (stream.Position != finalPosition)
                    throw new ProtocolBufferException("Read past max limit");
                return instance;
            }

            /// <summary>
            /// Writes all nine fields in field-number order and skips none; every varint field is
            /// written even when it is 0.
            /// </summary>
            public static void Serialize(System.IO.Stream stream, PBClanInviteLogResp.InviteLog instance)
            {
                var data = ProtocolParser.Stack.Pop();
                
                stream.WriteByte(8);
                ProtocolParser.WriteUInt64(stream, (ulong) instance.ClanId);

                // ClanName and Motto must be non-null. The throw comes after earlier fields are
                // already in the stream, so a failed call leaves a partial record behind.
                if (instance.ClanName == null)
                {
                    throw new ArgumentNullException("ClanName", "Required by proto specification.");
                }
                stream.WriteByte(18);
                // Strings go out as UTF-8 bytes under wire type 2, and ReadString decodes them on
                // the way back in.
                ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.ClanName));

                stream.WriteByte(24);
                ProtocolParser.WriteUInt64(stream, (ulong) instance.MemberNum);

                stream.WriteByte(32);
                ProtocolParser.WriteUInt64(stream, (ulong) instance.MaxMemberNum);

                if (instance.Motto == null)
                {
                    throw new ArgumentNullException("Motto", "Required by proto specification.");
                }
                stream.WriteByte(42);
                ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Motto));

                stream.WriteByte(48);
                ProtocolParser.WriteUInt64(stream, (ulong) instance.LimitDate);

                stream.WriteByte(56);
                ProtocolParser.WriteUInt64(stream, (ulong) instance.Place);

                stream.WriteByte(64);
                ProtocolParser.WriteUInt64(stream, (ulong) instance.Frequency);

                stream.WriteByte(72);
                ProtocolParser.WriteUInt64(stream, (ulong) instance.ApplyFlg);
                
                ProtocolParser.Stack.Push(data);
            }

            public static byte[] SerializeToBytes(PBClanInviteLogResp.InviteLog instance)
            {
                using (var ms = new MemoryStream())
                {
                    Serialize(ms, instance);
                    return ms.ToArray();
                }
            }

            public static void SerializeLengthDelimited(System.IO.Stream stream, PBClanInviteLogResp.InviteLog instance)
            {
                // Serializes into a temporary array first, because the length prefix has to come
                // before the body.
                byte[] buffer = SerializeToBytes(instance);
                ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
                stream.Write(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// Numbered from 1 with no member for zero; the values travel as plain varints.
        /// </summary>
        public enum Place
        {
            HOKKAIDO = 1,
            AOMORI = 2,
            IWATE = 3,
            MIYAGI = 4,
            AKITA = 5,
            YAMAGATA = 6,
            FUKUSHIMA = 7,
            IBARAKI = 8,
            TOCHIGI = 9,
            GUMMA = 10,
            SAITAMA = 11,
            CHIBA = 12,
            TOKYO = 13,
            KANAGAWA = 14,
            NIIGATA = 15,
            TOYAMA = 16,
            ISHIKAWA = 17,
            FUKUI = 18,
            YAMANASHI = 19,
            NAGANO = 20,
            GIFU = 21,
            SHIZUOKA = 22,
            AICHI = 23,
            MIE = 24,
            SHIGA = 25,
            KYOTO = 26,
            OSAKA = 27,
            HYOGO = 28,
            NARA = 29,
            WAKAYAMA = 30,
            TOTTORI = 31,
            SHIMANE = 32,
            OKAYAMA = 33,
            HIROSHIMA = 34,
            YAMAGUCHI = 35,
            TOKUSHIMA = 36,
            KAGAWA = 37,
            EHIME = 38,
            KOCHI = 39,
            FUKUOKA = 40,
            SAGA = 41,
            NAGASAKI = 42,
            KUMAMOTO = 43,
            OITA = 44,
            MIYAZAKI = 45,
            KAGOSHIMA = 46,
            OKINAWA = 47
        }

        /// <summary>
        /// Starts at NOTHING = 0, which is also the value a new InviteLog holds.
        /// </summary>
        public enum Frequency
        {
            NOTHING = 0,
            ONE_TIME_IN_A_WEEK = 1,
            TWO_TIME_IN_A_WEEK = 2,
            OFTEN = 3,
            ALWAYS = 4,
            UNKNOWN = 5		
        }


		public override uint CmdNo{
			get{ return (uint)CommandNo.COMMAND_NO; }
		}

		/// <summary>
		/// ToArray still returns the contents after Close, so closing the stream first does not
		/// lose the bytes.
		/// </summary>
		public override byte[] Serializer() {
			using (var ms = new MemoryStream()) {
				Serialize(ms, this);
				ms.Close();
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Decodes into this object and returns it. An existing InviteLogs list gets the new
		/// entries appended to it and is not replaced.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer) {
			return Deserialize(i_Buffer,this);
		}
	
		/// <summary>
		/// Reads to the end of the stream, so it fits a stream that holds exactly one response.
		/// </summary>
		public static PBClanInviteLogResp Deserialize(System.IO.Stream stream)
		{
			var instance = new PBClanInviteLogResp();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBClanInviteLogResp DeserializeLengthDelimited(System.IO.Stream stream)
		{
			var instance = new PBClanInviteLogResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBClanInviteLogResp DeserializeLength(System.IO.Stream stream, int length)
		{
			var instance = new PBClanInviteLogResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBClanInviteLogResp Deserialize(byte[] buffer)
		{
			var instance = new PBClanInviteLogResp();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBClanInviteLogResp Deserialize(byte[] buffer, PBClanInviteLogResp instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		/// <summary>
		/// Creating the list up front makes sure InviteLogs is non-null after any decode, even when
		/// no field-2 entries arrive.
		/// </summary>
		public static PBClanInviteLogResp Deserialize(System.IO.Stream stream, PBClanInviteLogResp instance)
		{
            if (instance.InviteLogs == null)
            {
                instance.InviteLogs = new List<PBClanInviteLogResp.InviteLog>();
            }
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					case 8:
						instance.status = (PBClanInviteLogResp.Status) ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						// Each entry carries its own length prefix, so the nested reader stops at
						// the end of the entry and control returns here for the next key.
						instance.InviteLogs.Add(PBClanInviteLogResp.InviteLog.DeserializeLengthDelimited(stream));
						continue;
				}
			
				SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static PBClanInviteLogResp DeserializeLengthDelimited(System.IO.Stream stream, PBClanInviteLogResp instance)
		{
            if (instance.InviteLogs == null)
            {
                instance.InviteLogs = new List<PBClanInviteLogResp.InviteLog>();
            }
			// Same bounded-read rules as InviteLog.DeserializeLengthDelimited: ending early throws
			// EndOfStreamException, and overshooting the end throws "Read past max limit".
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
						instance.status = (PBClanInviteLogResp.Status) ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.InviteLogs.Add(PBClanInviteLogResp.InviteLog.DeserializeLengthDelimited(stream));
						continue;
				}
				
				SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		
		public static PBClanInviteLogResp DeserializeLength(System.IO.Stream stream, int length, PBClanInviteLogResp instance)
		{
            if (instance.InviteLogs == null)
            {
                instance.InviteLogs = new List<PBClanInviteLogResp.InviteLog>();
            }
			long finalPosition = stream.Position + length;
			while (stream.Position < finalPosition)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
						instance.status = (PBClanInviteLogResp.Status) ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.InviteLogs.Add(PBClanInviteLogResp.InviteLog.DeserializeLengthDelimited(stream));
						continue;
				}

                SilentOrbit.ProtocolBuffers.Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != finalPosition)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

        /// <summary>
        /// Writes the status first, then the list entries in list order.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, PBClanInviteLogResp instance)
		{
			// Borrows a scratch stream, reuses it for every entry and returns it with Push at the
			// end. The nested InviteLog.Serialize borrows its own, so this one stays out of the
			// pool in the meantime.
			var data = ProtocolParser.Stack.Pop();

			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong) instance.status);

			if (instance.InviteLogs != null)
			{
				foreach (PBClanInviteLogResp.InviteLog instanceInviteLogs in instance.InviteLogs)
				{
					stream.WriteByte(18);
					// Clears the previous entry's bytes so the buffer holds only the current
					// entry.
					data.SetLength(0);
					PBClanInviteLogResp.InviteLog.Serialize(data, instanceInviteLogs);
					uint length = (uint) data.Length;
					ProtocolParser.WriteUInt32(stream, length);
					// GetBuffer returns the underlying array, which can be longer than the data,
					// so only length bytes are copied. For example, a 30-byte entry is written as
					// 18, then 30, then those 30 bytes.
					stream.Write(data.GetBuffer(), 0, (int)length);
				}
			}
			
			ProtocolParser.Stack.Push(data);
		}

        public static byte[] SerializeToBytes(PBClanInviteLogResp instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(System.IO.Stream stream, PBClanInviteLogResp instance)
		{
			// Writes the varint byte count followed by the body; an empty list with status 0 gives
			// 02 08 00.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
    
}
