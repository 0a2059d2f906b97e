/*
 * Spins the object about its local up axis at one full turn per second.
 */
using UnityEngine;

public class CActiveMoveTarget : CMonoBehaviour
{
	protected override void Awake()
	{
	}
	
	void Update()
	{
		this.transform.rotation *= Quaternion.AngleAxis(360 * Time.deltaTime, Vector3.up);
	}
}
