/*
 * Drives the weapon upgrade screen's two panels: a category list and a weapon list for the chosen
 * category. Picking a category plays the category exit animation, opens the weapon list, registers
 * backFromCategory with BackHistoryManager, and hides the categories after closeTime. The back
 * action or the close button reverses this, and the close button and OpenUpGradeMenue each pop a
 * back action. Choosing a weapon shows its icon, rarity, broken state and name, and
 * OpenUpGradeMenue hides this screen and passes the node to the upgrade detail window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 武器強化（UpGrade）ツリー
/// </summary>
public class WeaponUpGradeList : MonoBehaviour 
{
	[SerializeField] GameObject CategoryList;
	[SerializeField] CategoryObjectController categoryObjectListController;
	[SerializeField] SelectWeaponList weaponList;
	[SerializeField] Animator CategoryListAnimator;
	[SerializeField] Animator weaponListPannelAnimator;
	/// <summary>
	/// Seconds each coroutine here waits after starting an exit animation before switching panels
	/// off or on.
	/// </summary>
	[SerializeField] float closeTime = 0.6f;
	[SerializeField] Image curentWeaponIcon;
	[SerializeField] Text curentWeaponName;
	[SerializeField] Image curentBreakIcon;
	[SerializeField] CUIRaritySetter curentRarity;

	[SerializeField]
	CUIWeaponUpgrade mUpGradeMenue;

	CUICmnMessageWin m_CreatedCmnMessageWin;

	public void Open() 
	{
		// チュートルーアル
		CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.WeaponUpgrade, null);

		gameObject.SetActive( true);

		// The category list starts shown and the weapon list hidden, and every category object is
		// made visible again.
		CategoryList.SetActive( true);

		categoryObjectListController.ShowAllObject();
		categoryObjectListController.UpdateItemList();

		weaponList.gameObject.SetActive( false);
	}

	public void UpdateWeaponList()
	{
		weaponList.UpdateListFromUserData();
	}

	public void OnClickCategoryButton( SelectWeaponCategoryList type)
	{
		StartCoroutine( OnClickCategoryButtonCoroutine( type));
	}
	IEnumerator OnClickCategoryButtonCoroutine( SelectWeaponCategoryList type)
	{
		CategoryListAnimator.Play( GameDef.ExitSubSceneAnimationName);
		weaponList.gameObject.SetActive(true);

		// スクロール管理クラスでコルーチンがあり途中でObjectを切り替えるとエラーが出るので先にFalseしておく
		type.gameObject.SetActive( false);
		// スクロールの情報を更新
		weaponList.OpenWeaponList( type.WeaponType, type.GetTextName(), type.transform.position, true, false, type.WeaponType == EWeaponType.Unknown);

		// Registered so a back action returns to the categories; the other ways of leaving the
		// weapon list pop from BackHistoryManager.
		BackHistoryManager.Instance.AddAction( backFromCategory);
		// アニメーションを待ってから表示と消去の切り替え
		yield return new WaitForSeconds( closeTime);
		CategoryList.SetActive( false);
	}

	void backFromCategory()
	{
		StartCoroutine( backfromCategoryCoroutine());
	}

	/// <summary>
	/// アニメーションを待ってから表示と消去の切り替え
	/// </summary>
	IEnumerator backfromCategoryCoroutine()
	{
		// The weapon panel exits first; the categories come back only after the wait and then
		// replay their return animation.
		weaponListPannelAnimator.Play( GameDef.ExitSubSceneAnimationName);
		yield return new WaitForSeconds( closeTime);
		weaponList.gameObject.SetActive(false);
		CategoryList.SetActive( true);

		categoryObjectListController.ShowAllObject();
		CategoryListAnimator.Play("returnCategory");
	}

	public void OnClickCloseWeaponListButton()
	{
		StartCoroutine( closeWeaponListCoroutine());
	}

	IEnumerator closeWeaponListCoroutine()
	{
		weaponListPannelAnimator.Play( GameDef.ExitSubSceneAnimationName);
		// Unlike the back path, the categories reappear at once while the weapon panel is still
		// animating out.
		CategoryList.SetActive(true);

		categoryObjectListController.ShowAllObject();
		// Pops from the back history, balancing the AddAction made when a category was chosen.
		BackHistoryManager.Instance.PopAction();
		// アニメーションを待ってから表示と消去の切り替え
		yield return new WaitForSeconds(closeTime);
		weaponList.gameObject.SetActive(false);
	}
		
	/// <summary>
	/// ウェポンステータスのアイコンを更新
	/// </summary>
	public void SetWeaponStatusIcon( SelectWeaponListNode node)
	{
		// Each display part is optional and skipped when unassigned; the list selection at the end
		// happens regardless.
		if (curentWeaponIcon != null) {
			// The sprite is loaded asynchronously into the image, so it may appear a frame or more
			// later.
			CResourceManager.Instance.SetSpriteAsync( node.CacheData.Def.PicResPath, curentWeaponIcon);
		}

		// レア度のみ変える
		if (curentRarity != null) {
			curentRarity.SetRarity ( (int)node.CacheData.Def.Rarety);
		}

		if( curentBreakIcon != null)
		{
			// The broken marker is shown only for weapons in the Broken state.
			curentBreakIcon.gameObject.SetActive( node.CacheData.State == EWeaponState.Broken);
		}

		if (curentWeaponName != null)
			curentWeaponName.text = node.CacheData.NameWithLevel;
		
		weaponList.SelectNodePickUp(node);
	}

	public void Close()
	{
		StartCoroutine( closeCoroutine());
	}
	IEnumerator closeCoroutine()
	{
		CategoryListAnimator.Play( GameDef.ExitSubSceneAnimationName);
		// アニメーションを待ってから表示と消去の切り替え
		yield return new WaitForSeconds( closeTime);
		gameObject.SetActive( false);
	}

	/// <summary>
	/// 表示されている強化ツリーを表示する
	/// </summary>
	public void OpenUpGradeMenue( SelectWeaponListNode inData)
	{
		//強化ツリー表示
		gameObject.SetActive(false);

		// Pops from the back history, since the weapon list is being left for the detail window.
		BackHistoryManager.Instance.PopAction();
		mUpGradeMenue.OnClick_OpenDetailWindow( inData);
	}
}
