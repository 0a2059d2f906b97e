/*
 * Handles a message with no fields of its own, giving it the protocol-buffer read and write entry
 * points that every PBBase message shares, and the command number 80000. Every reading path
 * consumes the input only to step past whatever fields it contains, validating keys and skipping
 * their values, and returns an instance with no data filled in. Writing produces no payload bytes,
 * so the command number is what carries the meaning of the message.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Pb {
	[global::System.Serializable]
	public class PBBannerInformation : PBBase
	{

		public enum CommandNo
		{
			COMMAND_NO = 80000,
		}

		public PBBannerInformation () {
		}

		public static PBBannerInformation Deserialize(System.IO.Stream stream)
		{
			PBBannerInformation instance = new PBBannerInformation();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBBannerInformation DeserializeLengthDelimited(System.IO.Stream stream)
		{
			PBBannerInformation instance = new PBBannerInformation();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBBannerInformation DeserializeLength(System.IO.Stream stream, int length)
		{
			PBBannerInformation instance = new PBBannerInformation();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBBannerInformation Deserialize(byte[] buffer)
		{
			PBBannerInformation instance = new PBBannerInformation();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBBannerInformation Deserialize(byte[] buffer, PBBannerInformation instance)
		{
			using(var ms =new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Each key found is decoded and its value skipped until the stream ends, so an empty
		/// buffer simply yields a new instance.
		/// </summary>
		public static PBBannerInformation Deserialize(System.IO.Stream stream, PBBannerInformation instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				// With no known fields, every key takes this path; a key whose field number is 0
				// is rejected as corrupt input.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static PBBannerInformation DeserializeLengthDelimited(System.IO.Stream stream, PBBannerInformation instance)
		{
			// end is counted from the position after the varint prefix, so a prefix of 0 returns
			// immediately with nothing read.
			long len = ProtocolParser.ReadUInt32(stream);
			long end = len + stream.Position;
			while (true)
			{
				if (stream.Position >= end)
				{
					if (stream.Position == end)
					break;
					else
					throw new ProtocolBufferException("Read past max limit");
				}

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();

				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static PBBannerInformation DeserializeLength(System.IO.Stream stream, int length, PBBannerInformation instance)
		{
			// The caller gives the length without any prefix; overshooting end throws, and so does
			// running out of stream before it.
			long end = length + stream.Position;
			while (true)
			{
				if (stream.Position >= end)
				{
					if (stream.Position == end)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}


		
		public static void Serialize(System.IO.Stream stream, PBBannerInformation instance)
		{
			// Takes an item from the shared ProtocolParser stack and puts it straight back, since
			// no field is written in between.
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(PBBannerInformation instance)
		{
			using (var ms = new MemoryStream ())
			{
				Serialize (ms, instance);
				// The array is always empty because Serialize writes nothing.
				return ms.ToArray ();
			}
		}

		public static void SerializeLengthDelimited(System.IO.Stream stream, PBBannerInformation instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			// The length prefix is 0, so the length-delimited form is the single byte 0.
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

		public override uint CmdNo
		{
			// Unlike the two age messages, the number is taken from the enum, so the two cannot
			// drift apart.
			get { return (uint)CommandNo.COMMAND_NO; }
		}

		public override byte[] Serializer()
		{
			using(var ms =new MemoryStream ())
			{
				Serialize (ms, this);
				ms.Close ();
				return ms.ToArray();
			}
		}

		public override object Deserializer(byte [] i_Buffer)
		{
			return Deserialize (i_Buffer, this);
		}
	}
}
