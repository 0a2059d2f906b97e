/*
 * Awake activates the tab set as first and deactivates the rest. ChangeTab activates the given tab
 * and deactivates every other listed tab, each only if its state changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TabManager : MonoBehaviour
{
    [SerializeField]
    private List<Tab> tabList;
    [SerializeField]
    private Tab first;

    private void Awake()
    {
        this.tabList.ForEach(x => x.Initialize(x == this.first));
    }

    public void ChangeTab(Tab tab)
    {
        this.tabList.ForEach(x =>
        {
            if (x == tab)
                x.Activate();
            else
                x.Deactivate();
        });
    }
}
