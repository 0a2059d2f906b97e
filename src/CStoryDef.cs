/*
 * Serializable story stage record: type, page number, unlock conditions, display text and paths,
 * battle setup, reward list ID, characters opened on clear, and base rewards. Two properties find
 * follow-on stages by scanning every story definition in the resource manager's database. They
 * look for a PrevStory unlock condition whose value equals this stage's ID. NextOpenStorys
 * collects matches of any story type, while NextStoryDef looks only at stages of the same type.
 * Both rescan the database on every access.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class CStoryDef : IStoryDef, CDataBase.IDataBaseDef
{
    public const int InvalidId = 0;

    //==========================================
    // 項目定義
    //==========================================
    [SerializeField]
    private int id;  //!< ID
    [SerializeField]
    private EStoryType storyType;    //!< ストーリー種別
    [SerializeField]
    private int pageNo;    //!< ページ番号
    public int pageIndex;    //!< 表示順序 エディタでしか使わない
    [SerializeField]
    private CUnlock unlockParam;    //!< 解放条件
    [SerializeField]
    private string name; //!< 名前
    [SerializeField]
    private string iconResPath;    //!< アイコンをDBに登録するパス
    [SerializeField]
    [Multiline(2)]
    private string detailText;    //!< 詳細テキスト
    [SerializeField]
    private string scriptResPath;  //!< シナリオスクリプト
    [SerializeField]
    private CInGameSettings inGameSettings;    //!< ゲーム内設定
    [SerializeField]
    private int rewardListId;    //!< 報酬アイテムリストID
    /// <summary>
    /// Returned directly by OpenCharaIdList, not as a copy, so changes made by callers alter this
    /// record.
    /// </summary>
    [SerializeField]
    private List<int> openCharaIdList;   //!< 解放キャラのIDリスト
	[SerializeField]
	private List<CUnlock> unlockParamList;    //!< 解放条件
    /// <summary>
    /// Base rewards; recommendedLevel and missionSummary below have no property and are read as
    /// public fields.
    /// </summary>
    public int baseMedal;  //!< 獲得メダル
    public int baseExp;  //!< 獲得経験値
    public int stamina; //!< 獲得リソース
	public int botAddStamina;     //!< ボット獲得リソース
	public int recommendedLevel;  //!< 推奨レベル
	public string missionSummary;  //!< 任務概要
	
	

    
    public int Id { get { return id; } }
    /// <summary>
    /// ストーリー種別
    /// </summary>
    public EStoryType StoryType { get { return this.storyType; } }
    /// <summary>
    /// ページ番号
    /// </summary>
    public int PageNo { get { return this.pageNo; } }
    /// <summary>
    /// 表示順序
    /// </summary>
    public int PageIndex { get { return this.pageIndex; } }
    /// <summary>
    /// 解放条件
    /// </summary>
    public IUnlock UnlockParam { get { return this.unlockParam; } }
    /// <summary>
    /// 名前
    /// </summary>
    public string Name { get { return this.name; } }
    /// <summary>
    /// アイコン画像のDB登録パス
    /// </summary>
    public string IconResPath { get { return this.iconResPath; } }
    /// <summary>
    /// 詳細テキスト
    /// </summary>
    public string DetailText { get { return this.detailText; } }
    /// <summary>
    /// シナリオスクリプトのDB登録パス
    /// </summary>
    public string ScriptResPath { get { return this.scriptResPath; } }
    /// <summary>
    /// ゲーム内設定
    /// </summary>
    public IInGameSettings InGameSettings { get { return this.inGameSettings; } }
    /// <summary>
    /// 報酬アイテムリストID
    /// </summary>
    public int RewardListId { get { return this.rewardListId; } }
    /// <summary>
    /// 解放キャラのIDリスト
    /// </summary>
    public List<int> OpenCharaIdList { get { return this.openCharaIdList; } }
	/// <summary>
    /// 解放条件
    /// </summary>
    public List<CUnlock> UnlockParamList { get { return this.unlockParamList; } }
    /// <summary>
    /// 獲得メダル
    /// </summary>
    public int BaseMedal { get { return this.baseMedal; } }
    /// <summary>
    /// 獲得経験値
    /// </summary>
    public int BaseExp { get { return this.baseExp; } }
    /// <summary>
    /// 獲得リソース
    /// </summary>
    public int Stamina { get { return this.stamina; } }
    /// <summary>
    /// ボット獲得リソース
    /// </summary>
    public int BotAddStamina { get { return this.botAddStamina; } }

    
    public List<CStoryDef> NextOpenStorys
    {
        get
        {
            List<CStoryDef> openStorys = new List<CStoryDef>();
            // The callback returns true for every definition, including those without a condition
            // list.
            CMonoSingleton<CResourceManager>.Instance.DB.ForEachDef<CStoryDef>((def) =>
            {
                if (def.UnlockParamList == null)
                {
                    return true;
                }
                // A definition with two PrevStory conditions naming this ID is added twice, since
                // the loop keeps going after a match.
                foreach (CUnlock unlock in def.UnlockParamList)
                {
                    if (unlock.Condition == EUnlockCondition.PrevStory && unlock.Value == this.id)
                    {
                        openStorys.Add(def);
                    }
                }
                return true;
            });
            return openStorys;
        }
    }
    
    public CStoryDef NextStoryDef
    {
        get
        {
            CStoryDef hit = null;
            CMonoSingleton<CResourceManager>.Instance.DB.ForEachDef<CStoryDef>((def) =>
            {
                // Stages of another story type are skipped, so cross-type follow-ons are found
                // only by NextOpenStorys.
                if (this.StoryType != def.StoryType)
                {
                    return true;
                }
                if (def.UnlockParamList == null)
                {
                    return true;
                }
                foreach (CUnlock unlock in def.UnlockParamList)
                {
                    if (unlock.Condition == EUnlockCondition.PrevStory && unlock.Value == this.id)
                    {
                        hit = def;
                        // The break leaves only the inner loop; the callback then returns false
                        // once hit is set, and with several matches the result depends on the
                        // database's iteration order.
                        break;
                    }
                }

                return hit == null;
            });
            // Null when no same-type stage names this one as its previous story.
            return hit;
        }
    }
	
}
