/*
 * Checks the generated player-info message against the protobuf wire format. One test writes a
 * filled sample and reads it back field by field; the other inspects the written bytes directly.
 * Both use the same sample, and a small linear search finds byte runs whose offset depends on the
 * fields written before them.
 */
using System.Collections.Generic;
using System.Linq;
using Pb;
using Xunit;

namespace Game.Tests
{
	public class ProtocolTests
	{
		/// <summary>
		/// The values exercise several encodings: a non-ASCII name, a level above 127 that needs a
		/// two-byte varint, a float, a 64-bit date and a repeated list.
		/// </summary>
		static PBPlayerInfoResp Sample()
		{
			return new PBPlayerInfoResp
			{
				status = PBPlayerInfoResp.Status.SUCCESS,
				PlayerName = "名前テスト",
				Level = 300,
				ClanName = "clan",
				position = PBPlayerInfoResp.Position.SUB_LEADER,
				Rate = 0.75f,
				FirstConnectDate = 1700000000000L,
				StoryBattle = new PBPlayerInfoResp.StoryHistory { StoryList = new List<int> { 1, 200, 3 }, TotalPlayerKillCount = 9 },
				MultiBattle = new PBPlayerInfoResp.BattleHistory { TotalMatchWinCount = 4, TotalPlayerKillCount = 12 },
				MaxGachaTicket = 77,
			};
		}

		[Fact]
		public void PlayerInfo_WrittenByItsSerializer_ReadsBackEqual()
		{
			byte[] bytes = PBPlayerInfoResp.SerializeToBytes(Sample());
			PBPlayerInfoResp back = PBPlayerInfoResp.Deserialize(bytes);

			Assert.Equal("名前テスト", back.PlayerName);
			Assert.Equal(300, back.Level);
			Assert.Equal(PBPlayerInfoResp.Position.SUB_LEADER, back.position);
			Assert.Equal(0.75f, back.Rate);
			Assert.Equal(1700000000000L, back.FirstConnectDate);
			Assert.Equal(new[] { 1, 200, 3 }, back.StoryBattle.StoryList);
			Assert.Equal(9, back.StoryBattle.TotalPlayerKillCount);
			Assert.Equal(4, back.MultiBattle.TotalMatchWinCount);
			Assert.Equal(12, back.MultiBattle.TotalPlayerKillCount);
			Assert.Equal(77, back.MaxGachaTicket);
		}

		[Fact]
		public void PlayerInfo_BytesAreStandardProtobuf()
		{
			// The name's five characters take three UTF-8 bytes each, which gives the length 15 in
			// the first check; status is expected to be written as the varint 1.
			byte[] bytes = PBPlayerInfoResp.SerializeToBytes(Sample());
			// field 1 varint, then field 2 length-delimited UTF-8
			Assert.Equal(new byte[] { 0x08, 0x01, 0x12, 15 }, bytes.Take(4).ToArray());
			// field 3 = 300 as a two-byte varint
			int level = IndexOf(bytes, new byte[] { 0x18, 0xAC, 0x02 });
			// 300 is 0b100101100, so its low seven bits with the continuation bit give 0xAC,
			// followed by 300 >> 7 = 2. Field 26's key, 26 << 3 = 208, is above 127, so it takes
			// the two bytes 0xD0 0x01.
			Assert.True(level > 0);
			// field 12 is a fixed32 float, little-endian
			Assert.True(IndexOf(bytes, new byte[] { 0x65, 0x00, 0x00, 0x40, 0x3F }) > level);
			// field 26 takes a two-byte key
			Assert.Equal(new byte[] { 0xD0, 0x01, 77 }, bytes.Skip(bytes.Length - 3).ToArray());
		}

		/// <summary>
		/// Returns the first offset where part starts in data, or -1. The loop stops once fewer
		/// than part.Length bytes remain, so a part longer than data yields -1.
		/// </summary>
		static int IndexOf(byte[] data, byte[] part)
		{
			for (int i = 0; i + part.Length <= data.Length; i++)
			{
				if (data.Skip(i).Take(part.Length).SequenceEqual(part)) return i;
			}
			return -1;
		}
	}
}
