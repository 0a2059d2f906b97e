/*
 * Drives the upgrade detail panel for one chosen character. Open keeps the passed data as Manager,
 * fills one material column per chip definition, and draws the current level, gauge and EXP bar.
 * It also takes a snapshot copy (SaveManager) and hands Manager to the upgrade manager and the
 * result window. UpdateParams is re-run as materials change: it totals EXP and costs from the
 * columns into Manager and redraws the projected level against the character and player limits.
 * Open must run first, since UpdateParams reads Manager and the snapshot that Open sets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class CUICharacterUpgradeDetailWindow : MonoBehaviour
{
	[SerializeField]
	CUIImageGauge m_ImageGauge;
	[SerializeField]
	private CharacterUpgradeExpBar expBar;
	[SerializeField]
	TemplateButtonController m_DecideButton;
	/// <summary>
	/// Character data being edited. UpdateParams writes the totals m_nAddExp, m_nUpgradeCost and
	/// m_nUpgradeGoldCost into it, and the upgrade manager reads those totals after
	/// SetMaterialManeger.
	/// </summary>
	private CUICharacterUpgradeScrollData Manager;
	[SerializeField]
	List<CharaUpGradeItemColum> m_MaterialColumList = new List<CharaUpGradeItemColum>();
	[SerializeField]
	CUICharacterUpgradeManager UpGradeManager;
	[SerializeField]
	CharaReinforceWindow ResultWindow;
	[SerializeField]
	GameObject StatusWindow;
	CSaveDataManager SaveMan { get { return CSaveDataManager.Instance; } }
	CResourceManager ResMan { get { return CResourceManager.Instance; } }

	[SerializeField]
	CUICmnMessageWin CmnWindow;
	
	public List<CharaUpGradeItemColum> GetMaterialList()
	{
		return m_MaterialColumList;
	}

	/// <summary>
	/// Set only in UpdateParams' capped branch; true only when the projected level is above the
	/// player level.
	/// </summary>
	bool LevelOver = false;

	[SerializeField]
	private CUICharacterLevelUpAnimation m_CharacterLevelUpAnimation;

	[SerializeField]
	UnityEngine.UI.Text BeforeLevelText;
	
	[SerializeField]
	private GameObject upgradeDiffArrow;

	[SerializeField]
	UnityEngine.UI.Text AfterLevelText;

	[SerializeField]
	UnityEngine.UI.Text CostText;

	[SerializeField]
	UnityEngine.UI.Text DebugText;

	/// <summary>
	/// Copy of Manager made in Open right after m_nAddExp is zeroed, so it keeps the level and EXP
	/// before any material is picked.
	/// </summary>
	private CUICharacterUpgradeScrollData SaveManager;

	CUIArrowAnm arrow;

	public void Open(CUICharacterUpgradeScrollData data)
	{
		// With no data the panel is not shown and no state changes.
		if (data.IsNull()) { return; }

		CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.CharacterUpgrade);


		// Controllerから、選択したキャラ情報のみを受け取る
		Manager = data;

		// リザルト用の一時情報初期化
		Manager.m_nAddExp = 0;

		gameObject.SetActive(true);
		// Starts disabled; UpdateParams enables it once the columns add any EXP.
		m_DecideButton.interactable = false;

		m_MaterialColumList.ForEach(colum => colum.InitData());

		// Columns are filled in the order ForEachChipDef visits definitions, one column per
		// definition, so the serialized list needs at least as many columns as there are chip
		// definitions.
		int index = 0;
		ResMan.DB.ForEachChipDef(
			(material) =>
			{
				// The column gets a new CUserChipData built from the saved chip entry, not the
				// saved entry itself.
				var userData = new CUserChipData(SaveMan.UserData.GetChipData(material.Id));
				m_MaterialColumList[index].Setdata(userData);
				index++;
				return true;
			}
		);
		Debug.Log("index::" + index);

		// ImageGaugeの表示
        bool lv_over = (Manager.Level == Manager.UpgradeAfterLevel);
		// The gauge runs from BeforeNecessaryExp up to NextNecessaryExp. m_nAddExp was just
		// zeroed, so the value is plain Exp. lv_over is true when UpgradeAfterLevel equals Level.
		m_ImageGauge.CharaBaseReinforceSetValue(
			data.Exp + data.m_nAddExp,                    // 現在値
			data.NextNecessaryExp,                        // 分母
			false,                                        // キラキラの有無
			-1.0f,                                        // 文字を標示、基本は現在値
			false,                                        // 最大時に100%にするか否か
			data.BeforeNecessaryExp,                          // 最小値
			lv_over
			);

		// 強化後のLvをText表示
		int beforelv = Manager.Level + 1;
		// Levels are held zero-based and shown plus one, e.g. Level 4 appears as "Lv.5".
		BeforeLevelText.text = "Lv." + beforelv;

		int afterlv =  (Manager.UpgradeAfterLevel + 1);
		if (afterlv != beforelv) {
			upgradeDiffArrow.SetActive(true);
			AfterLevelText.text = "Lv." + afterlv;
		} else {
			upgradeDiffArrow.SetActive(false);
			AfterLevelText.text = string.Empty;
		}

		var user = CSaveDataManager.Instance.UserData;
		// Player level worked out from account EXP; it caps how far a character can be raised,
		// alongside the character's MaxLevel.
		int max = CResourceManager.Instance.DB.CalcUserLevel(user.Exp);
		
		SaveManager = new CUICharacterUpgradeScrollData(Manager);
		// Fill fraction within the current level, e.g. Exp 150, floor 100, next 300 gives
		// (150-100)/(300-100) = 0.25.
		var value = (float)(SaveManager.Exp + SaveManager.m_nAddExp - SaveManager.BeforeNecessaryExp) / (SaveManager.NextNecessaryExp - SaveManager.BeforeNecessaryExp);
		var level = SaveManager.Level;
		expBar.SetImmediate(level, value, max);

		// When the projected level already reaches the character's MaxLevel or the player level,
		// the added part of the gauge is drawn full at NextNecessaryExp and every column's buttons
		// are disabled.
		if (Manager.UpgradeAfterLevel + 1 >= SaveMan.UserData.GetCharacterData(Manager.CharacterId).Def.MaxLevel
		    || Manager.UpgradeAfterLevel + 1 >= max)
		{
			// キャラのLVガ特定値以上の場合はバーを最大にしておく
			m_ImageGauge.CharaBaseReinforceSetValue(
				Manager.Exp + Manager.m_nAddExp,                    // 現在値
				Manager.NextNecessaryExp,                        // 分母
				false,                                         // キラキラの有無
				-1,                                           // 文字を標示、基本は現在値
				false,                                        // 最大時に100%にするか否か
				Manager.BeforeNecessaryExp, // 最小値
				lv_over
				);
			m_ImageGauge.CharaAddReinforceSetValue(
				Manager.NextNecessaryExp,                    // 現在値
				Manager.NextNecessaryExp,                        // 分母
				false,                                         // キラキラの有無
				-1,                                           // 文字を標示、基本は現在値
				false,                                        // 最大時に100%にするか否か
				Manager.BeforeNecessaryExp // 最小値
				);

			m_MaterialColumList.ForEach(colum => colum.ALLButtonNotEnable());
		}

		// 強化に必要なお金を標示
		CostText.text = "0";

		// 素材管理クラスに参照を渡す処理
		UpGradeManager.SetMaterialManeger(Manager);

		// 能力変動値確認
		ResultWindow.UpdateCharaPanel(Manager);

		// これが呼ばれるタイミングで、まだ強化を確定していないキャラの情報をセットする

	}

	/// <summary>
	/// Rebuilds all totals from scratch on each call, so it can run after every column change
	/// without double counting.
	/// </summary>
	public void UpdateParams()
	{
		// 能力変動値確認
		if (Manager.IsNull()) { return; }

		Manager.m_nAddExp = 0;
		foreach (var material in m_MaterialColumList)
		{
			// 経験値の合計
			Manager.m_nAddExp += (uint)material.GetUpgradePoint();
		}

		Manager.m_nUpgradeCost = 0;
		Manager.m_nUpgradeGoldCost = 0;

		foreach (var colum in m_MaterialColumList)
		{
			Manager.m_nUpgradeCost += colum.GetUpgradeCost();
			Manager.m_nUpgradeGoldCost += colum.GetUpgradeGoldCost();
		}

		
		// Only the item cost is shown here; the gold cost total is stored but not displayed.
		CostText.text = Manager.m_nUpgradeCost.ToString();

		// 決定ボタンを押せるかどうか
		m_DecideButton.interactable = Manager.m_nAddExp != 0;


		var saveValue = (float)(SaveManager.Exp + SaveManager.m_nAddExp - SaveManager.BeforeNecessaryExp) / (SaveManager.NextNecessaryExp - SaveManager.BeforeNecessaryExp);
		var saveLevel = SaveManager.Level;

		// Same fill fraction as in Open, but m_nAddExp is included, e.g. Exp 150 plus 100 added
		// with floor 100 and next 300 gives 0.75.
		var value = (float)(Manager.Exp + Manager.m_nAddExp - Manager.BeforeNecessaryExp) / (Manager.NextNecessaryExp - Manager.BeforeNecessaryExp);
		var level = Manager.UpgradeAfterLevel;
        // True when the picked materials leave the projected level equal to the snapshot level.
        bool lv_over = (saveLevel == level);


		var maxLevel = SaveMan.UserData.GetCharacterData(Manager.CharacterId).Def.MaxLevel;
		var userLevel = CSaveDataManager.Instance.UserData.Exp;
		var max = CResourceManager.Instance.DB.CalcUserLevel(userLevel);
		// Below both caps, the bar shows the projected level and fill, and the gauge shows Exp
		// without the added amount. At or above a cap, the bar is pinned at the projected level
		// with zero fill. The two branches pass opposite flags to EnabledAddButton.
		if (Manager.UpgradeAfterLevel + 1 < maxLevel  && Manager.UpgradeAfterLevel + 1 < max)
		{
			LevelOver = false;
			expBar.SetDetails(level, value);
			m_ImageGauge.CharaBaseReinforceSetValue(
				Manager.Exp,	  // 現在値
				Manager.NextNecessaryExp,	  // 分母
				false,								 // キラキラの有無
				-1.0f,								// 文字を標示、基本は現在値
				false,								 // 最大時に100%にするか否か
				Manager.BeforeNecessaryExp,		  // 最小値
                lv_over
				);
			m_MaterialColumList.ForEach(colum => colum.EnabledAddButton(false));
		}
		else
		{
			// Strictly greater, so reaching the player level exactly leaves it false. For example,
			// with max 20, an after-level of 19 (shown as 20) gives false.
			LevelOver = ((Manager.UpgradeAfterLevel + 1)) > max;
			expBar.SetDetails(Manager.UpgradeAfterLevel, 0);
			m_ImageGauge.CharaBaseReinforceSetValue(
				Manager.Exp + Manager.m_nAddExp,	  // 現在値
				Manager.NextNecessaryExp,	  // 分母
				false,								 // キラキラの有無
				-1,			// 文字を標示、基本は現在値
				false,								 // 最大時に100%にするか否か
				Manager.BeforeNecessaryExp,		  // 最小値
                lv_over
				);
			m_MaterialColumList.ForEach(colum => colum.EnabledAddButton(true));
		}

		// 強化後のLvをText表示
		int beforelv = Manager.Level + 1;
		BeforeLevelText.text = "Lv." + beforelv;

		int afterlv = Manager.UpgradeAfterLevel + 1;
		// Shown after-level is clamped to MaxLevel, e.g. MaxLevel 50 with afterlv 53 displays
		// "Lv.50". The arrow is hidden only when the clamped value matches the current level.
		int clampLv = (afterlv >= maxLevel) ? maxLevel : afterlv;
		if (clampLv != beforelv) {
			upgradeDiffArrow.SetActive(true);
			AfterLevelText.text = "Lv." + clampLv;
		} else {
			upgradeDiffArrow.SetActive(false);
			AfterLevelText.text = string.Empty;
		}

		ResultWindow.UpdateCharaPanel(Manager);
// DEBUG:		
		DebugText.ValidAction(txt => 
        {
            txt.text = string.Empty;
		});
	}

	public void OpenResultWindow()
	{

		// Back closes the result window and calls Open again with the same data, which zeroes
		// m_nAddExp and re-initialises every column.
		BackHistoryManager.Instance.AddAction(() => 
		{
			ResultWindow.Close();
			Open(Manager);
		});
		ResultWindow.Open(Manager);
		
	}

	public void Close()
	{
		ResultWindow.Close();
		gameObject.SetActive(false);

	}
	
	public void StartLevelUpAnimation(Sprite sprite = null, Action callback = null)
	{
		// Plays the "Start" state and passes callback to the animation component.
		m_CharacterLevelUpAnimation.StartAnimation("Start", callback);
	}

	/// <summary>
	/// Sets the named layer on obj and then, recursively, on each descendant, depth first.
	/// </summary>
	void setLayer(GameObject obj, string uiName)
	{
		obj.layer = LayerMask.NameToLayer(uiName);

		foreach (Transform child in obj.transform)
		{
			setLayer(child.gameObject, uiName);
		}
	}
}
