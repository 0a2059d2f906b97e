/*
 * Base class that finds the CNetworkView on the same object lazily, reports ownership and network
 * ID with local defaults when there is no view, and routes destruction of networked objects
 * through CNetworkManager.
 */
using UnityEngine;

// ゲーム内の全MonoBehaviourの基底: ネットワークビューの取得と破棄のヘルパー
public class CMonoBehaviour : MonoBehaviour
{
	// ネットワークを使うかどうか(Awake前に派生クラスが設定する)
	private bool m_bUseNetwork = false;
	public bool UseNetwork { get { return m_bUseNetwork; } set { m_bUseNetwork = value; } }

	protected CNetworkView m_NetworkView = null;

	// アプリ終了済み(全シングルトン共通)
	protected static bool s_bAppQuitted = false;

	public CNetworkView NetworkView {
		get {
			if(m_NetworkView == null) { m_NetworkView = GetComponent<CNetworkView>(); }
			return m_NetworkView;
		}
	}

	// ネットワークID(ビューがなければ無効値)
	public int NetworkID { get { return (NetworkView != null) ? NetworkView.viewID : CNetworkView.InvalidNetworkID; } }

	// 所有者かどうか(ビューがなければローカルのもの)
	public bool IsNetOwner { get { return (NetworkView == null) || NetworkView.isMine; } }

	protected virtual void Awake()
	{
		if(m_bUseNetwork) {
			m_NetworkView = GetComponent<CNetworkView>();
		}
	}

	// ネットワークオブジェクトならサブシステム経由で、そうでなければそのまま破棄
	public static void DestroyResource(GameObject i_Obj)
	{
		if(i_Obj == null) { return; }
		// After the app has quit, networked objects are destroyed locally, because
		// CMonoSingleton.Instance returns null from then on.
		if(i_Obj.GetComponent<CNetworkView>() != null && !CMonoSingleton<CNetworkManager>.IsAppQuitted) {
			CNetworkManager.Destroy(i_Obj);
		} else {
			Destroy(i_Obj);
		}
	}

	protected void SafeDestroyResource(ref GameObject io_Obj)
	{
		DestroyResource(io_Obj);
		// The caller's reference is cleared even when the object was already null.
		io_Obj = null;
	}

	protected void SafeDestroy<T>(ref T io_Obj) where T : Object
	{
		if(io_Obj != null) { Destroy(io_Obj); }
		io_Obj = null;
	}
}
