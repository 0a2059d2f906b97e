/*
 * Protobuf message with six int fields, all varints. Every Deserialize form (whole stream,
 * length-prefixed, fixed length, byte buffer) creates or fills an instance and sends each key to
 * ReadField. Serialize always writes all six fields, zeros included. Serializer and Deserializer
 * connect the message to PBBase, and CreateClothesIdList gathers the clothes ids that are set.
 */
using SilentOrbit.ProtocolBuffers;
using System.Text;

namespace Pb
{
	/// <summary>
	/// Instantiation data of an event (story/preview) player pawn.
	/// </summary>
	[global::System.Serializable]
	public class CPBEventPlayerPawnInstData : PBBase
	{
		public CPBEventPlayerPawnInstData()
		{
		}

		/// <summary>
		/// A null source gives all zeros through CopyFrom.
		/// </summary>
		public CPBEventPlayerPawnInstData( CPBEventPlayerPawnInstData i_Data )
		{
			CopyFrom( i_Data );
		}

		public static CPBEventPlayerPawnInstData Deserialize( System.IO.Stream stream )
		{
			CPBEventPlayerPawnInstData instance = new CPBEventPlayerPawnInstData();
			Deserialize( stream, instance );
			return instance;
		}

		public static CPBEventPlayerPawnInstData DeserializeLengthDelimited( System.IO.Stream stream )
		{
			CPBEventPlayerPawnInstData instance = new CPBEventPlayerPawnInstData();
			DeserializeLengthDelimited( stream, instance );
			return instance;
		}

		public static CPBEventPlayerPawnInstData DeserializeLength( System.IO.Stream stream, int length )
		{
			CPBEventPlayerPawnInstData instance = new CPBEventPlayerPawnInstData();
			DeserializeLength( stream, length, instance );
			return instance;
		}

		public static CPBEventPlayerPawnInstData Deserialize( byte[] buffer )
		{
			CPBEventPlayerPawnInstData instance = new CPBEventPlayerPawnInstData();
			using ( var ms = new System.IO.MemoryStream( buffer ) )
			{
				Deserialize( ms, instance );
			}
			return instance;
		}

		/// <summary>
		/// Fills an existing instance; fields missing from the buffer keep their earlier values.
		/// </summary>
		public static CPBEventPlayerPawnInstData Deserialize( byte[] buffer, CPBEventPlayerPawnInstData instance )
		{
			using ( var ms = new System.IO.MemoryStream( buffer ) )
			{
				Deserialize( ms, instance );
			}
			return instance;
		}

		public static CPBEventPlayerPawnInstData Deserialize( System.IO.Stream stream, CPBEventPlayerPawnInstData instance )
		{
			int keyByte;
			// Reads until the end of the stream, so the buffer must hold exactly this one message.
			while ( ( keyByte = stream.ReadByte() ) != -1 )
			{
				ReadField( stream, keyByte, instance );
			}
			return instance;
		}

		public static CPBEventPlayerPawnInstData DeserializeLengthDelimited( System.IO.Stream stream, CPBEventPlayerPawnInstData instance )
		{
			// The prefix counts bytes after itself. Example: position 10 after the prefix and a
			// prefix of 6 make reading stop at 16.
			long limit = ProtocolParser.ReadUInt32( stream );
			limit += stream.Position;
			return ReadUntil( stream, limit, instance );
		}

		public static CPBEventPlayerPawnInstData DeserializeLength( System.IO.Stream stream, int length, CPBEventPlayerPawnInstData instance )
		{
			// Example: position 20 and length 8 set the limit at 28.
			long limit = stream.Position + length;
			return ReadUntil( stream, limit, instance );
		}

		private static CPBEventPlayerPawnInstData ReadUntil( System.IO.Stream stream, long limit, CPBEventPlayerPawnInstData instance )
		{
			while ( stream.Position < limit )
			{
				int keyByte = stream.ReadByte();
				// Running out of stream before the limit is an error, not an empty message.
				if ( keyByte == -1 )
					throw new System.IO.EndOfStreamException();
				ReadField( stream, keyByte, instance );
			}

			// A field whose value ran past the limit leaves the position beyond it, which is
			// rejected here.
			if ( stream.Position != limit )
				throw new ProtocolBufferException( "Read past max limit" );
			return instance;
		}

		private static void ReadField( System.IO.Stream stream, int keyByte, CPBEventPlayerPawnInstData instance )
		{
			// The first key byte, already read, is passed with the stream so a key longer than one
			// byte can continue.
			Key key = ProtocolParser.ReadKey( (byte)keyByte, stream );
			switch ( key.Field )
			{
				// Field id 0 means the stream is out of step.
				case 0:
					throw new ProtocolBufferException( "Invalid field id: 0, something went wrong in the stream" );
				case 1:
					if ( key.WireType != Wire.Varint )
						break;
					// Varints are read as 64-bit and cast to int. Example: -1 written as (ulong)-1
					// reads back as -1.
					instance.charaId = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 2:
					if ( key.WireType != Wire.Varint )
						break;
					instance.charaLevel = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 3:
					if ( key.WireType != Wire.Varint )
						break;
					instance.clothesIdTops = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 4:
					if ( key.WireType != Wire.Varint )
						break;
					instance.clothesIdBottoms = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 5:
					if ( key.WireType != Wire.Varint )
						break;
					instance.clothesIdAccessory0 = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 6:
					if ( key.WireType != Wire.Varint )
						break;
					instance.clothesIdAccessory1 = (int)ProtocolParser.ReadUInt64( stream );
					return;
			}
			// Unknown fields, or known ones with another wire type, are skipped.
			ProtocolParser.SkipKey( stream, key );
		}

		public static void Serialize( System.IO.Stream stream, CPBEventPlayerPawnInstData instance )
		{
			System.IO.MemoryStream scratch = ProtocolParser.Stack.Pop();
			// Each key byte is field number times 8 plus wire type 0 (varint): 8 for field 1, up
			// to 48 for field 6.
			stream.WriteByte( 8 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.charaId );
			stream.WriteByte( 16 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.charaLevel );
			stream.WriteByte( 24 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.clothesIdTops );
			stream.WriteByte( 32 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.clothesIdBottoms );
			stream.WriteByte( 40 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.clothesIdAccessory0 );
			stream.WriteByte( 48 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.clothesIdAccessory1 );
			ProtocolParser.Stack.Push( scratch );
		}

		public static byte[] SerializeToBytes( CPBEventPlayerPawnInstData instance )
		{
			using ( var ms = new System.IO.MemoryStream() )
			{
				Serialize( ms, instance );
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited( System.IO.Stream stream, CPBEventPlayerPawnInstData instance )
		{
			// The varint length prefix followed by the bytes matches what
			// DeserializeLengthDelimited expects.
			byte[] data = SerializeToBytes( instance );
			ProtocolParser.WriteUInt32( stream, (uint)data.Length );
			stream.Write( data, 0, data.Length );
		}

		public int charaId { get; set; } // Field 1
		public int charaLevel { get; set; } // Field 2
		public int clothesIdTops { get; set; } // Field 3
		public int clothesIdBottoms { get; set; } // Field 4
		public int clothesIdAccessory0 { get; set; } // Field 5
		public int clothesIdAccessory1 { get; set; } // Field 6

		public override byte[] Serializer()
		{
			using ( var ms = new System.IO.MemoryStream() )
			{
				Serialize( ms, this );
				// ToArray still returns the contents after Close.
				ms.Close();
				return ms.ToArray();
			}
		}

		public override object Deserializer( byte[] i_Buffer )
		{
			// Fills this instance and returns it.
			return Deserialize( i_Buffer, this );
		}

		public override string GetDesc()
		{
			return "charaId: " + charaId + " " + "charaLevel: " + charaLevel + " " + "clothesIdTops: " + clothesIdTops + " " + "clothesIdBottoms: " + clothesIdBottoms + " " + "clothesIdAccessory0: " + clothesIdAccessory0 + " " + "clothesIdAccessory1: " + clothesIdAccessory1;
		}

		/// <summary>
		/// A null source clears every field.
		/// </summary>
		public void CopyFrom( CPBEventPlayerPawnInstData i_Data )
		{
			if ( i_Data == null )
			{
				Clear();
				return;
			}
			charaId = i_Data.charaId;
			charaLevel = i_Data.charaLevel;
			clothesIdTops = i_Data.clothesIdTops;
			clothesIdBottoms = i_Data.clothesIdBottoms;
			clothesIdAccessory0 = i_Data.clothesIdAccessory0;
			clothesIdAccessory1 = i_Data.clothesIdAccessory1;
		}

		public void Clear()
		{
			charaId = 0;
			charaLevel = 0;
			clothesIdTops = 0;
			clothesIdBottoms = 0;
			clothesIdAccessory0 = 0;
			clothesIdAccessory1 = 0;
		}

		/// <summary>
		/// The clothes ids that are set (non-zero), in the order tops, bottoms, accessory 0, accessory 1.
		/// </summary>
		public global::System.Collections.Generic.List<int> CreateClothesIdList()
		{
			// Example: tops 0, bottoms 5, accessory 0 empty and accessory 1 set to 9 give [5, 9].
			var list = new global::System.Collections.Generic.List<int>();
			foreach ( int id in new int[] { clothesIdTops, clothesIdBottoms, clothesIdAccessory0, clothesIdAccessory1 } )
			{
				if ( id != 0 )
					list.Add( id );
			}
			return list;
		}
	}
}
