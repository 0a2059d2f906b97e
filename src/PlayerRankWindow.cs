/*
 * Rank display window and the image pairs it toggles. PlayerRankWindow is created once from a
 * prefab, shows the saved rating, marks the image set matching the saved player rank and registers
 * its closing on the back history. CloseRankView pops that action and closes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PlayerRankImageSet : MonoBehaviour
{
	[SerializeField] private Image normal;
	[SerializeField] private Image act;
	[SerializeField] private int setRank;

	/// <summary>
	/// Shows the act image only when rank equals setRank, and the normal image otherwise.
	/// </summary>
	public void nowRankCheck(int rank)
	{
		isActive(rank == setRank);
	}

	public void isActive(bool isActive)
	{
		normal.ValidAction((im) => { im.gameObject.SetActive(!isActive); });
		act.ValidAction((im) => { im.gameObject.SetActive(isActive); });
	}
}

public class PlayerRankWindow : AUIMessageWin
{
	[SerializeField] private List<PlayerRankImageSet> rankImageSet;

	[SerializeField] private Text ratingText;


	private static PlayerRankWindow m_Instance = null;

	public static PlayerRankWindow GetInstance(Transform i_Parent)
	{
		// Unity's null check also treats a destroyed instance as null, so a fresh copy is
		// instantiated.
		if (m_Instance == null)
		{
			GameObject obj = Instantiate(CMonoSingleton<CResourceManager>.Instance.Load("Prefabs/UI/OutGame/PlayerRankWindow"),
				new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;

			if (obj == null)
			{
				return null;
			}

			m_Instance = obj.GetComponent<PlayerRankWindow>();
		}

		if (i_Parent != null)
		{
			m_Instance.gameObject.transform.parent = i_Parent;
		}

		m_Instance.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

		return m_Instance;
	}

	public void OpenRankView()
	{
		gameObject.SetActive(true);
		Open();
		CUserData uData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
		// The rating is cast to int, dropping any fraction.
		ratingText.text = ((int)uData.Rate).ToString();
		foreach (var img in rankImageSet)
		{
			img.nowRankCheck(uData.PlayerRank);
		}

		BackHistoryManager.Instance.AddAction(() =>
		{
			Close(() => { gameObject.SetActive(false); });
		});
	}

	public void CloseRankView()
	{
		// Popping first keeps the back key from closing the window a second time.
		BackHistoryManager.Instance.PopAction();
		Close(() => {gameObject.SetActive(false); });
	}
}
