/*
 * Defines a message with no fields of its own, which the base-class hooks turn into bytes and
 * back. Reading walks the stream key by key, rejects field id 0 and skips every other field, so
 * every read mode leaves the instance unchanged. The overloads without an instance create a fresh
 * one first. Writing emits no bytes, so the length-delimited form is just a zero length prefix.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Pb {
	[global::System.Serializable]
	public class PBClanRanking : PBBase{
		public PBClanRanking (){
		}

		public static Pb.PBClanRanking Deserialize(Stream stream) {
			Pb.PBClanRanking instance = new Pb.PBClanRanking();
			Deserialize(stream, instance);
			return instance;
		}

		public static Pb.PBClanRanking DeserializeLengthDelimited(Stream stream) {
			Pb.PBClanRanking instance = new Pb.PBClanRanking();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Pb.PBClanRanking DeserializeLength(Stream stream, int length) {
			Pb.PBClanRanking instance = new Pb.PBClanRanking();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static Pb.PBClanRanking Deserialize(byte[] buffer) {
			Pb.PBClanRanking instance = new Pb.PBClanRanking();
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Pb.PBClanRanking Deserialize(byte[] buffer, Pb.PBClanRanking instance) {
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until ReadByte returns -1, so everything left in the stream is taken as one
		/// message. Each key is decoded from its first byte plus any continuation bytes, and its
		/// value is skipped according to its wire type.
		/// </summary>
		public static Pb.PBClanRanking Deserialize(Stream stream, Pb.PBClanRanking instance) {
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				var field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
				continue;

			}
			return instance;
		}

		/// <summary>
		/// The varint prefix counts bytes from the position just after it, so the stream must
		/// support Position. For example, a prefix of 3 that ends at position 1 gives a stop at 4.
		/// Landing exactly on the stop ends the loop, overshooting it throws, and reaching end of
		/// stream first throws EndOfStreamException.
		/// </summary>
		public static Pb.PBClanRanking DeserializeLengthDelimited(Stream stream, Pb.PBClanRanking instance) {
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
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				var field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
				continue;

			}
			return instance;
		}

		/// <summary>
		/// Same bounded loop as the length-delimited reader, except the caller supplies the byte
		/// count and the limit is measured from the current position.
		/// </summary>
		public static Pb.PBClanRanking DeserializeLength(Stream stream, int length, Pb.PBClanRanking instance) {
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
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				var field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
				continue;

			}
			return instance;
		}

		/// <summary>
		/// Writes nothing to the stream. The item taken from ProtocolParser.Stack is pushed
		/// straight back, so the shared stack holds the same items on return.
		/// </summary>
		public static void Serialize(Stream stream, Pb.PBClanRanking instance) {
			var msOneOf = ProtocolParser.Stack.Pop();
			ProtocolParser.Stack.Push(msOneOf);
		}

		public static byte[] SerializeToBytes(Pb.PBClanRanking instance) {
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// The body is built in a separate buffer because its length must be written ahead of it.
		/// Here the body is empty, so the output is the single byte 0.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, Pb.PBClanRanking instance) {

			var data = Pb.PBClanRanking.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

		public enum CommandNo : int{
			COMMAND_NO = 51701, 
		}

		public override uint CmdNo {
			get {
				return (uint)CommandNo.COMMAND_NO;
			}
		}

		/// <summary>
		/// A MemoryStream still returns its contents from ToArray after Close, so closing before
		/// copying loses nothing.
		/// </summary>
		public override byte[] Serializer() {
			using(var stream = new MemoryStream()) 
			{
				PBClanRanking.Serialize(stream, this);
				stream.Close ();
				return stream.ToArray();
			}
		}
		public override object Deserializer(byte[] i_Buffer) {
			return PBClanRanking.Deserialize(i_Buffer, this);
		}
	}

}
