/*
 * Reads and writes the PBBaseInfo header as protocol buffer bytes. Every Deserialize variant ends
 * in ReadField, which handles one key at a time. The plain variants read to the end of the stream.
 * The others go through ReadUntil, which stops at a byte limit taken from a length prefix or from
 * a given length. Serialize writes the fields in number order, and each key byte is the field
 * number times eight plus the wire type. Serializer and Deserializer are the PBBase overrides that
 * route through these static methods.
 */
using SilentOrbit.ProtocolBuffers;
using System.Text;

namespace Pb
{
	/// <summary>
	/// Header of every request (form field "send"): the device, the player, the client versions and the command number of the body in "send2".
	/// </summary>
	[global::System.Serializable]
	public class PBBaseInfo : PBBase
	{
		public PBBaseInfo()
		{
		}

		public static PBBaseInfo Deserialize( System.IO.Stream stream )
		{
			PBBaseInfo instance = new PBBaseInfo();
			// Because the instance is new, any field missing from the stream keeps its default:
			// null strings and zero numbers.
			Deserialize( stream, instance );
			return instance;
		}

		public static PBBaseInfo DeserializeLengthDelimited( System.IO.Stream stream )
		{
			PBBaseInfo instance = new PBBaseInfo();
			DeserializeLengthDelimited( stream, instance );
			return instance;
		}

		public static PBBaseInfo DeserializeLength( System.IO.Stream stream, int length )
		{
			PBBaseInfo instance = new PBBaseInfo();
			DeserializeLength( stream, length, instance );
			return instance;
		}

		public static PBBaseInfo Deserialize( byte[] buffer )
		{
			PBBaseInfo instance = new PBBaseInfo();
			using ( var ms = new System.IO.MemoryStream( buffer ) )
			{
				Deserialize( ms, instance );
			}
			return instance;
		}

		public static PBBaseInfo Deserialize( byte[] buffer, PBBaseInfo instance )
		{
			// Fields missing from buffer keep the values instance already had, so reusing one
			// object across messages can mix old and new data.
			using ( var ms = new System.IO.MemoryStream( buffer ) )
			{
				Deserialize( ms, instance );
			}
			return instance;
		}

		public static PBBaseInfo Deserialize( System.IO.Stream stream, PBBaseInfo instance )
		{
			int keyByte;
			// Reads until the end of the stream, so the buffer must hold exactly this one message.
			while ( ( keyByte = stream.ReadByte() ) != -1 )
			{
				ReadField( stream, keyByte, instance );
			}
			return instance;
		}

		public static PBBaseInfo DeserializeLengthDelimited( System.IO.Stream stream, PBBaseInfo instance )
		{
			// The prefix counts only the bytes after itself: a prefix of 5 read at position 0
			// leaves the stream at 1, so the limit is 6.
			long limit = ProtocolParser.ReadUInt32( stream );
			limit += stream.Position;
			return ReadUntil( stream, limit, instance );
		}

		public static PBBaseInfo DeserializeLength( System.IO.Stream stream, int length, PBBaseInfo instance )
		{
			long limit = stream.Position + length;
			return ReadUntil( stream, limit, instance );
		}

		private static PBBaseInfo ReadUntil( System.IO.Stream stream, long limit, PBBaseInfo instance )
		{
			while ( stream.Position < limit )
			{
				int keyByte = stream.ReadByte();
				if ( keyByte == -1 )
					throw new System.IO.EndOfStreamException();
				ReadField( stream, keyByte, instance );
			}

			// Reached when the last field's data ran past the limit, for example a string whose
			// length goes beyond the declared message size.
			if ( stream.Position != limit )
				throw new ProtocolBufferException( "Read past max limit" );
			return instance;
		}

		private static void ReadField( System.IO.Stream stream, int keyByte, PBBaseInfo instance )
		{
			// The caller has already consumed the first key byte, so it is passed in, and ReadKey
			// turns it into field number and wire type.
			Key key = ProtocolParser.ReadKey( (byte)keyByte, stream );
			switch ( key.Field )
			{
				// Field id 0 means the stream is out of step.
				case 0:
					throw new ProtocolBufferException( "Invalid field id: 0, something went wrong in the stream" );
				case 1:
					if ( key.WireType != Wire.LengthDelimited )
						break;
					instance.Uiid = ProtocolParser.ReadString( stream );
					return;
				case 2:
					if ( key.WireType != Wire.Varint )
						break;
					// The varint comes back as 64 bits and is truncated to int; a negative value
					// such as -1, which Serialize sends as ten bytes, reads back unchanged.
					instance.PlayerId = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 3:
					if ( key.WireType != Wire.LengthDelimited )
						break;
					instance.Version = ProtocolParser.ReadString( stream );
					return;
				case 4:
					if ( key.WireType != Wire.Varint )
						break;
					instance.ResourceVersion = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 5:
					if ( key.WireType != Wire.Varint )
						break;
					instance.commandNo = (int)ProtocolParser.ReadUInt64( stream );
					return;
			}
			// Unknown fields, or known ones with another wire type, are skipped.
			ProtocolParser.SkipKey( stream, key );
		}

		public static void Serialize( System.IO.Stream stream, PBBaseInfo instance )
		{
			System.IO.MemoryStream scratch = ProtocolParser.Stack.Pop();
			if ( instance.Uiid != null )
			{
				// 10 is field 1 with wire type 2 (1*8+2); a null string is left out entirely, and
				// a reader that finds no field 1 leaves Uiid null.
				stream.WriteByte( 10 );
				ProtocolParser.WriteBytes( stream, Encoding.UTF8.GetBytes( instance.Uiid ) );
			}
			// Numeric fields are written even when zero, so every message carries PlayerId,
			// ResourceVersion and commandNo; 16 is 2*8+0.
			stream.WriteByte( 16 );
			// A negative int is sign-extended to ulong, so it takes ten bytes on the wire.
			ProtocolParser.WriteUInt64( stream, (ulong)instance.PlayerId );
			if ( instance.Version != null )
			{
				stream.WriteByte( 26 );
				ProtocolParser.WriteBytes( stream, Encoding.UTF8.GetBytes( instance.Version ) );
			}
			stream.WriteByte( 32 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.ResourceVersion );
			stream.WriteByte( 40 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.commandNo );
			ProtocolParser.Stack.Push( scratch );
		}

		public static byte[] SerializeToBytes( PBBaseInfo instance )
		{
			using ( var ms = new System.IO.MemoryStream() )
			{
				Serialize( ms, instance );
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited( System.IO.Stream stream, PBBaseInfo instance )
		{
			byte[] data = SerializeToBytes( instance );
			// The prefix is the exact serialized size, so DeserializeLengthDelimited on the
			// reading side stops at this message's last byte.
			ProtocolParser.WriteUInt32( stream, (uint)data.Length );
			stream.Write( data, 0, data.Length );
		}

		public string Uiid { get; set; } // Field 1
		public int PlayerId { get; set; } // Field 2
		public string Version { get; set; } // Field 3
		public int ResourceVersion { get; set; } // Field 4
		public int commandNo { get; set; } // Field 5

		public override byte[] Serializer()
		{
			using ( var ms = new System.IO.MemoryStream() )
			{
				Serialize( ms, this );
				// MemoryStream.ToArray still works after Close, so the bytes are returned intact.
				ms.Close();
				return ms.ToArray();
			}
		}

		public override object Deserializer( byte[] i_Buffer )
		{
			// Reads into this object, so any field absent from i_Buffer keeps its current value.
			return Deserialize( i_Buffer, this );
		}

		public override string GetDesc()
		{
			// A null Uiid or Version prints as an empty string in this text.
			return "Uiid: " + Uiid + " " + "PlayerId: " + PlayerId + " " + "Version: " + Version + " " + "ResourceVersion: " + ResourceVersion + " " + "commandNo: " + commandNo;
		}
	}
}
