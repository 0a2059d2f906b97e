using UnityEngine;

/// <summary>
/// ガチャ演出の衣装メッシュ差し替え: the reward's skinned mesh is put on this body's renderer
/// </summary>
public class MeshChanger : MonoBehaviour
{
	private SkinnedMeshRenderer m_Renderer;

	/// <summary>
	/// Finds this body's renderer once, before any swap.
	/// </summary>
	public void cacheRenderer()
	{
		m_Renderer = GetComponentInChildren<SkinnedMeshRenderer>( true );
	}

	public void instantiateSkinObject( GameObject i_Reward )
	{
		if( i_Reward == null ) return;
		if( m_Renderer == null ) cacheRenderer();
		SkinnedMeshRenderer src = i_Reward.GetComponentInChildren<SkinnedMeshRenderer>( true );
		if( m_Renderer == null || src == null ) return;

		m_Renderer.sharedMesh = src.sharedMesh;
		m_Renderer.sharedMaterials = src.sharedMaterials;
		i_Reward.SetActive( false );
	}
}
