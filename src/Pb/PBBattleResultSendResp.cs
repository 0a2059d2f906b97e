/*
 * Carries the success or failure reply to a battle-result message as a protocol-buffers message
 * whose only field is a varint status in field 1. Decoding and encoding follow the same layout as
 * the request class. The three decode loops differ only in where they stop, and Serialize,
 * SerializeToBytes, SerializeLengthDelimited and the PBBase overrides build on one another in that
 * order. CmdNo reports 30021.
 */
using System;

namespace Pb{
	
	
	[global::System.Serializable]
	public class PBBattleResultSendResp : PBBase
	{
		/// <summary>
		/// SUCCESS is 0, the enum default, so a freshly decoded instance whose input lacks field 1
		/// reads as SUCCESS.
		/// </summary>
		public enum Status {
			SUCCESS = 0,
			FAILURE = 1,
		}
		
		public PBBattleResultSendResp () {
		}
		
		public Status status { get; set; }
		public static PBBattleResultSendResp Deserialize(System.IO.Stream stream)
		{
			PBBattleResultSendResp instance = new PBBattleResultSendResp();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBBattleResultSendResp DeserializeLengthDelimited(System.IO.Stream stream)
		{
			PBBattleResultSendResp instance = new PBBattleResultSendResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBBattleResultSendResp DeserializeLength(System.IO.Stream stream, int length)
		{
			PBBattleResultSendResp instance = new PBBattleResultSendResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBBattleResultSendResp Deserialize(byte[] buffer)
		{
			PBBattleResultSendResp instance = new PBBattleResultSendResp();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Decodes into an existing object, so status is overwritten only when field 1 is present.
		/// </summary>
		public static PBBattleResultSendResp Deserialize(byte[] buffer, PBBattleResultSendResp instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBBattleResultSendResp Deserialize(System.IO.Stream stream, PBBattleResultSendResp instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				// Reads up to end of stream, so if one buffer holds two encoded messages, the
				// later status overwrites the earlier one.
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
					case 8:
						// Any varint value is cast to Status, including numbers other than 0 and
						// 1.
						instance.status = (Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Reached for any key byte other than 8; ReadKey finishes decoding the
						// key, and SkipKey passes over its value by wire type.
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if(key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}


			return instance;
		}

		public static PBBattleResultSendResp DeserializeLengthDelimited(System.IO.Stream stream, PBBattleResultSendResp instance)
		{
			// Example: a body of 08 01 (FAILURE) is prefixed with 02, and the loop stops once
			// position reaches prefix end plus 2.
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;

			while (true)
			{
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

				int keyByte = stream.ReadByte();
				// Inside a bounded message, hitting end of stream before limit is an error rather
				// than a normal stop.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte)
				{
					case 8:
						
						instance.status = (Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if(key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}


			return instance;
		}

		public static PBBattleResultSendResp DeserializeLength(System.IO.Stream stream, int length, PBBattleResultSendResp instance)
		{
			// A length of 0 makes limit equal the current position, so the loop exits at once and
			// the instance is left unchanged.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte)
				{
					case 8:
						
						instance.status = (Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if(key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}


			return instance;
		}

		public static void Serialize(System.IO.Stream stream, PBBattleResultSendResp instance)
		{
		    var msField1 = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			// SUCCESS is still written, as 08 00, so the encoded body is never empty.
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField1);
		}

		public static byte[] SerializeToBytes(PBBattleResultSendResp instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(System.IO.Stream stream, PBBattleResultSendResp instance)
		{
			var data = SerializeToBytes(instance);
			// Length first, then body, matching what DeserializeLengthDelimited expects.
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

		#region implemented abstract members of PBBase

		public enum CommandNo {
			COMMAND_NO = 30021,
		}
		
		public override uint CmdNo {
			get {
				return (uint)CommandNo.COMMAND_NO;
			}
		}

		public override byte[] Serializer ()
		{
			using (var ms = new System.IO.MemoryStream())
			{
				PBBattleResultSendResp.Serialize(ms, this);
				// MemoryStream.ToArray still returns the written bytes after Close.
				ms.Close();
				return ms.ToArray();
			}
		}
		public override object Deserializer (byte[] i_Buffer)
		{
			// Fills this object and returns it.
			return PBBattleResultSendResp.Deserialize(i_Buffer, this);
		}


		#endregion
	}
	
}
