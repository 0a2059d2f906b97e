/*
 * Drives a weapon-selection window in which the player picks a category, browses weapons, previews
 * one against the slot's current weapon and equips it for a chosen character slot. GetInstance
 * creates or reuses one shared window and calls Open, which stores the character and slot that
 * every later handler reads, so Open must run before any click handler. Choosing a weapon stores
 * it as the status panel's AfterWeapon. Weight, level, repair and ownership checks then read that
 * weapon before the change is saved and sent to the server. Each dialog or sub-view pushes a close
 * action onto BackHistoryManager, and the handlers pop or invoke those entries in order, so the
 * stack has to stay balanced. Repair requests go to the server, and the local weapon data is
 * updated when they succeed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Pb;

public class SelectWeaponWindow : MonoBehaviour
{


	/// <summary>
	/// リストの親オブジェクト
	/// </summary>
	[SerializeField]
	GameObject CategoryList;


	/// <summary>
	/// カテゴリに登録されている武器リストの表示を変更する
	/// </summary>
	[SerializeField]
	private CategoryObjectController categoryObjectListController;

	/// <summary>
	/// 武器リスト
	/// </summary>
	[SerializeField]
	SelectWeaponList weaponList;

	/// <summary>
	/// 武器ステータスパネル
	/// </summary>
	[SerializeField]
	SelectWeaponStatusPanel weaponStatusPanel;


	/// <summary>
	/// ステータスアニメーター
	/// </summary>
	[SerializeField]
	Animator statusPannelAnimator;
	/// <summary>
	/// カテゴリーリストのアニメーター
	/// </summary>
	[SerializeField]
	Animator CategoryListAnimator;

	/// <summary>
	/// 武器リストのアニメーター
	/// </summary>
	[SerializeField]
	Animator weaponListPannelAnimator;
    /// <summary>
    /// 差分オブジェクトの親
    /// </summary>
    [SerializeField]
    GameObject diffObjectNode;

    /// <summary>
    /// 重量制限テキスト 
    /// </summary>
    [SerializeField]
	Text LimitWeightText;

	/// <summary>
	/// 重量テキスト
	/// </summary>
	[SerializeField]
	Text CurrentWeightText;

	/// <summary>
	/// 現在の装備武器の名前
	/// </summary>
	[SerializeField]
	Text CurrentWeaponName;
	/// <summary>
	/// 現在の装備武器のレアリティ
	/// </summary>
	[SerializeField]
	CUIRaritySetter currentRarity;


	/// <summary>
	/// 現在の装備武器アイコン
	/// </summary>
	[SerializeField]
	Image currentGunIcon;
	/// <summary>
	/// 現在の装備武器破損アイコン 
	/// </summary>
	[SerializeField]
	GameObject currentBrokenIcon;


	/// <summary>
	/// Full-screen blocker turned on while a repair request is in flight so taps cannot start a
	/// second request; it is null-checked in the speed-repair path but not in WeaponRepairFinish.
	/// </summary>
	[SerializeField]
	GameObject TapLock = null;
    /// <summary>
    /// Seconds each close coroutine waits after starting an exit animation before deactivating
    /// objects, so the animation can play out first.
    /// </summary>
    [SerializeField, Header("閉じるまでの時間")]
    float closeTime = 0.6f;



    /// <summary>
    /// Set to true at the start of every equip attempt, before any check runs.
    /// </summary>
    bool isChangedWeapon = false;

    /// <summary>
    /// Holds the isRepaire() result of the last tapped list node; OnClickEquipButton goes down the
    /// repair path when it is false.
    /// </summary>
    bool isNotRepair = false;

    /// <summary>
    /// Character being edited, set by Open; most handlers read it without a null check.
    /// </summary>
    IUserCharacterData nowSelectCharaData = null;

    /// <summary>
    /// Index of the weapon slot being edited, set by Open and used both for equipping and for the
    /// weight swap calculation.
    /// </summary>
    int nowSelectSlotId = 0;

    CUICmnMessageWin m_CreatedCmnMessageWin = null;


    /// <summary>
    /// Single window shared by all callers of GetInstance; it is created on first use and then
    /// reused, even across different parents.
    /// </summary>
    static SelectWeaponWindow m_Instance = null;

    /// <summary>
    /// 選択武器コンテンツ
    /// </summary>
    /// <param name="i_Parent"></param>
    /// <returns></returns>
    public static SelectWeaponWindow GetInstance(Transform i_Parent, IUserCharacterData charaData, int slotId)
    {
        // The prefab is instantiated only once; later calls skip straight to reparenting and
        // reopening the existing window.
        if (m_Instance == null)
        {
            GameObject t_Win = Instantiate(CMonoSingleton<CResourceManager>.Instance.Load("Prefabs/UI/OutGame/SelectWeaponWindowNew")
                , new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            // If the loaded resource is missing or is not a GameObject, the `as` cast yields null
            // and the caller receives null.
            if (t_Win == null)
            {
                return null;
            }
            
            m_Instance = t_Win.GetComponent<SelectWeaponWindow>();
        }

        // Passing a null parent keeps whatever parent the window already has.
        if (i_Parent != null)
        {
            m_Instance.gameObject.transform.parent = i_Parent;
        }

        // Local position is reset after reparenting so the window sits at the parent's origin.
        m_Instance.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        m_Instance.Open(charaData, slotId);
        return m_Instance;
    }

    
    /// <summary>
    /// Open
    /// </summary>
    /// <param name="charaData"></param>
    public void Open(IUserCharacterData charaData, int slotId)
	{
		// Checks whether the weapon-select tutorial should be shown, through its
		// GetInstanceWithCheck call.
		CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.WeaponSelect);

        // Every opening resets to the category view: categories shown, weapon list hidden, diff
        // display hidden.
        gameObject.SetActive(true);
			CategoryList.SetActive(true);
			categoryObjectListController.ShowAllObject();

        weaponList.gameObject.SetActive(false);

        // These must be assigned before SetCurrentWeapoon and SetWeightText, which read them.
        nowSelectCharaData = charaData;
        nowSelectSlotId = slotId;
        long weaponBelongingId = charaData.GetWeaponBelongingId(slotId);

        // The slot's equipped weapon is looked up by belonging id in save data; a lookup result of
        // null is treated as an empty slot.
        IUserWeaponData weaponData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetWeaponData(weaponBelongingId);
        SetCurrentWeapoon(weaponData);

        diffObjectNode.SetActive(false);

		//サーバータイムリクエスト
		StartCoroutine(CMonoSingleton<CWebRequestManager>.Instance.ServerTimeSync());
        SetWeightText();
    }


    /// <summary>
    /// 現在装備している武器の設定
    /// </summary>
    /// <param name="weaponData"></param>
    void SetCurrentWeapoon(IUserWeaponData weaponData)
    {
        // With a weapon, the header shows its icon, name with level and rarity, and the broken
        // icon shows whenever its state is not Normal.
        if (weaponData != null)
        {
            CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(weaponData.Def.PicResPath, currentGunIcon, false);
            CurrentWeaponName.text = weaponData.NameWithLevel;
            currentRarity.SetRarity((int)weaponData.Def.Rarety);

			bool isRepair = (weaponData.State != EWeaponState.Normal);
			
			if (currentBrokenIcon != null)
			{
				currentBrokenIcon.SetActive(isRepair);
			}

        }
        else
        {
            // An empty slot hides the icon, clears the name and sets rarity 0.
            currentGunIcon.gameObject.SetActive(false);
            CurrentWeaponName.text = string.Empty;
            currentRarity.SetRarity(0);
        }

        // The panel's after-weapon is cleared on every call, which removes any preview comparison.
        weaponStatusPanel.SetCurrentWeapon(weaponData);
        weaponStatusPanel.SetAfterWeapon(null, false, true);

        
    }


    /// <summary>
    /// カテゴリボタンを押した時の動作
    /// </summary>
    /// <param name="text"></param>
    public void OnClickCategoryButton(SelectWeaponCategoryList type)
    {   
        StartCoroutine(OnClickCategoryButtonCoroutine(type));

    }
	/// <summary>
	/// Starts the category exit animation, opens the list for the tapped category and registers
	/// backFromCategory on the back stack, then hides the category list only after closeTime has
	/// passed.
	/// </summary>
	IEnumerator OnClickCategoryButtonCoroutine(SelectWeaponCategoryList type)
	{
		CategoryListAnimator.Play(GameDef.ExitSubSceneAnimationName);

		weaponList.gameObject.SetActive(true);
		type.gameObject.SetActive(false);
		// The final argument is true only for the Unknown category type.
		weaponList.OpenWeaponList(type.WeaponType, type.GetTextName(), type.transform.position, false, false, type.WeaponType == EWeaponType.Unknown);

		// The status panel is shown only when the slot already has a weapon to display.
		statusPannelAnimator.gameObject.SetActive(weaponStatusPanel.CurrentWeapon != null);
		SetCurrentWeapoon(weaponStatusPanel.CurrentWeapon);

		weaponStatusPanel.EquipButtonVisibility(false);
        // This entry is removed again by closeWeaponListCoroutine (PopAction) or run by the back
        // button or by a successful SetEquipAfterWeapon.
        BackHistoryManager.Instance.AddAction(backFromCategory);

		yield return new WaitForSeconds(closeTime);

		CategoryList.SetActive(false);
    }


    /// <summary>
    /// カテゴリー一覧まで戻る
    /// </summary>
    void backFromCategory()
    {
        // The preview is cleared first, so the weight recomputed next counts only the saved slot
        // contents.
        weaponStatusPanel.SetAfterWeapon(null, false, true);
        SetWeightText();

        StartCoroutine(backfromCategoryCoroutine());

    }
    /// <summary>
    /// Plays both exit animations, waits closeTime, then swaps the weapon list back to the category
    /// list and plays "returnCategory".
    /// </summary>
    IEnumerator backfromCategoryCoroutine()
    {
        weaponListPannelAnimator.Play(GameDef.ExitSubSceneAnimationName);

		statusPannelAnimator.Play(GameDef.ExitSubSceneAnimationName);

		yield return new WaitForSeconds(closeTime);

        weaponList.gameObject.SetActive(false);

		CategoryList.SetActive(true);

		categoryObjectListController.ShowAllObject();

		statusPannelAnimator.gameObject.SetActive(false);
		CategoryListAnimator.Play("returnCategory");
    }

    /// <summary>
    /// 武器リストを閉じるボタン
    /// </summary>
    public void OnClickCloseWeaponListButton()
    {
        StartCoroutine(closeWeaponListCoroutine());
    }

    /// <summary>
    /// Closes the list directly, so it pops the backFromCategory entry without running it;
    /// otherwise a later back press would replay the return.
    /// </summary>
    IEnumerator closeWeaponListCoroutine()
    {
        weaponListPannelAnimator.Play(GameDef.ExitSubSceneAnimationName);

		CategoryList.SetActive(true);

		categoryObjectListController.ShowAllObject();

		BackHistoryManager.Instance.PopAction();

        // The status panel stays visible and plays "SelectedWeapon" rather than an exit animation.
        statusPannelAnimator.Play("SelectedWeapon");

		yield return new WaitForSeconds(closeTime);

        weaponList.gameObject.SetActive(false);
	}


    /// <summary>
    /// 武器リストの武器表示ノードをタップした時の
    /// </summary>
    /// <param name="node"></param>
    public void OnClickWeaponList(SelectWeaponListNode node)
    {
        CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.WeaponSelectDetail);

        weaponList.SelectNodePickUp(node);

        // The equip button appears only when the tapped weapon differs from the one already in
        // this slot.
        long nowWeaponId = nowSelectCharaData.GetWeaponBelongingId(nowSelectSlotId);


        weaponStatusPanel.EquipButtonVisibility(nowWeaponId != node.CacheData.BelongingId);

        // The intro animation plays only when the slot was empty and the panel object is already
        // active; otherwise the panel is simply activated.
        if (weaponStatusPanel.CurrentWeapon == null && statusPannelAnimator.gameObject.activeInHierarchy)
        {
            statusPannelAnimator.Play("StatusIntro");
        }
        else
        {
            statusPannelAnimator.gameObject.SetActive(true);
        }

        isNotRepair = node.isRepaire();


        // Making the tapped weapon the AfterWeapon drives the diff display and the weight sum,
        // because CurrentSelectWeaponWeight counts it in the edited slot.
        weaponStatusPanel.SetAfterWeapon(node.CacheData, false, true);

        diffObjectNode.SetActive(true);

        // The header switches to the previewed weapon so the player sees what would be equipped.
        CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(node.CacheData.Def.PicResPath, currentGunIcon, false);

		bool isRepair = (node.CacheData.State != EWeaponState.Normal);
		
		if (currentBrokenIcon != null)
		{
			currentBrokenIcon.SetActive(isRepair);
		}

		CurrentWeaponName.text = node.CacheData.NameWithLevel;
        currentRarity.SetRarity((int)node.CacheData.Def.Rarety);


		// Recomputed after the preview is set, so the weight shown includes the previewed weapon.
		SetWeightText();

    }

    /// <summary>
    /// 装備可能かチェック
    /// </summary>
    /// <returns></returns>
    public bool CanEquipWeapon(IWeaponDef weaponData )
    {
        
        // Equal values pass: a level 10 character can equip a weapon whose unlock level is 10.
        return nowSelectCharaData.Level >= weaponData.UnlockCharacterLevel;
    }



    /// <summary>
    /// 装備する
    /// </summary>
    /// <returns></returns>
    public void OnClickEquipButton()
    {
        //武器を変更したか 
        isChangedWeapon = true;

        // All dialogs in this handler reuse the one shared message window from the static canvas.
        CUICmnMessageWin cmnMsgWin = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;


        // Returning here happens before anything is pushed, so the back stack is left untouched
        // when nothing is previewed.
        if (weaponStatusPanel.AfterWeapon == null)
            return;


       
           
            // One close action is pushed for whichever dialog follows; each dialog's button
            // invokes it, and the paths that show no dialog pop it instead.
            BackHistoryManager.Instance.AddAction(delegate ()
            {
                cmnMsgWin.Close(delegate () { cmnMsgWin.IsVisible = false; });
            });



        // The checks run in this order: weight, character level, repair state, then ownership by
        // another character; the first one that fails shows its dialog and stops.
        if (CheckWeightOverEquiped())
        {
            cmnMsgWin.IsVisible = true;
            cmnMsgWin.TitleText = "重量オーバー";
            cmnMsgWin.SetMessageText(0, " 重量オーバーのため装備できません。\nキャラLvを強化すると、装備重量が増加します。");
            cmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            cmnMsgWin.OnButtonClickCallback = delegate (int buttonId)
            {
                BackHistoryManager.Instance.InvokeAction();
            };
            cmnMsgWin.Open();
            return;
        }

        

        if (!CanEquipWeapon(weaponStatusPanel.AfterWeapon.Def))
        {
            cmnMsgWin.IsVisible = true;
            cmnMsgWin.TitleText = "キャラレベル不足";
            cmnMsgWin.SetMessageText(0, "キャラレベルが不足しているため装備できません。");
            cmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            cmnMsgWin.OnButtonClickCallback = delegate (int buttonId)
            {
                BackHistoryManager.Instance.InvokeAction();
            };
            cmnMsgWin.Open();
            return;
        }



        // Reached when the tapped node's isRepaire() returned false; this branch always returns,
        // so the ownership check below does not run for such weapons.
        if (isNotRepair == false)
        {
            // The state is judged against the server time, which Open and the resume handler
            // refresh.
            ERepairState state = weaponStatusPanel.AfterWeapon.CheckRepairState(CMonoSingleton<CWebRequestManager>.Instance.NowTime);

            // A repair that has already finished needs no dialog: the pushed close action is
            // discarded and the finished repair is claimed from the server.
            if(state == ERepairState.Repaired )
            {
                BackHistoryManager.Instance.PopAction();

                WeaponRepairFinish();
            }
            else
            {

                cmnMsgWin.IsVisible = true;
                cmnMsgWin.TitleText = "修理中";
                cmnMsgWin.SetMessageText(0, "修理中のため装備できません。\n即時修理をすることで即時利用が可能です\n即時修理しますか？");
                cmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
                // The window closes first; button 0 (Ok) then starts the instant repair flow,
                // while Cancel only closes.
                cmnMsgWin.OnButtonClickCallback = delegate (int buttonId)
                {
                    BackHistoryManager.Instance.InvokeAction();

                    if (buttonId == 0)
                    {
                        OnClickSpeedRepairButton();
                    }
                };
                cmnMsgWin.Open();
            }

            return;

        }

        ICharacterDef charaDef = weaponStatusPanel.AfterWeapon.GetWeaponEquipCharacterData();
		// The warning appears only when another character holds the weapon and its belonging id is
		// nonzero; otherwise it is equipped at once.
		if (charaDef != null && weaponStatusPanel.AfterWeapon.BelongingId != 0 && charaDef.Id != nowSelectCharaData.CharacterId )
        {

            cmnMsgWin.IsVisible = true;
            cmnMsgWin.TitleText = "他のキャラが装備しています";
            cmnMsgWin.SetMessageText(0, weaponStatusPanel.AfterWeapon.Def.Name + " は " + charaDef.Name + " が装備しています。\n現在装備中のキャラから装備が外れます");
            cmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
            cmnMsgWin.OnButtonClickCallback = delegate (int buttonId)
            {
                BackHistoryManager.Instance.InvokeAction();

                // Confirming equips the weapon, which the message says removes it from the
                // character currently holding it.
                if (buttonId == 0)
                {
                    SetEquipAfterWeapon();
                }
            };
            cmnMsgWin.Open();
            return;
        }
        else
        {
            BackHistoryManager.Instance.PopAction();

            SetEquipAfterWeapon();
        }




    }
    /// <summary>
    /// 選択武器装備設定
    /// </summary>
    void SetEquipAfterWeapon()
    {
        // The local equip is attempted first; a false result opens the dialog saying the slot 1
        // weapon cannot be removed, and nothing is sent.
        if (nowSelectCharaData.SetEquipWeapoon(nowSelectSlotId, weaponStatusPanel.AfterWeapon ))
        {
            // The change is sent to the server, and the panel, list, weight and header refresh
            // only if the callback reports success; on failure only a log line is written.
            nowSelectCharaData.SendWeaponData(delegate (bool success)
            {
                if (success)
                {
                    weaponStatusPanel.SetCurrentWeapon(nowSelectCharaData.GetWeaponDataFromSlot(nowSelectSlotId));
                    weaponStatusPanel.SetAfterWeapon(weaponStatusPanel.AfterWeapon, false, true);
                    weaponList.UpdateWeaponList();

                    SetWeightText();

                    // The home-scene character model is updated from slot 0's weapon, whichever
                    // slot was edited.
                    IUserWeaponData wepon1 = nowSelectCharaData.GetWeaponDataFromSlot(0);
                    if (wepon1 != null)
                    {
                        HomeSceneManager.instance.CharacterController.changeWeapon(wepon1.Def.Id);
                    }

					CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(weaponStatusPanel.AfterWeapon.Def.PicResPath, currentGunIcon, false);
					// The header shows the definition name here rather than NameWithLevel.
					CurrentWeaponName.text = weaponStatusPanel.AfterWeapon.Def.Name;
					currentRarity.SetRarity((int)weaponStatusPanel.AfterWeapon.Def.Rarety);


					bool isRepair = (wepon1.State != EWeaponState.Normal);
					
					if (currentBrokenIcon != null)
					{
						currentBrokenIcon.SetActive(isRepair);
					}


                    HomeSceneManager.instance.CharacterController.RefreshEquipment();

                    // The message-window close pushed in OnClickEquipButton is already consumed, so
                    // one entry is unwound here: the category-back action pushed when the weapon
                    // list opened, returning the screen to the category list.
                    BackHistoryManager.Instance.InvokeAction();
                }
                else
                {
                    Debug.Log("failed");
                }
            }, this);
        }
        else
        {
            CUICmnMessageWin cmnMsgWin = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;


            BackHistoryManager.Instance.AddAction(delegate ()
            {
                cmnMsgWin.Close(delegate () { cmnMsgWin.IsVisible = false; });
            });


            cmnMsgWin.IsVisible = true;
            cmnMsgWin.TitleText = "装備を外せません";
            cmnMsgWin.SetMessageText(0, "スロット１の武器は外せません。");
            cmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            cmnMsgWin.OnButtonClickCallback = delegate (int buttonId)
            {
                BackHistoryManager.Instance.InvokeAction();
            };
            cmnMsgWin.Open();
        }

    }


    /// <summary>
    /// 装備解除押した時
    /// </summary>
    public void OnClickRemoveWeapon()
    {

        // IsLastEquip is checked first; when it is true a dialog saying the slot 1 weapon cannot
        // be removed is shown and nothing is removed.
        if (nowSelectCharaData.IsLastEquip(nowSelectSlotId))
        {
            CUICmnMessageWin cmnMsgWin = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;


            BackHistoryManager.Instance.AddAction(delegate ()
            {
                cmnMsgWin.Close(delegate () { cmnMsgWin.IsVisible = false; });
            });


            cmnMsgWin.IsVisible = true;
            cmnMsgWin.TitleText = "装備を外せません";
            cmnMsgWin.SetMessageText(0, "スロット１の武器は外せません。");
            cmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            cmnMsgWin.OnButtonClickCallback = delegate (int buttonId)
            {
                BackHistoryManager.Instance.InvokeAction();
            };
            cmnMsgWin.Open();


            return;
        }

        // The slot is cleared locally before sending, and the UI is updated only when the server
        // reports success.
        nowSelectCharaData.RemoveEquipWeapoon(nowSelectSlotId);
        nowSelectCharaData.SendWeaponData(delegate (bool success)
        {
            if (success)
            {
                currentGunIcon.gameObject.SetActive(false);

				if (currentBrokenIcon != null)
				{
					currentBrokenIcon.SetActive(false);
				}

				CurrentWeaponName.text = string.Empty;
                currentRarity.SetRarity(0);
                weaponStatusPanel.SetCurrentWeapon(nowSelectCharaData.GetWeaponDataFromSlot(nowSelectSlotId));
                weaponStatusPanel.SetAfterWeapon(weaponStatusPanel.AfterWeapon, false, true);
                weaponList.UpdateWeaponList();
				SetWeightText();

                HomeSceneManager.instance.CharacterController.RefreshEquipment();

                // After a successful removal the status panel plays its exit animation.
                statusPannelAnimator.Play(GameDef.ExitSubSceneAnimationName);
				
            }
        }, this);
    }

    /// <summary>
    /// 現在の装備武器の重量を含めた合計が、装備可能重量を超えているか
    /// </summary>
    /// <returns></returns>
    public bool CheckWeightOverEquiped()
    {
        // With no character or level data this reports "not over", so equipping is not blocked by
        // weight.
        if (nowSelectCharaData == null || nowSelectCharaData.NowLevelParam == null)
            return false;



        // The limit is inclusive: a max of 10 and a total of 10 is not over; only 11 or more is.
        return nowSelectCharaData.NowLevelParam.MaxWeaponWeight < CurrentSelectWeaponWeight();
    }


    /// <summary>
    /// キャラクターが装備
    /// </summary>
    /// <returns></returns>
    public int CurrentSelectWeaponWeight()
    {
        int weight = 0;

        // Sums the weight of every slot as it would be after equipping AfterWeapon, or as it is
        // now when nothing is previewed.
        for (int i = 0; i < nowSelectCharaData.WeaponSlotCount; i++)
        {
            long itrBelongid = nowSelectCharaData.GetWeaponBelongingId(i);

            if (weaponStatusPanel.AfterWeapon != null)
            {

                // The edited slot counts the previewed weapon instead of its current one.
                if (i == nowSelectSlotId) //装備中の武器を変えるケース
                {
                    weight += weaponStatusPanel.AfterWeapon.Def.Weight;
                }
                else if (itrBelongid == weaponStatusPanel.AfterWeapon.BelongingId) //他のスロットに装備している武器
                {
                    // If the previewed weapon already sits in another slot, the two would swap, so
                    // that slot counts the edited slot's current weapon. Example: slot 0 holds A
                    // (5) and slot 1 holds B (3); previewing B for slot 0 gives 3 + 5 = 8.
                    IUserWeaponData prevWeaponData = nowSelectCharaData.GetWeaponDataFromSlot(nowSelectSlotId);
                    if (prevWeaponData != null)
                    {
                        weight += prevWeaponData.Def.Weight;
                    }
                }
                else //変えないケース
                {
                    // Slots whose weapon or definition cannot be found add nothing.
                    IUserWeaponData wpnData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetWeaponData(itrBelongid);
                    if (wpnData != null && wpnData.Def != null)
                        weight += wpnData.Def.Weight;
                }
            }
            else
            {
                IUserWeaponData wpnData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetWeaponData(itrBelongid);
                if (wpnData != null && wpnData.Def != null)
                    weight += wpnData.Def.Weight;
            }

        }

        return weight;

    }

    /// <summary>
    /// 終わる
    /// </summary>
    public void Close()
    {
        StartCoroutine(closeCoroutine());
    }

    /// <summary>
    /// Plays the exit animations, waits closeTime, then deactivates the window and the category
    /// list animator's object; Open reactivates them.
    /// </summary>
    IEnumerator closeCoroutine()
    {
		statusPannelAnimator.Play(GameDef.ExitSubSceneAnimationName);

		CategoryListAnimator.Play(GameDef.ExitSubSceneAnimationName);
		
		yield return new WaitForSeconds(closeTime);

        gameObject.SetActive(false);

		CategoryListAnimator.gameObject.SetActive(false);
    }

    void SetWeightText()
    {
        // Reads NowLevelParam directly, so it expects a character that has level data.
        LimitWeightText.text = nowSelectCharaData.NowLevelParam.MaxWeaponWeight.ToString();
        CurrentWeightText.text = CurrentSelectWeaponWeight().ToString();

        if (CheckWeightOverEquiped())
        {
            // Red marks a total above the limit, using the same inclusive rule as
            // CheckWeightOverEquiped.
            CurrentWeightText.color = Color.red;
        }
        else
        {
            CurrentWeightText.color = Color.white;
        }
    }


    #region 即時修理関連処理
    /// <summary>
    /// スピード修理ボタンが押された時
    /// </summary>
    public void OnClickSpeedRepairButton()
    {
        // The in-game button always passes false for isImmediate.
        CheckGoldRepair(false);
    }

    /// <summary>
    /// Confirmation window for paid instant repair, separate from the shared message window.
    /// </summary>
    [SerializeField]
	CUICmnMessageWin repairWindow = null;

	/// <summary>
	/// Gold消費で修理するか
	/// </summary>
	void CheckGoldRepair(bool isImmediate)
	{
		// The price comes from the repair duration worked out for the previewed weapon together
		// with the isImmediate flag, and it is compared with the player's RMoney.
		int span = CUserData.CalcWeaponRepairDuration(weaponStatusPanel.AfterWeapon);
		int cost = CUserData.CalcWeaponInstantRepairPriceRMoney(span, isImmediate);
		// 所持数が足りない場合はダイアログを出す.
		if (cost > CMonoSingleton<CSaveDataManager>.Instance.UserData.RMoney)
		{
			// When money is short only the shop prompt opens; no confirmation is shown.
			OpenNoGoldWindow(cost);
			return;
		}
		BackHistoryManager.Instance.AddAction(delegate ()
        {
            repairWindow.Close(delegate () { repairWindow.IsVisible = false; });
        });
		repairWindow.IsVisible = true;
		repairWindow.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
		repairWindow.SetMessageText(0, "必要Gold：" + cost.ToString());
		repairWindow.SetMessageText(1, string.Empty);
		ICharacterDef charaDef = weaponStatusPanel.AfterWeapon.GetWeaponEquipCharacterData();
		// The third line warns that a weapon equipped by some character will be unequipped while
		// under repair.
		if (charaDef != null)
		{
			repairWindow.SetMessageText(2, "※修理中の武器は装備から外れます");
		}
		else
		{
			repairWindow.SetMessageText(2, string.Empty);
		}
		// The back action that closes the window is invoked after the button is handled, so it
		// runs for Cancel as well as after the request starts.
		repairWindow.OnButtonClickCallback = delegate (int buttonId)
		{
			if (buttonId == 0)
			{
				if(TapLock) TapLock.SetActive(true);
				WeaponSpeedRepair(isImmediate);
			}

            BackHistoryManager.Instance.InvokeAction();

		};
		repairWindow.Open(null, 0f, null);
	}


	/// <summary>
	/// スピード修理
	/// </summary>
	void WeaponSpeedRepair(bool isImmediate)
	{
		// Asks the server to finish the repair early for the previewed weapon.
		PBWeaponSpeedRepair req = new PBWeaponSpeedRepair();

		//武器のIDを設定する
		req.WeaponId = weaponStatusPanel.AfterWeapon.BelongingId;

		//即時修理するかどうか
		req.ImmediateCompletion = isImmediate;


		//武器名
		string m_WeaponName = weaponStatusPanel.AfterWeapon.Def.Name;

		CSaveDataManager t_SaveMgr = CMonoSingleton<CSaveDataManager>.Instance;

		if(TapLock) TapLock.SetActive(false);
		//サーバーに送信
		CMonoSingleton<CWebRequestManager>.Instance.Send(req, this, delegate (EWebSockResult i_Result, object i_pbRespObj)
		{
			// Error and Timeout are only logged; the outcome is decided below from the response
			// object.
			if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)
			{
				Debug.Log("Error");
			}

			PBWeaponSpeedRepairResp resp = i_pbRespObj as PBWeaponSpeedRepairResp;
			string message = string.Empty;
			// A missing response or any of the three listed error statuses counts as failure;
			// every other status is treated as success.
			if (resp == null
				|| resp.status == PBWeaponSpeedRepairResp.Status.ERROR_WEAPON_IS_NOT_FOUND
				|| resp.status == PBWeaponSpeedRepairResp.Status.ERROR_DONT_HAVE_ENOUGH_GOLD
				|| resp.status == PBWeaponSpeedRepairResp.Status.ERROR_WEAPON_IS_REPAIR_RISE)
			{
		
				message += m_WeaponName + "の即時完了が行えませんでした。";
				OpenCommonDialog("サーバーエラー", message);
			}
			else
			{
				FinishRepair();
			}

		}, EWebSockSelect.Request,true);
		
	}

	/// <summary>
	/// 修理完了
	/// </summary>
	void FinishRepair()
	{
		// The local weapon data is marked repaired before the dialog, so the equip that runs when
		// the dialog closes sees a repaired weapon.
		SetRepairFinish(weaponStatusPanel.AfterWeapon);

		string message = weaponStatusPanel.AfterWeapon.Def.Name + "の修理を完了しました";
		// Once the dialog closes, the weapon is equipped and the fundage panel is synced with the
		// server.
		OpenCommonDialog("修理完了", message, delegate() {
			SetEquipAfterWeapon();
			CUIFundagePanel.instance.ServerSync(false);
			});
	}

	/// <summary>
	/// 修理完了フラグ
	/// </summary>
	void SetRepairFinish(IUserWeaponData data)
	{
		// A new CUserWeaponData is built from the given data, has its repair reset, and is then
		// stored back through SetWeaponData.
		CUserWeaponData work = new CUserWeaponData(data);

        work.ResetRepair();

		CMonoSingleton<CSaveDataManager>.Instance.UserData.SetWeaponData(work,false);
	}


	/// <summary>
	/// オープンコモンダイアログ
	/// </summary>
	/// <param name="title"></param>
	/// <param name="message"></param>
	void OpenCommonDialog(string title, string message, Action callback = null)
	{
		// The close action hides the window, runs the callback, then reopens the weapon list with
		// type Unknown, in that order.
		BackHistoryManager.Instance.AddAction(delegate ()
        {
            m_CmnMessageWin.Close(delegate () { m_CmnMessageWin.IsVisible = false;

                if (callback !=null)
                    callback();

				weaponList.OpenWeaponList(EWeaponType.Unknown, null, Vector3.zero, false, true);
			});
        });
		m_CmnMessageWin.IsVisible = true;
		m_CmnMessageWin.TitleText = title;
		m_CmnMessageWin.SetMessageText(0, message);
		m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
		m_CmnMessageWin.OnButtonClickCallback = delegate (int buttonId)
		{
            BackHistoryManager.Instance.InvokeAction();
		};
		m_CmnMessageWin.Open();
	}

	/// <summary>
	/// ゴールドが足りなかった時に出るダイアログ
	/// </summary>
	/// <param name="cost">必要なGold</param>
	void OpenNoGoldWindow(int cost)
	{
		// Either button closes the window; button 0 then opens the gold purchase list.
		BackHistoryManager.Instance.AddAction(delegate ()
        {
            m_GoldShopWin.Close(delegate () { m_GoldShopWin.IsVisible = false; });
        });
		m_GoldShopWin.IsVisible = true;
		m_GoldShopWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
		m_GoldShopWin.SetMessageText(0, "必要Gold：" + cost.ToString());
		m_GoldShopWin.SetMessageText(1, string.Empty);
		m_GoldShopWin.OnButtonClickCallback = delegate (int buttonId)
		{
            BackHistoryManager.Instance.InvokeAction();
            if (buttonId == 0)
			{
				goldBuyPanel.OpenList();
			}
		};
		m_GoldShopWin.Open(null, 0f, null);
	}

	/// <summary>
	/// Shared result dialog used by OpenCommonDialog.
	/// </summary>
	[SerializeField]
	CUICmnMessageWin m_CmnMessageWin = null;
	/// <summary>
	/// Prompt shown when the player lacks the money for instant repair.
	/// </summary>
	[SerializeField]
	CUICmnMessageWin m_GoldShopWin = null;
	[SerializeField]
	ShopGoldListPanel goldBuyPanel = null;



    /// <summary>
    /// Claims an already finished repair from the server for the previewed weapon; success then
    /// runs FinishRepair, which marks the weapon repaired locally and equips it.
    /// </summary>
    void WeaponRepairFinish()
    {
        PBWeaponRepairReceipt req = new PBWeaponRepairReceipt();
		req.WeaponIds = new List<long>();
        req.WeaponIds.Add(weaponStatusPanel.AfterWeapon.BelongingId);

        string m_WeaponName = weaponStatusPanel.AfterWeapon.Def.Name;

        // Input is blocked until the response callback runs.
        TapLock.SetActive(true);
        CMonoSingleton<CWebRequestManager>.Instance.Send(req, this, delegate (EWebSockResult i_Result, object i_pbRespObj)
        {
            TapLock.SetActive(false);

            Debug.Log(i_Result);

            if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)
            {
                Debug.Log("Error");
            }


            PBWeaponRepairReceiptResp resp = i_pbRespObj as PBWeaponRepairReceiptResp;
            
			bool isSuccess = true;
			PBWeaponRepairReceiptResp.RepairReceipt receipt = null;
			// Only the first receipt is read, and it must report SUCCESS; a missing response or an
			// empty list counts as failure.
			if (resp != null && resp.RepaireReceipts != null && resp.RepaireReceipts.Count > 0)
			{
				receipt = resp.RepaireReceipts[0];
			}

			if (receipt == null || receipt.status != PBWeaponRepairReceiptResp.RepairReceipt.Status.SUCCESS)
			{
				isSuccess = false;
			}

            string message = string.Empty;

            if (!isSuccess)
            {
                message += m_WeaponName + "の修理が開始できませんでした。";

                //サーバータイムリクエスト
                StartCoroutine(CMonoSingleton<CWebRequestManager>.Instance.ServerTimeSync());

					// The callback invokes two further back-stack entries when the error dialog
					// closes.
					OpenCommonDialog("サーバーエラー", message, delegate ()
					{
                        BackHistoryManager.Instance.InvokeAction();
                        BackHistoryManager.Instance.InvokeAction();
					});

            }
            else
            {
				FinishRepair();
            }

        }, EWebSockSelect.Request, true);

	}




    #endregion


    #region アプリ再開時処理
    void OnApplicationPause(bool pauseStatus)
	{
		// isSuspended makes repeated pause or resume notifications do nothing, so only a real
		// resume triggers a resync.
		if (pauseStatus == true)
		{
			if (isSuspended == true)
			{
				return;
			}
			isSuspended = true;
		}
		else
		{
			if (isSuspended == false)
			{
				return;
			}
			isSuspended = false;
			StartCoroutine(TimeSyncUpDate()); //サーバータイムの取り直し
		}
	}
    bool isSuspended = false;

    /// <summary>
    /// Waits for the server time sync to finish before forcing a list refresh, so the list is
    /// rebuilt against the fresh time.
    /// </summary>
    IEnumerator TimeSyncUpDate()
    {
        yield return CMonoSingleton<CWebRequestManager>.Instance.ServerTimeSync();
        weaponList.ForceUpdateWeaponList();
        yield return null;
    }

    #endregion


}
