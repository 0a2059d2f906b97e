/*
 * Shared behaviour for result screens, plus a per-player battle record. Derived classes supply the
 * timer start condition, the readiness check and ToNext. The coroutine counts time only while the
 * timer runs, calls ToNext once the limit is reached and the next step is allowed, and shows a
 * rounded-up countdown until m_NextScene is set. Static helpers spawn a character in front of a
 * camera, copy one rendered frame into a sprite and remove what they spawned. The battle result
 * and back scene live in static fields shared by all instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// One player's battle record: identity, appearance, team placement, kill and death counts,
/// starting EXP and medals, and local weapon wear.
/// </summary>
public class CUserBattleResult
{
    public SUserId	userId;				//!< ユーザーID
    public int charaId;
    public int charaLevel;
    public int clothesTopsId;			//!< 着せ替え_上
    public int clothesBottomsId;		//!< 着せ替え_下
    public int clothesAccessory0Id;		//!< 着せ替え_アクセサリー1
    public int clothesAccessory1Id;		//!< 着せ替え_アクセサリー2

    public List<int> boostItemIdList;	//!< 使用したブーストアイテム

    public int	teamId;						//!< チームID
    public int	teamPlayerIndex;			//!< チーム内プレイヤーのインデックス
    public int	score;						//!< チーム内での得点
    public string playerName;				//!< プレイヤー名
    public bool isBot;						//!< botかどうか
    public SUserId	botParentUserId;			//!< botの持ち主のユーザーID

    public int	deathCount;					//!< 死亡回数
    public int	playerKillCount;			//!< プレイヤーキル回数
    public int	playerKillCountHeadShot;	//!< ヒットしたらその場に倒れたり、スタンしたりする武器によるプレイヤーキル回数
    public int	playerKillCountContinuousMax;//!< エイリアンキル連続回数の最大値

    public int	fieldObjectKillCount;		//!< フィールドオブジェクトキル回数

    public int	totalWinCount;				//!< チーム内での勝った回数
    public int	totalLoseCount;				//!< チーム内での負けた回数

    public int	baseExp;					//!< ゲーム開始時のEXP
    public int	baseMedal;					//!< ゲーム開始時のMedal

    public Dictionary<CPlayerPawn.EWeaponSlot, CCalculation_Weapon.CDegradation_Output> localWeaponDegradationDictionary;	//!< 武器の劣化数値。ローカルのみ

	public long playerId; //!< プレイヤーのID

	public bool isJoinClan;	//!< クラン参加しているかどうか

	public int playerLevel; //!< プレイヤーのレベル
}

public abstract class CGameInfo_ResultBase : AGameInfoOutGame
{
	[SerializeField]
	private Text m_Timer = null;
	/// <summary>
	/// Countdown length in seconds; with the default of 0, the limit is already met on the first
	/// frame.
	/// </summary>
	protected float m_TimeLimit;
	/// <summary>
	/// Scene to return to; GetBackScene reads it once and clears it.
	/// </summary>
	protected static string s_BackScene = null;
	protected string m_NextScene = null;
	protected static CBattleResult s_BattleResult = null;

	[SerializeField]
	public CUIMR_ChatWindow m_ChatWindow;

	protected abstract bool IsStartTimer();
	protected abstract bool IsNextOk();
	public abstract void ToNext();

	/// <summary>
	/// 開始時に呼ばれる
	/// </summary>
	protected override void Start()
	{
		base.Start();
		if(CMonoSingleton<CAdxManager>.Instance.GetCurrentBGM() != CAdxManager.eBGM.system06)
		{
			CMonoSingleton<CAdxManager>.Instance.PlayBGM(CAdxManager.eBGM.system06, true, null, null);
		}
    }

	/// <summary>
	/// フレーム毎に呼ばれる
	/// </summary>
	protected override void Update()
	{
		base.Update();
	}

	/// <summary>
	/// ロードするシーンを配列に追加して返す
	/// </summary>
	/// <returns></returns>
	protected override List<string> SetupNextLoadScene()
	{
		List<string> vSceneNames = new List<string>();
		vSceneNames.Add(m_NextScene);
		return vSceneNames;
	}
	protected override IEnumerator MatchInProgressCoroutine()
	{
		float time = 0;
		while (m_NextScene == null)
		{
			// Time advances only on frames where IsStartTimer is true, so the countdown pauses
			// otherwise.
			if (IsStartTimer()) time += Time.deltaTime;
			// ToNext can be called on every frame past the limit while IsNextOk holds and
			// m_NextScene is still null.
			if (time >= m_TimeLimit && IsNextOk()) ToNext();

			// Adding 0.99 before truncating rounds the remaining time up. With a limit of 10 and
			// 9.2 seconds elapsed, 0.8 + 0.99 = 1.79, which shows 1. A negative remainder is
			// clamped to 0.
			if (m_Timer != null) m_Timer.text = ((int)Math.Max(m_TimeLimit - time + 0.99f, 0)).ToString();
			yield return null;
		}
	}

	/// <summary>
	/// 結果データを設定する
	/// </summary>
	/// <param name="i_ResultParam">結果データ</param>
	public static void SetBattleResult(CBattleResult i_ResultParam)
	{
		s_BattleResult = i_ResultParam;
	}

    /// <summary>
    /// Adds the event key to the caller's own table, then defers to CreateCharacterRenderTexture,
    /// which therefore builds the event pawn.
    /// </summary>
    static public Sprite	CreateCharacterRenderTextureEvent(Camera renderCamera, RenderTexture renderTex, Vector3 offset, Vector3 euler, System.Collections.Hashtable data) {
        data["event"] = true;
        return CreateCharacterRenderTexture(renderCamera, renderTex, offset, euler, data);
    }

    /// <summary>
    /// レンダーテクスチャにキャラクターを表示
    /// </summary>
    static public Sprite	CreateCharacterRenderTexture(Camera renderCamera, RenderTexture renderTex, Vector3 offset, Vector3 euler, System.Collections.Hashtable data)
    {
        // Returns null without spawning anything when the camera or texture is missing, or when
        // the data lacks chara, tops or bottoms.
        if (renderCamera == null || renderTex == null) return null;
        if (!data.ContainsKey("chara") || !data.ContainsKey("tops") || !data.ContainsKey("bottoms")) return null;

        GameObject[] goByChara = null;
        Sprite sp = null;
        // The event key's presence, whatever its value, selects the event pawn; otherwise a pawn
        // with a weapon is built.
        if (data.ContainsKey("event") == true) goByChara = CreateCharacterEvent(data);
        else goByChara = CreateCharacterIngame(data);

        if(goByChara != null && goByChara.Length > 0 && goByChara[0] != null)
        {
            // Only the first object, the pawn, is parented to the camera, placed at the local
            // offset and given the world rotation.
            goByChara[0].transform.SetParent(renderCamera.transform);
            goByChara[0].transform.localPosition = offset;
            goByChara[0].transform.eulerAngles = euler;

            // The camera renders once into its target, the active render texture is read back into
            // a new ARGB32 texture, and the texture is wrapped in a sprite pivoted at its
            // bottom-left corner.
            Texture2D tex = new Texture2D(renderTex.width, renderTex.height, TextureFormat.ARGB32, false, false);
            renderCamera.Render();
            RenderTexture.active = renderTex;
            tex.ReadPixels(new Rect(0, 0, renderTex.width, renderTex.height), 0, 0);
            tex.Apply();

            sp = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.0f, 0.0f));
            RenderTexture.active = null;
        }

        // Every spawned object, the weapon included, is deactivated and destroyed, leaving the
        // sprite as the only result.
        for(int i = 0; i < goByChara.Length; ++i)
        {
            if (goByChara[i] == null) continue;
            goByChara[i].SetActive(false);
            CNetworkManager.Destroy(goByChara[i]);
        }

        return sp;
    }

    protected string GetBackScene()
    {
        // Takes and clears the stored back scene, defaulting to home. A stored battle result
        // overrides it with its own backScene, but the stored value is still cleared.
        string scene = s_BackScene == null ? "home" : s_BackScene;
        s_BackScene = null;
        return s_BattleResult == null ? scene : s_BattleResult.backScene;
    }

    /// <summary>
    /// Builds a single event pawn. acce0 fills the face clothing and acce1 the weapon slot count,
    /// each 0 when absent. Every value must be a boxed int, because each one is unboxed with a
    /// cast.
    /// </summary>
    static protected GameObject[]	CreateCharacterEvent(System.Collections.Hashtable data)
    {
        GameObject[] obj = new GameObject[1];

        CUserCharacterData charaData = new CUserCharacterData();
        charaData.characterId = (int)data["chara"];
        charaData.exp = 0;
        charaData.clothesIdTops = (int)data["tops"];
        charaData.clothesIdBottoms = (int)data["bottoms"];
        charaData.clothesIdFace = data.ContainsKey("acce0") ? (int)data["acce0"] : 0;
        charaData.weaponSlotCount = data.ContainsKey("acce1") ? (int)data["acce1"] : 0;
        charaData.weaponSlotTable = new Dictionary<int, long>();
        charaData.chatMessageId0 = 0;
        charaData.chatMessageId1 = 0;
        charaData.chatMessageId2 = 0;

        CEventPlayerPawn playerPawn = CEventPlayerPawn.InstantiateEventPlayerPawn( false,
                                                                                        charaData,
                                                                                        null,
                                                                                        Vector3.zero,
                                                                                        Quaternion.identity,
                                                                                        false,
                                                                                        false);
        obj[0] = playerPawn.gameObject;

        return obj;
    }

    /// <summary>
    /// Builds a level-1 pawn and a level-1 unreinforced weapon, with weapon ID 0 when absent, and
    /// mounts the weapon in slot 0. The array holds the pawn first and the weapon second.
    /// </summary>
    static protected GameObject[]	CreateCharacterIngame(System.Collections.Hashtable data)
    {
        GameObject[] obj = new GameObject[2];

        Pb.CPBPlayerPawnInstData playerPawnInstData = new Pb.CPBPlayerPawnInstData();
        Pb.CPBWeaponInstData weaponInstData = new Pb.CPBWeaponInstData();
        playerPawnInstData.charaId = (int)data["chara"];
        playerPawnInstData.charaLevel = 1;
        playerPawnInstData.clothesIdTops = (int)data["tops"];
        playerPawnInstData.clothesIdBottoms = (int)data["bottoms"];
        playerPawnInstData.clothesIdAccessory0 = data.ContainsKey("acce0") ? (int)data["acce0"] : 0;
        playerPawnInstData.clothesIdAccessory1 = data.ContainsKey("acce1") ? (int)data["acce1"] : 0;
        weaponInstData.ownerNetworkId = 0;
        weaponInstData.weaponId = data.ContainsKey("weapon") ? (int)data["weapon"] : 0;
        weaponInstData.weaponLevel = 1;
        weaponInstData.deterioration = 0;
        weaponInstData.reinforceFireInterval = 0;
        weaponInstData.reinforceMuzzleBlur = 0.0f;
        weaponInstData.reinforceDamageToHuman = 0.0f;
        weaponInstData.reinforceDamageToMaterial = 0.0f;
        weaponInstData.reinforceDamageAreaMaxRange = 0.0f;
        weaponInstData.reinforceMaxMagazineAmmoCount = 0;
        weaponInstData.reinforceMaxSpareAmmoCount = 0;
        weaponInstData.reinforceMaxBalisticAngle = 0.0f;

        CPlayerPawn playerPawn = CPlayerPawn.InstantiatePlayerPawn(false, playerPawnInstData, null, Vector3.zero, Quaternion.identity, false);
        AWeapon weapon = AWeapon.InstantiateWeapon(false, weaponInstData, Vector3.zero, Quaternion.identity, false);
        playerPawn.SetWeapon(CPlayerPawn.EWeaponSlot.Slot0, weapon, true);

        obj[0] = playerPawn.gameObject;
        obj[1] = weapon.gameObject;
        return obj;
    }

    protected override void OnReceivedChatMessage(IUserReplicationData i_SendFromURD, int i_SendToTeamId, string i_Message)
    {
        // Logs an error and drops the message when no chat window is assigned.
        if (m_ChatWindow == null) {
            Debug.LogError("no chat window");
            return;
        }

        var my_data = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo();
        // The shown text is the sender's name, a line break, then the message.
        string show_message = (i_SendFromURD).UserName + "\n" + i_Message;
        m_ChatWindow.AddMessage(show_message, -1);
    }
}
