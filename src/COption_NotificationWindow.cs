/*
 * Holds serialized references to the battle, clan, event and info notification components of one
 * window, an integer check field for each category, and a notification settings response field.
 */
using UnityEngine;
using UnityEngine.UI;

public class COption_NotificationWindow : MonoBehaviour
{
    [SerializeField]
    COption_BattleNotification battleNo;
    [SerializeField]
    COption_ClanNotification clanNo;
    [SerializeField]
    COption_EventNotification eventNo;
    [SerializeField]
    COption_InfoNotification infoNo;


    Pb.PBNotificationSettingsResp pbResp;

    int checkBattle;
    int checkClan;
    int checkEvent;
    int checkInfo;
    public void SetButtonsStatus(Pb.PBNotificationSettingsResp inResp)
    {

    }
}
