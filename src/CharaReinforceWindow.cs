/*
 * Drives the upgrade confirmation popup and the result window. Open fills the current level, the
 * level after upgrading and the medal cost from the preview data. UpdateCharaPanel hands the same
 * data to the result window, and Close hides both.
 */
using UnityEngine;

using UnityEngine.UI;

public class CharaReinforceWindow : MonoBehaviour {
    [SerializeField]
    private CharaUpGradeResultWindow ResultWindow;

    [SerializeField]
    private GameObject upgradeConfirmWindow;

    [SerializeField]
    private Text BeforeLevel;

    [SerializeField]
    private Text AfterLevel;

    [SerializeField]
    private Text Cost;

    private GameObject upgradeConfirmDialogue;

    private void Awake()
    {
       // The dialogue is taken to be the confirmation window's first child, so that window needs
       // at least one child when Awake runs.
       upgradeConfirmDialogue = upgradeConfirmWindow.transform.GetChild(0).gameObject;
    }

    public void Open(CUICharacterUpgradeScrollData inData)
    {
        upgradeConfirmWindow.SetActive(true);

        if (upgradeConfirmDialogue != null)
        {
            upgradeConfirmDialogue.gameObject.SetActive(true);
        }

        this.BeforeLevel.text = (inData.Level + 1).ToString();
        var userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
        var userLevel = CMonoSingleton<CResourceManager>.Instance.DB.CalcUserLevel(userData.Exp);

        // Both levels are shown one-based and the after level is capped at the user level.
        // Example: user level 10 and UpgradeAfterLevel 9 show 10. Because UpgradeAfterLevel is
        // already capped one below the user level, this cap never lowers the value further.
        var afterLevel = (inData.UpgradeAfterLevel + 1) >= userLevel ? userLevel : inData.UpgradeAfterLevel + 1; 
        this.AfterLevel.text = afterLevel.ToString();
        this.Cost.text = inData.m_nUpgradeCost + "Medal";
    }
    
    public void UpdateCharaPanel(CUICharacterUpgradeScrollData inData)
    {
        ResultWindow.gameObject.SetActive(true);
        ResultWindow.Open(inData);
    }

    public void Close()
    {
        ResultWindow.Close();
        upgradeConfirmWindow.SetActive(false);
    }

    public void CloseUpgradeConfirmWindow()
    {
        upgradeConfirmWindow.SetActive(false);
    }

    public void CloseUpgradeConfirmDialogue()
    {
        if (upgradeConfirmDialogue != null)
        {
            upgradeConfirmDialogue.gameObject.SetActive(false);
        }
    }

    public void OnClickCancelButton()
    {
        // Cancel runs whatever back action BackHistoryManager currently holds instead of closing
        // the windows directly.
        BackHistoryManager.Instance.InvokeAction();
    }
}
