/*
 * One cell of the login bonus list. SetData fills an ordinary cell and WeekLastSetData a week-last
 * cell; both set the item icon, count text and received mark, and for weapons also the weapon type
 * icon and rarity text. ResetFrame first hides all four frames, so a reused cell shows only the
 * normal frame of its kind. ActiveTodayGetItem or ActiveWeekLastGetItem then swaps that normal
 * frame for its selected one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginBonusItemColum : MonoBehaviour
{
	[SerializeField]
	private Image Icon;

	[SerializeField]
	private Image WeaponIconType;

	[SerializeField]
	private Text TextCount;
	
	[SerializeField]
	private Text TextRare;

	[SerializeField]
	private GameObject NormalFrame;

	[SerializeField]
	private GameObject SelectFrame;

	[SerializeField]
	private GameObject WeekLastNormalFrame;

	[SerializeField]
	private GameObject WeekLastSelectFrame;

	[SerializeField]
	private GameObject RecievedIcon;

	[SerializeField]
	private GameObject NextTarget;

	public void SetData(string inPath, int inCount, bool inIsRecieved, int inId, int inItemType)
	{
		ResetFrame();
		// Weapon rewards show a type icon from IconPool and a rarity text; other types hide both
		// so a reused cell does not keep them.
		if (inItemType == (int)ERewardItemType.WEAPON) {
			WeaponIconType.gameObject.SetActive(true);
			TextRare.gameObject.SetActive(true);
			WeaponIconType.sprite = IconPool.instance.ConvertItemIDToIcon(inId);
			// レアリティ
			string level = RewardUtility.GetRewardLevelText((ERewardItemType)inItemType, inId);
			TextRare.text = level;
		} else {
			WeaponIconType.gameObject.SetActive(false);
			TextRare.gameObject.SetActive(false);
		}

		Icon.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(inPath);
		// The count is written as × followed by the number, so 5 becomes "×5".
		TextCount.text = string.Format("×{0}",inCount);
		SelectFrame.SetActive(false);
		NormalFrame.SetActive(true);
		if (inIsRecieved)
		{		
			RecievedIcon.SetActive(true);
		}
		else
		{
			RecievedIcon.SetActive(false);
		}
	}

	public void WeekLastSetData(string inPath, int inCount, bool inIsRecieved, int inId, int inItemType)
	{
		ResetFrame();
		if (inItemType == (int)ERewardItemType.WEAPON) {
			WeaponIconType.gameObject.SetActive(true);
			TextRare.gameObject.SetActive(true);
			WeaponIconType.sprite = IconPool.instance.ConvertItemIDToIcon(inId);
			// レアリティ
			string level = RewardUtility.GetRewardLevelText((ERewardItemType)inItemType, inId);
			TextRare.text = level;
		} else {
			WeaponIconType.gameObject.SetActive(false);
			TextRare.gameObject.SetActive(false);
		}
		Icon.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(inPath);
		TextCount.text = string.Format("×{0}",inCount);
		WeekLastSelectFrame.SetActive(false);
		WeekLastNormalFrame.SetActive(true);
		if (inIsRecieved)
		{		
			RecievedIcon.SetActive(true);
		}
		else
		{
			RecievedIcon.SetActive(false);
		}
	}

	public void ActiveTodayGetItem()
	{
		// Pairs with SetData: it swaps only the ordinary frame pair, leaving the week-last frames
		// hidden.
		SelectFrame.SetActive(true);
		NormalFrame.SetActive(false);
	}
	public void ActiveWeekLastGetItem()
	{
		// Pairs with WeekLastSetData, swapping only the week-last frame pair.
		WeekLastSelectFrame.SetActive(true);
		WeekLastNormalFrame.SetActive(false);
	}


	private void ResetFrame()
	{
		SelectFrame.SetActive(false);
		NormalFrame.SetActive(false);
		WeekLastNormalFrame.SetActive(false);
		WeekLastSelectFrame.SetActive(false);
	}

	public Transform  GetTargetTransform()
	{
		// Gives callers the NextTarget object's transform on this cell.
		return NextTarget.transform;
	}

	public void SetGetIcon(bool inFlg)
	{
		// Toggles the received mark alone, without touching frames or texts.
		RecievedIcon.SetActive(inFlg);
	}
}
