/*
 * Shows one player's result screen. ResultStart reads a result Hashtable, fills the texts, the
 * character sprite, the reward slots and the held-item slots, then starts the Sequense coroutine.
 * Sequense plays animator states in a fixed order and waits for each one to finish: 0, 1, 2, then
 * 3 onward (one per reward slot), then 6. Along the way it counts experience and medals up over
 * m_RollTime and runs LevelupSequence each time CalcExp reports that the next threshold has been
 * reached. The four experience fields are shared by Sequense and CalcExp. When the sequence ends,
 * the buttons appear and IsStartTimer returns true; OnPrevItem and OnNextItem then page through
 * held-item sets.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using System;

public class CIndivisualResult_Root : MonoBehaviour {

	[SerializeField]
	private Animator m_AnimetorRoot = null;

	[SerializeField]
	private string[] m_AnimeNames = new string[7];

	[SerializeField]
	private Image m_CharacterImage = null;

	[SerializeField]
	private Text m_ScoreText = null;

	[SerializeField]
	private Text m_LevelText = null;

	[SerializeField]
	private Text m_IncreaseExp = null;

	[SerializeField]
	private Text m_TotalExp = null;

	[SerializeField]
	private Transform m_ExpBar = null;

	[SerializeField]
	private GameObject m_ExpBonus = null;

	[SerializeField]
	private Text m_MedalText = null;

	[SerializeField]
	private GameObject m_MedalBonus = null;

	[SerializeField]
	private Text m_CharacterName = null;

	[SerializeField]
	private CIndivisualResult_GetItem[] m_GetItems = new CIndivisualResult_GetItem[3];

	[SerializeField]
	private CIndivisualResult_HaveItem[] m_HaveItems = new CIndivisualResult_HaveItem[4];

	[SerializeField]
	private GameObject m_Buttons = null;

	[SerializeField]
	private float m_RollTime = 2.0f;

	[SerializeField]
	private float m_RollIntervalMin = 0.08f;

	[SerializeField]
	private Animator m_LevelupAnimetorRoot = null;

	[SerializeField]
	private string m_LevelupAnimeName = null;

	[SerializeField]
	private float m_LevelUpSEDelay = 0.0f;

	[SerializeField]
	private float m_GetItemSEDelay = 0.0f;

	[SerializeField]
	private float[] m_HaveItemSEDelay = new float[4];

	[SerializeField]
	private Camera m_RenderCamera = null;

	[SerializeField]
	private RenderTexture m_RenderTexture = null;

	[SerializeField]
	private Vector3 m_RenderCharacterOffset = new Vector3(0.0f, -1.0f, 1.0f);

	[SerializeField]
	private Vector3 m_RenderCharacterEuler = new Vector3(350.0f, 200.0f, 0.0f);

	[SerializeField]
	private CUIGetItemWin m_GetItemWin = null;

	[SerializeField]
	private CUICmnMessageWin m_MsgWindow = null;


	/// <summary>
	/// Set true only at the very end of Sequense and read by IsStartTimer.
	/// </summary>
	protected bool m_SequenceFinish = false;

	/// <summary>
	/// Zero-based level; the label shows m_NowLevel + 1.
	/// </summary>
	protected int m_NowLevel = 0;

	/// <summary>
	/// Total experience before this result; it stays fixed while the count-up adds to it.
	/// </summary>
	protected ulong m_NowExp = 0;

	/// <summary>
	/// Threshold of the current level; CalcExp uses it as the left edge of the bar.
	/// </summary>
	protected ulong m_LastMaxExp = 0;

	/// <summary>
	/// Total experience needed for the next level; reaching it triggers a level-up.
	/// </summary>
	protected ulong m_MaxExp = 0;

	/// <summary>
	/// Baseline that CalcExp subtracts in the total text.
	/// </summary>
	protected ulong m_BeforeExp = 0;

	protected List<Hashtable> m_GetItemList = new List<Hashtable>();

	protected List<Hashtable> m_HaveItemList = new List<Hashtable>();

	/// <summary>
	/// Which held-item set is shown; changed only through SetHavesItem.
	/// </summary>
	protected int m_HavesIndex = 0;

	// 画面セットアップ
	public void ResultStart(Hashtable resultData, CIndivisualResultData i_resultDataClass){
		CDataBase db = CResourceManager.Instance.DB;

		resultDataClass = i_resultDataClass;

		// Keys that are missing default to 0. Values that are present are unboxed, so they must be
		// boxed ints or the cast throws.
		int score = resultData.ContainsKey("score") ? (int)resultData["score"] : 0;
		int addgmoney = resultData.ContainsKey("gmoney") ? (int)resultData["gmoney"] : 0;
		int baseexp = resultData.ContainsKey("baseExp") ? (int)resultData["baseExp"] : 0;
		int basemoney = resultData.ContainsKey("baseMedal") ? (int)resultData["baseMedal"] : 0;
		float bonusexp = 1.0f;
		float bonusgmoney = 1.0f;
		giftGold = resultData.ContainsKey("rmoney") ? (int)resultData["rmoney"] : 0;

		m_NowExp = resultData.ContainsKey("exp") ? (ulong)(int)resultData["exp"] : 0;
		// The level is derived from total experience, so the thresholds below bracket m_NowExp.
		m_NowLevel = db.CalcUserLevel(m_NowExp);
		m_MaxExp     = db.CalcNextLevelExp(m_NowLevel);
		if(m_NowLevel > 0)
		{
			m_BeforeExp = db.CalcNextLevelExp(m_NowLevel - 1);
		}
		else
		{
			m_BeforeExp = 0;
		}
		// A threshold of ulong.MaxValue counts as a failed lookup and is replaced by level * 50 +
		// 20, e.g. level 3 gives 170.
		if(m_MaxExp == ulong.MaxValue)
		{
			m_MaxExp = (ulong)(m_NowLevel * 50 + 20);
		}

		// The previous level's threshold, or 0 at level 0.
		m_LastMaxExp = (m_NowLevel >= 1) ? db.CalcNextLevelExp(m_NowLevel - 1) : 0;
		if(m_LastMaxExp == ulong.MaxValue)	//	次のレベルアップ必要量取得に失敗
		{
			//	なので、使用最大経験値が取得できない事になるので、使用最大経験値数値を仕様にもとづき計算（テスト用サーバではありえるので）
			m_MaxExp = (ulong)((m_NowLevel - 1) * 50 + 20);
		}

		if (m_CharacterImage != null) {
			// レンダーテクスチャに描画されたキャラクターをリザルトに貼り付ける
			Sprite renderSprite = CGameInfo_ResultBase.CreateCharacterRenderTexture(m_RenderCamera, m_RenderTexture, m_RenderCharacterOffset, m_RenderCharacterEuler, resultData);
			if (renderSprite != null) {
				// 画像の位置調整
				RectTransform rt = m_CharacterImage.gameObject.GetComponent<RectTransform>();
				rt.sizeDelta = new Vector2(renderSprite.rect.width, renderSprite.rect.height);
				m_CharacterImage.transform.localPosition = m_CharacterImage.transform.localPosition - new Vector3(renderSprite.rect.width / 2.0f, 0.0f, 0.0f);
				m_CharacterImage.sprite = renderSprite;
			}
		}
		if (m_ScoreText != null) {
			m_ScoreText.text = score.ToString();
		}
		if(m_LevelText != null)
		{
			m_LevelText.text = (m_NowLevel+1).ToString();
		}
		if(m_IncreaseExp != null)
		{
			m_IncreaseExp.text = "0";
		}
		if(m_ExpBonus != null)
		{
			// The bonus markers show only when their key exists; the value itself is unboxed as a
			// float.
			m_ExpBonus.SetActive(resultData.ContainsKey("effect_exp"));
		}
		if(resultData.ContainsKey("effect_exp"))
		{
			bonusexp = (float)resultData["effect_exp"];
		}
		// Draws the starting bar and text with no increase; the level-up result is ignored here.
		CalcExp(0);
		if(m_MedalText != null)
		{
			m_MedalText.text = "0";
		}
		if(m_MedalBonus != null)
		{
			m_MedalBonus.SetActive(resultData.ContainsKey("effect_gmoney"));
		}
		if(resultData.ContainsKey("effect_gmoney"))
		{
			bonusgmoney = (float)resultData["effect_gmoney"];
		}

		//基本はこちらの処理
		if( ( resultDataClass != null ) && ( resultDataClass.rewardList != null ) )
		{
			// Slots beyond the end of rewardList get null.
			for(int i = 0; i < m_GetItems.Length; i++) {
				if(m_GetItems[i] != null) {
					m_GetItems[i].Set(i >= resultDataClass.rewardList.Count ? null : resultDataClass.rewardList[i]);
				}
			}
		}

		if(resultData.ContainsKey("haves")) {
			// Replaces the default empty list.
			m_HaveItemList = resultData["haves"] as List<Hashtable>;
		}
		SetHavesItem(0);

		if(m_Buttons != null) {
			m_Buttons.SetActive(false);
		}

		// All counting values are passed in by value; the coroutine reads the experience fields as
		// it runs.
		StartCoroutine(Sequense(score, addgmoney, bonusexp, bonusgmoney, baseexp, basemoney));
	}

	// シーケンス
	protected IEnumerator Sequense(int score, int addgmoney, float bonusexp, float bonusgmoney, int baseexp, int basemoney)
	{
		m_SequenceFinish = false;

		CDataBase db = CResourceManager.Instance.DB;

		//---スコア計算処理開始---//
		float time = 0;

		// アニメーション再生
		PlayAnimation(0);

		// アニメーションの終了検出
		while(true){
			yield return null;
			if(IsPlayingAnimation() == false) {
				break;
			}
		}
		ulong exp = 0;

		// 加算量算出
		ulong getexp = (ulong)(score * bonusexp + baseexp);
		
		if (getexp > 0)
		{
			// The saved total grows by the full gain at once, before the count-up is shown.
			CMonoSingleton<CSaveDataManager>.Instance.UserData.Exp += (uint)getexp;
		}

		CMonoSingleton<CAdxManager>.Instance.PlaySE( 10029 ); // リザルト加算時SE

		// スコアカウント
		while(time < m_RollTime) {
			time += Time.deltaTime;

			// Grows in proportion to elapsed time, with the m_RollIntervalMin floor. With getexp
			// 210 and a 2 s roll, t = 0.5 gives 52.
			exp = (ulong)(getexp * time / m_RollTime);
			if(exp < (ulong)(time / m_RollIntervalMin)) {
				exp = (ulong)(time / m_RollIntervalMin);
			}

			// レベルアップ
			if(m_NowExp + exp > m_MaxExp) {
				exp = m_MaxExp - m_NowExp;
			}

			// 最終加算値を上回ったらキャップ
			if(exp >= getexp)
			{
				exp = getexp;
				time = m_RollTime;
			}

			if(m_ScoreText != null) {
				// The score label now shows how much experience is still left to add.
				m_ScoreText.text = (getexp - exp).ToString();
			}
			if(m_IncreaseExp != null) {
				m_IncreaseExp.text = (exp <= 0 ? string.Empty : "+") + exp.ToString();
			}

			// At the threshold: stop the tick sound, play the level-up, raise the level, move the
			// thresholds up, then resume. exp stays cumulative from m_NowExp.
			if (CalcExp(exp))
			{
				CMonoSingleton<CAdxManager>.Instance.StopSE( 10029 ); // リザルト加算時SE

				// レベルアップ演出
				yield return LevelupSequence();

				m_NowLevel++;

				if(m_LevelText != null)
				{
					m_LevelText.text = (m_NowLevel+1).ToString();
				}

				// 最大経験値更新
				m_LastMaxExp = m_MaxExp;
				m_BeforeExp = m_LastMaxExp;
				m_MaxExp = db.CalcNextLevelExp(m_NowLevel);
				if(m_MaxExp == ulong.MaxValue)
				{
					m_MaxExp = (ulong)(m_NowLevel * 50 + 20);
				}
				

				// 演出後の経験値ゲージ減少対策
				CalcExp(exp);

				// 再度ティックSE
				CMonoSingleton<CAdxManager>.Instance.PlaySE( 10029 ); // リザルト加算時SE
			}

			yield return null;
		}

		CMonoSingleton<CAdxManager>.Instance.StopSE( 10029 ); // リザルト加算時SE

		// アニメーション再生
		PlayAnimation(1);

		// アニメーションの終了検出
		while(true){
			yield return null;
			if(IsPlayingAnimation() == false) {
				break;
			}
		}

		int medal = 0;

		// 加算量算出
		int gmoney = (int)(score * bonusgmoney) + addgmoney + basemoney;

		CMonoSingleton<CAdxManager>.Instance.PlaySE( 10029 ); // リザルト加算時SE

		// メダルカウント
		time = 0;
		while(time < m_RollTime) {
			time += Time.deltaTime;

			medal = (int)(gmoney * time / m_RollTime);
			if(medal < (int)(time / m_RollIntervalMin)) {
				medal = (int)(time / m_RollIntervalMin);
			}

			// 最終加算値を上回ったらキャップ
			if(medal >= gmoney)
			{
				medal = gmoney;
				time = m_RollTime;
			}

			if(m_MedalText != null) {
				m_MedalText.text = (medal <= 0 ? string.Empty : "+") + medal.ToString();
			}

			yield return null;
		}

		CMonoSingleton<CAdxManager>.Instance.StopSE( 10029 ); // リザルト加算時SE

		//	引き ggmoney + (Totalメダル)が 99999999を超えない場合は この呼び出しをスキップするように
		//	メッセージボックスにて以下を表示
		//	Medalの所持数を超えた分は切り捨てられます。
		bool IsOvermedal = medal + CMonoSingleton<CSaveDataManager>.Instance.UserData.GMoney > GameDef.MaxGMoney;

		m_MsgWindow.SetMessageText(0, "Medalの所持数を超えた分は切り捨てられます。");
		m_MsgWindow.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
		m_MsgWindow.OnButtonClickCallback = (buttonId) => {
			m_MsgWindow.Close(() => {
				m_MsgWindow.IsVisible = false;
				IsOvermedal = false;
			});
		};

		if(IsOvermedal)
		{
			m_MsgWindow.Open();
		}
	
		while(IsOvermedal)
		{
			yield return null;
		}

		// アニメーション再生
		PlayAnimation(2);

		// アニメーションの終了検出
		while(true) {
			yield return null;
			if(IsPlayingAnimation() == false) {
				break;
			}
		}
		//---スコア計算処理終了---//

		//---アイテム取得処理開始---//
		yield return GetItemSequence();

		//---所持アイテム処理開始---//
		int haveItemNum = 0;

		// アニメーション再生
		time = 0;
		// Each frame checks at most one slot's delay in order. The sound plays only for slots
		// holding an item, but the counter advances either way.
		PlayAnimation(6);
		while(true) {
			time += Time.deltaTime;

			if(haveItemNum < m_HaveItemSEDelay.Length && time >= m_HaveItemSEDelay[haveItemNum]) {
				if(haveItemNum < m_HaveItems.Length && m_HaveItems[haveItemNum] != null && m_HaveItems[haveItemNum].IsHave) {
					CMonoSingleton<CAdxManager>.Instance.PlaySE( 10034 ); // リザルト_開く
				}
				haveItemNum++;
			}

			yield return null;
			if(IsPlayingAnimation() == false) {
				break;
			}
		}

		//---所持アイテム処理終了---//

		// ボタン有効
		if(m_Buttons != null) {
			// Buttons are shown only after everything else, just before the finish flag.
			m_Buttons.gameObject.SetActive(true);
		}

		// シーケンス終了
		m_SequenceFinish = true;
	}

	// レベルアップシーケンス
	protected IEnumerator LevelupSequence()
	{
		float time = 0;
		bool play = false;

		// エラー系のリターン
		if(m_LevelupAnimetorRoot == null || m_LevelupAnimeName == null || m_LevelupAnimeName == string.Empty) {
			yield break;
		}

		m_LevelupAnimetorRoot.gameObject.SetActive(true);
		m_LevelupAnimetorRoot.Play(m_LevelupAnimeName, 0, 0);

		// アニメーションの終了検出
		while (true)
		{
			time += Time.deltaTime;
			// Plays the level-up sound once, after m_LevelUpSEDelay seconds.
			if (time > m_LevelUpSEDelay && !play)
			{
				CMonoSingleton<CAdxManager>.Instance.PlaySE( 10009 ); // レベルアップ
				play = true;
			}

			yield return null;
			// The state is read after a yield, so the Play call above has taken effect; the loop
			// ends when layer 0 reaches normalizedTime 1.
			var info = m_LevelupAnimetorRoot.GetCurrentAnimatorStateInfo(0);
			if (info.normalizedTime >= 1.0f)  break;
		}
	}

	// アニメーション再生
	protected void PlayAnimation(int index)
	{
		if(m_AnimetorRoot == null) {
			return;
		}

		// An out-of-range index falls back to animation 0.
		if(index < 0 || index >= m_AnimeNames.Length) {
			index = 0;
		}

		m_AnimetorRoot.Play(m_AnimeNames[index], 0, 0f);
	}

	// アニメーション中判定
	protected bool IsPlayingAnimation()
	{
		// With no animator, every wait loop in Sequense ends after a single frame.
		if(m_AnimetorRoot == null) {
			return false;
		}

		AnimatorStateInfo stateInfo = m_AnimetorRoot.GetCurrentAnimatorStateInfo(0);
		// Counts as playing until the first full pass of the layer 0 state completes.
		return stateInfo.normalizedTime < 1.0f;
	}

	// 獲得アイテムウィンドウ表示
	protected IEnumerator ShowGetItemWin(int index)
	{
		// Opens the reward window for this slot; any button closes it and hides it.
		m_GetItemWin.IsVisible = true;
		m_GetItemWin.SetItem(m_GetItems[index].ItemData);
		m_GetItemWin.OnButtonClickCallback = (buttonId) => {
			m_GetItemWin.Close(() => {
				m_GetItemWin.IsVisible = false;
			});
		};
		m_GetItemWin.Open();

		// 引くgiftGold + （Totalgoldの数）が 99999999を超えない場合はこの呼び出しをスキップするように、
		// メッセージボックスにて以下を表示
		// Goldの所持制限を超えた分は切り捨てられます。
		if (m_GetItems[index].ItemData.RewardType == ERewardItemType.GIFT_GOLD
			&& (giftGold + CMonoSingleton<CSaveDataManager>.Instance.UserData.RMoney > GameDef.MaxRMoney))
		{
			m_MsgWindow.SetMessageText(0, "Goldの所持制限を超えた分は切り捨てられます。");
			m_MsgWindow.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
			m_MsgWindow.OnButtonClickCallback = (buttonId) => {
				m_MsgWindow.Close(() => {
					m_MsgWindow.IsVisible = false;
				});
			};

			m_MsgWindow.Open();
		}

		// Waits until the reward window has closed.
		while(true) {
			yield return null;
			if(m_GetItemWin.WindowState == CUIGetItemWin.EWindowState.Closed) {
				break;
			}
		}
		// The New marker stays visible only for rewards that are not treasures.
		m_GetItems[index].NewObject.SetActive(!m_GetItems[index].IsTreasure);		// New表示切り替え
	}

	// アイテム取得シーケンス
	protected IEnumerator GetItemSequence()
	{
		float time = 0;
		// For each slot: show the reward window first if the item is new, then play animation slot
		// + 3 and wait for it to end.
		for(int getitemNum = 0; getitemNum < m_GetItems.Length; getitemNum++) {
			// 新規取得アイテムエフェクトシーケンス
			if(m_GetItems.Length > getitemNum && m_GetItems[getitemNum] != null) {
				if(m_GetItems[getitemNum].IsNew) {
					yield return ShowGetItemWin(getitemNum);
				}
			}
			
			time = 0;
			bool sePlayed = false;
			PlayAnimation(getitemNum + 3);
			while(true) {
				time += Time.deltaTime;

				if(time >= m_GetItemSEDelay && !sePlayed) {
					sePlayed = true;
					// The open sound plays only for slots 0 and 1, and only if the slot's item was
					// obtained.
					if(getitemNum <= 1 && m_GetItems.Length > getitemNum && m_GetItems[getitemNum] != null && m_GetItems[getitemNum].IsGet) {
						CMonoSingleton<CAdxManager>.Instance.PlaySE( 10033 ); // リザルト_開く
					}
				}

				yield return null;
				if(IsPlayingAnimation() == false) {
					break;
				}
			}
		}
	}

	// アイテム獲得時ウィンドウ表示
	protected IEnumerator ShowGetTreasureWin(int index)
	{
		// Waits one frame and does nothing else.
		yield return null;
	}

	// 経験値計算
	protected bool CalcExp(ulong increase)
	{
		// Width of the current level span. Example: with m_LastMaxExp 100, m_MaxExp 250, m_NowExp
		// 130 and increase 50, the bar scale is 80 / 150 ≈ 0.53.
		ulong lengthLevel = m_MaxExp - m_LastMaxExp;

		// 加算量算出
		ulong newexp = m_NowExp + increase;

		if(m_ExpBar != null) {
			m_ExpBar.localScale = new Vector3(Math.Min((float)(newexp - m_LastMaxExp) / (float)lengthLevel, 1.0f), 1.0f, 1.0f);
		}

		if(m_TotalExp != null) {
			// Shows progress past m_BeforeExp over the span above it, e.g. "80/150" when
			// m_BeforeExp equals m_LastMaxExp.
			m_TotalExp.text = (newexp - m_BeforeExp).ToString() + "/" + (m_MaxExp - m_BeforeExp).ToString();
		}

		// True once the increased total reaches the next threshold; the caller handles the
		// level-up.
		return (newexp >= m_MaxExp);
	}

	// 所持アイテムセット
	protected void SetHavesItem(int index)
	{
		// An empty list clears every held-item slot and leaves m_HavesIndex unchanged.
		if(m_HaveItemList.Count == 0) {
			for(int haveofs = 0; haveofs < m_HaveItems.Length; haveofs++) {
				m_HaveItems[haveofs].Set(null);
			}
			return;
		}

		if(index >= m_HaveItemList.Count) {
			index = m_HaveItemList.Count;
		}
		m_HavesIndex = index;

		Hashtable haves = m_HaveItemList[m_HavesIndex];

		// キャラ名セット
		if(m_CharacterName != null) {
			if(haves.ContainsKey("charaname")) {
				// The name is shown between dash marks; a missing key leaves the previous name.
				m_CharacterName.text = "─ " + haves["charaname"].ToString() + " ─";
			}
		}

		// 所持アイテムセット
		if(m_HaveItems.Length > 0) {
			Hashtable tbl = null;
			if(haves.ContainsKey(CPlayerPawn.EWeaponSlot.Slot0.ToString())) {
				Hashtable itemData = haves[CPlayerPawn.EWeaponSlot.Slot0.ToString()] as Hashtable;
				tbl = new Hashtable();
				tbl["icon"] = itemData.ContainsKey("icon") ? itemData["icon"].ToString() : string.Empty;
				tbl["before"] = itemData.ContainsKey("before") ? (int)itemData["before"] : 100;
				tbl["after"] = itemData.ContainsKey("after") ? (int)itemData["after"] : 100;
				if(itemData.ContainsKey("broken")) {
					tbl["broken"] = true;
				}
			}
			m_HaveItems[0].Set(tbl);
		}
		if(m_HaveItems.Length > 1) {
			Hashtable tbl = null;
			if(haves.ContainsKey(CPlayerPawn.EWeaponSlot.Slot1.ToString())) {
				Hashtable itemData = haves[CPlayerPawn.EWeaponSlot.Slot1.ToString()] as Hashtable;
				tbl = new Hashtable();
				tbl["icon"] = itemData.ContainsKey("icon") ? itemData["icon"].ToString() : string.Empty;
				tbl["before"] = itemData.ContainsKey("before") ? (int)itemData["before"] : 100;
				tbl["after"] = itemData.ContainsKey("after") ? (int)itemData["after"] : 100;
				if(itemData.ContainsKey("broken")) {
					tbl["broken"] = true;
				}
			}
			m_HaveItems[1].Set(tbl);
		}
		if(m_HaveItems.Length > 2) {
			Hashtable tbl = null;
			if(haves.ContainsKey(CPlayerPawn.EWeaponSlot.Slot2.ToString())) {
				Hashtable itemData = haves[CPlayerPawn.EWeaponSlot.Slot2.ToString()] as Hashtable;
				tbl = new Hashtable();
				tbl["icon"] = itemData.ContainsKey("icon") ? itemData["icon"].ToString() : string.Empty;
				tbl["before"] = itemData.ContainsKey("before") ? (int)itemData["before"] : 100;
				tbl["after"] = itemData.ContainsKey("after") ? (int)itemData["after"] : 100;
				if(itemData.ContainsKey("broken")) {
					tbl["broken"] = true;
				}
			}
			m_HaveItems[2].Set(tbl);
		}
		if(m_HaveItems.Length > 3) {
			Hashtable tbl = null;
			if(haves.ContainsKey(CPlayerPawn.EWeaponSlot.Slot3.ToString())) {
				Hashtable itemData = haves[CPlayerPawn.EWeaponSlot.Slot3.ToString()] as Hashtable;
				tbl = new Hashtable();
				tbl["icon"] = itemData.ContainsKey("icon") ? itemData["icon"].ToString() : string.Empty;
				tbl["before"] = itemData.ContainsKey("before") ? (int)itemData["before"] : 100;
				tbl["after"] = itemData.ContainsKey("after") ? (int)itemData["after"] : 100;
				if(itemData.ContainsKey("broken")) {
					tbl["broken"] = true;
				}
			}
			m_HaveItems[3].Set(tbl);
		}
	}

	// タイマー開始判定取得
	public bool IsStartTimer()
	{
		// Stays false until Sequense has completed, including every animation and window wait.
		return m_SequenceFinish;
	}

	// 1つ前ボタンタップ時処理
	public void OnPrevItem()
	{
		// Paging stops at the first set; OnNextItem likewise stops at the last one.
		if(m_HavesIndex <= 0) {
			return;
		}
		SetHavesItem((m_HavesIndex - 1));
	}

	// 1つ後ボタンタップ時処理
	public void OnNextItem()
	{
		if(m_HavesIndex >= (m_HaveItemList.Count - 1)) {
			return;
		}
		SetHavesItem((m_HavesIndex + 1));
	}

	/// <summary>
	/// Set in ResultStart; its rewardList fills the reward slots in order.
	/// </summary>
	protected CIndivisualResultData resultDataClass;

	/// <summary>
	/// Taken from the rmoney key; ShowGetItemWin uses it in the gold limit check.
	/// </summary>
	int giftGold;
};
