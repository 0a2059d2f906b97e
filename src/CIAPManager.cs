/*
 * Buy reports every purchase as an immediate success. When IsValid holds for the callback, it is
 * called synchronously with Success and the requested ID, and Buy returns true.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Events;

//! In-App Purchase operation
public class CIAPManager : CMonoSingleton<CIAPManager>
{
    // Operations
    //================================================================================
    public bool
    Buy(EIAPID i_IAPID, UnityAction<EIAPResult, EIAPID> i_Callback)
    {
        var eResult = EIAPResult.Success;
        var bResult = true;

        if (i_Callback.IsValid())
        {
            i_Callback(eResult, i_IAPID);
        }

        return bResult;
    }
}
