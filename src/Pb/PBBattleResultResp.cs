/*
 * Reads and writes the battle result reply as protocol buffer bytes, as a three-level tree.
 * PBBattleResultResp holds a status and a list of PlayerResult, and each PlayerResult holds a list
 * of TreasureDrop. Each level has the same Deserialize entry points, all ending in its own
 * ReadField. A nested message is read through the child's DeserializeLengthDelimited, which bounds
 * it by its length prefix. On writing, a parent serializes each child into a scratch stream from
 * ProtocolParser.Stack, then writes the length and the bytes. Each nesting level therefore pops
 * its own scratch stream before use and pushes it back afterwards.
 */
using SilentOrbit.ProtocolBuffers;
using System.Text;

namespace Pb
{
	/// <summary>
	/// Reply to PBBattleResult: per player, the treasure boxes dropped in the battle.
	/// </summary>
	[global::System.Serializable]
	public class PBBattleResultResp : PBBase
	{
		/// <summary>
		/// Travels as a field-1 varint; both members are plain numbers, so SUCCESS is written as 0.
		/// </summary>
		public enum Status
		{
			SUCCESS = 0,
			FAILURE = 1,
		}

		/// <summary>
		/// Result of one player.
		/// </summary>
		[global::System.Serializable]
		public class PlayerResult
		{
			/// <summary>
			/// A dropped treasure box: what it is and what opening it costs.
			/// </summary>
			[global::System.Serializable]
			public class TreasureDrop
			{
				/// <summary>
				/// The list is ready here; the Deserialize paths also recreate it if a caller has
				/// set it to null.
				/// </summary>
				public TreasureDrop()
				{
					OpenKeyList = new global::System.Collections.Generic.List<int>();
				}

				public static TreasureDrop Deserialize( System.IO.Stream stream )
				{
					TreasureDrop instance = new TreasureDrop();
					Deserialize( stream, instance );
					return instance;
				}

				public static TreasureDrop DeserializeLengthDelimited( System.IO.Stream stream )
				{
					TreasureDrop instance = new TreasureDrop();
					DeserializeLengthDelimited( stream, instance );
					return instance;
				}

				public static TreasureDrop DeserializeLength( System.IO.Stream stream, int length )
				{
					TreasureDrop instance = new TreasureDrop();
					DeserializeLength( stream, length, instance );
					return instance;
				}

				public static TreasureDrop Deserialize( byte[] buffer )
				{
					TreasureDrop instance = new TreasureDrop();
					using ( var ms = new System.IO.MemoryStream( buffer ) )
					{
						Deserialize( ms, instance );
					}
					return instance;
				}

				public static TreasureDrop Deserialize( byte[] buffer, TreasureDrop instance )
				{
					using ( var ms = new System.IO.MemoryStream( buffer ) )
					{
						Deserialize( ms, instance );
					}
					return instance;
				}

				public static TreasureDrop Deserialize( System.IO.Stream stream, TreasureDrop instance )
				{
					// Needed when the caller passes an instance whose list was set to null; a
					// reused instance keeps its old entries and new ones are appended.
					if ( instance.OpenKeyList == null )
						instance.OpenKeyList = new global::System.Collections.Generic.List<int>();
					int keyByte;
					// Reads until the end of the stream, so the buffer must hold exactly this one message.
					while ( ( keyByte = stream.ReadByte() ) != -1 )
					{
						ReadField( stream, keyByte, instance );
					}
					return instance;
				}

				public static TreasureDrop DeserializeLengthDelimited( System.IO.Stream stream, TreasureDrop instance )
				{
					// The limit is the end of this message: a one-byte prefix of 12 read at
					// position 40 leaves the stream at 41, so reading stops at 53.
					long limit = ProtocolParser.ReadUInt32( stream );
					limit += stream.Position;
					return ReadUntil( stream, limit, instance );
				}

				public static TreasureDrop DeserializeLength( System.IO.Stream stream, int length, TreasureDrop instance )
				{
					// The same bound without a prefix: length 12 at position 40 stops at 52.
					long limit = stream.Position + length;
					return ReadUntil( stream, limit, instance );
				}

				private static TreasureDrop ReadUntil( System.IO.Stream stream, long limit, TreasureDrop instance )
				{
					if ( instance.OpenKeyList == null )
						instance.OpenKeyList = new global::System.Collections.Generic.List<int>();
					// Stops once the position reaches the limit; with a length of 0 no field is
					// read and the instance comes back unchanged.
					while ( stream.Position < limit )
					{
						int keyByte = stream.ReadByte();
						if ( keyByte == -1 )
							throw new System.IO.EndOfStreamException();
						ReadField( stream, keyByte, instance );
					}

					// Thrown when the last field's data crossed the limit, meaning the length
					// prefix and the content disagree.
					if ( stream.Position != limit )
						throw new ProtocolBufferException( "Read past max limit" );
					return instance;
				}

				private static void ReadField( System.IO.Stream stream, int keyByte, TreasureDrop instance )
				{
					// ReadKey gets the already consumed first byte and yields field number and
					// wire type.
					Key key = ProtocolParser.ReadKey( (byte)keyByte, stream );
					switch ( key.Field )
					{
						// Field id 0 means the stream is out of step.
						case 0:
							throw new ProtocolBufferException( "Invalid field id: 0, something went wrong in the stream" );
						case 1:
							if ( key.WireType != Wire.Varint )
								break;
							// Id is kept as long, so the 64-bit varint is not cut down the way the
							// int fields are.
							instance.Id = (long)ProtocolParser.ReadUInt64( stream );
							return;
						case 2:
							if ( key.WireType != Wire.LengthDelimited )
								break;
							instance.Name = ProtocolParser.ReadString( stream );
							return;
						case 3:
							if ( key.WireType != Wire.LengthDelimited )
								break;
							instance.IconPath = ProtocolParser.ReadString( stream );
							return;
						case 4:
							if ( key.WireType != Wire.Varint )
								break;
							instance.IsOverflow = ProtocolParser.ReadBool( stream );
							return;
						case 5:
							if ( key.WireType != Wire.Varint )
								break;
							// OpenCost truncates the 64-bit varint to int; a negative cost sent as
							// ten bytes reads back as the same int.
							instance.OpenCost = (int)ProtocolParser.ReadUInt64( stream );
							return;
						case 6:
							if ( key.WireType != Wire.Varint )
								break;
							// Each key-6 varint adds one entry, so the list keeps wire order and
							// allows duplicates; only this one-value-per-key form is read, and a
							// length-delimited field 6 goes to SkipKey.
							instance.OpenKeyList.Add( (int)ProtocolParser.ReadUInt64( stream ) );
							return;
					}
					// Unknown fields, or known ones with another wire type, are skipped.
					ProtocolParser.SkipKey( stream, key );
				}

				public static void Serialize( System.IO.Stream stream, TreasureDrop instance )
				{
					System.IO.MemoryStream scratch = ProtocolParser.Stack.Pop();
					// Keys are the field number times eight plus the wire type: 8 is field 1
					// varint, 18 field 2 length-delimited, 26 field 3, 32 field 4, 40 field 5, 48
					// field 6.
					stream.WriteByte( 8 );
					ProtocolParser.WriteUInt64( stream, (ulong)instance.Id );
					if ( instance.Name != null )
					{
						stream.WriteByte( 18 );
						ProtocolParser.WriteBytes( stream, Encoding.UTF8.GetBytes( instance.Name ) );
					}
					if ( instance.IconPath != null )
					{
						stream.WriteByte( 26 );
						ProtocolParser.WriteBytes( stream, Encoding.UTF8.GetBytes( instance.IconPath ) );
					}
					stream.WriteByte( 32 );
					// IsOverflow and OpenCost are always written, even when false or zero.
					ProtocolParser.WriteBool( stream, instance.IsOverflow );
					stream.WriteByte( 40 );
					ProtocolParser.WriteUInt64( stream, (ulong)instance.OpenCost );
					if ( instance.OpenKeyList != null )
					{
						foreach ( var item in instance.OpenKeyList )
						{
							// One key per entry: a list of [3, 7] becomes 48, 3, 48, 7.
							stream.WriteByte( 48 );
							ProtocolParser.WriteUInt64( stream, (ulong)item );
						}
					}
					ProtocolParser.Stack.Push( scratch );
				}

				public static byte[] SerializeToBytes( TreasureDrop instance )
				{
					using ( var ms = new System.IO.MemoryStream() )
					{
						Serialize( ms, instance );
						return ms.ToArray();
					}
				}

				public static void SerializeLengthDelimited( System.IO.Stream stream, TreasureDrop instance )
				{
					// Serializes into a separate array first, because the prefix goes before the
					// data and its size is known only afterwards.
					byte[] data = SerializeToBytes( instance );
					ProtocolParser.WriteUInt32( stream, (uint)data.Length );
					stream.Write( data, 0, data.Length );
				}

				public long Id { get; set; } // Field 1
				public string Name { get; set; } // Field 2
				public string IconPath { get; set; } // Field 3
				public bool IsOverflow { get; set; } // Field 4
				public int OpenCost { get; set; } // Field 5
				public global::System.Collections.Generic.List<int> OpenKeyList { get; set; } // Field 6
			}

			/// <summary>
			/// Unlike TreasureDrop, the constructor leaves TreasureDrops null; the Deserialize
			/// paths create it, and Serialize writes nothing for a null list.
			/// </summary>
			public PlayerResult()
			{
			}

			public static PlayerResult Deserialize( System.IO.Stream stream )
			{
				PlayerResult instance = new PlayerResult();
				Deserialize( stream, instance );
				return instance;
			}

			public static PlayerResult DeserializeLengthDelimited( System.IO.Stream stream )
			{
				PlayerResult instance = new PlayerResult();
				DeserializeLengthDelimited( stream, instance );
				return instance;
			}

			public static PlayerResult DeserializeLength( System.IO.Stream stream, int length )
			{
				PlayerResult instance = new PlayerResult();
				DeserializeLength( stream, length, instance );
				return instance;
			}

			public static PlayerResult Deserialize( byte[] buffer )
			{
				PlayerResult instance = new PlayerResult();
				using ( var ms = new System.IO.MemoryStream( buffer ) )
				{
					Deserialize( ms, instance );
				}
				return instance;
			}

			public static PlayerResult Deserialize( byte[] buffer, PlayerResult instance )
			{
				using ( var ms = new System.IO.MemoryStream( buffer ) )
				{
					Deserialize( ms, instance );
				}
				return instance;
			}

			public static PlayerResult Deserialize( System.IO.Stream stream, PlayerResult instance )
			{
				// Created here so that ReadField can add to it; a reused instance appends new
				// drops after its old ones.
				if ( instance.TreasureDrops == null )
					instance.TreasureDrops = new global::System.Collections.Generic.List<TreasureDrop>();
				int keyByte;
				// Reads until the end of the stream, so the buffer must hold exactly this one message.
				while ( ( keyByte = stream.ReadByte() ) != -1 )
				{
					ReadField( stream, keyByte, instance );
				}
				return instance;
			}

			public static PlayerResult DeserializeLengthDelimited( System.IO.Stream stream, PlayerResult instance )
			{
				long limit = ProtocolParser.ReadUInt32( stream );
				limit += stream.Position;
				return ReadUntil( stream, limit, instance );
			}

			public static PlayerResult DeserializeLength( System.IO.Stream stream, int length, PlayerResult instance )
			{
				long limit = stream.Position + length;
				return ReadUntil( stream, limit, instance );
			}

			private static PlayerResult ReadUntil( System.IO.Stream stream, long limit, PlayerResult instance )
			{
				if ( instance.TreasureDrops == null )
					instance.TreasureDrops = new global::System.Collections.Generic.List<TreasureDrop>();
				while ( stream.Position < limit )
				{
					int keyByte = stream.ReadByte();
					if ( keyByte == -1 )
						throw new System.IO.EndOfStreamException();
					ReadField( stream, keyByte, instance );
				}

				if ( stream.Position != limit )
					throw new ProtocolBufferException( "Read past max limit" );
				return instance;
			}

			private static void ReadField( System.IO.Stream stream, int keyByte, PlayerResult instance )
			{
				Key key = ProtocolParser.ReadKey( (byte)keyByte, stream );
				switch ( key.Field )
				{
					// Field id 0 means the stream is out of step.
					case 0:
						throw new ProtocolBufferException( "Invalid field id: 0, something went wrong in the stream" );
					case 1:
						if ( key.WireType != Wire.Varint )
							break;
						// Read as long, unlike the int PlayerId in PBBaseInfo, so all 64 bits of
						// the varint are kept.
						instance.PlayerId = (long)ProtocolParser.ReadUInt64( stream );
						return;
					case 2:
						if ( key.WireType != Wire.LengthDelimited )
							break;
						// The child reads its own length prefix and stops exactly at its end, so
						// this loop resumes at the next key.
						instance.TreasureDrops.Add( TreasureDrop.DeserializeLengthDelimited( stream ) );
						return;
				}
				// Unknown fields, or known ones with another wire type, are skipped.
				ProtocolParser.SkipKey( stream, key );
			}

			public static void Serialize( System.IO.Stream stream, PlayerResult instance )
			{
				// TreasureDrop.Serialize pops its own stream, which cannot be this one, since this
				// one stays off the stack until the Push below.
				System.IO.MemoryStream scratch = ProtocolParser.Stack.Pop();
				stream.WriteByte( 8 );
				ProtocolParser.WriteUInt64( stream, (ulong)instance.PlayerId );
				if ( instance.TreasureDrops != null )
				{
					foreach ( var item in instance.TreasureDrops )
					{
						stream.WriteByte( 18 );
						// Reset for each item, so the length written next covers this drop only.
						scratch.SetLength( 0 );
						TreasureDrop.Serialize( scratch, item );
						// The length goes before the bytes, matching what
						// TreasureDrop.DeserializeLengthDelimited reads first.
						ProtocolParser.WriteUInt32( stream, (uint)scratch.Length );
						// GetBuffer returns the backing array, which can be longer than the data,
						// so the count comes from scratch.Length.
						stream.Write( scratch.GetBuffer(), 0, (int)scratch.Length );
					}
				}
				// Returned after the last item, once nothing else writes into it.
				ProtocolParser.Stack.Push( scratch );
			}

			public static byte[] SerializeToBytes( PlayerResult instance )
			{
				using ( var ms = new System.IO.MemoryStream() )
				{
					Serialize( ms, instance );
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited( System.IO.Stream stream, PlayerResult instance )
			{
				byte[] data = SerializeToBytes( instance );
				ProtocolParser.WriteUInt32( stream, (uint)data.Length );
				stream.Write( data, 0, data.Length );
			}

			public long PlayerId { get; set; } // Field 1
			public global::System.Collections.Generic.List<TreasureDrop> TreasureDrops { get; set; } // Field 2
		}

		public PBBattleResultResp()
		{
		}

		public static PBBattleResultResp Deserialize( System.IO.Stream stream )
		{
			PBBattleResultResp instance = new PBBattleResultResp();
			Deserialize( stream, instance );
			return instance;
		}

		public static PBBattleResultResp DeserializeLengthDelimited( System.IO.Stream stream )
		{
			PBBattleResultResp instance = new PBBattleResultResp();
			DeserializeLengthDelimited( stream, instance );
			return instance;
		}

		public static PBBattleResultResp DeserializeLength( System.IO.Stream stream, int length )
		{
			PBBattleResultResp instance = new PBBattleResultResp();
			DeserializeLength( stream, length, instance );
			return instance;
		}

		public static PBBattleResultResp Deserialize( byte[] buffer )
		{
			PBBattleResultResp instance = new PBBattleResultResp();
			using ( var ms = new System.IO.MemoryStream( buffer ) )
			{
				Deserialize( ms, instance );
			}
			return instance;
		}

		public static PBBattleResultResp Deserialize( byte[] buffer, PBBattleResultResp instance )
		{
			using ( var ms = new System.IO.MemoryStream( buffer ) )
			{
				Deserialize( ms, instance );
			}
			return instance;
		}

		public static PBBattleResultResp Deserialize( System.IO.Stream stream, PBBattleResultResp instance )
		{
			// Same role as in the nested types: ReadField adds to this list, and a reused instance
			// appends after its old entries.
			if ( instance.PlayerResults == null )
				instance.PlayerResults = new global::System.Collections.Generic.List<PlayerResult>();
			int keyByte;
			// Reads until the end of the stream, so the buffer must hold exactly this one message.
			while ( ( keyByte = stream.ReadByte() ) != -1 )
			{
				ReadField( stream, keyByte, instance );
			}
			return instance;
		}

		public static PBBattleResultResp DeserializeLengthDelimited( System.IO.Stream stream, PBBattleResultResp instance )
		{
			long limit = ProtocolParser.ReadUInt32( stream );
			limit += stream.Position;
			return ReadUntil( stream, limit, instance );
		}

		public static PBBattleResultResp DeserializeLength( System.IO.Stream stream, int length, PBBattleResultResp instance )
		{
			long limit = stream.Position + length;
			return ReadUntil( stream, limit, instance );
		}

		private static PBBattleResultResp ReadUntil( System.IO.Stream stream, long limit, PBBattleResultResp instance )
		{
			if ( instance.PlayerResults == null )
				instance.PlayerResults = new global::System.Collections.Generic.List<PlayerResult>();
			while ( stream.Position < limit )
			{
				int keyByte = stream.ReadByte();
				if ( keyByte == -1 )
					throw new System.IO.EndOfStreamException();
				ReadField( stream, keyByte, instance );
			}

			if ( stream.Position != limit )
				throw new ProtocolBufferException( "Read past max limit" );
			return instance;
		}

		private static void ReadField( System.IO.Stream stream, int keyByte, PBBattleResultResp instance )
		{
			Key key = ProtocolParser.ReadKey( (byte)keyByte, stream );
			switch ( key.Field )
			{
				// Field id 0 means the stream is out of step.
				case 0:
					throw new ProtocolBufferException( "Invalid field id: 0, something went wrong in the stream" );
				case 1:
					if ( key.WireType != Wire.Varint )
						break;
					// The value is cast without a range check, so a number such as 2 is stored as
					// a Status with no named member.
					instance.status = (Status)ProtocolParser.ReadUInt64( stream );
					return;
				case 2:
					if ( key.WireType != Wire.LengthDelimited )
						break;
					// Each field-2 entry is one player; the entries are added in wire order.
					instance.PlayerResults.Add( PlayerResult.DeserializeLengthDelimited( stream ) );
					return;
			}
			// Unknown fields, or known ones with another wire type, are skipped.
			ProtocolParser.SkipKey( stream, key );
		}

		public static void Serialize( System.IO.Stream stream, PBBattleResultResp instance )
		{
			System.IO.MemoryStream scratch = ProtocolParser.Stack.Pop();
			stream.WriteByte( 8 );
			// status is always written, so a SUCCESS reply still begins with the bytes 8, 0.
			ProtocolParser.WriteUInt64( stream, (ulong)instance.status );
			if ( instance.PlayerResults != null )
			{
				foreach ( var item in instance.PlayerResults )
				{
					// Each PlayerResult becomes its own field-2 entry, so the list order survives
					// a round trip.
					stream.WriteByte( 18 );
					scratch.SetLength( 0 );
					PlayerResult.Serialize( scratch, item );
					ProtocolParser.WriteUInt32( stream, (uint)scratch.Length );
					stream.Write( scratch.GetBuffer(), 0, (int)scratch.Length );
				}
			}
			ProtocolParser.Stack.Push( scratch );
		}

		public static byte[] SerializeToBytes( PBBattleResultResp instance )
		{
			using ( var ms = new System.IO.MemoryStream() )
			{
				Serialize( ms, instance );
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited( System.IO.Stream stream, PBBattleResultResp instance )
		{
			// The prefix equals the exact size, so the reading side's ReadUntil ends on this
			// message's last byte.
			byte[] data = SerializeToBytes( instance );
			ProtocolParser.WriteUInt32( stream, (uint)data.Length );
			stream.Write( data, 0, data.Length );
		}

		public Status status { get; set; } // Field 1
		public global::System.Collections.Generic.List<PlayerResult> PlayerResults { get; set; } // Field 2

		public enum CommandNo
		{
			COMMAND_NO = 30101,
		}

		public override uint CmdNo
		{
			get
			{
				// Gives the fixed number from CommandNo as unsigned, here 30101.
				return (uint)CommandNo.COMMAND_NO;
			}
		}

		public override byte[] Serializer()
		{
			using ( var ms = new System.IO.MemoryStream() )
			{
				Serialize( ms, this );
				// MemoryStream.ToArray still works after Close.
				ms.Close();
				return ms.ToArray();
			}
		}

		public override object Deserializer( byte[] i_Buffer )
		{
			// Reads into this object, so PlayerResults from earlier calls stay and the new ones
			// are appended.
			return Deserialize( i_Buffer, this );
		}

		public override string GetDesc()
		{
			// Only status is shown; player results and drops are left out of the text.
			return "status: " + status;
		}
	}
}
