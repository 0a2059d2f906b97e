/*
 * Switches an options screen between a notification tab and an environment tab, and has the
 * notification entries store their settings when the component is disabled. Start connects the two
 * buttons to the open methods. Each open method plays the tab sound, shows one window and its
 * guard object, and hides the other pair. Opening the notification tab calls SetLocalType on every
 * entry in localNotificationList. Save calls SaveLocalType on every entry and runs from OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class COption_NotificationManager : MonoBehaviour
{
    [SerializeField]
    private Button notificationButton;
    [SerializeField]
    private Button environmentButton;

    [SerializeField]
    private GameObject notificationWindow;
    [SerializeField]
    private GameObject environmentWindow;

    [SerializeField]
    private GameObject eButtonGurd;
    [SerializeField]
    private GameObject nButtonGurd;

    [SerializeField]
    private CUICmnMessageWin m_CommonWindow;

    [SerializeField]
    private List<COption_InfoNotification> localNotificationList;

    Pb.PBNotificationSettingsResp pbResp;
    int checkInfo = -1;
    // Use this for initialization
    void Start()
    {
        // Either button may be left unassigned; that tab then has no click handler.
        if (notificationButton != null)
        {
            notificationButton.onClick.AddListener(this.OpenNotificationWindow);
        }
        if (environmentButton != null)
        {
            environmentButton.onClick.AddListener(this.OpenEnvironmentWindow);
        }
    }

    private void OpenNotificationWindow()
    {
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        // The guard object that is shown always matches the open tab: nButtonGurd here,
        // eButtonGurd in OpenEnvironmentWindow.
        eButtonGurd.SetActive(false);
        environmentWindow.SetActive(false);
        nButtonGurd.SetActive(true);

        notificationWindow.gameObject.SetActive(true);
        // This runs every time the notification tab opens, not only the first time.
        foreach (COption_InfoNotification n in localNotificationList)
        {
            n.SetLocalType();
        }
    }

    private void OpenEnvironmentWindow()
    {
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        eButtonGurd.SetActive(true);
        nButtonGurd.SetActive(false);
        environmentWindow.SetActive(true);
        notificationWindow.gameObject.SetActive(false);
    }

    public void Save()
    {
        Debug.Log("checkInfo::" + checkInfo);
        foreach (COption_InfoNotification n in localNotificationList)
        {
            n.SaveLocalType();
        }
    }
    /// <summary>
    /// Unity calls OnDisable when the component or its GameObject becomes inactive, and before it
    /// is destroyed, so closing the screen also triggers Save.
    /// </summary>
    void OnDisable()
    {
        Save();
    }
}
