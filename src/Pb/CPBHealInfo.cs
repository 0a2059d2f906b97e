/*
 * Converts heal events between the SHealInfo struct used by game code and a three-field
 * protocol-buffer message. Set copies from the struct and turns the instigator object into its
 * network id; Get reverses this by looking the id up again. The PBBase overrides Serializer and
 * Deserializer route through the static Serialize and Deserialize methods. Those methods write and
 * read key 8 (field 1, varint), key 16 (field 2, varint) and key 29 (field 3, fixed 32-bit float).
 * The Deserialize families differ only in where they stop: at the end of the stream, at a varint
 * length prefix, or at a length the caller gives.
 */
using System;

namespace Pb
{
	[global::System.Serializable]
	public class CPBHealInfo : PBBase
	{
		/// <summary>
		/// A fresh instance starts from Clear, so an instigator id that is missing from incoming
		/// data reads as -1 rather than 0.
		/// </summary>
		public CPBHealInfo () {
			Clear ();
		}

		public CPBHealInfo (ref SHealInfo i_Info)
		{
			Set (ref i_Info);
		}

		public static CPBHealInfo Deserialize(global::System.IO.Stream stream)
		{
			var instance = new CPBHealInfo();
			Deserialize(stream, instance);
			return instance;
		}

		public static CPBHealInfo DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new CPBHealInfo();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static CPBHealInfo DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new CPBHealInfo();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static CPBHealInfo Deserialize(byte[] buffer)
		{
			var instance = new CPBHealInfo();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static CPBHealInfo Deserialize(byte[] buffer, CPBHealInfo instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static CPBHealInfo Deserialize(global::System.IO.Stream stream, CPBHealInfo instance)
		{
			var br = new global::System.IO.BinaryReader(stream);
			while (true)
			{
				// Plain Deserialize reads until the stream ends, so the stream must hold exactly
				// one message; when several messages share a stream, use the length-delimited
				// form.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
					// Key bytes are (field << 3) | wire type, so 8 is field 1 as a varint. A
					// negative id is written as a 10-byte varint and still comes back as the same
					// int, because the cast keeps the low 32 bits; -1 round-trips to -1.
					case 8:
						instance.instigatorNetworkId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.healType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					// 29 is field 3 with wire type 5, a 4-byte little-endian float, which
					// BinaryReader.ReadSingle reads directly.
					case 29:
						instance.addHealth = br.ReadSingle();
						continue;

					default:
						// Any key that is not one of the single bytes above, including multi-byte
						// keys, is decoded in full here and its value is skipped, so unknown
						// fields are tolerated; only field number 0 is rejected.
						global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static CPBHealInfo DeserializeLengthDelimited(global::System.IO.Stream stream, CPBHealInfo instance)
		{
			var br = new global::System.IO.BinaryReader(stream);
			// C# evaluates the left operand first, so the length varint is consumed before
			// Position is read, and limit marks the end of the payload after the prefix. The
			// stream must support Position.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					// Landing exactly on the limit ends the message; overshooting means a field
					// value ran across the boundary.
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}

				int keyByte = stream.ReadByte();
				// Unlike plain Deserialize, running out of data before the limit is an error here.
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();

				switch (keyByte)
				{
					case 8:
						instance.instigatorNetworkId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.healType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 29:
						instance.addHealth = br.ReadSingle();
						continue;

					default:
						global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static CPBHealInfo DeserializeLength(global::System.IO.Stream stream, int length, CPBHealInfo instance)
		{
			var br = new global::System.IO.BinaryReader(stream);
			// The caller supplies the payload length instead of it being read from the stream.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();

				switch (keyByte)
				{
					case 8:
						instance.instigatorNetworkId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.healType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 29:
						instance.addHealth = br.ReadSingle();
						continue;

					default:
						global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static void Serialize(global::System.IO.Stream stream, CPBHealInfo instance)
		{
			var bw = new global::System.IO.BinaryWriter(stream);
			var imsg = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

			// All three fields are written even when they are zero. For id 5 and type 2 the output
			// is 08 05 10 02 1D followed by 4 float bytes, 9 bytes in all; an id of -1 alone takes
			// 10 varint bytes.
			stream.WriteByte(8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.instigatorNetworkId);


			stream.WriteByte(16);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.healType);

			stream.WriteByte(29);
			bw.Write(instance.addHealth);

			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(imsg);
		}

		public static byte[] SerializeToBytes(CPBHealInfo instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(global::System.IO.Stream stream, CPBHealInfo instance)
		{
			// The message is built in memory first, because its byte length must be known before
			// the varint prefix is written.
			byte[] data = CPBHealInfo.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

		public int instigatorNetworkId { get; set; }

		public int healType { get; set; }

		public float addHealth { get; set; }

		public override byte[] Serializer()
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, this);
				// MemoryStream.ToArray still returns the contents after Close.
				ms.Close ();
				return ms.ToArray();
			}
		}
		public override System.Object Deserializer(byte[] i_Buffer)
		{
			// Reads into this instance, so fields absent from the buffer keep their current values
			// instead of being reset.
			return Deserialize(i_Buffer, this);
		}

		public void Clear () {
			instigatorNetworkId = -1;
			healType = 0;
			addHealth = 0;
		}

		public void Set (ref SHealInfo i_Info)
		{
			// A missing instigator is encoded as -1, the same value Clear uses.
			instigatorNetworkId = i_Info.instigator != null ? i_Info.instigator.GetNetworkID () : -1;
			healType = (int)i_Info.eHealType;
			addHealth = i_Info.fAddHealth;
		}

		public void Get (out SHealInfo o_Info)
		{
            o_Info.instigator = CNetworkManager.FindGameObject(instigatorNetworkId);
            // The pawn is looked up only when an instigator object was returned; otherwise it is
            // null.
            o_Info.instigatorPawn = o_Info.instigator != null ? o_Info.instigator.GetComponent<APawn>() : null;
			// The enum is restored by a plain cast, so any number yields an EHealType value
			// without a check.
			o_Info.eHealType = (EHealType)healType;
			o_Info.fAddHealth = addHealth;
		}
	}

}
