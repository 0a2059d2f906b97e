/*
 * Instant-hit gun that adds nothing beyond the base setup in Awake.
 */
using UnityEngine;



// 例：スナイパーライフルなど
public class CSniperRifle : CInstantHitGun
{
	#region Unity API
    protected override void Awake()
    {
		base.Awake();
    }
    #endregion
}
