/*
 * Reads and writes a message with no declared fields in the protocol buffers wire format on top of
 * PBBase. Every read path hands each key to ReadField. ReadField throws on field id 0 and skips
 * everything else, so whatever the sender includes is consumed and dropped. The length-based
 * readers stop at a computed limit and check that they end exactly there. Serialize writes
 * nothing, so every serialized form is empty apart from a length prefix.
 */
using SilentOrbit.ProtocolBuffers;
using System.Text;

namespace Pb
{
	/// <summary>
	/// A mission task entry; no fields are read by the client.
	/// </summary>
	[global::System.Serializable]
	public class QuestTask : PBBase
	{
		public QuestTask()
		{
		}

		public static QuestTask Deserialize( System.IO.Stream stream )
		{
			QuestTask instance = new QuestTask();
			Deserialize( stream, instance );
			return instance;
		}

		public static QuestTask DeserializeLengthDelimited( System.IO.Stream stream )
		{
			QuestTask instance = new QuestTask();
			DeserializeLengthDelimited( stream, instance );
			return instance;
		}

		public static QuestTask DeserializeLength( System.IO.Stream stream, int length )
		{
			QuestTask instance = new QuestTask();
			DeserializeLength( stream, length, instance );
			return instance;
		}

		public static QuestTask Deserialize( byte[] buffer )
		{
			QuestTask instance = new QuestTask();
			using ( var ms = new System.IO.MemoryStream( buffer ) )
			{
				Deserialize( ms, instance );
			}
			return instance;
		}

		public static QuestTask Deserialize( byte[] buffer, QuestTask instance )
		{
			using ( var ms = new System.IO.MemoryStream( buffer ) )
			{
				Deserialize( ms, instance );
			}
			return instance;
		}

		/// <summary>
		/// An empty stream returns the instance unchanged.
		/// </summary>
		public static QuestTask Deserialize( System.IO.Stream stream, QuestTask instance )
		{
			int keyByte;
			// Reads until the end of the stream, so the buffer must hold exactly this one message.
			while ( ( keyByte = stream.ReadByte() ) != -1 )
			{
				ReadField( stream, keyByte, instance );
			}
			return instance;
		}

		public static QuestTask DeserializeLengthDelimited( System.IO.Stream stream, QuestTask instance )
		{
			// For example, a prefix of 3 read at position 0 leaves Position at 1 and limit at 4,
			// so exactly three bytes of skipped fields are consumed.
			long limit = ProtocolParser.ReadUInt32( stream );
			limit += stream.Position;
			return ReadUntil( stream, limit, instance );
		}

		public static QuestTask DeserializeLength( System.IO.Stream stream, int length, QuestTask instance )
		{
			long limit = stream.Position + length;
			return ReadUntil( stream, limit, instance );
		}

		/// <summary>
		/// Needs a stream that reports Position, and throws EndOfStreamException if the data stops
		/// short of limit.
		/// </summary>
		private static QuestTask ReadUntil( System.IO.Stream stream, long limit, QuestTask instance )
		{
			while ( stream.Position < limit )
			{
				int keyByte = stream.ReadByte();
				if ( keyByte == -1 )
					throw new System.IO.EndOfStreamException();
				ReadField( stream, keyByte, instance );
			}

			// A skipped field that ran over limit is caught here.
			if ( stream.Position != limit )
				throw new ProtocolBufferException( "Read past max limit" );
			return instance;
		}

		private static void ReadField( System.IO.Stream stream, int keyByte, QuestTask instance )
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

		/// <summary>
		/// Takes a scratch stream from ProtocolParser.Stack and returns it at once; no bytes reach
		/// stream.
		/// </summary>
		public static void Serialize( System.IO.Stream stream, QuestTask instance )
		{
			System.IO.MemoryStream scratch = ProtocolParser.Stack.Pop();
			ProtocolParser.Stack.Push( scratch );
		}

		public static byte[] SerializeToBytes( QuestTask instance )
		{
			using ( var ms = new System.IO.MemoryStream() )
			{
				Serialize( ms, instance );
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited( System.IO.Stream stream, QuestTask instance )
		{
			// data is always empty, so this writes only a single zero length byte.
			byte[] data = SerializeToBytes( instance );
			ProtocolParser.WriteUInt32( stream, (uint)data.Length );
			stream.Write( data, 0, data.Length );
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
			// Decodes into this instance, keeping nothing from the buffer, and returns it.
			return Deserialize( i_Buffer, this );
		}

		public override string GetDesc()
		{
			return NO_PARAM;
		}
	}
}
