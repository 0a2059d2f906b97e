/*
 * Runs the weapon upgrade material screen. Init loads the chosen weapon, its next-level reinforce
 * data and one material column per material that matches the weapon type. The columns then drive
 * two phases, tracked in m_bAddMaterialSelect: first adding experience points until NeedPoint is
 * reached, then adding success-rate materials. UpdateWeapongauge and the two Check methods rebuild
 * the totals from the columns and refresh the gauges, texts and buttons. Deciding checks the Medal
 * cost, asks for confirmation, hides the UI with an animation and sends the material lists over
 * the WebSocket. The response handler updates saved materials, money and weapon data, then shows a
 * result, after which Reload either re-runs Init or returns to the weapon list at max level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUIWeaponUpgrade : CMonoBehaviour
{
    /// <summary>選択された武器</summary>
    IWeaponDef m_SelectWeaponDef;
    /// <summary>↑の次レベル武器の強化データ</summary>
    IWeaponReinforceData m_NextReinforceData;
    /// <summary>↑武器のユーザーデータ</summary>
    CUserWeaponData m_SelectUserWeaponData;
    /// <summary>成功確率アップ素材の選択フェーズかどうか</summary>
    bool m_bAddMaterialSelect = false;

    /// <summary>
    /// These accessors look up the singletons on every use, so no reference is cached in this
    /// component.
    /// </summary>
    private CSaveDataManager SaveMan { get { return CMonoSingleton<CSaveDataManager>.Instance; } }
    private CResourceManager ResMan { get { return CMonoSingleton<CResourceManager>.Instance; } }
    private CWebSocketManager WebSockMan { get { return CMonoSingleton<CWebSocketManager>.Instance; } }

    /// <summary>
    /// Init fills these columns by index, in the order ForEachMaterialDef yields matching
    /// materials. The list must therefore hold at least as many columns as there are materials
    /// matching the selected weapon type.
    /// </summary>
    [SerializeField]
    List<WeaponMaterialColumn> m_MaterialColumList = new List<WeaponMaterialColumn>();

    [SerializeField] WeaponUpGradeList m_WeaponUpgradeList;
    /// <summary>武器のレアリティセッター</summary>
    [SerializeField] CUIRaritySetter m_RaritySetter;
    /// <summary>武器ステータスUI</summary>
    [SerializeField] WeaponReinforceStatusParam m_WeaponStatusTexts;
    /// <summary>武器名</summary>
    [SerializeField] Text m_Txt_WeponName;
    /// <summary>成功率のゲージ</summary>
    [SerializeField] WeaponUpgradeExpBar m_WeaponGaugeSucces;
    /// <summary>経験値のゲージ</summary>
    [SerializeField] WeaponUpgradeExpBar m_WeaponGaugeExp;
    /// <summary>成功率のパーセンテージ</summary>
    [SerializeField] Text m_SuccesPerNumText;//文字と数値
    /// <summary>スライドする許容範囲(UI)</summary>
    [SerializeField] GameObject GaugeAllow;
    /// <summary>武器強化に使用するMedalの値</summary>
    [SerializeField] Text m_CostText;//文字と数値
    /// <summary>成功率の文字と経験値の文字</summary>
    [SerializeField] Text m_WordText;
    /// <summary>決定ボタン</summary>
    [SerializeField] TemplateButtonController m_DecideButton;
    /// <summary>現在の能力値からどのくらい上昇するか</summary>
    [SerializeField] WeaponReinforceStatusParam m_RainforceParamView;

    /// <summary>武器に使う素材を追加を促すメッセージ</summary>
    [SerializeField] CUICmnMessageWin m_AddMaterialWin;
    /// <summary>Animatorコンポーネント</summary>
    [SerializeField] Animator m_ResultAnimator;
    /// <summary>武器強化経過中に表示されているアニメーションを飛ばすタッチ判定</summary>
    [SerializeField] Collider2D m_CompleteAnimationSkipCollider;
    /// <summary>武器強化に成功/失敗した際に表示するポップアップ</summary>
    [SerializeField] WeaponReinforceResultWindow m_ReinforceCompleteWin;
    /// <summary>武器選択に戻るかどうかを問うメッセージウィンドウ</summary>
    [SerializeField] CUICmnMessageWin m_CmnMessageWin;
    /// <summary>武器強化が失敗した際のメッセージウィンドウ</summary>
    [SerializeField] CUICmnMessageWin m_FailerMessageWin;
    /// <summary>テキストの色を設定する</summary>
    [SerializeField] CColorSet m_ColorSet;
    /// <summary>UIのアニメーター</summary>
    [SerializeField] Animator m_UIStatusAnimator;
    /// <summary>Uiキャンバス</summary>
    [SerializeField] CanvasGroup UpGradeUICanvas;
    /// <summary>壊れている時表示されるIcon</summary>
    [SerializeField] GameObject BreakIcon;
    [SerializeField] Image weaponIcon;

    /// <summary>
    /// 選択した武器の素材選択画面を開く
    /// </summary>
    /// <param name="i_Item"></param>
    public void OnClick_OpenDetailWindow(SelectWeaponListNode i_Item)
    {
        // Plays the selection sound before Init switches this screen on for the clicked list
        // node's weapon.
        CAdxManager adxManager = CMonoSingleton<CAdxManager>.Instance;
        adxManager.PlaySE(10012);

        // The list node only supplies the belonging id; all weapon data is looked up again inside
        // Init.
        Init(i_Item.CacheData.BelongingId);
    }

    /// <summary>
    /// 武器強化後のデータの再読み込み
    /// </summary>
    public void Reload()
    {
        // Does nothing until Init has run at least once, because the selected weapon data is only
        // created there.
        if (m_SelectUserWeaponData != null)
        {
            // At or past MaxLevel no further upgrade data exists, so the screen is not rebuilt and
            // the player is sent back to the list instead.
            if (m_SelectUserWeaponData.Level >= m_SelectWeaponDef.MaxLevel)
            {
                m_CmnMessageWin.TitleText = string.Empty;
                m_CmnMessageWin.SetMessageText(0, "強化限界まで達しました\n武器選択画面に戻ります");
                m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                // The close logic is registered in BackHistoryManager, and the OK button below
                // calls InvokeAction. The button and the back history therefore go through the
                // same closing path.
                BackHistoryManager.Instance.AddAction(() =>
                {
                    m_CmnMessageWin.Close(() =>
                    {
                        // Pops two history entries before hiding this screen and reopening the
                        // weapon list.
                        BackHistoryManager.Instance.PopAction();
                        BackHistoryManager.Instance.PopAction();
                        gameObject.SetActive(false);
                        m_WeaponUpgradeList.Open();
                    });
                });
                m_CmnMessageWin.OnButtonClickCallback = (buttonId) =>
                {
                    BackHistoryManager.Instance.InvokeAction();
                };
                m_CmnMessageWin.Open();
            }
            else
            {
                // Below MaxLevel the whole screen is rebuilt from the same belonging id, which
                // also resets every material column.
                Init(m_SelectUserWeaponData.BelongingId);
            }
        }
    }

    /// <summary>
    /// 武器の情報を作成
    /// </summary>
    /// <param name="i_BelongingId"></param>
    public void Init(long i_BelongingId)
    {
        //素材選択に遷移する段階でチュートリアルを表示する
        CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.WeaponUpgradeMaterialSelect);

        // Activated first so the rest of the setup runs on an active object, including when Init
        // is reached from the list.
        gameObject.SetActive(true);

        //選択したbelongingIDより武器のユーザーデータを取出す
        IUserWeaponData userWepData = SaveMan.UserData.GetWeaponData(i_BelongingId);

        // The saved weapon data is wrapped in a CUserWeaponData. The response handler edits this
        // object and writes it back through SetWeaponData.
        m_SelectUserWeaponData = new CUserWeaponData(userWepData);

        //選んだ武器の定義
        m_SelectWeaponDef = ResMan.DB.GetWeaponDef(userWepData.WeaponId);

        // BreakIcon is optional. When it is assigned, it shows only for the Broken state.
        if (BreakIcon != null)
        {
            bool isActiveBreakIcon = (m_SelectUserWeaponData.State == EWeaponState.Broken);
            BreakIcon.SetActive(isActiveBreakIcon);
        }
        
        //素材の欄を初期化する
        m_MaterialColumList.ForEach((colum) =>
        {
            // Clears every column before the material loop below, so columns left without a
            // matching material keep no data from a previous weapon.
            colum.InitData();
        });

        //武器強化データを取得
        if (ResMan.DB.GetWeaponReinforceDef(m_SelectWeaponDef.ReinforceDefId) != null && userWepData.Level < m_SelectWeaponDef.MaxLevel)
        {
            // The reinforce data is looked up by the current level, giving the requirements for
            // reaching the next level.
            m_NextReinforceData = ResMan.DB.GetWeaponReinforceDef(m_SelectWeaponDef.ReinforceDefId).GetReinforceData(userWepData.Level);
        }
        else
        {
            //強化データが無い、またはMaxLevelに達している場合は仮のデータを使う
            CWeaponReinforceData dummyData = new CWeaponReinforceData();
            // The fallback keeps m_NextReinforceData non-null, so the NeedPoint comparisons and
            // the division in UpdateWeapongauge still have values at max level or without a
            // reinforce definition.
            dummyData.needPoint = 100;
            dummyData.baseSuccessPercent = 0.5f;
            dummyData.failureCorruptPercent = 0.5f;
            m_NextReinforceData = dummyData;
        }

        m_WordText.text = string.Empty;

        IWeaponDef weaponDef = ResMan.DB.GetWeaponDef(userWepData.WeaponId); //武器の情報が格納されている変数


        if(weaponIcon !=null)
        {
            // The sprite is loaded asynchronously, so the icon may update a moment after the rest
            // of the screen.
            CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(weaponDef.PicResPath, weaponIcon, false);
        }


        //①&②
        //現状のステータスを取得
        m_RainforceParamView.InitActiveForce(); //差分表示を非表示に戻す
        // InitActiveForce hides the increase view, and then the current status is written;
        // ActiveForce later reveals the increase once the success phase begins.
        m_RainforceParamView.SetWeaponStatus(m_SelectUserWeaponData);    //Level上昇後の状態

        // Level 0 shows the bare name, and level 3 shows the name followed by "+3".
        m_Txt_WeponName.text = weaponDef.Name + ((m_SelectUserWeaponData.Level <= 0) ? string.Empty : ("+" + m_SelectUserWeaponData.Level));

        m_RaritySetter.SetRarity((int)m_SelectWeaponDef.Rarety);

        // Both gauges are zeroed immediately and as targets, so a previous weapon's fill does not
        // carry over.
        m_WeaponGaugeSucces.SetImmediate(0.0f);
        m_WeaponGaugeExp.SetImmediate(0.0f);
        m_WeaponGaugeSucces.SetDetails(0.0f);
        m_WeaponGaugeExp.SetDetails(0.0f);

        // The arrow's starting x is recorded only on the first Init, while GaugeAllow still sits
        // at its scene position. Later calls move the arrow, so recording again would store a
        // moved position.
        if (iSFirstInit == false)
        {
            iSFirstInit = true;
            m_WeaponGaugeSucces.SetInitAllowPos(GaugeAllow.transform.localPosition.x);
            m_WeaponGaugeExp.SetInitAllowPos(GaugeAllow.transform.localPosition.x);
        }
        // Snaps the arrow to the experience gauge's position, which matches the zeroed state set
        // just above.
        GaugeAllow.transform.localPosition = new Vector3(m_WeaponGaugeExp.GetNowAllowPosX(), GaugeAllow.transform.localPosition.y, GaugeAllow.transform.localPosition.z);

        // The phase is forced back to experience here. The two Check calls below then decide the
        // real phase from the restored column totals.
        m_bAddMaterialSelect = false;
        m_SuccesPerNumText.text = string.Empty;
        m_CostText.text = "0";
        m_DecideButton.interactable = false;

        int index = 0;
        //MaterialListゲットする
        ResMan.DB.ForEachMaterialDef((IMaterialDef material) =>
        {
            // Returning true keeps ForEachMaterialDef iterating. Skipped materials do not advance
            // index, so columns stay packed in order.
            if (material.IsMatchWeaponType(weaponDef.WeaponType) == false) { return true; }

            //素材の定義IDをもつユーザーデータを持っているか確認
            IUserMaterialData userMatData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetMaterialData(material.Id);

            m_MaterialColumList[index].Setdata(userMatData, m_SelectUserWeaponData.Def.WeaponType);
            index++;
            return true;
        });

        // CheckChangeSuccesUpMode can switch into the success phase when points already meet
        // NeedPoint. CheckReverceExpMode then recomputes the flag from points and resets success
        // items if the threshold is not met.
        CheckChangeSuccesUpMode();
        CheckReverceExpMode();

        //武器の限界強化になったら素材が選択できないように
        if (m_SelectUserWeaponData.Level < m_SelectWeaponDef.MaxLevel)
        {
            m_MaterialColumList.ForEach((colum) =>
            {
                colum.EnabledAddButton(false);
            });
        }
        else
        {
            m_MaterialColumList.ForEach((colum) =>
            {
                colum.EnabledAddButton(true);
            });
        }
    }

    /// <summary>
    /// 武器強化ゲージに紐づいているスクリプトを更新
    /// </summary>
    public void UpdateWeapongauge()
    {
        //現在の経験値 or 確率
        float nownumber = !m_bAddMaterialSelect ? GetUpgradePoint() : GetSuccessPercent();//確率
        //必要なMedal
        int nowCost = GetUpgradeCost();

        // The "N0" format adds group separators and no decimals, so 12345 shows as "12,345" under
        // a culture that groups with commas.
        m_CostText.text = nowCost.ToString("N0"); //表示をコンマ区切りで桁の大きさが分かるように
        
        //素材を追加しているか
        m_DecideButton.interactable = m_bAddMaterialSelect;

        int upPoint = GetUpgradePoint();
        // The Decide button becomes usable only once the summed points reach the next level's
        // NeedPoint.
        bool bPossibleAddMaterial = upPoint >= m_NextReinforceData.NeedPoint;

        m_DecideButton.interactable = bPossibleAddMaterial;        

        float percentValue = GetSuccessPercent();

        // GetSuccessPercent clamps at 100, so this flag is set only when the percent is exactly
        // 100.
        var overFlag = (percentValue < 100.0f) ? 0 : 1;
        bool bIsOverPercent = (overFlag != 0);

        m_WordText.text = bPossibleAddMaterial ? "成功確率" : string.Empty;
        // The percent is truncated for display, so 87.9 shows as "87%".
        m_SuccesPerNumText.text = bPossibleAddMaterial ? (((int)percentValue) + "%") : string.Empty;

        //追加可能な素材の許可表示
        foreach (WeaponMaterialColumn colum in m_MaterialColumList)
        {
            // Each column's add button is enabled only when the point threshold is met and the
            // success percent is at 100.
            colum.EnabledAddButton(bPossibleAddMaterial && bIsOverPercent);
        }

        // In the success phase the experience gauge is shown full, and the arrow follows the
        // success gauge.
        if (m_bAddMaterialSelect)
        {
            //ゲージの更新
            m_WeaponGaugeSucces.SetDetails(percentValue / 100f);
            // Moves the arrow to the success gauge's current position; Update keeps it there
            // afterwards.
            GaugeAllow.transform.localPosition = new Vector3(m_WeaponGaugeSucces.GetNowAllowPosX(), GaugeAllow.transform.localPosition.y, GaugeAllow.transform.localPosition.z);

            m_WeaponGaugeExp.SetDetails(1.0f);
            //成功率に変更
            m_RainforceParamView.ActiveForce();//強化ステータスが上昇して見える
        }
        else
        {
            //ゲージの更新
            m_WeaponGaugeSucces.SetDetails(0f);
            // Fill ratio against the requirement: 60 points toward a NeedPoint of 120 gives 0.5.
            // The ratio can exceed 1 if points pass the requirement.
            float gaugeRate = nownumber / m_NextReinforceData.NeedPoint;
            m_WeaponGaugeExp.SetDetails(gaugeRate);

            GaugeAllow.transform.localPosition = new Vector3(m_WeaponGaugeExp.GetNowAllowPosX(), GaugeAllow.transform.localPosition.y, GaugeAllow.transform.localPosition.z);

            m_RainforceParamView.InitActiveForce();//元の表示に戻る
        }
    }

    /// <summary>
    /// Every frame the arrow is re-aligned to whichever gauge matches the current phase. It
    /// therefore tracks the gauge's reported position even between UpdateWeapongauge calls.
    /// </summary>
    void Update()
    {
        if (m_bAddMaterialSelect)
        {
            //一応ここでも動かす
            GaugeAllow.transform.localPosition = new Vector3(m_WeaponGaugeSucces.GetNowAllowPosX(), GaugeAllow.transform.localPosition.y, GaugeAllow.transform.localPosition.z);
        }
        else
        {
            //一応ここでも動かす
            GaugeAllow.transform.localPosition = new Vector3(m_WeaponGaugeExp.GetNowAllowPosX(), GaugeAllow.transform.localPosition.y, GaugeAllow.transform.localPosition.z);
        }
    }

    /// <summary>
    /// 必要ポイントに達したら成功確率の選択に切り替える
    /// </summary>
    public void CheckChangeSuccesUpMode()
    {
        int nowUpPoint = GetUpgradePoint();
        // Same threshold test as in UpdateWeapongauge, based on the summed column points.
        bool bPossibleAddMaterial = nowUpPoint >= m_NextReinforceData.NeedPoint;

        // Switches only on the first crossing. When the screen is already in the success phase,
        // nothing is reset or redrawn.
        if (bPossibleAddMaterial && !m_bAddMaterialSelect)
        {
            // The base success value is treated as a percent, so a base of 40 fills the gauge to
            // 0.4.
            m_WeaponGaugeSucces.SetDetails((float)(m_NextReinforceData.BaseSuccessPercent / 100f));
            //ポイントだけに変わるとき
            m_SuccesPerNumText.text = m_NextReinforceData.BaseSuccessPercent.ToString() + "%";
            m_RainforceParamView.ActiveForce();

            m_bAddMaterialSelect = true;
            foreach (WeaponMaterialColumn colum in m_MaterialColumList)
            {
                // The level check is repeated for each column. Below MaxLevel every column is
                // switched to success points, and at MaxLevel none are.
                if (m_SelectUserWeaponData.Level < m_SelectWeaponDef.MaxLevel)
                {
                    colum.isUseSuccesPoint(true);
                }
            }
        }
    }

    /// <summary>
    /// 逆だったら経験値に戻す
    /// </summary>
    public void CheckReverceExpMode()
    {
        // Unlike CheckChangeSuccesUpMode, this sets the flag in both directions. Removing
        // experience materials below NeedPoint therefore returns the screen to the experience
        // phase.
        m_bAddMaterialSelect = (GetUpgradePoint() >= m_NextReinforceData.NeedPoint);
        if (!m_bAddMaterialSelect)
        {
            m_WordText.text = string.Empty;
            m_SuccesPerNumText.text = string.Empty;
            m_WeaponGaugeSucces.SetDetails(0.0f);
            // Leaving the success phase discards the success-rate materials already added, so they
            // cannot be sent with an experience-only selection.
            SuccesItemCountReset();
        }

        // Every column is told the resulting phase, whichever way the flag went.
        foreach (WeaponMaterialColumn colum in m_MaterialColumList)
        {
            colum.isUseSuccesPoint(m_bAddMaterialSelect);
        }
    }

    /// <summary>
    /// 素材の数量を０に戻す
    /// </summary>
    private void SuccesItemCountReset()
    {
        foreach (WeaponMaterialColumn colum in m_MaterialColumList)
        {
            colum.ResetSuccesItem();
        }
    }

    /// <summary>
    /// 今の状態が成功確率を表しているかを確認する
    /// </summary>
    /// <returns></returns>
    public bool CheckMode()
    {
        // Reports the current phase: true while success-rate materials are being chosen.
        return m_bAddMaterialSelect;
    }

    /// <summary>
    /// ゲージに表示させる成功率
    /// </summary>
    /// <returns></returns>
    float GetSuccessPercent()
    {
        // Starts from the base rate and adds each column's bonus for the weapon's rarity. For
        // example, base 40 plus bonuses of 30 and 40 gives 110, which is clamped to 100.
        float successPercent = m_NextReinforceData.BaseSuccessPercent;
        foreach (WeaponMaterialColumn colm in m_MaterialColumList)
        {
            successPercent += colm.GetUpgradeSuccessUpPercent(m_SelectWeaponDef.Rarety);
        }

        return (successPercent > 100.0f) ? 100.0f : successPercent;//@ 確率変動
    }

    /// <summary>
    /// 素材による強化ポイントの合計
    /// </summary>
    /// <returns></returns>
    int GetUpgradePoint()
    {
        // Sums the points of all columns; with no materials added the total is 0, which stays
        // below any positive NeedPoint.
        int upgradePoint = 0;
        foreach (WeaponMaterialColumn colm in m_MaterialColumList)
        {
            upgradePoint += colm.GetUpgradePoint();
        }
        return upgradePoint;
    }

    /// <summary>
    /// 武器強化に支払うMedalポイント
    /// </summary>
    /// <returns></returns>
    int GetUpgradeCost()
    {
        // Cost is summed per column using the weapon's rarity. The same value is checked against
        // GMoney, shown in the confirmation and later subtracted from GMoney.
        int cost = 0;
        foreach (WeaponMaterialColumn colm in m_MaterialColumList)
        {
            cost += colm.GetUpgradeCost(m_SelectWeaponDef.Rarety);
        }
        return cost;
    }

    /// <summary>
    /// バックへ
    /// </summary>
    public void OnClick_ReturnButton(bool play_sound = true)
    {
        // Callers can pass false to go back silently.
        if (play_sound)
        {
            CAdxManager adxManager = CMonoSingleton<CAdxManager>.Instance;
            adxManager.PlaySE(10013);
        }

        // Back works in two steps: from the success phase it returns to the experience phase on
        // this screen, and only from the experience phase does it leave for the weapon list.
        if (m_bAddMaterialSelect)
        {
            //成功確率選択から経験値選択画面へ戻ります。
            ChangeMaterialSelectPhase(false);
        }
        else
        {
            // The list is activated, opened and refreshed so it reflects upgrades made while this
            // screen was open.
            m_WeaponUpgradeList.gameObject.SetActive(true);
            m_WeaponUpgradeList.Open();
            m_WeaponUpgradeList.UpdateWeaponList();

            //素材選択から武器選択に戻ります。
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 武器強化決定
    /// </summary>
    public void OnClick_DecideButton()
    {
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_IG_RewardGet);

        CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;

        // The Medal check happens on the client before any confirmation. With too little money,
        // only an OK message is shown and nothing is sent.
        if (GetUpgradeCost() > userData.GMoney)
        {
            string message = "Medalが足りません";
            string costValue = "価格：" + GetUpgradeCost().ToString() + " ｜ 所持Medal：" + userData.GMoney.ToString();
            // The price line is wrapped in the "PriceText" color tag from m_ColorSet.
            m_CmnMessageWin.SetMessageText(0, message + "\n\n" + m_ColorSet.GetColorTag("PriceText", costValue));
            m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;

            BackHistoryManager.Instance.AddAction(() =>
            {
                m_CmnMessageWin.Close();
            });

            m_CmnMessageWin.OnButtonClickCallback = (buttonId) =>
            {
                BackHistoryManager.Instance.InvokeAction();
            };

            m_CmnMessageWin.Open();

            return;
        }

        m_AddMaterialWin.TitleText = "武器強化をしますか？";
        string cost1 = "強化費用：" + GetUpgradeCost() + " Medal";
        m_AddMaterialWin.SetMessageText(0, cost1);

        float percentValue = GetSuccessPercent();
        var overFlag = (percentValue < 100.0f) ? 0 : 1;
        bool bIsOverPercent = (overFlag != 0);

        string cost2 = bIsOverPercent ? string.Empty : "成功確率が100%未満のため、強化が失敗する可能性があります。\n強化に失敗した場合、武器が破損します";
        m_AddMaterialWin.SetMessageText(1, cost2);
        m_AddMaterialWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
        
        // Registers closing the confirmation as the back action, so the back key cancels it.
        BackHistoryManager.Instance.AddAction(() =>
        {
            m_AddMaterialWin.Close();//ポップアップ
        });
        
        m_AddMaterialWin.OnButtonClickCallback = (buttonId) =>
        {
            // The button choice is acted on only after the window has finished closing. Button 0
            // is the one that starts the upgrade.
            m_AddMaterialWin.Close(() =>
            {
                switch (buttonId)
                {
                    case 0:
                        // The back key is disabled for the whole request. It is re-enabled when a
                        // result, error or data-error window opens.
                        BackKeyContoroller.Instance.DisableBackKey();
                        ReinforceWeapon();
                        break;
                }
            });
            // Removes the back entry added above. This call runs right after Close is requested,
            // without waiting for the close callback.
            BackHistoryManager.Instance.PopAction();
        };
        
        m_AddMaterialWin.Open();

    }

    /// <summary>
    /// 素材選択フェーズを切り替える（true：成功確率選択、false：経験値選択）
    /// </summary>
    public void ChangeMaterialSelectPhase(bool i_bAddMaterialSelect)
    {
        // Sets the phase directly and redraws, without the NeedPoint checks the Check methods
        // apply.
        m_bAddMaterialSelect = i_bAddMaterialSelect;
        UpdateWeapongauge();
    }

    /// <summary>
    /// 少し待ってから結果のウィンドウを表示する
    /// </summary>
    void AnimationTouchCheck(Pb.PBWeaponReinforceResp.Status status)
    {
        // Waits two seconds after the result animation is triggered before opening the result
        // window.
        this.DelayAction(2f, () =>
        {
            ActiveWindow(status);
        });
    }


    void ActiveWindow(Pb.PBWeaponReinforceResp.Status status)
    {
        // The skip collider was enabled together with the result animation and is switched off
        // once the window takes over.
        m_CompleteAnimationSkipCollider.enabled = false;

        switch (status)
        {

            case Pb.PBWeaponReinforceResp.Status.SUCCESS:
                m_ReinforceCompleteWin.TitleText = "武器強化が成功しました";
                m_ReinforceCompleteWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                BackHistoryManager.Instance.AddAction(() =>
                {
                    m_ReinforceCompleteWin.Close(() =>
                    {
                        // Closing the success window restores the material UI, steps the home
                        // scene state back twice, returns to the experience phase and reloads.
                        // Reload either rebuilds for the new level or sends the player back to the
                        // list at MaxLevel.
                        m_UIStatusAnimator.Play("WeaponUpGradeMaterialVisible");
                        UpGradeUICanvas.alpha = 1.0f;
                        HomeSceneManager instance = HomeSceneManager.instance;
                        instance.TryChangeStateBack(false);
                        instance.TryChangeStateBack(false);
                        ChangeMaterialSelectPhase(false);
                        Reload();
                        m_ResultAnimator.SetTrigger("Reset");
                    });
                });
                m_ReinforceCompleteWin.OnButtonClickCallback = (buttonId) =>
                {
                    BackHistoryManager.Instance.InvokeAction();
                };

                // Open receives EnableBackKey, so the back key stays disabled until this window is
                // opened.
                m_ReinforceCompleteWin.Open(BackKeyContoroller.Instance.EnableBackKey);
                break;

            case Pb.PBWeaponReinforceResp.Status.FAILED:
            case Pb.PBWeaponReinforceResp.Status.BROKEN:
                // Only BROKEN shows a message. FAILED restores the screen straight away with no
                // window, and the back key is not re-enabled on that path.
                if (status == Pb.PBWeaponReinforceResp.Status.BROKEN)
                {
                    m_FailerMessageWin.TitleText = "武器が破損しました";
                    m_FailerMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                    string BreakMessage = "\n破損状態ではバトル終了後の\n耐久減少値が大幅に増加します。";
                    m_FailerMessageWin.SetMessageText(0, BreakMessage);
                    BackHistoryManager.Instance.AddAction(() =>
                    {
                        m_FailerMessageWin.Close(() =>
                        {
                            UpGradeUICanvas.alpha = 1.0f;
                            ChangeMaterialSelectPhase(false);
                            HomeSceneManager instance = HomeSceneManager.instance;
                            instance.TryChangeStateBack(false);
                            m_UIStatusAnimator.Play("WeaponUpGradeMaterialVisible");
                            instance.TryChangeStateBack(false);
                            Reload();
                            m_ResultAnimator.SetTrigger("Reset");
                        });
                    });
                    m_FailerMessageWin.OnButtonClickCallback = (buttonId) =>
                    {
                        BackHistoryManager.Instance.InvokeAction();
                    };
                    m_FailerMessageWin.Open(BackKeyContoroller.Instance.EnableBackKey);
                }
                else
                {
                    // Same restore sequence as after the broken-weapon window, run without waiting
                    // for any input.
                    UpGradeUICanvas.alpha = 1.0f;
                    ChangeMaterialSelectPhase(false);
                    HomeSceneManager instance = HomeSceneManager.instance;
                    instance.TryChangeStateBack(false);
                    m_UIStatusAnimator.Play("WeaponUpGradeMaterialVisible");
                    instance.TryChangeStateBack(false);
                    Reload();
                    m_ResultAnimator.SetTrigger("Reset");
                }
                break;
        }
    }

    float GetParameterDiff(EWeaponReinforceParamType type, IWeaponReinforceValues beforeParam, Pb.PBWeaponReinforceResp.WeaponReinforceParam afterParam)
    {

        // Returns after minus before for one parameter. For example, a fire interval that goes
        // from 0.10 to 0.08 gives -0.02. Parameter types not listed here return 0, which the
        // caller drops.
        switch (type)
        {
            case EWeaponReinforceParamType.FireInterval:
                return afterParam.FireInterval - beforeParam.ReinforceFireInterval;
            case EWeaponReinforceParamType.MuzzleBlur:
                return afterParam.MuzzleBlur - beforeParam.ReinforceMuzzleBlur;
            case EWeaponReinforceParamType.DamageToHuman:
                return afterParam.DamageToHuman - beforeParam.ReinforceDamageToHuman;
            case EWeaponReinforceParamType.DamageToMaterial:
                return afterParam.DamageToMaterial - beforeParam.ReinforceDamageToMaterial;
            case EWeaponReinforceParamType.DamageAreaMaxRange:
                return afterParam.DamageAreaMaxRange - beforeParam.ReinforceDamageAreaMaxRange;
            case EWeaponReinforceParamType.MaxMagazineAmmoCount:
                return afterParam.MaxMagazineAmmoCount - beforeParam.ReinforceMaxMagazineAmmoCount;
            case EWeaponReinforceParamType.MaxSpareAmmoCount:
                return afterParam.MaxSpareAmmoCount - beforeParam.ReinforceMaxSpareAmmoCount;
            case EWeaponReinforceParamType.MaxBalisticAngle:
                return afterParam.MaxBalisticAngle - beforeParam.ReinforceMaxBalisticAngle;
            default:
                return 0;
        }
    }

    /// <summary>
    /// 武器の強化送信
    /// </summary>
    void ReinforceWeapon()
    {
        // Runs as a coroutine so the hide animation can finish before the request is sent.
        StartCoroutine(ReinforceWeaponRoutine());
    }

    /// <summary>
    /// 非表示アニメーションの終了を待ってから武器の強化を送信する
    /// </summary>
    private IEnumerator ReinforceWeaponRoutine()
    {
        // 表示OFF
        m_UIStatusAnimator.Play("WeaponUpGradeMaterialInVisible");
        // Switches the home scene state at the same time as the hide animation. Every return path
        // later calls TryChangeStateBack to undo state changes.
        HomeSceneManager.instance.TryChangeState(HomeSceneManager.instance.gacha, false);

        // 待ち
        while (true)
        {
            // Yields once before reading the state, so the newly played hide animation is the
            // state being measured.
            yield return null;
            var stateInfo = m_UIStatusAnimator.GetCurrentAnimatorStateInfo(0);

            // normalizedTime reaches 1 when the current state on layer 0 has played through once,
            // which ends the wait.
            if (stateInfo.normalizedTime >= 1.0f)
            {
                break;
            }
        }

        //UI表示を消す
        UpGradeUICanvas.alpha = 0.0f;

        //武器強化モード
        Pb.PBWeaponReinforce pbWepRein = new Pb.PBWeaponReinforce();
        // The request identifies the weapon by its belonging id, not by the weapon definition id.
        pbWepRein.WeaponId = m_SelectUserWeaponData.belongingId;

        //成功通常
        pbWepRein.NecessaryMaterials = new List<Pb.PBWeaponReinforce.Material>();
        //成功率上昇
        pbWepRein.AdditionalMaterials = new List<Pb.PBWeaponReinforce.Material>();

        foreach (WeaponMaterialColumn colm in m_MaterialColumList)
        {
            // Each column can contribute to both lists: its experience count goes to
            // NecessaryMaterials and its success count to AdditionalMaterials. Zero counts are
            // never added.
            if (colm.GetUseItemCount() > 0)
            {
                Pb.PBWeaponReinforce.Material material = new Pb.PBWeaponReinforce.Material();
                material.MaterialId = colm.GetMaterialId();
                material.Num = colm.GetUseExpItemCount();
                if (material.Num > 0)
                {
                    pbWepRein.NecessaryMaterials.Add(material);
                }
            }

            if (colm.GetUseSuccesItemCount() > 0)
            {
                Pb.PBWeaponReinforce.Material material = new Pb.PBWeaponReinforce.Material();
                material.MaterialId = colm.GetMaterialId();
                material.Num = colm.GetUseSuccesItemCount();
                if (material.Num > 0)
                {
                    pbWepRein.AdditionalMaterials.Add(material);
                }
            }
        }

        // The response arrives in OnWSResp_ReinforceWeapon, with this component passed as the
        // owner of the request.
        WebSockMan.Send(pbWepRein, this, OnWSResp_ReinforceWeapon);
    }

    /// <summary>
    /// 武器強化受信
    /// </summary>
    /// <param name="i_Result"></param>
    /// <param name="i_pbRespObj"></param>
    void OnWSResp_ReinforceWeapon(EWebSockResult i_Result, object i_pbRespObj)
    {
        // On error or timeout nothing is saved. The UI is restored, the home state is stepped back
        // twice, the phase is reset, and an error window is shown.
        if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)
        {
            // 表示ON 
            m_UIStatusAnimator.Play("WeaponUpGradeMaterialVisible");
            UpGradeUICanvas.alpha = 1.0f;

            HomeSceneManager instance = HomeSceneManager.instance;
            instance.TryChangeStateBack(false);
            ChangeMaterialSelectPhase(false);
            instance.TryChangeStateBack(false);
            Reload();

            BackKeyContoroller.Instance.EnableBackKey();
            m_CmnMessageWin.TitleText = "通信エラー";
            m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            m_CmnMessageWin.SetMessageText(0, "通信エラーが発生しました\n通信状態の良い場所で再度お試しください");

            BackHistoryManager.Instance.AddAction(() =>
            {
                m_CmnMessageWin.Close();
            });

            m_CmnMessageWin.OnButtonClickCallback = (buttonId) =>
            {
                BackHistoryManager.Instance.InvokeAction();
            };

            m_CmnMessageWin.Open(BackKeyContoroller.Instance.EnableBackKey);
        }
        else
        {
            Pb.PBWeaponReinforceResp result = i_pbRespObj as Pb.PBWeaponReinforceResp;

            // SUCCESS, FAILED and BROKEN all consume materials and Medals; only the result window
            // differs between them.
            switch (result.status)
            {
                case Pb.PBWeaponReinforceResp.Status.SUCCESS:
                case Pb.PBWeaponReinforceResp.Status.FAILED:
                case Pb.PBWeaponReinforceResp.Status.BROKEN:

                    //素材のデータを更新
                    foreach (WeaponMaterialColumn colm in m_MaterialColumList)
                    {
                        // Columns without updateData have no owned material record and are
                        // skipped.
                        if (colm.updateData == null) { continue; }

                        // The total used count covers both experience and success items of the
                        // column. It is subtracted before Reload later reinitialises the columns.
                        colm.updateData.count -= colm.GetUseItemCount();//消滅させた素材の数だけ減らす

                        //ユーザーデータ：素材データの更新
                        SaveMan.UserData.SetMaterialData(colm.updateData);
                    }

                    //お金を更新
                    SaveMan.UserData.GMoney -= (uint)GetUpgradeCost();

                    if (CUIFundagePanel.instance != null) CUIFundagePanel.instance.ServerSync(false);

                    List<CUIWeaponReinforceCompleteWin.ReinforceResult> reinforceResultList = new List<CUIWeaponReinforceCompleteWin.ReinforceResult>();

                    //強化パラメータの差分を調べる
                    foreach (EWeaponReinforceParamType type in System.Enum.GetValues(typeof(EWeaponReinforceParamType)))
                    {
                        float diff = GetParameterDiff(type, m_SelectUserWeaponData.GetReinforceValues(), result.TargetWeapon.WeaponReinforceParam);

                        if (System.Math.Abs(diff) > float.Epsilon)
                        {
                            reinforceResultList.Add(new CUIWeaponReinforceCompleteWin.ReinforceResult(type, diff));
                        }
                    }

                    {
                        var Weapon = result.TargetWeapon;

                        //武器強化の事後データ
                        CUserWeaponData beforeReinforceData = new CUserWeaponData(m_SelectUserWeaponData);
                        m_SelectUserWeaponData.level = Weapon.Level - 1;
                        m_SelectUserWeaponData.fatigue = Weapon.Fatigue;
                        // The server values are read as tick counts and converted to UTC DateTime
                        // values.
                        m_SelectUserWeaponData.repairBeginDate = new System.DateTime(Weapon.RepairBeginDate, System.DateTimeKind.Utc);
                        m_SelectUserWeaponData.repairEndDate = new System.DateTime(Weapon.RepairEndDate, System.DateTimeKind.Utc);
                        // The new state comes from the server, so a BROKEN result marks the weapon
                        // Broken before Reload shows BreakIcon.
                        m_SelectUserWeaponData.eState = (EWeaponState)Weapon.WeaponStatus;

                        //強化パラメータ
                        m_SelectUserWeaponData.reinforceFireInterval = Weapon.WeaponReinforceParam.FireInterval;
                        m_SelectUserWeaponData.reinforceMuzzleBlur = Weapon.WeaponReinforceParam.MuzzleBlur;
                        m_SelectUserWeaponData.reinforceDamageToHuman = Weapon.WeaponReinforceParam.DamageToHuman;
                        m_SelectUserWeaponData.reinforceDamageToMaterial = Weapon.WeaponReinforceParam.DamageToMaterial;
                        m_SelectUserWeaponData.reinforceDamageAreaMaxRange = Weapon.WeaponReinforceParam.DamageAreaMaxRange;
                        m_SelectUserWeaponData.reinforceMaxMagazineAmmoCount = Weapon.WeaponReinforceParam.MaxMagazineAmmoCount;
                        m_SelectUserWeaponData.reinforceMaxSpareAmmoCount = Weapon.WeaponReinforceParam.MaxSpareAmmoCount;
                        m_SelectUserWeaponData.reinforceMaxBalisticAngle = Weapon.WeaponReinforceParam.MaxBalisticAngle;
                        m_SelectUserWeaponData.reinforceMinBalisticAngle = Weapon.WeaponReinforceParam.MinBalisticAngle;
                        m_SelectUserWeaponData.reinforceMaxRange = Weapon.WeaponReinforceParam.MaxRange;


                        m_ReinforceCompleteWin.SetResultParam(beforeReinforceData, m_SelectUserWeaponData);

                        //武器の更新処理
                        SaveMan.UserData.SetWeaponData(m_SelectUserWeaponData, false);

                        //サーバー送信：セーブの実行（Socketの成否に限らず呼ばれる
                        CMonoSingleton<CSaveDataManager>.Instance.SaveUserDataAsync(eResult =>
                        {
                            // Success and failure trigger different animator triggers and sounds.
                            // Both enable the skip collider and schedule the result window through
                            // AnimationTouchCheck.
                            if (result.status == Pb.PBWeaponReinforceResp.Status.SUCCESS)
                            {
                                CMonoSingleton<CAdxManager>.Instance.PlaySE(10038);
                                m_ResultAnimator.SetTrigger("Complete");
                                m_CompleteAnimationSkipCollider.enabled = true;
                                // Only a successful upgrade refreshes the played character's
                                // details, since only then do the stats change.
                                HomeSceneManager.instance.CharacterController.updateCharacterDetails(SaveMan.UserData.PlayCharacterId);
                                AnimationTouchCheck(result.status);
                            }
                            else
                            {
                                CMonoSingleton<CAdxManager>.Instance.PlaySE(10039);
                                m_ResultAnimator.SetTrigger("Failuar");
                                m_CompleteAnimationSkipCollider.enabled = true;
                                AnimationTouchCheck(result.status);
                            }

                        });
                    }
                    break;
                case Pb.PBWeaponReinforceResp.Status.ERROR_MATERIAL_FAILED:
                case Pb.PBWeaponReinforceResp.Status.ERROR_MATERIAL_NUM_OVER:
                case Pb.PBWeaponReinforceResp.Status.ERROR_DONT_HAVE_ENOUGH_MEDAL:
                case Pb.PBWeaponReinforceResp.Status.ERROR_WEAPON_IS_REPAIR_NOW:
                // Every other status, including unknown ones, shows a data error. Nothing is
                // subtracted locally on this path.
                default:
                    m_CmnMessageWin.TitleText = "データエラー";
                    m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                    m_CmnMessageWin.SetMessageText(0, "データエラーが発生しました。\nもう一度やり直してください");

                    BackHistoryManager.Instance.AddAction(() =>
                    {
                        // After the error window closes, the phase is reset, the home state is
                        // stepped back twice, the screen is reloaded and restored, and then hidden
                        // while the weapon list opens.
                        m_CmnMessageWin.Close(() =>
                        {
                            //ダメだから最初に戻しておこう
                            m_bAddMaterialSelect = false;
                            HomeSceneManager.instance.TryChangeStateBack(false);
                            ChangeMaterialSelectPhase(false);
                            Reload();
                            m_ResultAnimator.SetTrigger("Reset");
                            UpGradeUICanvas.alpha = 1.0f;

                            // 表示ON
                            m_UIStatusAnimator.Play("WeaponUpGradeMaterialVisible");
                            HomeSceneManager.instance.TryChangeStateBack(false);

                            m_WeaponUpgradeList.gameObject.SetActive(true);
                            m_WeaponUpgradeList.Open();
                            gameObject.SetActive(false);
                        });
                    });

                    m_CmnMessageWin.OnButtonClickCallback = (buttonId) =>
                    {
                        BackHistoryManager.Instance.InvokeAction();
                    };

                    m_CmnMessageWin.Open(BackKeyContoroller.Instance.EnableBackKey);

                    break;
            }
        }
    }

    [SerializeField]
    Pb.PBWeaponReinforceResp.Status DebugReinforceResult;
    /// <summary>
    /// Set by the first Init so the gauges' starting arrow position is recorded only once for the
    /// lifetime of this component.
    /// </summary>
    bool iSFirstInit = false;
}
