/*
 * Plays one pooled tracer shot: Fire reactivates the object and starts a coroutine that slides it
 * toward a capped target over a time set by speed, then snaps it to the end point and hides it.
 * The coroutine handle doubles as the busy flag behind IsPlayingAnimation, and LastFireTime lets
 * pool code reuse the oldest shot. Shader property IDs are looked up lazily once and shared by all
 * instances.
 */
using System.Collections;
using UnityEngine;

public class CBallisticLineModel : MonoBehaviour
{
	#region Privates

	private Transform trans;

	private Renderer[]             m_aRenderers;
	private MaterialPropertyBlock  m_MatPropBlock;
	
	/// <summary>
	/// Set on first access, so the three IDs are resolved once for every instance.
	/// </summary>
	private static bool _StaticFieldIniitalized = false;
	private static int _ShaderPropId_Alpha;
	private static int _ShaderPropId_OffsetU;
	private static int _ShaderPropId_ScaleU;

	private Vector3                m_vLocalScale;
	private float                  m_LastFireTime = 0.0f;
	private IEnumerator            m_AnimCoroutine;

    [SerializeField]
    float speed;
	#endregion


	#region Publics

	public float LastFireTime { get { return m_LastFireTime; } }

	public bool IsPlayingAnimation { get {  return !m_AnimCoroutine.IsNull(); } }

	#endregion


	#region Privates (Properties)

	private static int ShaderPropId_Alpha    { get { if (false == _StaticFieldIniitalized) { InitializeSaticField(); } return _ShaderPropId_Alpha;    } }
	private static int ShaderPropId_OffsetU  { get { if (false == _StaticFieldIniitalized) { InitializeSaticField(); } return _ShaderPropId_OffsetU;  } }
	private static int ShaderPropId_ScaleU   { get { if (false == _StaticFieldIniitalized) { InitializeSaticField(); } return _ShaderPropId_ScaleU;   } }

	#endregion


	#region Unity_Messages

	private void Start()
	{		
        trans = transform;		
	}	

	#endregion



	#region Privates (Misc_Utils)

	private static void InitializeSaticField()
	{
		_StaticFieldIniitalized = true;

		_ShaderPropId_Alpha    = Shader.PropertyToID("_Alpha");
		_ShaderPropId_OffsetU  = Shader.PropertyToID("_OffsetU");
		_ShaderPropId_ScaleU   = Shader.PropertyToID("_ScaleU");		
	}

	private void SetModelAlpha(float i_Alpha, bool i_bInstantApply)
	{
		m_MatPropBlock.SetFloat(ShaderPropId_Alpha, i_Alpha);
		if (i_bInstantApply)
		{
			ApplyMaterialPropertyBlockToRenderer();
		}
	}

	private void SetModelTextureScaleU(float i_ScaleU, bool i_bInstantApply)
	{
		m_MatPropBlock.SetFloat(ShaderPropId_ScaleU, i_ScaleU);
		if (i_bInstantApply)
		{
			ApplyMaterialPropertyBlockToRenderer();
		}
	}

	private void SetModelTextureOffsetU(float i_OffsetU, bool i_bInstantApply)
	{
		m_MatPropBlock.SetFloat(ShaderPropId_OffsetU, i_OffsetU);
		if (i_bInstantApply)
		{
			ApplyMaterialPropertyBlockToRenderer();
		}
	}

	/// <summary>
	/// Pushes one block to each renderer cached in Awake, including inactive children, so setters
	/// called with i_bInstantApply false can batch values before a single apply.
	/// </summary>
	private void ApplyMaterialPropertyBlockToRenderer()
	{
		foreach (Renderer renderer in m_aRenderers)
		{
			renderer.SetPropertyBlock(m_MatPropBlock);
		}
	}

    private IEnumerator AnimationCoroutine(Vector3 i_vBeginPos, Vector3 i_vEndPos, float maxDistance)
    {
        Vector3 diff = i_vEndPos - i_vBeginPos;
        // Caps the target at maxDistance along the shot direction; e.g. begin at the origin, end
        // at (0,0,400) and maxDistance 300 give (0,0,300).
        var target = i_vBeginPos + diff.normalized * Mathf.Min(diff.magnitude, maxDistance);
        
        trans.forward = diff.normalized;

        // Duration uses the full distance: with speed 50 the shot above lasts 8 s while covering
        // the 300 capped units.
        float lifeTime = diff.magnitude / speed;

        // The last frame before lifeTime is skipped, so the fraction stays below 1 and the final
        // position is set after the loop.
        for (float t = Time.deltaTime; t < lifeTime - Time.deltaTime; t += Time.deltaTime)
        {
            trans.position = Vector3.Lerp(i_vBeginPos, target, (t / lifeTime));

            yield return new WaitForSeconds(Time.deltaTime);
        }
        
        // Snaps to the requested end point, not the capped target, and hides the object until the
        // next Fire.
        trans.position = i_vEndPos;
        gameObject.SetActive(false);

        // Clearing the handle marks the model idle for the pool.
        m_AnimCoroutine = null;
        yield break;
    }

    public void setBulletSize(Vector3 size)
    {
        // Before Start or the first Fire the transform is not cached yet, so it is cached here.
        if (trans == null)
            trans = transform;

        trans.localScale = size;
    }

	#endregion



	#region Publics

    public void Fire(Vector3 i_vBeginPos, Vector3 i_vEndPos, float maxDistance = 300)
	{
		// A shot still in flight is stopped first, so two loops never move the same transform.
		if (m_AnimCoroutine != null)
		{
			StopCoroutine(m_AnimCoroutine);
		}

		// Activation comes before StartCoroutine, which cannot run on an inactive object.
		gameObject.SetActive(true);

		if (trans == null)
		{
			trans = transform;
		}

		m_LastFireTime = Time.time;

        m_AnimCoroutine = AnimationCoroutine(i_vBeginPos, i_vEndPos, maxDistance);
		StartCoroutine(m_AnimCoroutine);
	}

	#endregion

	



	#region Templates

	protected virtual void Awake()
	{
		m_aRenderers   = this.GetComponentsInChildren<Renderer>(true);
		m_MatPropBlock = new MaterialPropertyBlock();
		m_vLocalScale  = transform.localScale;
	}

	#endregion
}
//END OF FILE
