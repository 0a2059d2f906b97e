using UnityEngine;

/// <summary>
/// クラン画面のルート: shows the own-clan page or the no-clan page and reloads them from the server
/// </summary>
public class CClan_Root : CClan_Base
{
	[SerializeField] private GameObject m_BelongRoot = null;		// 所属している時
	[SerializeField] private GameObject m_NotBelongRoot = null;		// 所属していない時

	public bool BelongClan()
	{
		IUserClanData clanData = CSaveDataManager.Instance.UserData.GetClanData();
		return clanData != null && clanData.IsJoinClan;
	}

	/// <summary>
	/// クラン情報を取り直して表示を切り替える
	/// </summary>
	public void ReloadClanInformation()
	{
		StartCoroutine( CSaveDataManager.Instance.SrvSyncC_Clan( ApplyBelong ) );
	}

	private void OnEnable()
	{
		ApplyBelong();
	}

	private void ApplyBelong()
	{
		bool belong = BelongClan();
		if( m_BelongRoot != null ) m_BelongRoot.SetActive( belong );
		if( m_NotBelongRoot != null ) m_NotBelongRoot.SetActive( !belong );
	}
}
