/*
 * Encodes and decodes, in the protocol-buffers wire format, a PBBase message that carries one
 * integer character id and a repeated list of nested Material entries, each holding two integers.
 * Decoding reads key bytes one at a time and dispatches on them: field 1 is a varint, field 2 is a
 * length-prefixed Material, and unknown fields are skipped. Encoding writes the character id
 * first, then each Material with its byte length before it. Encoding borrows a scratch
 * MemoryStream from ProtocolParser.Stack and returns it at the end, and Material's own encoder
 * does the same. The Serializer/Deserializer overrides route PBBase callers into these static
 * routines.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.Text;

using Pb;

namespace Pb {
    [System.Serializable]
    public class PBCharacterReinforce : PBBase {
		/// <summary>
		/// Treats everything left in the stream as one message and reads until ReadByte reports the
		/// end, so the stream must hold nothing after this message.
		/// </summary>
		public static PBCharacterReinforce Deserialize(System.IO.Stream stream) {
			PBCharacterReinforce instance = new PBCharacterReinforce();
			Deserialize(stream, instance);
			return instance;
		}
		
		
		/// <summary>
		/// Expects a varint byte count before the message body and stops at that count, so several
		/// messages can follow each other in one stream.
		/// </summary>
		public static PBCharacterReinforce DeserializeLengthDelimited(Stream stream) {
			PBCharacterReinforce instance = new PBCharacterReinforce();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Like DeserializeLengthDelimited, except the caller supplies the body length and no
		/// prefix is read from the stream.
		/// </summary>
		public static PBCharacterReinforce DeserializeLength(Stream stream, int length) {
			PBCharacterReinforce instance = new PBCharacterReinforce();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBCharacterReinforce Deserialize(byte[] buffer) {
			PBCharacterReinforce instance = new PBCharacterReinforce();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Fills the given instance instead of a new one, so a field that is absent from the buffer
		/// keeps the value the instance already had.
		/// </summary>
		public static PBCharacterReinforce Deserialize(byte[] buffer, PBCharacterReinforce instance) {
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBCharacterReinforce Deserialize(Stream stream, PBCharacterReinforce instance) {
			// The list is created only when null and is never cleared, so decoding into an
			// instance that already has materials appends to them.
			if(instance.Materials == null)
				instance.Materials = new List<PBCharacterReinforce.Material>();
			while (true)
			{
				// A return of -1 here is the normal end of the message, not an error, because this
				// overload has no length limit.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					default:
						// Key bytes that don't match a case go here, including keys for field
						// numbers 16 and above, which need more than one byte; ReadKey reads any
						// remaining key bytes from the stream.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						// Field number 0 is not allowed in the wire format, so it signals a
						// corrupt or misaligned stream.
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					// Key byte 8 is field 1 with varint wire type (1 << 3 | 0); the 64-bit value
					// is cast down to int, keeping only its low 32 bits.
					case 8:
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					// Key byte 18 is field 2 with length-delimited wire type (2 << 3 | 2); each
					// occurrence adds one Material, which reads its own length prefix.
					case 18:
						instance.Materials.Add(PBCharacterReinforce.Material.DeserializeLengthDelimited(stream));
						continue;
				}
			}
			
			
			
			return instance;
		}
		
		public static PBCharacterReinforce DeserializeLengthDelimited(Stream stream, PBCharacterReinforce instance) {
			if(instance.Materials == null)
				instance.Materials = new List<PBCharacterReinforce.Material>();
			// The prefix counts body bytes only, so adding the current Position, taken after the
			// prefix has been read, gives the absolute offset where this message ends; the stream
			// must support Position.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit){
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.Materials.Add(PBCharacterReinforce.Material.DeserializeLengthDelimited(stream));
						continue;
				}
			}
			// A field that crossed the end offset leaves Position beyond the limit, and that
			// mismatch is reported rather than ignored.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			
			
			return instance;
		}
		
		public static PBCharacterReinforce DeserializeLength(Stream stream, int length, PBCharacterReinforce instance) {
			if(instance.Materials == null)
				instance.Materials = new List<PBCharacterReinforce.Material>();
			long limit = stream.Position + length;
			while (stream.Position < limit){
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if(field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
						instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.Materials.Add(PBCharacterReinforce.Material.DeserializeLengthDelimited(stream));
						continue;
				}
			}
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			
			
			return instance;
		}
		
		
		
		/// <summary>
		/// Always writes CharacterId, even when it is 0. For example, CharacterId 7 with one
		/// Material (ChipId 5, Num 3) produces 08 07 12 04 08 05 10 03: key 8, value 7, key 18,
		/// length 4, then the four Material bytes.
		/// </summary>
		public static void Serialize(Stream stream, PBCharacterReinforce instance) {
			// The scratch stream stays popped while Material.Serialize runs, and that method pops
			// its own, so the two never share one stream.
			MemoryStream msTemp = ProtocolParser.Stack.Pop();
			
			
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacterId);
			if(instance.Materials != null) {
				foreach(PBCharacterReinforce.Material item in instance.Materials){
					stream.WriteByte(18);
					// Resetting the length before each item keeps the bytes of the previous
					// Material out of the length and the copy.
					msTemp.SetLength(0);
					PBCharacterReinforce.Material.Serialize(msTemp, item);
					uint t_size = (uint)msTemp.Length;
					ProtocolParser.WriteUInt32(stream, t_size);
					// GetBuffer exposes the whole internal array, which can be larger than the
					// data, so only t_size bytes are copied.
					stream.Write(msTemp.GetBuffer(), 0, (int)t_size);
				}
			}
			// Returns the scratch stream to the shared pool so later Serialize calls can reuse it.
			ProtocolParser.Stack.Push(msTemp);
		}
		
		public static byte[]  SerializeToBytes(PBCharacterReinforce instance) {
			using (var ms = new System.IO.MemoryStream()) {
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Encodes into a separate array first, because the length prefix has to be written before
		/// the body.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PBCharacterReinforce instance) {
			byte[] data = PBCharacterReinforce.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
        public enum CommandNo
        {
            COMMAND_NO = 90410,
        }

		public int CharacterId { get; set; }

		/// <summary>
		/// May be null; Serialize then writes no field 2 entries, and the Deserialize methods
		/// replace null with an empty list.
		/// </summary>
		public System.Collections.Generic.List<PBCharacterReinforce.Material> Materials { get; set; }

        /// <summary>
        /// 协议号
        /// </summary>
        public override UInt32 CmdNo { get { return (UInt32)CommandNo.COMMAND_NO; } }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public override byte[] Serializer()
        {
            // ToArray still returns the written bytes after a MemoryStream is closed, so calling
            // Close first does not empty the result.
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, this);
                ms.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="i_Buffer"></param>
        /// <returns></returns>
        public override object Deserializer(byte[] i_Buffer)
        {
            // Decodes into this object, so CharacterId and existing materials carry over unless
            // the buffer overrides or appends to them.
            return PBCharacterReinforce.Deserialize(i_Buffer, this);
        }

        /// <summary>
        /// 获取返回的信息
        /// </summary>
        public override string GetDesc()
        {
            System.Text.StringBuilder t_builder = new System.Text.StringBuilder();
            t_builder.Append("status: " + CharacterId).Append("\n");
            return t_builder.ToString();
        }
		
		/// <summary>
		/// Nested message with two varint fields: key 8 is ChipId (field 1) and key 16 is Num
		/// (field 2, 2 &lt;&lt; 3 | 0).
		/// </summary>
		[System.Serializable]
		public class Material {
			public static Material Deserialize(System.IO.Stream stream) {
				Material instance = new Material();
				Deserialize(stream, instance);
				return instance;
			}
			
			
			public static Material DeserializeLengthDelimited(Stream stream) {
				Material instance = new Material();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}
			
			public static Material DeserializeLength(Stream stream, int length) {
				Material instance = new Material();
				DeserializeLength(stream, length, instance);
				return instance;
			}
			
			public static Material Deserialize(byte[] buffer) {
				Material instance = new Material();
				using (var ms = new System.IO.MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			public static Material Deserialize(byte[] buffer, Material instance) {
				using (var ms = new System.IO.MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			/// <summary>
			/// Reads to the end of the stream, so it is only suitable when the stream holds a
			/// single Material; the outer class uses the length-delimited form instead.
			/// </summary>
			public static Material Deserialize(Stream stream, Material instance) {
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					
					switch (keyByte)
					{
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							
							ProtocolParser.SkipKey(stream, key);
							continue;
						case 8:
							instance.ChipId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.Num = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					}
				}
				
				
				
				return instance;
			}
			
			public static Material DeserializeLengthDelimited(Stream stream, Material instance) {
				// This is the method the outer class calls for each field-2 entry; its prefix is
				// the t_size that the outer Serialize writes.
				long limit = ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;
				while (stream.Position < limit){
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					
					switch (keyByte)
					{
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							
							ProtocolParser.SkipKey(stream, key);
							continue;
						case 8:
							instance.ChipId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.Num = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					}
				}
				if (stream.Position != limit)
					throw new ProtocolBufferException("Read past max limit");
				
				
				return instance;
			}
			
			public static Material DeserializeLength(Stream stream, int length, Material instance) {
				long limit = stream.Position + length;
				while (stream.Position < limit){
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					
					switch (keyByte)
					{
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if(field == 0)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							
							ProtocolParser.SkipKey(stream, key);
							continue;
						case 8:
							instance.ChipId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.Num = (int)ProtocolParser.ReadUInt64(stream);
							continue;
					}
				}
				if (stream.Position != limit)
					throw new ProtocolBufferException("Read past max limit");
				
				
				return instance;
			}
			
			
			
			/// <summary>
			/// Writes both fields on every call, so ChipId 5 and Num 3 become 08 05 10 03. A
			/// negative value is cast to ulong by sign extension and takes ten varint bytes.
			/// </summary>
			public static void Serialize(Stream stream, Material instance) {
				MemoryStream msTemp = ProtocolParser.Stack.Pop();
				
				
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.ChipId);
				
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
				ProtocolParser.Stack.Push(msTemp);
			}
			
			public static byte[]  SerializeToBytes(Material instance) {
				using (var ms = new System.IO.MemoryStream()) {
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			public static void SerializeLengthDelimited(Stream stream, Material instance) {
				byte[] data = Material.SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
			
			public int ChipId { get; set; }

			public int Num { get; set; }
		}

    }
}
