/*
 * Reads and writes a stamina-recovery response as protocol buffer fields, each a varint: field 1
 * is the status, field 2 the stamina before and field 3 the stamina after. The static Deserialize
 * overloads share one loop that matches the one-byte tags 8, 16 and 24 and skips any other field.
 * They differ only in where reading stops: at end of stream, after a varint length prefix, or
 * after a length the caller gives. Serialize writes the three fields in order, and the PBBase
 * overrides Serializer, Deserializer and GetDesc work on the instance through these statics.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace  Pb
{
	[Serializable]
	public class PBStaminaRecoveryResp : PBBase
	{
        /// <summary>
        /// These are the numeric values sent as field 1. A number outside this list still casts in
        /// and is kept as a plain number, and a new instance starts at 0, which no member names.
        /// </summary>
        public  enum Status
        {
				SUCCESS  = 1,
				ERROR_STAMINA_IS_MAX = 2,
				ERROR_DONT_HAVE_RECOVERY_ITEM = 3,
				FAILURE  = 4,
		}
	
		public PBStaminaRecoveryResp()
		{
		}
		#region static methode
		public static PBStaminaRecoveryResp Deserialize(Stream stream)
		{
			PBStaminaRecoveryResp instance = new PBStaminaRecoveryResp();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBStaminaRecoveryResp DeserializeLengthDelimited(Stream stream)
		{
			PBStaminaRecoveryResp instance = new PBStaminaRecoveryResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBStaminaRecoveryResp DeserializeLength(Stream stream, int length)
		{
			PBStaminaRecoveryResp instance = new PBStaminaRecoveryResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBStaminaRecoveryResp Deserialize(byte[] buffer)
		{
			PBStaminaRecoveryResp instance = new PBStaminaRecoveryResp();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBStaminaRecoveryResp Deserialize(byte[] buffer, PBStaminaRecoveryResp instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until ReadByte returns -1, so the buffer or stream must hold exactly one message.
		/// A tag byte packs the field number and wire type, e.g. 16 = (2 &lt;&lt; 3) | 0 for field
		/// 2 as a varint. A field seen twice overwrites the earlier value.
		/// </summary>
		public static PBStaminaRecoveryResp Deserialize(Stream stream, PBStaminaRecoveryResp instance)
		{
			while (true)
			{
				int i = stream.ReadByte();
				switch (i)
				{
					case -1:
						return instance;
					case 8:
						instance.status = (Status)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.BeforeStamina = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.AfterStamina = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				// Any other tag is decoded as a full key, starting from the byte already read, and
				// its value is skipped by wire type so unknown fields don't stop parsing; field
				// number 0 is never valid.
				Key key = ProtocolParser.ReadKey((byte)i, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
		}
		
		public static PBStaminaRecoveryResp DeserializeLengthDelimited(Stream stream, PBStaminaRecoveryResp instance)
		{
			// The message is preceded by its byte count as a varint, and the limit is an absolute
			// position, so the stream must support Position.
			long length = ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// Reaching exactly the limit is the only clean exit; if a value ran past it, the
				// message and its prefix disagree and an exception is raised.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						return instance;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int i = stream.ReadByte();
				// Here, running out of data before the limit means a truncated message, unlike the
				// unbounded overload where -1 is the normal end.
				if (i == -1)
					throw new System.IO.EndOfStreamException();
				switch (i)
				{
					case 8:
						instance.status = (Status)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.BeforeStamina = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.AfterStamina = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				Key key = ProtocolParser.ReadKey((byte)i, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
		}
		
		public static PBStaminaRecoveryResp DeserializeLength(Stream stream, int length, PBStaminaRecoveryResp instance)
		{
			// Works the same as the length-delimited read, except that the caller supplies the
			// byte count instead of a prefix in the stream.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						return instance;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int i = stream.ReadByte();
				if (i == -1)
					throw new System.IO.EndOfStreamException();
				switch (i)
				{
					case 8:
						instance.status = (Status)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.BeforeStamina = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.AfterStamina = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
				Key key = ProtocolParser.ReadKey((byte)i, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
		}
		
		public static void Serialize(Stream stream, PBStaminaRecoveryResp instance)
		{
			// A buffer is taken from the shared ProtocolParser stack and pushed back at the end;
			// nothing is written into it here.
			var data = ProtocolParser.Stack.Pop();

			// All three fields are written even when zero, so the output is at least six bytes;
			// status SUCCESS, before 3 and after 5 give the bytes 8 1 16 3 24 5.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BeforeStamina);
			stream.WriteByte(24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AfterStamina);
			ProtocolParser.Stack.Push(data);
		}

		public static byte[] SerializeToBytes(PBStaminaRecoveryResp instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, PBStaminaRecoveryResp instance)
		{
			// The body is built first because its length must be written ahead of it.
			var data = SerializeToBytes(instance);

			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		#endregion
		#region properties

			
		public enum CommandNo
		{
			COMMAND_NO = 101011
		}

        public Status status { get; set; }

		public int BeforeStamina { get; set; }

		public int AfterStamina { get; set; }

		public override uint CmdNo 
		{
			get
			{
				return (uint)CommandNo.COMMAND_NO;
			}
		}

		#endregion
		#region Implement interface of PBBase

		public override byte[] Serializer() 
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, this); 
				// ToArray still returns the contents after Close.
				ms.Close();
				return ms.ToArray();
			}
		}
		
		public override object Deserializer(byte[] i_Buffer) 
		{
			// Fills this instance in place and returns it; fields absent from the buffer keep
			// their current values.
			return Deserialize(i_Buffer, this);
		}

		public override string GetDesc()
		{
			// Status SUCCESS, before 3 and after 5 give "Status: SUCCESS Before: 3 After: 5"
			// followed by a newline.
			var sb = new System.Text.StringBuilder()
							.Append("Status: " + status)
							.Append(" Before: " + BeforeStamina)
							.Append(" After: " + AfterStamina)
							.Append("\n");
			return sb.ToString();
		}
		#endregion
	}
}
