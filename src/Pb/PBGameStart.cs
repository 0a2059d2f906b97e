/*
 * Encodes and decodes a start message that carries a required string (Uiid), a platform enum and
 * an optional device-token string. It uses hand-matched protobuf key bytes and the same three
 * stopping rules as the other message classes: end of stream, a length prefix read from the
 * stream, or a length the caller gives. The PBBase overrides route instance calls to the static
 * methods and report command number 10000.
 */
using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
	[global::System.Serializable]
	public class PBGameStart : PBBase
	{
		public enum CommandNo : int
		{
			COMMAND_NO = 10000,
		}

		/// <summary>
		/// Platform travels as varint field 2. The enum cast on read keeps numbers other than 1 and
		/// 2 as they are.
		/// </summary>
		public enum Platform
		{
			IPHONE = 1,
			ANDROID = 2,
		}
		
		public static new PBGameStart Deserialize(Stream stream)
		{
			var instance = new PBGameStart();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static new PBGameStart DeserializeLengthDelimited(Stream stream)
		{
			var instance = new PBGameStart();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static new PBGameStart DeserializeLength(Stream stream, int length)
		{
			var instance = new PBGameStart();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static new PBGameStart Deserialize(byte[] buffer)
		{
			var instance = new PBGameStart();
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBGameStart Deserialize(byte[] buffer, PBGameStart instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Key 10 is field 1 (Uiid, length-prefixed), 16 is field 2 (platform, varint) and 26 is
		/// field 3 (Devicetoken, length-prefixed). Reading stops at end of stream, and absent
		/// fields keep their current values.
		/// </summary>
		public static PBGameStart Deserialize(Stream stream, PBGameStart instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch(keyByte)
				{
					case 10:
						instance.Uiid = ProtocolParser.ReadString(stream);
						continue;
					case 16:
						instance.platform = (PBGameStart.Platform)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.Devicetoken = ProtocolParser.ReadString(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		/// <summary>
		/// The limit is the length prefix plus Position. Ending anywhere other than exactly on the
		/// limit throws.
		/// </summary>
		public static PBGameStart DeserializeLengthDelimited(Stream stream, PBGameStart instance)
		{
			long limit = ProtocolParser.ReadUInt32(stream);
			limit+=stream.Position;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch(keyByte)
				{
					case 10:
						instance.Uiid = ProtocolParser.ReadString(stream);
						continue;
					case 16:
						instance.platform = (PBGameStart.Platform)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.Devicetoken = ProtocolParser.ReadString(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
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
		/// The caller's length bounds the read in the same way a length prefix would.
		/// </summary>
		public static PBGameStart DeserializeLength(Stream stream, int length, PBGameStart instance)
		{
			long limit = stream.Position + length;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch(keyByte)
				{
					case 10:
						instance.Uiid = ProtocolParser.ReadString(stream);
						continue;
					case 16:
						instance.platform = (PBGameStart.Platform)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.Devicetoken = ProtocolParser.ReadString(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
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
		/// Uiid is checked before any byte is written, so a null Uiid leaves the stream untouched.
		/// The platform field is always written, even as 0. Devicetoken is left out when it is
		/// null, so a reader leaves its own value as it was.
		/// </summary>
		public static void Serialize(Stream stream, PBGameStart instance)
		{
			var msField = ProtocolParser.Stack.Pop ();
			if(instance.Uiid == null)
				throw new ArgumentNullException("Uiid", "Required by proto specification.");
			stream.WriteByte(10);
			// Strings are written as length-prefixed UTF-8 bytes, which ReadString decodes on the
			// other side.
			ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Uiid));
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.platform);
			if(instance.Devicetoken != null)
			{
				stream.WriteByte(26);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Devicetoken));
			}
			ProtocolParser.Stack.Push (msField);
		}

		public static byte[] SerializeToBytes(PBGameStart instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PBGameStart instance)
		{
			var data = SerializeToBytes (instance);
			ProtocolParser.WriteUInt32 (stream, (uint)data.Length);
			stream.Write (data, 0, data.Length);
		}
		
		
		
		public string Uiid { get; set; }

		public PBGameStart.Platform platform { get; set; }

		public string Devicetoken { get; set; }

		/// <summary>
		/// The (int) cast turns 10000 into the uint that PBBase expects.
		/// </summary>
		public override uint CmdNo { get { return (int)CommandNo.COMMAND_NO; } }

		/// <summary>
		/// Close before ToArray is harmless, because a MemoryStream still returns its contents
		/// after Close.
		/// </summary>
		public override byte[] Serializer ()
		{
			using (MemoryStream stream = new MemoryStream()) 
			{
				Serialize (stream, this);
				stream.Close ();
				return stream.ToArray ();
			}
		}

		/// <summary>
		/// This fills and returns the current object instead of a new one.
		/// </summary>
		public override object Deserializer (byte[] i_Buffer)
		{
			return Deserialize (i_Buffer,this);
		}

		/// <summary>
		/// The description includes Uiid and platform but leaves out Devicetoken.
		/// </summary>
		public override string GetDesc ()
		{
			StringBuilder sb = new StringBuilder ();
			sb.Append ("UIID: " + Uiid)
			  .Append (" Platform: " + platform)
				.Append ("\n");
			return sb.ToString ();
		}
	}
}
