/*
 * Weapon decomposition screen, created once from a prefab and reused. Picking a category slides
 * the category list away and fills the weapon list, and picking a weapon fills the status panel
 * and stores it as the selection that the decompose button acts on after a confirmation dialog.
 * The request is sent under a tap lock. On success the weapon is removed locally and a result
 * window lists the returned items; closing that window refreshes materials, category counts and
 * the list. Each dialog and sub-view registers a back action, and button callbacks pop that action
 * before closing.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Pb;

public class WeaponDecomposeWindow : MonoBehaviour
{

	// windowが切り替わるまでにかかる時間
	[SerializeField]
	[Tooltip("window切り替えにかかる時間")]
	private float closeTime = 0.6f;

	[SerializeField]
	GameObject CategoryList;
	[SerializeField]
	CategoryObjectController categoryObjectListController;
	[SerializeField]
	Animator CategoryListAnimator;
	[SerializeField]
	Animator statusPannelAnimator;
	[SerializeField]
	WeaponDecomposeStatusPanel statusPanel;

	[SerializeField]
	CUICmnMessageWin alertWindow;

	[SerializeField]
	CUICmnMessageWin m_CmnMessageWin;
	[SerializeField]
	CUIWeaponDecomposeWin m_DecomposeWin;

	[SerializeField]
	SelectWeaponList weaponList;
	[SerializeField]
	Animator weaponListPannelAnimator;


	/// <summary>
	/// Single reused instance; GetInstance creates it only while this is null, and Close only
	/// deactivates it.
	/// </summary>
	private static WeaponDecomposeWindow m_Instance;


	[SerializeField]
	private GameObject TapLock;

	/// <summary>
	/// Selection the decompose button acts on; cleared by Open and after a successful
	/// decomposition.
	/// </summary>
	private IUserWeaponData nowSelectWeaponData;

	private SelectWeaponCategoryList nowOpenCategory;

	public static WeaponDecomposeWindow GetInstance(Transform i_Parent)
	{
		if (m_Instance == null)
		{
			// The prefab is loaded and instantiated only on first use; if instantiation does not
			// give a GameObject, null is returned and nothing is opened.
			UnityEngine.Object source = CMonoSingleton<CResourceManager>.Instance.Load("Prefabs/UI/OutGame/WeaponDecomposeWindowNew");
			GameObject instance = GameObject.Instantiate(source, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			if (instance == null)
			{
				return null;
			}

			m_Instance = instance.GetComponent<WeaponDecomposeWindow>();
		}

		if (i_Parent != null)
		{
			m_Instance.gameObject.transform.parent = i_Parent;
		}
		// Local position is reset on every call, so a reused window sits at its parent's origin.
		m_Instance.gameObject.transform.localPosition = new Vector3(0, 0, 0);

		m_Instance.Open();

		return m_Instance;
	}

	//開始時
	public void Open()
	{
         CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.WeaponDecompose);
        
        
        this.gameObject.SetActive(true);
		CategoryList.SetActive(true);

		categoryObjectListController.ShowAllObject();
		weaponList.gameObject.SetActive(false);
		nowSelectWeaponData = null;
		statusPanel.gameObject.SetActive(false);
		// Every open resets to the category view with no selection and no status panel.
		TapLock.SetActive(false);
    }

    //カテゴリーボタンのオンクリック
    public void OnClickCategoryButton(SelectWeaponCategoryList type)
    {
        this.StartCoroutine(this.OnClickCategoryButtonCoroutine(type));
    }


    //武器を分解するカテゴリーを押した時のアニメーション系
    private IEnumerator OnClickCategoryButtonCoroutine(SelectWeaponCategoryList type)
    {
        CategoryListAnimator.Play(GameDef.ExitSubSceneAnimationName);
        weaponList.gameObject.SetActive(true);//アニメーション終了時にSetActiveした時にスクロールバーのアニメーションとめちゃくちゃになるのでenableだけ

        nowOpenCategory = type;

        NowOpenCategoyList();


        // The back action is registered only after the first wait, so during the exit animation
        // the back key still runs whatever was registered before.
        yield return new WaitForSeconds(closeTime);
        BackHistoryManager.Instance.AddAction(backFromCategory);
        yield return new WaitForSeconds(closeTime);

        // The category list is deactivated only after both waits, 2 × closeTime, which is 1.2
        // seconds by default.
        CategoryList.SetActive(false);

    }

    //リストの中身の更新
    private void NowOpenCategoyList()
    {
        // Refills the list from the stored category; it is also called after each result dialog
        // closes, so the list matches the current inventory.
        weaponList.OpenWeaponList(nowOpenCategory.WeaponType, nowOpenCategory.GetTextName(), nowOpenCategory.transform.position, false, false, nowOpenCategory.WeaponType == EWeaponType.Unknown);

    }

    //カテゴリーを戻った時
    private void backFromCategory()
    {
        this.StartCoroutine(this.backfromCategoryCoroutine());
    }

    private IEnumerator backfromCategoryCoroutine()
    {

        weaponListPannelAnimator.Play(GameDef.ExitSubSceneAnimationName);
        statusPannelAnimator.Play(GameDef.ExitSubSceneAnimationName);

        // After the exit animations the category view is shown again and the status panel is
        // hidden, so a reopened category starts with no status shown.
        yield return new WaitForSeconds(closeTime);
        weaponList.gameObject.SetActive(false);
        CategoryList.SetActive(true);

        categoryObjectListController.ShowAllObject();

        statusPannelAnimator.gameObject.SetActive(false);
        CategoryListAnimator.Play("returnCategory");

    }

    //武器を選んだ時
    public void OnClickWeaponList(SelectWeaponListNode node)
	{
		weaponList.SelectNodePickUp(node);
		statusPanel.SetCurrentWeapon(node.CacheData);
		nowSelectWeaponData = node.CacheData; 

    }

    //分解ボタンを押したとき
    public void OnClickDecomposeButton()
    {
        // Equipped weapons are refused with a message and no confirmation. A weapon must already
        // have been picked, since nowSelectWeaponData is dereferenced here.
        if(nowSelectWeaponData.GetWeaponEquipCharacterData()!=null)
        {
			m_CmnMessageWin.OpenCommonWindowOk("分解エラー", "装備中の武器は分解できません。",null);
            return;
        }


            alertWindow.IsVisible = true;
        alertWindow.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;

        alertWindow.OnButtonClickCallback = (buttonId) =>
        {
            // Removes the back action registered after Open, so the button and the back key don't
            // both close the dialog; button 0 confirms.
            BackHistoryManager.Instance.PopAction();
            if (buttonId == 0)
            {//はい
                this.WeaponDecompose();

            }
            alertWindow.Close(() => { alertWindow.IsVisible = false; });
        };

        alertWindow.Open(null, 0f, null);
        // Registered after opening, this entry lets the back key close the dialog without
        // decomposing.
        BackHistoryManager.Instance.AddAction(() =>
        {
            alertWindow.Close(() => { alertWindow.IsVisible = false; });

        });


    }

    //武器を分解
    private void WeaponDecompose()
    {
        PBWeaponDecompose pb = new PBWeaponDecompose();
        // The server identifies the weapon by BelongingId, and the same id is used to remove it
        // locally on success.
        pb.WeaponId = nowSelectWeaponData.BelongingId;

        string m_WeaponName = nowSelectWeaponData.Def.Name;
       
        var SaveMan = CSaveDataManager.Instance;
        // Input stays blocked until the reply arrives, whatever the result.
        TapLock.SetActive(true);
		CWebRequestManager.Instance.Send(pb, this, (EWebSockResult i_Result, object i_pbRespObj) =>
		{
            TapLock.SetActive(false);
            string sendString = string.Empty;//通知用の文字

            if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)
			{
				sendString += m_WeaponName + "の分解に失敗しました。";

				m_CmnMessageWin.IsVisible = true;

				m_CmnMessageWin.TitleText = "分解結果";
				m_CmnMessageWin.SetMessageText(0, sendString);

				m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;

				m_CmnMessageWin.OnButtonClickCallback = (buttonId) =>
				{
					BackHistoryManager.Instance.PopAction();

					m_CmnMessageWin.Close(() => 
					{ 
						m_CmnMessageWin.IsVisible = false;
						NowOpenCategoyList();
						
					});
				};

				m_CmnMessageWin.Open(null, -1f, null);

				BackHistoryManager.Instance.AddAction(() =>
				{
					m_CmnMessageWin.Close(() => { m_CmnMessageWin.IsVisible = false; });
				});
				return;
			}
			Pb.PBWeaponDecomposeResp resp = i_pbRespObj as Pb.PBWeaponDecomposeResp;
			// ERROR_NOT_DECOMPOSE is handled like a network failure; every other status,
			// ERROR_ITEM_MAX_OVER included, is treated below as a completed decomposition.
			if (resp.status == Pb.PBWeaponDecomposeResp.Status.ERROR_NOT_DECOMPOSE)
			{
				sendString += m_WeaponName + "の分解に失敗しました。";
				m_CmnMessageWin.IsVisible = true;

				m_CmnMessageWin.TitleText = "分解結果";
				m_CmnMessageWin.SetMessageText(0, sendString);

				m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;

				m_CmnMessageWin.OnButtonClickCallback = (buttonId) =>
				{
					BackHistoryManager.Instance.PopAction();

					m_CmnMessageWin.Close(() =>
					{
						m_CmnMessageWin.IsVisible = false;
						NowOpenCategoyList();

					});
				};

				m_CmnMessageWin.Open(null, -1f, null);

				BackHistoryManager.Instance.AddAction(() =>
				{
					m_CmnMessageWin.Close(() => { m_CmnMessageWin.IsVisible = false; });
				});
				return;

			}
			else
			{
				//なくなった報告
				sendString += "素材武器は失われました";

				if(resp.status == Pb.PBWeaponDecomposeResp.Status.ERROR_ITEM_MAX_OVER)
				{
					// With ERROR_ITEM_MAX_OVER the weapon is still removed locally, and an extra
					// line is appended to the result message.
					sendString += "\r\n所持枠が一杯のため、受け取りBOXへ送られました。";
				}

				SaveMan.UserData.RemoveWeaponData(nowSelectWeaponData.BelongingId);
				m_DecomposeWin.IsVisible = true;

				m_DecomposeWin.TitleText = "分解結果";
				m_DecomposeWin.SetMessageText(0, "");
				m_DecomposeWin.SetMessageText(1, sendString);

				// The result window's button and the back action both close it this way.
				Action closeResult = () => m_DecomposeWin.Close(() =>
				{
					m_DecomposeWin.IsVisible = false;
					// On close, materials are re-synced from the server, category counts and the
					// list are refreshed, and the status panel is hidden with the selection
					// cleared.
					StartCoroutine(SaveMan.SrvSync_Materiall());
					categoryObjectListController.UpdateItemList();
					NowOpenCategoyList();
					statusPanel.SetCurrentWeapon(null);
					nowSelectWeaponData = null;
				});

				m_DecomposeWin.OnButtonClickCallback = (buttonId) =>
				{
					BackHistoryManager.Instance.PopAction();
					closeResult();
				};

				m_DecomposeWin.OpenWithData(resp.DecompItems);

				// Registered after opening; the button callback pops it before closing, so the
				// cleanup runs once.
				BackHistoryManager.Instance.AddAction(() => closeResult());
				return;
			}

        }, EWebSockSelect.Request);
    }
    
    //戻るを押したとき
    public void Close()
    {
        StartCoroutine(this.closeCoroutine());
    }

    private IEnumerator closeCoroutine()
    {

        // Both panels animate out, and after closeTime the whole window is deactivated; the
        // instance stays for the next GetInstance.
        statusPannelAnimator.Play(GameDef.ExitSubSceneAnimationName);
        CategoryListAnimator.Play(GameDef.ExitSubSceneAnimationName);


        yield return new WaitForSeconds(closeTime);
        this.gameObject.SetActive(false);
    }




}
