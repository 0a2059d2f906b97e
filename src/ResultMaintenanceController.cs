/*
 * Builds one weapon deterioration panel per character entry in a result table, then shows
 * weapon-list windows one after another. CreatePannel must run before Start. It instantiates a
 * panel for each "haves" entry and scans that entry's slots to collect broken weapons (definition
 * ID and level) and at-risk weapon IDs. Start then runs a coroutine that shows the broken-weapon
 * window, waits for it to close, shows the at-risk window, and finally hands createdPannel to
 * DelayActiveHelper.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultMaintenanceController : MonoBehaviour
{
    [SerializeField]
    private GameObject WeaponDeteriorationDetailModel;

    [SerializeField]
    private Transform targetTransform;

    [SerializeField]
    private float delayTime;

    [SerializeField]
    private WeaponListWindow brokenRiskWindow;

    [SerializeField]
    private WeaponListWindow brokenenWindow;

    /// <summary>
    /// Null until CreatePannel runs. Start uses that null to skip the window sequence, so
    /// CreatePannel must be called before Start.
    /// </summary>
    private List<GameObject> createdPannel;

    private List<WeaponDeteriorationDetail> detailList;
    /// <summary>
    /// Instance IDs of weapons whose "after" value is between 1 and 50 and which are not flagged
    /// broken, filled by SetBrokenRiskData.
    /// </summary>
    private List<long> brokenRiskWeaponID;
    /// <summary>
    /// Definition IDs and levels of weapons whose "after" value is zero or below and which carry
    /// the broken flag.
    /// </summary>
    private List<BrokenWeaponInfo> brokenWeaponID;

    private void Start()
    {
        if (createdPannel == null)
            return;
        StartCoroutine(maintenanceWindowCoroutine());
    }

    /// <summary>
    /// Runs strictly in order: broken weapons first, then at-risk weapons, then the delayed
    /// activation. Each yield waits until the previous window has been closed through its callback.
    /// </summary>
    private System.Collections.IEnumerator maintenanceWindowCoroutine()
    {
        Debug.Log("============================================");
        Debug.Log("maintenace window coroutine brokenid is null " + (brokenWeaponID == null) + "  " + brokenWeaponID.Count);
        yield return showWindowCoroutineBroken(brokenWeaponID, brokenenWindow);
        yield return showWindowCoroutine(brokenRiskWeaponID, brokenRiskWindow, false);
        yield return DelayActiveHelper.DelayActiveCoroutine(createdPannel, delayTime);
    }

    /// <summary>
    /// An empty list opens no window and the coroutine ends at once. Otherwise it polls every 0.25
    /// seconds until the window's close callback clears the flag. The index passed to the callback
    /// is ignored.
    /// </summary>
    private System.Collections.IEnumerator showWindowCoroutine(List<long> weaponID, WeaponListWindow window, bool useWeaponDef)
    {
        bool waitingFlag = false;
        if (0 < weaponID.Count)
        {
            waitingFlag = true;
            window.OpenWithId(weaponID, (int index) => 
            {
                waitingFlag = false;
            });
        }
        while (waitingFlag == true)
        {
            yield return new WaitForSeconds(0.25f);
        }
    }

    /// <summary>
    /// Same wait pattern as showWindowCoroutine, but it opens the window from the BrokenWeaponInfo
    /// entries through OpenWithWeaponDefId.
    /// </summary>
    private System.Collections.IEnumerator showWindowCoroutineBroken(List<BrokenWeaponInfo> weaponID, WeaponListWindow window)
    {
        bool waitingFlag = false;
        if (0 < weaponID.Count)
        {
            waitingFlag = true;
            window.OpenWithWeaponDefId(weaponID, (int index) =>
            {
                waitingFlag = false;
            });
        }
        while (waitingFlag == true)
        {
            yield return new WaitForSeconds(0.25f);
        }
    }

    /// <summary>
    /// Resets all four lists, so a second call discards earlier results. Without a "haves" key it
    /// returns with empty lists, and the later window sequence then opens nothing.
    /// </summary>
    public void CreatePannel(CIndivisualResultData data)
    {
        createdPannel = new List<GameObject>();
        detailList = new List<WeaponDeteriorationDetail>();
        brokenRiskWeaponID = new List<long>();
        brokenWeaponID = new List<BrokenWeaponInfo>();

        Hashtable resultsData = data.resultDataTable;
        if (!resultsData.ContainsKey("haves"))
            return;

        List<Hashtable> haves = (List<Hashtable>)resultsData["haves"];
        for (int i = 0; i < haves.Count; i++)
        {
            var go = Instantiate<GameObject>(WeaponDeteriorationDetailModel, targetTransform);
            go.SetActive(true);

            var detail = go.GetComponent<WeaponDeteriorationDetail>();
            detail.SetData(haves[i]);

            detailList.Add(detail);
            SetBrokenRiskData(haves[i]);
        }
    }
    /// <summary>
    /// Checks the keys Slot0 to Slot3. A slot must have an "after" value, which is read before the
    /// WeaponID check; a missing "broken" counts as false, and slots without WeaponID are skipped.
    /// Example: after 30 and not broken adds the WeaponID to the risk list; after 0 adds nothing
    /// there; after -5 with broken true adds a BrokenWeaponInfo built from WeaponDefID and
    /// weaponLevel.
    /// </summary>
    private void SetBrokenRiskData(Hashtable characterWeaponData)
    {
        for (int j = 0; j < 4; j++)
        {
            string key = "Slot" + j;
            if (!characterWeaponData.Contains(key))
                continue;

            Hashtable slotParam = (Hashtable)characterWeaponData[key];
            int after = (int)slotParam["after"];
            var broken = slotParam.ContainsKey("broken") ? (bool)slotParam["broken"] : false;
            if (!slotParam.ContainsKey("WeaponID"))
                continue;

            if (after <= 50 && after != 0 && !broken)
            {
                var weaponId = (long)slotParam["WeaponID"];
                brokenRiskWeaponID.Add(weaponId);
            }

            if (after <= 0)
            {
                if (broken)
                {
                    var weaponDefId = (long)slotParam["WeaponDefID"];
                    var level = (int)slotParam["weaponLevel"];
                    brokenWeaponID.Add(new BrokenWeaponInfo(weaponDefId, level));
                }
            }

        }
    }

    /// <summary>
    /// Reads the flags computed by each WeaponDeteriorationDetail, not brokenRiskWeaponID. Returns
    /// false when no panels were created.
    /// </summary>
    public bool hasBrokenRiskWeapon()
    {
        bool isRisk = false;
        for(int i = 0; i < detailList.Count; i++)
        {
            isRisk = isRisk || detailList[i].HasNearBrokenWeapon;
        }
        return isRisk;
    }

    /// <summary>
    /// Same OR over the panels' HasBrokenWeapon flags; false for an empty list.
    /// </summary>
    public bool hasBrokenenWeapon()
    {
        bool isBroken = false;
        for (int i = 0; i < detailList.Count; i++)
        {
            isBroken = isBroken || detailList[i].HasBrokenWeapon;
        }
        return isBroken;
    }

    /// <summary>
    /// Pairs a weapon definition ID, stored in weaponId, with its level for OpenWithWeaponDefId.
    /// </summary>
    public class BrokenWeaponInfo
    {
        public long weaponId;
        public int level;

        public BrokenWeaponInfo(long id, int i_level)
        {
            weaponId = id;
            level = i_level;
        }
    }
}
