/*
 * Adds a hit on its own GameObject to every pointer raycast, so events always have this object as
 * a candidate.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class CForceRaycaster : BaseRaycaster
{
    public override UnityEngine.Camera eventCamera
    {
        get
        {
            return null;
        }
    }

    public override void Raycast(PointerEventData i_EventData, List<RaycastResult> i_ResultList)
    {
        RaycastResult resultForce = new RaycastResult();
        // The maximum distance ranks this hit behind nearer hits when results are compared by
        // distance.
        resultForce.distance = float.MaxValue;
        resultForce.gameObject = gameObject;
        resultForce.index = 0;
        resultForce.module = this;

        i_ResultList.Add(resultForce);
    }
}
