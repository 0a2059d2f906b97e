/*
 * Keeps the first child CSpawnPoint's team id equal to this unit's, copying it at Awake and on
 * every team change. It also draws an editor gizmo marking the unit's location.
 */
using UnityEngine;

public class CSpawnPointUnit : CFieldObject
{
	
	protected override void Awake()
	{
		base.Awake();
		
		SetSpawnPointTeamID();
	}
	
	protected override void OnSetTeamId(int i_OldTeamId)
	{
		SetSpawnPointTeamID();
	}
	
	//リスポンポイントにチームIDを設定
	private void SetSpawnPointTeamID()
	{
		this.GetComponentInChildren<CSpawnPoint>().ValidAction((CSpawnPoint point) => {
			// Applied with ENetTargets.Local, so each client sets its own spawn point.
			point.SetTeamId(ENetTargets.Local, this.TeamId);
		});
	}
	
	//------------------------------

	void OnDrawGizmos() {
		
		Gizmos.color = new Color(0.8f,1.0f,1.0f,1.0f);
		
		Matrix4x4 defaultMtx = Gizmos.matrix;
		
		// A 1.1 by 3.1 by 1.1 cube plus a 10-unit vertical line marks the unit in the editor.
		Gizmos.DrawCube(transform.position, new Vector3(1.1f, 3.1f, 1.1f));
		Gizmos.DrawLine(
			transform.position, transform.position + Vector3.up * 10.0f); 

		//---------------------------------
		
		Gizmos.matrix = defaultMtx;
	}
}
