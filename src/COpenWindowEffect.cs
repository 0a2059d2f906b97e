/*
 * Each time the object is enabled, iTween grows its y scale from zero back to its current value
 * over m_EffectTime seconds.
 */
using UnityEngine;
using System.Collections;

public class COpenWindowEffect : MonoBehaviour 
{
	[SerializeField]
	private float m_EffectTime = 0.5f;

	void OnEnable () 
	{
		Hashtable hash = new Hashtable();
		hash.Add("y", 0f);
		hash.Add( "time", m_EffectTime );
		iTween.ScaleFrom( this.gameObject, hash );
	}
}
