/*
 * Shows one solo-matching face slot, switching between its empty and filled objects. The slot
 * remembers the user id it last displayed. Passing null clears it, passing the same id again is
 * ignored, and a new id loads the character icon, name and level before showing the filled
 * objects. Awake puts every slot in the empty look.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// ソロ時の顔アイコンスロット管理
/// </summary>
public class CUIMatchingSlot : MonoBehaviour
{
	/// <summary>名前</summary>
	public Text Name;
	/// <summary>ランク</summary>
	public Text Rank;
	/// <summary>Lv</summary>
	public Text Lv;

	/// <summary>このスロットのインデックス</summary>
	public int index;
	/// <summary>埋まりOn</summary>
	public GameObject OnObj;
	/// <summary>埋まりOff</summary>
	public GameObject OffObj;
	/// <summary>キャラアイコン</summary>
	public Image CharaIcon;
	/// <summary>キャラアイコン押した時のボタン</summary>
	public Button button;

	/// <summary>ユーザID;重複設定を防ぐのに使う</summary>
	private SUserId currentId = SUserId.Empty;

	/// <summary>スロットが埋まっているか</summary>
	public bool IsFilled => currentId != SUserId.Empty;

	/// <summary>
	/// 初期化処理
	/// </summary>
	private void Awake()
	{
		ShowEmpty();
	}

	/// <summary>
	/// プレイヤーデータを適用
	/// </summary>
	/// <param name="urd">プレイヤーデータ</param>
	public void SetUserData(IUserReplicationData urd)
	{
		// データがなければ表示を消す
		if (urd == null)
		{
			// The empty look is reapplied only if a user was shown, so repeated null calls do
			// nothing.
			if (currentId != SUserId.Empty)
			{
				currentId = SUserId.Empty;
				ShowEmpty();
			}
			return;
		}

		// 重複設定を防止
		if (currentId == urd.UserId)
		{
			return;
		}

		var chara = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(urd.InstantiateData.CharacterId);
		var resId = chara != null ? chara.IconMbResPath : null;
		// The icon is hidden when the character definition or its icon path is missing; otherwise
		// the sprite loads asynchronously.
		if (chara != null && !string.IsNullOrEmpty(resId))
		{
			CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(resId, CharaIcon);
			CharaIcon.enabled = true;
		}
		else
		{
			CharaIcon.enabled = false;
		}
		currentId = urd.UserId;
		Name.text = urd.UserName;
		// Rank always shows a question mark.
		Rank.text = "?";
		Lv.text = urd.UserLevel.ToString();

		ShowOn();
	}

	/// <summary>
	/// 埋まっていない状態の表示にする
	/// </summary>
	private void ShowEmpty()
	{
		OnObj.gameObject.SetActive(false);
		OffObj.gameObject.SetActive(true);
	}

	/// <summary>
	/// 埋まっている状態の表示にする
	/// </summary>
	private void ShowOn()
	{
		OnObj.gameObject.SetActive(true);
		OffObj.gameObject.SetActive(false);
	}
}
