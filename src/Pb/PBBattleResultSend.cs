/*
 * Encodes a battle outcome as a protocol-buffers message with one varint field, field 1, and
 * decodes it back. Each Deserialize overload leads to one of three loops. One reads to end of
 * stream, one reads a length prefix and stops at that many bytes, and one stops after a length the
 * caller gives. Each loop stores result on key byte 8 and skips any other field. Serialize writes
 * the single field, and the byte, length-prefixed and PBBase wrappers all call it.
 */
using System;

namespace Pb{
	
	
	[global::System.Serializable]
	public class PBBattleResultSend : PBBase
	{
		/// <summary>
		/// Values start at 1, so a new instance holds 0. That value matches no member, yet
		/// Serialize still writes it.
		/// </summary>
		public enum Result {
			WIN = 1,
			LOSE = 2,
			DRAW = 3,
		}
		
		public PBBattleResultSend () {
		}
		
		public PBBattleResultSend(Result i_Result)
		{
			this.result = i_Result;
		}
		
		public Result result { get; set; }
		public static PBBattleResultSend Deserialize(System.IO.Stream stream)
		{
			PBBattleResultSend instance = new PBBattleResultSend();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBBattleResultSend DeserializeLengthDelimited(System.IO.Stream stream)
		{
			PBBattleResultSend instance = new PBBattleResultSend();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBBattleResultSend DeserializeLength(System.IO.Stream stream, int length)
		{
			PBBattleResultSend instance = new PBBattleResultSend();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBBattleResultSend Deserialize(byte[] buffer)
		{
			PBBattleResultSend instance = new PBBattleResultSend();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Fills the given instance instead of a new one, so if the buffer lacks field 1, result
		/// keeps its earlier value.
		/// </summary>
		public static PBBattleResultSend Deserialize(byte[] buffer, PBBattleResultSend instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBBattleResultSend Deserialize(System.IO.Stream stream, PBBattleResultSend instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				// End of stream is the normal stop here, so an empty buffer leaves result
				// unchanged.
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
					// 8 is the key for field 1 with varint wire type (1 << 3 | 0). The decoded
					// number is cast to Result without checking it against the declared members.
					case 8:
						instance.result = (Result) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						// A field number of 0 is never valid, so it is treated as a corrupt
						// stream; any other unknown field is skipped.
						if(key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}


			return instance;
		}

		public static PBBattleResultSend DeserializeLengthDelimited(System.IO.Stream stream, PBBattleResultSend instance)
		{
			// The prefix gives the body's byte count, and adding the position after it gives the
			// absolute end. Example: prefix 02 at offset 0 leaves position 1, so limit is 3, and
			// the body 08 01 ends the loop exactly at 3.
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;

			while (true)
			{
				// Landing exactly on limit ends the message; overshooting means a field ran past
				// the boundary.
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
						
						instance.result = (Result) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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

		public static PBBattleResultSend DeserializeLength(System.IO.Stream stream, int length, PBBattleResultSend instance)
		{
			// Same bounded loop, but the caller supplies the body length and no prefix is read.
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
						
						instance.result = (Result) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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

		public static void Serialize(System.IO.Stream stream, PBBattleResultSend instance)
		{
		    var msField1 = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// The field is always written; WIN (1) encodes as 08 01.
			stream.WriteByte(8);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.result);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField1);
		}

		public static byte[] SerializeToBytes(PBBattleResultSend instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(System.IO.Stream stream, PBBattleResultSend instance)
		{
			var data = SerializeToBytes(instance);
			// The varint length comes before the body, the framing DeserializeLengthDelimited
			// reads: WIN becomes 02 08 01.
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

		#region implemented abstract members of PBBase

		public enum CommandNo {
			COMMAND_NO = 30020,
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
				PBBattleResultSend.Serialize(ms, this);
				ms.Close();
				return ms.ToArray();
			}
		}
		public override object Deserializer (byte[] i_Buffer)
		{
			return PBBattleResultSend.Deserialize(i_Buffer, this);
		}


		#endregion
	}
	
}
