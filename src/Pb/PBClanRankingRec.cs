/*
 * Defines a message carrying one integer, GetRecord, sent as protobuf field 1 and converted
 * through the base-class hooks. All three readers loop over keys, read a varint into GetRecord on
 * key byte 8, and skip other fields after rejecting field id 0. If field 1 appears more than once,
 * the last value wins. Writing always emits field 1, even when it is zero, so a serialized message
 * is never empty.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace Pb {
	[global::System.Serializable]
	public class PBClanRankingRec : PBBase{
		public PBClanRankingRec (){
		}

		public static Pb.PBClanRankingRec Deserialize(Stream stream) {
			Pb.PBClanRankingRec instance = new Pb.PBClanRankingRec();
			Deserialize(stream, instance);
			return instance;
		}

		public static Pb.PBClanRankingRec DeserializeLengthDelimited(Stream stream) {
			Pb.PBClanRankingRec instance = new Pb.PBClanRankingRec();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Pb.PBClanRankingRec DeserializeLength(Stream stream, int length) {
			Pb.PBClanRankingRec instance = new Pb.PBClanRankingRec();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static Pb.PBClanRankingRec Deserialize(byte[] buffer) {
			Pb.PBClanRankingRec instance = new Pb.PBClanRankingRec();
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Pb.PBClanRankingRec Deserialize(byte[] buffer, Pb.PBClanRankingRec instance) {
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Pb.PBClanRankingRec Deserialize(Stream stream, Pb.PBClanRankingRec instance) {
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				// Key byte 8 is field 1 with wire type 0 (varint), since (1 << 3) | 0 = 8. Field 1
				// sent with any other wire type has a different key byte, so it falls to default
				// and is skipped.
				switch (keyByte)
				{
					default:
						var key = ProtocolParser.ReadKey((byte)keyByte, stream);
						var field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
						// The 64-bit varint is cast to int without an overflow check by default,
						// keeping only its low 32 bits. For example, -1 written as
						// 0xFFFFFFFFFFFFFFFF reads back as -1.
						instance.GetRecord = (int)ProtocolParser.ReadUInt64(stream);
						
						continue;
				}
			}
			return instance;
		}

		public static Pb.PBClanRankingRec DeserializeLengthDelimited(Stream stream, Pb.PBClanRankingRec instance) {
			// After the prefix is read, the loop stops exactly at the computed end. It throws on
			// overshoot or on reaching end of stream early.
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (true)
			{
				if (stream.Position == length)
					break;
				if (stream.Position > length)
					throw new ProtocolBufferException("Read past max limit");
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					default:
						var key = ProtocolParser.ReadKey((byte)keyByte, stream);
						var field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
						instance.GetRecord = (int)ProtocolParser.ReadUInt64(stream);
						
						continue;
				}
			}
			return instance;
		}

		public static Pb.PBClanRankingRec DeserializeLength(Stream stream, int length, Pb.PBClanRankingRec instance) {
			// The limit is the current position plus the caller's byte count; there is no prefix
			// to read.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position == limit)
					break;
				if (stream.Position > limit)
					throw new ProtocolBufferException("Read past max limit");
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					default:
						var key = ProtocolParser.ReadKey((byte)keyByte, stream);
						var field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
						instance.GetRecord = (int)ProtocolParser.ReadUInt64(stream);
						
						continue;
				}
			}
			return instance;
		}

		/// <summary>
		/// Writes key byte 8 and then the value as a varint. For example, GetRecord 5 gives bytes
		/// 08 05 and 0 gives 08 00. The int is sign-extended to ulong, so a negative value takes
		/// ten bytes.
		/// </summary>
		public static void Serialize(Stream stream, Pb.PBClanRankingRec instance) {
			var msOneOf = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.GetRecord);
			ProtocolParser.Stack.Push(msOneOf);
		}

		public static byte[] SerializeToBytes(Pb.PBClanRankingRec instance) {
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, Pb.PBClanRankingRec instance) {

			// The body is serialized first so that its length can be written as the prefix. For
			// example, body 08 05 becomes 02 08 05.
			var data = Pb.PBClanRankingRec.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		public int GetRecord {get;set;}
		public enum CommandNo : int{
			COMMAND_NO = 51901, 
		}

		public override uint CmdNo {
			get {
				return (uint)CommandNo.COMMAND_NO;
			}
		}

		public override byte[] Serializer() {
			using(var stream = new MemoryStream()) 
			{
				PBClanRankingRec.Serialize(stream, this);
				stream.Close ();
				return stream.ToArray();
			}
		}
		public override object Deserializer(byte[] i_Buffer) {
			// Reads into this existing instance, so if the buffer lacks field 1, GetRecord keeps
			// its previous value.
			return PBClanRankingRec.Deserialize(i_Buffer, this);
		}
	}

}
