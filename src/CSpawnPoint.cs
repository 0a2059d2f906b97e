/*
 * Marks a respawn location whose position and rotation come from its own transform. It holds a
 * team id, player and bot spawn flags, an optional prefab or resource path, a used flag and an
 * externally assigned id.
 */
using UnityEngine;

/// <summary>
/// リスポンポイントを制御するクラス
/// </summary>
public class CSpawnPoint : CMonoBehaviour , ITeamObject
{
	public string		m_SpawnResourcePrefabPath = null;
	public GameObject	m_SpawnPrefab = null;
	public bool			m_bCanSpawnPlayer = true;
	public bool 		m_bCanSpawnBot    = true;

	/// <summary>
	/// -1 until a team is assigned through SetTeamId.
	/// </summary>
	public int			m_TeamId = -1;

	private bool		m_bUsed	 = false;
	private int         m_Id     = -1;
	
	public bool IsUsed 
	{
		get { return m_bUsed; }
		set { m_bUsed = value;}
	}

	public int Id
	{
		get { return m_Id;    }
		set { m_Id = value;}
	}

	/// <summary>
	/// リスポン位置を取得
	/// </summary>
	public Vector3 Position
	{ 
		get{ return this.gameObject.transform.position; }
	}

	/// <summary>
	/// リスポン時の方向を取得
	/// </summary>
	public Quaternion Rotation
	{ 
		get{ return this.gameObject.transform.rotation; }
	}

	public int TeamId{get{return this.m_TeamId;}}

	public virtual void SetTeamId(ENetTargets i_eNetTargets, int i_NewTeamId)
	{
		// The team id changes only when the target includes the local side. OnSetTeamId then
		// receives the previous id.
		if(CNetworkManager.IsLocalTarget(i_eNetTargets)) {
			int oldTeamId = this.m_TeamId;
			this.m_TeamId = i_NewTeamId;
			OnSetTeamId(oldTeamId);
		}
		// Any target other than Local is logged, because the change is never sent over the
		// network.
		if(ENetTargets.Local != i_eNetTargets) Debug.Log("CSpawnPoint.SetTeamId can not replicate.");
	}
	
	protected virtual void OnSetTeamId(int i_OldTeamId){}

	//-------------------------------------------------------
	
	void Start () {
	
	}
}
