/*
 * Declares the data properties of the player-info message and connects it to the PBBase message
 * interface through a fixed command number, byte conversion and a readable text dump. Serializer
 * and Deserializer call the Serialize and Deserialize(byte[], instance) methods of the same
 * partial class, so the wire format is defined entirely there. GetDesc only reads the properties
 * and adds a section for each part that passes its check.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Pb
{
	[Serializable]
	public partial class PBUSPlayerInfo : PBBase
	{
		#region Get
		// Get. player id.
		public long PlayerId{ get; set; }
		
		// Get. exp.
		public int Exp{ get; set; }
		
		// Get. medal.
		public int Medal{ get; set; }
		
		// Get. battle result.
		public PBUSPlayerInfo.BattleResultMessage BattleResult{ get; set; }
		
		// Get. story history.
		public PBUSPlayerInfo.StoryHistoryMessage StoryHistory{ get; set; }
		
		// Get. used weapon ids.
		public List<long> UseWeaponIds{ get; set; }
		
		// Get. used boost items id.
		public List<PBUSPlayerInfo.BoostItemInfo> UseBoostItemIds{ get; set; }
		
		// Get. game stat
		public PBUSPlayerInfo.GameStats GameStat{ get; set; }
		
		// Get. game rule id.
		public int GameRuleId{ get; set; }
		
		// Get. respawn info list
		public List<PBUSPlayerInfo.RespawnInfo> RespawnInfoList{ get; set; }
		#endregion
		#region 
		public enum CommandNo
		{
			COMMAND_NO = 600320,
		}
		
		/// <summary>
		/// Reports the fixed command number from CommandNo, cast to uint, to the PBBase side.
		/// </summary>
		public override uint CmdNo
		{
			get { return (uint)CommandNo.COMMAND_NO; }
		}
		#endregion
		
		/// <summary>
		/// Can throw ArgumentNullException from Serialize when BattleResult, GameStat or
		/// BattleResult.RoomName is null.
		/// </summary>
		public override byte[] Serializer()
		{
			using (System.IO.MemoryStream a_memStream = new System.IO.MemoryStream ())
			{
                Serialize (a_memStream, this);
				// MemoryStream.ToArray still returns the written bytes after Close, so closing
				// before the copy does not lose data.
				a_memStream.Close ();
                return a_memStream.ToArray();
			}
		}
	
		/// <summary>
		/// Deserializes into this same object and returns it. A reused instance keeps any fields
		/// the buffer does not contain, and its lists gain the new elements after the old ones.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer)
		{
			return Deserialize (i_Buffer, this);
		}
	
		/// <summary>
		/// Builds a multi-line debug string. The first line holds PlayerID, Exp and Medal, and
		/// later sections are added only when their parts pass the checks below.
		/// </summary>
		public override string GetDesc()
		{
			StringBuilder a_Builder = new StringBuilder ();
			a_Builder
				.Append("PlayerID: " + PlayerId)
				.Append(" Exp: " + Exp)
				.Append(" Medal: " + Medal)
			;
			// The battle section starts on a new line. The weapon and booster lists that follow
			// are appended to that line, or to the first line when the battle section is left out.
			if(BattleResult.IsValid())
			{
				a_Builder.Append("\n");
				a_Builder
					.Append("[Battle] Result: " + BattleResult.result)
					.Append(" CharaID: " + BattleResult.CharacterId)
					.Append(" Top: " + BattleResult.IsScoreTop)
				;
			}
			if(UseWeaponIds.HasContents())
			{
				// Joins the ids with commas; ids 5 and 7 give " UsedWeapon: 5,7".
				List<string> strList = UseWeaponIds.ConvertAll(i => i.ToString());
				a_Builder.Append(" UsedWeapon: " + string.Join(",", strList.ToArray()));
			}
			if(UseBoostItemIds.HasContents())
			{
				// Each booster prints as ItemId*Num, so item 101 with Num 3 and item 102 with Num
				// 1 give "101*3,102*1".
				List<string> strList = UseBoostItemIds.ConvertAll(i => i.ItemId + "*" + i.Num);
				a_Builder.Append(" UsedBooster: " + string.Join(",", strList.ToArray()));
			}
			if(StoryHistory.IsValid())
			{
				a_Builder.Append("\n");
				a_Builder.Append("[Story] StoryID: " + StoryHistory.StoryId);
				a_Builder.Append(" ClearTime: " + StoryHistory.ClearTime);
				// The list must also have at least one element, so an empty OpenCharacterId adds
				// nothing to the story line.
				if(StoryHistory.OpenCharacterId.IsValid() && StoryHistory.OpenCharacterId.Count > 0)
				{
					List<string> strList = StoryHistory.OpenCharacterId.ConvertAll(i=> i.ToString());
					a_Builder.Append(" OpenCharaID: " + string.Join(",", strList.ToArray()));
				}
			}
			// No line break comes before [Stats], so it continues whatever line was written last.
			// Deaths, downs, rescues, item uses, player kills, and field-object kills and repairs
			// are printed. ScoreTotal, HeadQuarterDamage, StealthUseCount and the MatchWinCount
			// group are not printed.
			if(GameStat.IsValid())
			{
				a_Builder.Append("[Stats] Death: " + GameStat.DeathCount);
				a_Builder.Append(" PDown: " + GameStat.PlayerDownCount);
				a_Builder.Append(" PRescue: " + GameStat.PlayerRescueCount);
				a_Builder.Append("\n");
				a_Builder.Append(" MineUse: " + GameStat.MineUseCount);
				a_Builder.Append(" MedicKitUse: " + GameStat.MedicKitUseCount);
				a_Builder.Append(" RepairmUse: " + GameStat.RepairSystemUseCount);
				a_Builder.Append("\n");
				a_Builder.Append(" PKCWeaponUnknown: " + GameStat.PlayerKillCountWeaponUnknown);
				a_Builder.Append(" PKCWeaponAssaultRifle: " + GameStat.PlayerKillCountWeaponAssaultRifle);
				a_Builder.Append(" PKCWeaponShotgun: " + GameStat.PlayerKillCountWeaponShotgun);
				a_Builder.Append(" PKCWeaponHandgun: " + GameStat.PlayerKillCountWeaponHandgun);
				a_Builder.Append(" PKCWeaponRocketLauncher: " + GameStat.PlayerKillCountWeaponRocketLauncher);
				a_Builder.Append(" PKCWeaponHandGrenade: " + GameStat.PlayerKillCountWeaponHandGrenade);
				a_Builder.Append(" PKCWeaponGrenadeLauncher: " + GameStat.PlayerKillCountWeaponGrenadeLauncher);
				a_Builder.Append(" PKCWeaponSniperRifle: " + GameStat.PlayerKillCountWeaponSniperRifle);
				a_Builder.Append(" PKCWeaponSubmachineGun: " + GameStat.PlayerKillCountWeaponSubmachineGun);
				a_Builder.Append(" PKCWeaponEtc: " + GameStat.PlayerKillCountWeaponEtc);
				a_Builder.Append(" PKCHeadShot: " + GameStat.PlayerKillCountHeadShot);
				a_Builder.Append(" PKCMine: " + GameStat.PlayerKillCountMine);
				a_Builder.Append(" PKCStealth: " + GameStat.PlayerKillCountStealth);
				a_Builder.Append(" PKCContinuous: " + GameStat.PlayerKillCountContinuous);
				a_Builder.Append("\n");
				a_Builder.Append(" FOKCUnknown: " + GameStat.FieldObjectKillCountTypeUnknown);
				a_Builder.Append(" FOKCSupplyBox: " + GameStat.FieldObjectKillCountTypeSupplyBox);
				a_Builder.Append(" FOKCRadar: " + GameStat.FieldObjectKillCountTypeRadar);
				a_Builder.Append(" FOKCLowCover: " + GameStat.FieldObjectKillCountTypeLowCover);
				a_Builder.Append(" FOKCHighCover: " + GameStat.FieldObjectKillCountTypeHighCover);
				a_Builder.Append(" FOKCHeight: " + GameStat.FieldObjectKillCountTypeHeight);
				a_Builder.Append(" FOKCJammer: " + GameStat.FieldObjectKillCountTypeJammer);
				a_Builder.Append(" FOKCDecoy: " + GameStat.FieldObjectKillCountTypeDecoy);
				a_Builder.Append(" FOKCStandardTurret: " + GameStat.FieldObjectKillCountTypeStandardTurret);
				a_Builder.Append(" FOKCLockonTurret: " + GameStat.FieldObjectKillCountTypeLockonTurret);
				a_Builder.Append(" FOKCMortar: " + GameStat.FieldObjectKillCountTypeMortar);
				a_Builder.Append(" FOKCTrophy: " + GameStat.FieldObjectKillCountTypeTrophy);
				a_Builder.Append(" FOKCTrap: " + GameStat.FieldObjectKillCountTypeTrap);
				a_Builder.Append(" FOKCSpawnPoint: " + GameStat.FieldObjectKillCountTypeSpawnPoint);
				a_Builder.Append(" FOKCHeadquarters: " + GameStat.FieldObjectKillCountTypeHeadquarters);
				a_Builder.Append(" FOKCBattery: " + GameStat.FieldObjectKillCountTypeBattery);
				a_Builder.Append("\n");
				a_Builder.Append(" FORCUnknown: " + GameStat.FieldObjectRepairCountTypeUnknown);
				a_Builder.Append(" FORCSupplyBox: " + GameStat.FieldObjectRepairCountTypeSupplyBox);
				a_Builder.Append(" FORCRadar: " + GameStat.FieldObjectRepairCountTypeRadar);
				a_Builder.Append(" FORCLowCover: " + GameStat.FieldObjectRepairCountTypeLowCover);
				a_Builder.Append(" FORCHighCover: " + GameStat.FieldObjectRepairCountTypeHighCover);
				a_Builder.Append(" FORCHeight: " + GameStat.FieldObjectRepairCountTypeHeight);
				a_Builder.Append(" FORCJammer: " + GameStat.FieldObjectRepairCountTypeJammer);
				a_Builder.Append(" FORCDecoy: " + GameStat.FieldObjectRepairCountTypeDecoy);
				a_Builder.Append(" FORCStandardTurret: " + GameStat.FieldObjectRepairCountTypeStandardTurret);
				a_Builder.Append(" FORCLockonTurret: " + GameStat.FieldObjectRepairCountTypeLockonTurret);
				a_Builder.Append(" FORCMortar: " + GameStat.FieldObjectRepairCountTypeMortar);
				a_Builder.Append(" FORCTrophy: " + GameStat.FieldObjectRepairCountTypeTrophy);
				a_Builder.Append(" FORCTrap: " + GameStat.FieldObjectRepairCountTypeTrap);
				a_Builder.Append(" FORCSpawnPoint: " + GameStat.FieldObjectRepairCountTypeSpawnPoint);
				a_Builder.Append(" FORCHeadquarters: " + GameStat.FieldObjectRepairCountTypeHeadquarters);
				a_Builder.Append(" FORCBattery: " + GameStat.FieldObjectRepairCountTypeBattery);
				a_Builder.Append("\n");
			}
			
			return a_Builder.ToString ();
		}
	}
}
