/*
 * Decodes and encodes a reply message in the protocol buffers wire format: a status in field 1 and
 * a repeated nested DecompItem message in field 2, each entry an id and a count. Every read path
 * first makes sure DecompItems exists, then hands each key to ReadField. ReadField dispatches on
 * field number and wire type and skips anything it does not recognise; DecompItem.ReadField fills
 * ItemId and Num the same way. On output, Serialize always writes the status, then encodes each
 * item into a scratch stream borrowed from ProtocolParser.Stack so the item's byte length can be
 * written before its body. CmdNo and GetDesc expose the message to the PBBase layer.
 */
using SilentOrbit.ProtocolBuffers;
using System.Text;

namespace Pb
{
	/// <summary>
	/// Reply to PBWeaponDecompose: the result and the materials the weapon was broken into.
	/// </summary>
	[global::System.Serializable]
	public class PBWeaponDecomposeResp : PBBase
	{
		public enum Status
		{
			SUCCESS = 0,
			ERROR_NOT_DECOMPOSE = 1,
			ERROR_ITEM_MAX_OVER = 2,
		}

		/// <summary>
		/// One material gained: its material id and count.
		/// </summary>
		[global::System.Serializable]
		public class DecompItem
		{
			public DecompItem()
			{
			}

			public static DecompItem Deserialize( System.IO.Stream stream )
			{
				DecompItem instance = new DecompItem();
				Deserialize( stream, instance );
				return instance;
			}

			public static DecompItem DeserializeLengthDelimited( System.IO.Stream stream )
			{
				DecompItem instance = new DecompItem();
				DeserializeLengthDelimited( stream, instance );
				return instance;
			}

			public static DecompItem DeserializeLength( System.IO.Stream stream, int length )
			{
				DecompItem instance = new DecompItem();
				DeserializeLength( stream, length, instance );
				return instance;
			}

			public static DecompItem Deserialize( byte[] buffer )
			{
				DecompItem instance = new DecompItem();
				using ( var ms = new System.IO.MemoryStream( buffer ) )
				{
					Deserialize( ms, instance );
				}
				return instance;
			}

			public static DecompItem Deserialize( byte[] buffer, DecompItem instance )
			{
				using ( var ms = new System.IO.MemoryStream( buffer ) )
				{
					Deserialize( ms, instance );
				}
				return instance;
			}

			/// <summary>
			/// Fields absent from the data keep their current values, so reading into a reused
			/// instance can leave an earlier ItemId or Num in place.
			/// </summary>
			public static DecompItem Deserialize( System.IO.Stream stream, DecompItem instance )
			{
				int keyByte;
				// Reads until the end of the stream, so the buffer must hold exactly this one message.
				while ( ( keyByte = stream.ReadByte() ) != -1 )
				{
					ReadField( stream, keyByte, instance );
				}
				return instance;
			}

			public static DecompItem DeserializeLengthDelimited( System.IO.Stream stream, DecompItem instance )
			{
				// Position is read after the prefix, so limit is the end of this item. For
				// example, an item prefix of 4 read at position 20 gives limit 25.
				long limit = ProtocolParser.ReadUInt32( stream );
				limit += stream.Position;
				return ReadUntil( stream, limit, instance );
			}

			public static DecompItem DeserializeLength( System.IO.Stream stream, int length, DecompItem instance )
			{
				long limit = stream.Position + length;
				return ReadUntil( stream, limit, instance );
			}

			private static DecompItem ReadUntil( System.IO.Stream stream, long limit, DecompItem instance )
			{
				// Stops at the item's own limit, so the outer message's following keys are left
				// unread for the caller.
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

			private static void ReadField( System.IO.Stream stream, int keyByte, DecompItem instance )
			{
				Key key = ProtocolParser.ReadKey( (byte)keyByte, stream );
				switch ( key.Field )
				{
					// Field id 0 means the stream is out of step.
					case 0:
						throw new ProtocolBufferException( "Invalid field id: 0, something went wrong in the stream" );
					case 1:
						// A field 1 sent with any wire type other than varint leaves the switch
						// and is skipped rather than misread; field 2 below does the same.
						if ( key.WireType != Wire.Varint )
							break;
						instance.ItemId = (int)ProtocolParser.ReadUInt64( stream );
						return;
					case 2:
						if ( key.WireType != Wire.Varint )
							break;
						instance.Num = (int)ProtocolParser.ReadUInt64( stream );
						return;
				}
				// Unknown fields, or known ones with another wire type, are skipped.
				ProtocolParser.SkipKey( stream, key );
			}

			/// <summary>
			/// Both fields are always written, zeros included. Tag byte 8 is field 1 and 16 is
			/// field 2, each (field &lt;&lt; 3) with varint wire type 0. For ItemId 5 and Num 2 the
			/// output is 08 05 10 02. The popped scratch stream is pushed back unchanged.
			/// </summary>
			public static void Serialize( System.IO.Stream stream, DecompItem instance )
			{
				System.IO.MemoryStream scratch = ProtocolParser.Stack.Pop();
				stream.WriteByte( 8 );
				ProtocolParser.WriteUInt64( stream, (ulong)instance.ItemId );
				stream.WriteByte( 16 );
				ProtocolParser.WriteUInt64( stream, (ulong)instance.Num );
				ProtocolParser.Stack.Push( scratch );
			}

			public static byte[] SerializeToBytes( DecompItem instance )
			{
				using ( var ms = new System.IO.MemoryStream() )
				{
					Serialize( ms, instance );
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited( System.IO.Stream stream, DecompItem instance )
			{
				byte[] data = SerializeToBytes( instance );
				ProtocolParser.WriteUInt32( stream, (uint)data.Length );
				stream.Write( data, 0, data.Length );
			}

			public int ItemId { get; set; } // Field 1
			public int Num { get; set; } // Field 2
		}

		public PBWeaponDecomposeResp()
		{
		}

		public static PBWeaponDecomposeResp Deserialize( System.IO.Stream stream )
		{
			PBWeaponDecomposeResp instance = new PBWeaponDecomposeResp();
			Deserialize( stream, instance );
			return instance;
		}

		public static PBWeaponDecomposeResp DeserializeLengthDelimited( System.IO.Stream stream )
		{
			PBWeaponDecomposeResp instance = new PBWeaponDecomposeResp();
			DeserializeLengthDelimited( stream, instance );
			return instance;
		}

		public static PBWeaponDecomposeResp DeserializeLength( System.IO.Stream stream, int length )
		{
			PBWeaponDecomposeResp instance = new PBWeaponDecomposeResp();
			DeserializeLength( stream, length, instance );
			return instance;
		}

		public static PBWeaponDecomposeResp Deserialize( byte[] buffer )
		{
			PBWeaponDecomposeResp instance = new PBWeaponDecomposeResp();
			using ( var ms = new System.IO.MemoryStream( buffer ) )
			{
				Deserialize( ms, instance );
			}
			return instance;
		}

		public static PBWeaponDecomposeResp Deserialize( byte[] buffer, PBWeaponDecomposeResp instance )
		{
			using ( var ms = new System.IO.MemoryStream( buffer ) )
			{
				Deserialize( ms, instance );
			}
			return instance;
		}

		public static PBWeaponDecomposeResp Deserialize( System.IO.Stream stream, PBWeaponDecomposeResp instance )
		{
			// The list is created only when null. An existing list is kept and appended to, so
			// deserializing twice into the same instance accumulates entries.
			if ( instance.DecompItems == null )
				instance.DecompItems = new global::System.Collections.Generic.List<DecompItem>();
			int keyByte;
			// Reads until the end of the stream, so the buffer must hold exactly this one message.
			while ( ( keyByte = stream.ReadByte() ) != -1 )
			{
				ReadField( stream, keyByte, instance );
			}
			return instance;
		}

		public static PBWeaponDecomposeResp DeserializeLengthDelimited( System.IO.Stream stream, PBWeaponDecomposeResp instance )
		{
			long limit = ProtocolParser.ReadUInt32( stream );
			limit += stream.Position;
			return ReadUntil( stream, limit, instance );
		}

		public static PBWeaponDecomposeResp DeserializeLength( System.IO.Stream stream, int length, PBWeaponDecomposeResp instance )
		{
			long limit = stream.Position + length;
			return ReadUntil( stream, limit, instance );
		}

		private static PBWeaponDecomposeResp ReadUntil( System.IO.Stream stream, long limit, PBWeaponDecomposeResp instance )
		{
			// The limit-based path needs the same setup, because ReadField adds to DecompItems
			// without checking for null.
			if ( instance.DecompItems == null )
				instance.DecompItems = new global::System.Collections.Generic.List<DecompItem>();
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

		private static void ReadField( System.IO.Stream stream, int keyByte, PBWeaponDecomposeResp instance )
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
					// The varint is cast with no range check, so a status outside the three
					// defined values keeps its raw number.
					instance.status = (Status)ProtocolParser.ReadUInt64( stream );
					return;
				case 2:
					if ( key.WireType != Wire.LengthDelimited )
						break;
					// Each occurrence of field 2 carries one item with its own length prefix, so
					// items are appended in wire order. The nested read stops at that prefix's
					// limit and leaves the stream on the next outer key.
					instance.DecompItems.Add( DecompItem.DeserializeLengthDelimited( stream ) );
					return;
			}
			// Unknown fields, or known ones with another wire type, are skipped.
			ProtocolParser.SkipKey( stream, key );
		}

		public static void Serialize( System.IO.Stream stream, PBWeaponDecomposeResp instance )
		{
			System.IO.MemoryStream scratch = ProtocolParser.Stack.Pop();
			// Status is written even when it is SUCCESS (0), so a reply with no items encodes as
			// 08 00.
			stream.WriteByte( 8 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.status );
			// A null list and an empty list both write no items.
			if ( instance.DecompItems != null )
			{
				foreach ( var item in instance.DecompItems )
				{
					// 18 is field 2 with the length-delimited wire type 2, that is (2 << 3) | 2.
					stream.WriteByte( 18 );
					// The scratch stream is reused for every item, so it is emptied first. The
					// item must be encoded here before its length is known.
					scratch.SetLength( 0 );
					DecompItem.Serialize( scratch, item );
					ProtocolParser.WriteUInt32( stream, (uint)scratch.Length );
					// GetBuffer returns the whole internal array, which can be longer than the
					// data, so only scratch.Length bytes are copied. An item with ItemId 5 and Num
					// 2 becomes 12 04 08 05 10 02.
					stream.Write( scratch.GetBuffer(), 0, (int)scratch.Length );
				}
			}
			// The scratch stream goes back to the shared pool after the last item.
			ProtocolParser.Stack.Push( scratch );
		}

		public static byte[] SerializeToBytes( PBWeaponDecomposeResp instance )
		{
			using ( var ms = new System.IO.MemoryStream() )
			{
				Serialize( ms, instance );
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited( System.IO.Stream stream, PBWeaponDecomposeResp instance )
		{
			byte[] data = SerializeToBytes( instance );
			ProtocolParser.WriteUInt32( stream, (uint)data.Length );
			stream.Write( data, 0, data.Length );
		}

		public Status status { get; set; } // Field 1
		/// <summary>
		/// Null until a read path creates it or the caller sets it.
		/// </summary>
		public global::System.Collections.Generic.List<DecompItem> DecompItems { get; set; } // Field 2

		public enum CommandNo
		{
			COMMAND_NO = 40211,
		}

		public override uint CmdNo
		{
			get
			{
				return (uint)CommandNo.COMMAND_NO;
			}
		}

		public override byte[] Serializer()
		{
			using ( var ms = new System.IO.MemoryStream() )
			{
				Serialize( ms, this );
				ms.Close();
				return ms.ToArray();
			}
		}

		public override object Deserializer( byte[] i_Buffer )
		{
			return Deserialize( i_Buffer, this );
		}

		public override string GetDesc()
		{
			// An enum prints as its name, for example "status: SUCCESS", or as its number when the
			// value is not defined.
			return "status: " + status;
		}
	}
}
