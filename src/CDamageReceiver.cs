/*
 * Finds the nearest ITakeDamageObject on this transform or one of its ancestors when the object
 * starts, and exposes it along with this receiver's damage attributes and scale.
 */
using UnityEngine;

/// <summary>
/// ダメージを受け取るオブジェクト
/// </summary>
[RequireComponent( typeof(Collider) )]
public class CDamageReceiver : CMonoBehaviour 
{
	[SerializeField]
	EDamageAttr		m_eDamageAttrs;
    ITakeDamageObject	m_DamagedObject;

    // ダメージスケール.
    [SerializeField]
    float       m_DamageScale = 1.0f;

	public float DamageScale { get { return m_DamageScale; } }

	public EDamageAttr DamageAttrs
	{
		get{ return m_eDamageAttrs; }
	}

	public ITakeDamageObject DamagedObject
	{
		get { return m_DamagedObject; }
	}

	void Start()
	{
		// 自分から順に親を辿って、ダメージを受け取れるTransformを探していく
		for( Transform t = this.transform; t != null; t = t.parent )
		{
			// Each step overwrites the field, so if no level has one, it keeps the lookup result
			// from the root.
			m_DamagedObject = t.GetInterfaceComponent<ITakeDamageObject>();

            if( !m_DamagedObject.IsNull() )
			{
				break;
			}
		}
	}
}
