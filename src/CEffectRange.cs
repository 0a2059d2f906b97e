/*
 * Wraps a particle system on the same object, exposing its start size as Range and tinting it by
 * team or by an explicit color; every member does nothing, or returns 0, when no particle system
 * was found.
 */
using UnityEngine;

public class CEffectRange : CMonoBehaviour
{
	private ParticleSystem m_Particle;

	public float Range
	{
		get { return m_Particle == null ? 0.0f : m_Particle.startSize; }
		set { if (m_Particle != null) m_Particle.startSize = value; }
	}

	public void SetTeamId(int i_TeamId)
	{
		if (m_Particle == null) return;
		m_Particle.startColor = CFieldObject.GetLocalTeamColor(i_TeamId);
	}

	public void OverwriteColor(Color i_Color)
	{
		if (m_Particle == null) return;
		m_Particle.startColor = i_Color;
	}

	#region UnityMsgs

	protected override void Awake()
	{
		m_Particle = GetComponent<ParticleSystem>();		
	}

    #endregion

}
//END OF FILE
