/*
 * Holds a battle's outcome (mode, local result and rewards, team scores, per-user results keyed by
 * user id, scene to return to) as a singleton that is created empty on first read.
 * GenerateDummyData replaces that singleton with fixed sample values. It clears every PlayerPrefs
 * entry and builds one user's result through SetupUserResult, filing it under a fixed id. It then
 * writes a matching character and level-1 weapon into the save data and hands the weapon def to
 * ResultSceneManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class CBattleResult
{
	public EGameMode gameMode;
	public EBattleResult localResult;
    public int localBeforeExp;
    public List<IReward> localRewards;
	public int scoreTeam0;
	public int scoreTeam1;

	public Dictionary<SUserId, CUserBattleResult> userResultDictionary;
    public string backScene;

    public List<CUserReplicationData.TreasureDropResult> localTreasureBoxes;

    public List<int> openCharacterIdList;

    private static CBattleResult instance;

    public bool isCoopGame = true; 

    public static CBattleResult Instance
    {
        get{
            // Lazy creation means a read of Instance never returns null; assigning null through
            // the setter just makes the next read build a new empty result.
            if (instance == null) { instance = new CBattleResult (); }
            return instance;
        }

        set{
            instance = value;
        }

    }

    //dummy user's id
    private const string DummyCharaccterID = "111111111122222222223333333333";

    public static void GenerateDummyData(CCharacterDef characterDef, CWeaponDef weapon, EBattleResult battleResult, EGameMode gameMode){
        // A fresh object replaces the old one, so any code still holding the previous instance
        // keeps its old data.
        instance = new CBattleResult ();
        instance.localResult = battleResult;
        instance.localBeforeExp = 100;
        instance.localRewards = new List<IReward> ();
        instance.localTreasureBoxes = new List<CUserReplicationData.TreasureDropResult>();
        instance.gameMode = gameMode;
        instance.isCoopGame = true; 

		instance.userResultDictionary = new Dictionary<SUserId, CUserBattleResult>();
        instance.backScene = "start";
        instance.openCharacterIdList = new List<int>();

		instance.scoreTeam0 = 0;
		instance.scoreTeam1 = 0;

        //preference reset 
        PlayerPrefs.DeleteAll();
		//actual result
		CUserBattleResult battleResultData = SetupUserResult(characterDef.id, weapon.id, battleResult);
		// Scores were reset to zero just above, so team 0 ends at 9000 and team 1 at 0, while the
		// single user's own score is 100.
		instance.scoreTeam0 += 9000;
		// Same id string that SetupUserResult assigns to resultData.userId, so the dictionary key
		// matches the entry's own id.
		SUserId fakeUserId = new SUserId("11111111112222222222333333333300");
		instance.userResultDictionary.Add(fakeUserId, battleResultData);

        //replace weapon and character
        CUserCharacterData cData = new CUserCharacterData ();
		cData.characterId = characterDef.id;
		cData.weaponSlotCount = 1;
        // One slot, index 0, holds the weapon id as a long, matching weaponSlotCount 1 and the
        // SetEquipWeapoon call on slot 0 below.
        cData.weaponSlotTable = new Dictionary<int, long> { { 0, weapon.id } };
		cData.clothesIdTops = 0;
		cData.clothesIdBottoms = 0;

        CUserWeaponData wData = new CUserWeaponData ();
		wData.weaponId = weapon.id;
        wData.belongingId = weapon.id;
		wData.level = 1;

        cData.SetEquipWeapoon(0, wData);

        ResultSceneManager.DebugWeaponData = weapon;

        CMonoSingleton<CSaveDataManager>.Instance.UserData.SetCharacterData (cData);
        CMonoSingleton<CSaveDataManager>.Instance.UserData.SetWeaponData (wData, false);
    }

	protected static CUserBattleResult SetupUserResult(int characterID, int weaponID, EBattleResult i_result = EBattleResult.Draw){
        var resultData = new CUserBattleResult ();
        resultData.userId = new SUserId("11111111112222222222333333333300");
        // Side effect on the save data: the local user id becomes this same fixed id, which ties
        // the local player to the one result entry.
        CMonoSingleton<CSaveDataManager>.Instance.UserData.UserId = resultData.userId;
		resultData.charaId = characterID;
        resultData.charaLevel = 10;
		resultData.clothesTopsId = 0;
		resultData.clothesBottomsId = 0;
		resultData.clothesAccessory0Id = 0;
		resultData.clothesAccessory1Id = 0;
		resultData.boostItemIdList = new List<int> ();
		resultData.teamId = 0;
		resultData.teamPlayerIndex = 0;
		resultData.score = 100;
		resultData.playerName = "TALLERIA";
		resultData.isBot = false;
		resultData.botParentUserId = SUserId.Empty;
		resultData.deathCount = 10; 
		resultData.playerKillCount = 10;
		resultData.playerKillCountHeadShot = 10;
		resultData.playerKillCountContinuousMax = 10;
		resultData.fieldObjectKillCount = 10;
		resultData.totalWinCount = 10;
		resultData.totalLoseCount = 10;
		resultData.localWeaponDegradationDictionary = new Dictionary<CPlayerPawn.EWeaponSlot, CCalculation_Weapon.CDegradation_Output> ();

		//experimental value
        resultData.playerId = 10;
        resultData.isJoinClan = true;
		resultData.playerLevel = 10;
		int weaponIdexpection = weaponID;
		int weaponLevelExpectation = 10;
		EWeaponState weaponDurabilityStateExpectation = EWeaponState.Normal;

		//weaponローカル耐久値
		var weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(weaponIdexpection);
        float durability = 50f;
        float previousDurabillity = durability;
        bool isDismantle = false;

		// Durability 50 is passed both as the current and the previous value, with no dismantle.
		// The output therefore describes a level-10 weapon in Normal state whose durability did
		// not change, stored under Slot0 only.
		var degradationInput = new CCalculation_Weapon.CDegradation_Input (weaponIdexpection, weaponLevelExpectation, weaponDurabilityStateExpectation, durability);
		var degradationOutput = new CCalculation_Weapon.CDegradation_Output (degradationInput, weaponDef, previousDurabillity, isDismantle);
		resultData.localWeaponDegradationDictionary.Add (CPlayerPawn.EWeaponSlot.Slot0, degradationOutput );

        return resultData;
    }
}
