/*
 * Reads and writes an empty request message in the protocol buffers wire format and tags it with a
 * command number for the message layer built on PBBase. Every read path hands each key to
 * ReadField. ReadField throws on field id 0 and skips every other field, so any well-formed
 * payload decodes to the same empty instance. Serialize writes no bytes. Serializer therefore
 * returns an empty array, and SerializeLengthDelimited writes only a zero length prefix.
 */
using SilentOrbit.ProtocolBuffers;
using System.Text;

namespace Pb
{
	/// <summary>
	/// Asks for the clan emblems on offer; no fields, answered by PBClanEmblemListResp (51502).
	/// </summary>
	[global::System.Serializable]
	public class PBClanEmblemList : PBBase
	{
		public PBClanEmblemList()
		{
		}

		public static PBClanEmblemList Deserialize( System.IO.Stream stream )
		{
			PBClanEmblemList instance = new PBClanEmblemList();
			Deserialize( stream, instance );
			return instance;
		}

		public static PBClanEmblemList DeserializeLengthDelimited( System.IO.Stream stream )
		{
			PBClanEmblemList instance = new PBClanEmblemList();
			DeserializeLengthDelimited( stream, instance );
			return instance;
		}

		public static PBClanEmblemList DeserializeLength( System.IO.Stream stream, int length )
		{
			PBClanEmblemList instance = new PBClanEmblemList();
			DeserializeLength( stream, length, instance );
			return instance;
		}

		/// <summary>
		/// A zero-length buffer ends the read loop at once and yields a fresh instance. A null
		/// buffer makes the MemoryStream constructor throw.
		/// </summary>
		public static PBClanEmblemList Deserialize( byte[] buffer )
		{
			PBClanEmblemList instance = new PBClanEmblemList();
			using ( var ms = new System.IO.MemoryStream( buffer ) )
			{
				Deserialize( ms, instance );
			}
			return instance;
		}

		public static PBClanEmblemList Deserialize( byte[] buffer, PBClanEmblemList instance )
		{
			using ( var ms = new System.IO.MemoryStream( buffer ) )
			{
				Deserialize( ms, instance );
			}
			return instance;
		}

		public static PBClanEmblemList Deserialize( System.IO.Stream stream, PBClanEmblemList instance )
		{
			int keyByte;
			// Reads until the end of the stream, so the buffer must hold exactly this one message.
			while ( ( keyByte = stream.ReadByte() ) != -1 )
			{
				ReadField( stream, keyByte, instance );
			}
			return instance;
		}

		public static PBClanEmblemList DeserializeLengthDelimited( System.IO.Stream stream, PBClanEmblemList instance )
		{
			// The prefix is read first, so Position already points past it and limit becomes the
			// absolute end of this message. For example, at position 10 a one-byte prefix of 5
			// leaves Position at 11 and limit at 16. The stream must support Position.
			long limit = ProtocolParser.ReadUInt32( stream );
			limit += stream.Position;
			return ReadUntil( stream, limit, instance );
		}

		public static PBClanEmblemList DeserializeLength( System.IO.Stream stream, int length, PBClanEmblemList instance )
		{
			long limit = stream.Position + length;
			return ReadUntil( stream, limit, instance );
		}

		/// <summary>
		/// Stops at limit rather than at end of stream, so messages packed back to back can be read
		/// one at a time. Running out of bytes before limit throws EndOfStreamException.
		/// </summary>
		private static PBClanEmblemList ReadUntil( System.IO.Stream stream, long limit, PBClanEmblemList instance )
		{
			while ( stream.Position < limit )
			{
				int keyByte = stream.ReadByte();
				if ( keyByte == -1 )
					throw new System.IO.EndOfStreamException();
				ReadField( stream, keyByte, instance );
			}

			// A skipped field whose length ran beyond limit leaves Position past it. That is
			// reported here instead of quietly consuming bytes of whatever follows.
			if ( stream.Position != limit )
				throw new ProtocolBufferException( "Read past max limit" );
			return instance;
		}

		private static void ReadField( System.IO.Stream stream, int keyByte, PBClanEmblemList instance )
		{
			Key key = ProtocolParser.ReadKey( (byte)keyByte, stream );
			switch ( key.Field )
			{
				// Field id 0 means the stream is out of step.
				case 0:
					throw new ProtocolBufferException( "Invalid field id: 0, something went wrong in the stream" );
			}
			// Unknown fields, or known ones with another wire type, are skipped.
			ProtocolParser.SkipKey( stream, key );
		}

		public static void Serialize( System.IO.Stream stream, PBClanEmblemList instance )
		{
			// Only takes a scratch stream from the shared ProtocolParser.Stack and puts it back;
			// with no fields, nothing is written to stream.
			System.IO.MemoryStream scratch = ProtocolParser.Stack.Pop();
			ProtocolParser.Stack.Push( scratch );
		}

		public static byte[] SerializeToBytes( PBClanEmblemList instance )
		{
			using ( var ms = new System.IO.MemoryStream() )
			{
				Serialize( ms, instance );
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited( System.IO.Stream stream, PBClanEmblemList instance )
		{
			byte[] data = SerializeToBytes( instance );
			ProtocolParser.WriteUInt32( stream, (uint)data.Length );
			stream.Write( data, 0, data.Length );
		}


		public enum CommandNo
		{
			COMMAND_NO = 51501,
		}

		/// <summary>
		/// The enum value is what the message layer sees as this request's command number.
		/// </summary>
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
				// MemoryStream.ToArray still returns the contents after Close, so closing before
				// reading the bytes is harmless.
				ms.Close();
				return ms.ToArray();
			}
		}

		public override object Deserializer( byte[] i_Buffer )
		{
			// Fills this instance in place and returns it typed as object.
			return Deserialize( i_Buffer, this );
		}

		public override string GetDesc()
		{
			return NO_PARAM;
		}
	}
}
