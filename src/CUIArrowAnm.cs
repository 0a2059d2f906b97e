/*
 * Loads the tutorial arrow prefab through CResourceManager, instantiates it, and places it on one
 * side of a parent transform, rotated to match that side.
 */
using UnityEngine;

public class CUIArrowAnm : MonoBehaviour
{
	public enum ArrowPos
	{
		upper,
		under,
		left,
		right
	}

	/// <summary>
	/// Returns null if the instance or its CUIArrowAnm component is missing; otherwise the arrow is
	/// reparented and activated before it is returned.
	/// </summary>
	public static CUIArrowAnm Instantiate(Transform i_Parent, ArrowPos pos = ArrowPos.upper, float plus_dis = 0f)
	{
		GameObject arrowObj = Object.Instantiate(CMonoSingleton<CResourceManager>.Instance.Load("Prefabs/UI/Tutorial/ArrowAnm"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		if (arrowObj.IsNull())
		{
			return null;
		}
		CUIArrowAnm arrowAnm = arrowObj.GetComponent<CUIArrowAnm>();
		if (arrowAnm.IsNull())
		{
			return null;
		}
		arrowAnm.ChangeParent(i_Parent, pos, plus_dis);
		return arrowAnm;
	}

	public void ChangeParent(Transform i_Parent, ArrowPos pos = ArrowPos.upper, float plus_dis = 0f)
	{
		// A null parent leaves the arrow as it is: not moved, not reparented and not activated.
		if (null != i_Parent)
		{
			GameObject gameObject = base.gameObject;
			gameObject.transform.SetParent(i_Parent, false);
			// The offset is 170 plus plus_dis. For example, left with plus_dis 30 gives local
			// position (-200, 0, 0) and a world z rotation of 90 degrees.
			float distance = 170f + plus_dis;
			switch (pos)
			{
			case ArrowPos.upper:
			{
				gameObject.transform.localPosition = new Vector3(0f, distance, 0f);
				gameObject.GetComponent<RectTransform>().eulerAngles = new Vector3(0f, 0f, 0f);
				break;
			}
			case ArrowPos.under:
			{
				gameObject.transform.localPosition = new Vector3(0f, 0f - distance, 0f);
				gameObject.GetComponent<RectTransform>().eulerAngles = new Vector3(0f, 0f, 180f);
				break;
			}
			case ArrowPos.left:
			{
				gameObject.transform.localPosition = new Vector3(0f - distance, 0f, 0f);
				gameObject.GetComponent<RectTransform>().eulerAngles = new Vector3(0f, 0f, 90f);
				break;
			}
			case ArrowPos.right:
			{
				gameObject.transform.localPosition = new Vector3(distance, 0f, 0f);
				gameObject.GetComponent<RectTransform>().eulerAngles = new Vector3(0f, 0f, -90f);
				break;
			}
			default:
			{
				Debug.Log("未実装");
				break;
			}
			}
			gameObject.gameObject.SetActive(true);
		}
	}
}
