/*
 * Encodes and decodes a protocol-buffer response that holds a status code and a repeated list of
 * nested ticket records. It matches wire keys byte by byte against fixed values, without any
 * reflection. The three Deserialize variants differ only in where they stop: at end of stream, at
 * a varint length prefix read from the stream, or at a length the caller gives. Serialize writes
 * fields in field-number order and borrows a scratch MemoryStream from the shared
 * ProtocolParser.Stack to size each nested ticket. The PBBase overrides at the bottom route the
 * instance-level Serializer, Deserializer, CmdNo and GetDesc to these static methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
	[global::System.Serializable]
	public class PBGachaTicketsResp : PBBase
	{
		/// <summary>
		/// CmdNo returns this value, 130201, cast through int to uint.
		/// </summary>
		public enum CommandNo : int
		{
			COMMAND_NO = 130201,
		}

		/// <summary>
		/// These static factories hide the PBBase statics with new. Each one creates a fresh
		/// instance and passes it to the matching overload that fills an instance.
		/// </summary>
		public static new PBGachaTicketsResp Deserialize(Stream stream)
		{
			var instance = new PBGachaTicketsResp();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static new PBGachaTicketsResp DeserializeLengthDelimited(Stream stream)
		{
			var instance = new PBGachaTicketsResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static new PBGachaTicketsResp DeserializeLength(Stream stream, int length)
		{
			var instance = new PBGachaTicketsResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		/// <summary>
		/// Wrapping the array in a MemoryStream makes the whole array one message, because parsing
		/// stops at the array's end.
		/// </summary>
		public static new PBGachaTicketsResp Deserialize(byte[] buffer)
		{
			var instance = new PBGachaTicketsResp();
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBGachaTicketsResp Deserialize(byte[] buffer, PBGachaTicketsResp instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// The loop reads until ReadByte returns -1, so the message must be the last thing in the
		/// stream, and any trailing bytes are parsed as fields. The list is created only when it is
		/// null, so reading into a used instance appends tickets to those already there, while
		/// status is overwritten.
		/// </summary>
		public static PBGachaTicketsResp Deserialize(Stream stream, PBGachaTicketsResp instance)
		{
			if(instance.GachaTickets == null)
				instance.GachaTickets = new List<PBGachaTicketsResp.GachaTicket>();
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				// A key byte is (field << 3) | wire type. 8 is field 1 as a varint and 18 is field
				// 2 with a length prefix. If field 1 repeats, the last value wins.
				switch(keyByte)
				{
					case 8:
						// The enum cast does no range check, so numbers other than 1 and 2 are
						// stored as they are.
						instance.status = (PBGachaTicketsResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.GachaTickets.Add(PBGachaTicketsResp.GachaTicket.DeserializeLengthDelimited(stream));
						continue;
					// Any other key, including a multi-byte key for a field number above 15, is
					// decoded by ReadKey and its value is skipped.
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						// Field number 0 never occurs in valid protobuf, so a 0 here means the
						// reader has lost its place in the byte stream.
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static PBGachaTicketsResp DeserializeLengthDelimited(Stream stream, PBGachaTicketsResp instance)
		{
			if(instance.GachaTickets == null)
				instance.GachaTickets = new List<PBGachaTicketsResp.GachaTicket>();
			// The limit is the varint length prefix plus the current Position, so the stream must
			// support Position. For example, a prefix of 5 that ends at position 1 gives a limit
			// of 6, and the loop runs while Position < 6.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit+=stream.Position;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				// Here end of stream is an error, because the prefix promised more bytes than the
				// stream had.
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch(keyByte)
				{
					case 8:
						instance.status = (PBGachaTicketsResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.GachaTickets.Add(PBGachaTicketsResp.GachaTicket.DeserializeLengthDelimited(stream));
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
			// If the last field runs past the limit, Position overshoots and this throws. For
			// example, a nested ticket that ends at 7 against a limit of 6 triggers it.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		
		public static PBGachaTicketsResp DeserializeLength(Stream stream, int length, PBGachaTicketsResp instance)
		{
			if(instance.GachaTickets == null)
				instance.GachaTickets = new List<PBGachaTicketsResp.GachaTicket>();
			// This works like the length-prefixed reader, except that the caller supplies the
			// length instead of reading it from the stream.
			long limit = stream.Position + length;
			while(stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch(keyByte)
				{
					case 8:
						instance.status = (PBGachaTicketsResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.GachaTickets.Add(PBGachaTicketsResp.GachaTicket.DeserializeLengthDelimited(stream));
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
		/// The scratch stream is popped so that each ticket can be encoded before its length is
		/// known. It is pushed back at the end so later calls can reuse it. The status field is
		/// always written, even when it was never set and is 0.
		/// </summary>
		public static void Serialize(Stream stream, PBGachaTicketsResp instance)
		{
			var msField = ProtocolParser.Stack.Pop ();
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			if (instance.GachaTickets != null)
			{
				foreach (var element in instance.GachaTickets)
				{
					stream.WriteByte(18);
					// Truncating the scratch stream means each ticket's length counts only its own
					// bytes.
					msField.SetLength(0);
					PBGachaTicketsResp.GachaTicket.Serialize(msField, element);
					// GetBuffer returns the underlying array, which can be longer than Length, so
					// the write is bounded by length. For example, a 12-byte ticket is written as
					// byte 18, then varint 12, then those 12 bytes.
					uint length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length);
					stream.Write(msField.GetBuffer(), 0, (int)length);
				}
			}
			ProtocolParser.Stack.Push (msField);
		}

		public static byte[] SerializeToBytes(PBGachaTicketsResp instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// The length prefix is taken from a complete byte-array copy of the encoding.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PBGachaTicketsResp instance)
		{
			var data = SerializeToBytes (instance);
			ProtocolParser.WriteUInt32 (stream, (uint)data.Length);
			stream.Write (data, 0, data.Length);
		}
		
		public enum Status
		{
			SUCCESS = 1,
			FAILURE = 2,
		}
		
		
		
		[global::System.Serializable]
		public class GachaTicket
		{
			public GachaTicket() {}
			
			
			public static GachaTicket Deserialize(Stream stream)
			{
				var instance = new GachaTicket();
				Deserialize(stream, instance);
				return instance;
			}
			
			public static GachaTicket DeserializeLengthDelimited(Stream stream)
			{
				var instance = new GachaTicket();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}
			
			public static GachaTicket DeserializeLength(Stream stream, int length)
			{
				var instance = new GachaTicket();
				DeserializeLength(stream, length, instance);
				return instance;
			}
			
			public static GachaTicket Deserialize(byte[] buffer)
			{
				var instance = new GachaTicket();
				using(var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			public static GachaTicket Deserialize(byte[] buffer, GachaTicket instance)
			{
				using(var ms = new MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			/// <summary>
			/// Keys 8, 18, 24 and 32 are fields 1–4: TicketId, Name as a length-prefixed string,
			/// Num and LimitDate. Fields absent from the input keep their current values, which are
			/// 0 or null on a new instance.
			/// </summary>
			public static GachaTicket Deserialize(Stream stream, GachaTicket instance)
			{
				while(true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					switch(keyByte)
					{
						case 8:
							// Casting ulong to int keeps the low 32 bits, so negative values
							// round-trip. For example, -1 is written as 0xFFFFFFFFFFFFFFFF, a
							// ten-byte varint, and reads back as -1.
							instance.TicketId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.Name = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.Num = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.LimitDate = (long)ProtocolParser.ReadUInt64(stream);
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

			public static GachaTicket DeserializeLengthDelimited(Stream stream, GachaTicket instance)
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
						case 8:
							instance.TicketId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.Name = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.Num = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.LimitDate = (long)ProtocolParser.ReadUInt64(stream);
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
			
			public static GachaTicket DeserializeLength(Stream stream, int length, GachaTicket instance)
			{
				long limit = stream.Position + length;
				while(stream.Position < limit)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new EndOfStreamException();
					switch(keyByte)
					{
						case 8:
							instance.TicketId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.Name = ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.Num = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.LimitDate = (long)ProtocolParser.ReadUInt64(stream);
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
			/// All four fields are written in field order. Name must be non-null and is encoded as
			/// length-prefixed UTF-8 bytes. The numeric fields are written even when they are 0.
			/// </summary>
			public static void Serialize(Stream stream, GachaTicket instance)
			{
				var msField = ProtocolParser.Stack.Pop ();
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.TicketId);
				if(instance.Name == null)
					throw new ArgumentNullException("Name", "Required by proto specification.");
				stream.WriteByte(18);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Name));
				stream.WriteByte(24);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
				stream.WriteByte(32);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.LimitDate);
				ProtocolParser.Stack.Push (msField);
			}

			public static byte[] SerializeToBytes(GachaTicket instance)
			{
				using (var ms = new MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			public static void SerializeLengthDelimited(Stream stream, GachaTicket instance)
			{
				var data = SerializeToBytes (instance);
				ProtocolParser.WriteUInt32 (stream, (uint)data.Length);
				stream.Write (data, 0, data.Length);
			}
			
			public int TicketId { get; set; }

			public string Name { get; set; }

			public int Num { get; set; }

			public long LimitDate { get; set; }
		}

		/// <summary>
		/// Until this is set or read from input, it holds 0, which has no name in Status.
		/// </summary>
		public PBGachaTicketsResp.Status status { get; set; }

		public List<PBGachaTicketsResp.GachaTicket> GachaTickets { get; set; }

		public override uint CmdNo { get { return (int)CommandNo.COMMAND_NO; } }

		/// <summary>
		/// MemoryStream.ToArray still returns the contents after Close, so the call order here
		/// works.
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
		/// This fills and returns the current object, not a new one, so repeated calls append to
		/// GachaTickets.
		/// </summary>
		public override object Deserializer (byte[] i_Buffer)
		{
			return Deserialize (i_Buffer,this);
		}

		/// <summary>
		/// The output is one status line, followed by one line per ticket only when HasContents
		/// returns true. A null Name prints as empty text.
		/// </summary>
		public override string GetDesc ()
		{
			StringBuilder sb = new StringBuilder ();
			sb.Append ("Status: " + status);
			if (GachaTickets.HasContents ()) {
				sb.Append ("\n");
				foreach (var ticket in GachaTickets) {
					sb.Append ("TicketId: " + ticket.TicketId)
					  .Append (" Name: " + ticket.Name)
					  .Append (" Num: " + ticket.Num)
					  .Append (" LimitDate: " + ticket.LimitDate)
						.Append ("\n");
				}
			}
			return sb.ToString ();
		}
	}
}
