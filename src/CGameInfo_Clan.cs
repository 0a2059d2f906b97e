/*
 * Backs the clan screen. The home button and the public GoHome, GoShop and OnBackScene methods
 * each store one scene name. MatchInProgressCoroutine waits until that name is non-null, and
 * SetupNextLoadScene returns it as a one-item list. Static helpers map numeric ids to display
 * labels from fixed arrays, and ReloadClanRoot asks the CClan_Root on the "main_Canvas" object to
 * reload its clan information. Two helpers only write debug logs for weapon calculations and input
 * checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CGameInfo_Clan : AGameInfoOutGame
{
    [SerializeField]
    UnityEngine.UI.Button m_HomeButton = null;   // ホームボタン

    /// <summary>
    /// Null means no destination yet; the wait loop in MatchInProgressCoroutine depends on that.
    /// </summary>
    private string m_NextScene = null;
    
    //====================================================================================

    protected override void Awake()
    {
        base.Awake();
        // Cleared in Awake, before Start attaches the home button listener.
        this.m_NextScene = null;
    }

    //====================================================================================
    
    protected override void Start()
    {
        base.Start();    

        // +++ ボタン処理
        this.m_HomeButton.onClick.AddListener(() =>
        {
            m_NextScene = "home";
        });
    }

    protected override void Update()
    {
        base.Update();
    }

    //====================================================================================

    protected override List<string> SetupNextLoadScene()
    {
        var sceneList = new List<string>();
        sceneList.Add(m_NextScene);
        return sceneList;
    }

    // 次のシーンが設定されていなかったら待つ
    protected override IEnumerator MatchInProgressCoroutine()
    {
        while(m_NextScene == null)
        {
           
            yield return null;
        }
    }
	
    /// <summary>
    /// ホーム画面へ
    /// </summary>
	public void GoHome()
	{
		m_NextScene = "home";
	}

    /// <summary>
    /// ショップ画面へ
    /// </summary>
    public void GoShop()
    {
		m_NextScene = "shopdev";
    }

    /// <summary>
    /// ひとつ前の画面へ
    /// </summary>
	public void OnBackScene()
	{
		// Uses the base class's GetLastScene. If it returns null, the wait in
		// MatchInProgressCoroutine continues.
		this.m_NextScene = GetLastScene();
	}

    /// <summary>
    /// クランパネルのリロード
    /// </summary>
    public static void ReloadClanRoot()
    {
        // 情報を再取得
        var obj = GameObject.Find("main_Canvas");
        // Looks the canvas up by name. If the object or its CClan_Root is missing, the method
        // returns quietly, so calling it away from the clan screen does nothing.
        if(!obj)
        {
            return;
        }
        var reloadClanRoot = obj.GetComponent<CClan_Root>();
        if(!reloadClanRoot)
        {
            return;
        }

        reloadClanRoot.ReloadClanInformation();
    }

    //====================================================================================
    protected static string[] s_Location = new string[] { "北海道", "青森県", "岩手県", "宮城県", "秋田県", "山形県", "福島県", "茨城県", "栃木県", "群馬県", "埼玉県", "千葉県", "東京都", "神奈川県", "新潟県", "富山県", "石川県", "福井県", "山梨県", "長野県", "岐阜県", "静岡県", "愛知県", "三重県", "滋賀県", "京都府", "大阪府", "兵庫県", "奈良県", "和歌山県", "鳥取県", "島根県", "岡山県", "広島県", "山口県", "徳島県", "香川県", "愛媛県", "高知県", "福岡県", "佐賀県", "長崎県", "熊本県", "大分県", "宮崎県", "鹿児島県", "沖縄県" };
    protected static string[] s_Requirement = new string[] { ("誰でも参加可能"), ("招待のみ"), ("参加不可") };
    protected static string[] s_Frequency = new string[] { ("無し"), ("週１"), ("週２"), ("頻繁"), ("常時"), ("不明") };
    protected static string[] s_Members = new string[] { ("５人以下"), ("１０人以下"), ("１５人以下"), ("２０人以下"), ("制限無し") };

    static public int GetLocationStringNum()
    {
        return s_Location.Length;
    }
    static public string GetLocationString(int id)
    {
        // Valid ids run from 1 to Length. Id 1 reads s_Location[0] and id 47 reads the last entry,
        // while 0 or 48 returns a fallback text with the id appended.
        if( id < 1 || s_Location.Length < id )
        {
            return "[location]不明なID:" + id;
        }
        return s_Location[( id )- 1];
    }

    static public int GetRequirementStringNum()
    {
        return s_Requirement.Length;
    }
    static public string GetRequirementString(int id)
    {
        // Valid ids run from 0 to Length-1. Requirement ids 0 to 2 are accepted, and 3 returns the
        // fallback text.
        if( id < 0 || s_Requirement.Length - 1 < id )
        {
            return "[requirement]不明なID:" + id;
        }
        return s_Requirement[( id )];
    }

    static public int GetFrequencyStringNum()
    {
        return s_Frequency.Length;
    }
    static public string GetFrequencyString(int id)
    {
        // Same 0-based check as above; frequency ids 0 to 5 are valid.
        if( id < 0 || s_Frequency.Length - 1 < id )
        {
            return "[frequency]不明なID:" + id;
        }
        return s_Frequency[( id )];
    }

    static public int GetMembersTermsStringNum()
    {
        return s_Members.Length;
    }
    static public string GetMembersTermsString(int id)
    {
        // Same 0-based check; member ids 0 to 4 are valid.
        if( id < 0 || s_Members.Length - 1 < id )
        {
            return "[members]不明なID:" + id;
        }
        return s_Members[( id )];
    }

    public void OnTestWeapon()
    {
        var userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;

        // For every owned weapon, logs the degradation and repair results computed from its
        // BelongingId; the lambda returns true for each entry.
        userData.ForEachWeaponData( ( IUserWeaponData data ) =>
        {
            var outputD = CCalculation_Weapon.DegradationCalculation( data.BelongingId );
            UnityEngine.Debug.Log (outputD.m_WeaponDef.Name + " : " + outputD.m_Fatigue + " : " + outputD.m_Crash);

            var outputR = CCalculation_Weapon.ReparingCalculation( data.BelongingId );
            UnityEngine.Debug.Log (outputR.m_WeaponDef.Name + " : " + outputR.m_RepairTime + " : " + outputR.m_RepairCost + " : " + outputR.m_RepairContracting);

            return true;
        });
    }

    public void OnTextChange( InputField field )
    {
        // Logs an error when CheckInput_3byte rejects the field's text; the field itself is not
        // changed here.
        if( ! CInputStringCheckUtil.CheckInput_3byte( field ) )
        {
            UnityEngine.Debug.Log ("OnTextChange error un specific char");
        }
    }
}
