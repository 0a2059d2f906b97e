/*
 * Encodes and decodes a small message carrying a tutorial progress value and a weapon id as two
 * varint fields in the protocol buffer wire format. Every reader passes each key byte to
 * ReadField, either until the stream ends or, through ReadUntil, until a computed byte limit.
 * Serialize writes both fields on every call. The PBBase overrides expose this as byte arrays plus
 * a fixed command number.
 */
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
	[global::System.Serializable]
	public class PBUpdateTutorial : PBBase
	{
		public PBUpdateTutorial()
		{
		}

		/// <summary>
		/// Sets only TutorialStatus; ServiceWeaponId stays 0 and is still sent.
		/// </summary>
		public PBUpdateTutorial( int i_Step )
		{
			TutorialStatus = i_Step;
		}

		public static PBUpdateTutorial Deserialize( System.IO.Stream stream )
		{
			PBUpdateTutorial result = new PBUpdateTutorial();
			Deserialize( stream, result );
			return result;
		}

		public static PBUpdateTutorial DeserializeLengthDelimited( System.IO.Stream stream )
		{
			PBUpdateTutorial result = new PBUpdateTutorial();
			DeserializeLengthDelimited( stream, result );
			return result;
		}

		public static PBUpdateTutorial DeserializeLength( System.IO.Stream stream, int length )
		{
			PBUpdateTutorial result = new PBUpdateTutorial();
			DeserializeLength( stream, length, result );
			return result;
		}

		public static PBUpdateTutorial Deserialize( byte[] buffer )
		{
			PBUpdateTutorial result = new PBUpdateTutorial();
			using ( var ms = new System.IO.MemoryStream( buffer ) )
			{
				Deserialize( ms, result );
			}
			return result;
		}

		/// <summary>
		/// Decodes into an existing instance, so a field absent from buffer keeps its previous
		/// value.
		/// </summary>
		public static PBUpdateTutorial Deserialize( byte[] buffer, PBUpdateTutorial instance )
		{
			using ( var ms = new System.IO.MemoryStream( buffer ) )
			{
				Deserialize( ms, instance );
			}
			return instance;
		}

		public static PBUpdateTutorial Deserialize( System.IO.Stream stream, PBUpdateTutorial instance )
		{
			int keyByte;
			while ( ( keyByte = stream.ReadByte() ) != -1 )
			{
				ReadField( stream, keyByte, instance );
			}
			return instance;
		}

		public static PBUpdateTutorial DeserializeLengthDelimited( System.IO.Stream stream, PBUpdateTutorial instance )
		{
			// The varint prefix gives the byte count, and adding the position after it yields the
			// absolute end: for example, a prefix of 3 whose read ends at position 4 gives limit
			// 7.
			long limit = ProtocolParser.ReadUInt32( stream );
			limit += stream.Position;
			return ReadUntil( stream, limit, instance );
		}

		public static PBUpdateTutorial DeserializeLength( System.IO.Stream stream, int length, PBUpdateTutorial instance )
		{
			long limit = stream.Position + length;
			return ReadUntil( stream, limit, instance );
		}

		private static PBUpdateTutorial ReadUntil( System.IO.Stream stream, long limit, PBUpdateTutorial instance )
		{
			while ( stream.Position < limit )
			{
				int keyByte = stream.ReadByte();
				if ( keyByte == -1 )
					throw new System.IO.EndOfStreamException();
				ReadField( stream, keyByte, instance );
			}

			// Position past limit means the last field overran the declared length.
			if ( stream.Position != limit )
				throw new ProtocolBufferException( "Read past max limit" );
			return instance;
		}

		private static void ReadField( System.IO.Stream stream, int keyByte, PBUpdateTutorial instance )
		{
			// 8 and 16 are fields 1 and 2 with the varint wire type ((field << 3) | 0). Any other
			// key is skipped by its wire type unless its field number is 0.
			switch ( keyByte )
			{
				case 8:
					instance.TutorialStatus = (int)ProtocolParser.ReadUInt64( stream );
					break;
				case 16:
					instance.ServiceWeaponId = (int)ProtocolParser.ReadUInt64( stream );
					break;
				default:
					Key key = ProtocolParser.ReadKey( (byte)keyByte, stream );
					if ( key.Field == 0 )
						throw new ProtocolBufferException( "Invalid field id: 0, something went wrong in the stream" );
					ProtocolParser.SkipKey( stream, key );
					break;
			}
		}

		public static void Serialize( System.IO.Stream stream, PBUpdateTutorial instance )
		{
			System.IO.MemoryStream scratch = ProtocolParser.Stack.Pop();
			stream.WriteByte( 8 );
			// A negative int sign-extends to a large ulong: for example, -1 becomes
			// 0xFFFFFFFFFFFFFFFF and takes ten varint bytes, and ReadField truncates it back to
			// -1.
			ProtocolParser.WriteUInt64( stream, (ulong)instance.TutorialStatus );
			stream.WriteByte( 16 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.ServiceWeaponId );
			ProtocolParser.Stack.Push( scratch );
		}

		public static byte[] SerializeToBytes( PBUpdateTutorial instance )
		{
			using ( var ms = new System.IO.MemoryStream() )
			{
				Serialize( ms, instance );
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited( System.IO.Stream stream, PBUpdateTutorial instance )
		{
			byte[] data = SerializeToBytes( instance );
			ProtocolParser.WriteUInt32( stream, (uint)data.Length );
			stream.Write( data, 0, data.Length );
		}

		public int TutorialStatus { get; set; }

		public int ServiceWeaponId { get; set; }

		public override uint CmdNo
		{
			get
			{
				return (uint)CommandNo.COMMAND_NO;
			}
		}

		public override byte[] Serializer()
		{
			using ( var m = new System.IO.MemoryStream() )
			{
				Serialize( m, this );
				m.Close();
				return m.ToArray();
			}
		}

		/// <summary>
		/// Reuses this object as the target, so any field the buffer lacks keeps its current value.
		/// </summary>
		public override object Deserializer( byte[] i_Buffer )
		{
			return Deserialize( i_Buffer, this );
		}

		public override string GetDesc()
		{
			return "Progress: " + TutorialStatus + "  weapon id == " + ServiceWeaponId;
		}

        public enum CommandNo
        {
            COMMAND_NO = 101120,
        }
    }
}
