/*
 * Holds tutorial steps for the character customize screen. It can switch every Button under the
 * main canvas and the bottom column on or off, and move the arrow from the second slot to the home
 * button. It writes the tutorial data into the save data and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUITutorialCharacterCustom : MonoBehaviour
{
    private CUserTutorialData m_UserTutorialData;

    [SerializeField]
    private GameObject m_MainCanvas;
    [SerializeField]
    private GameObject m_ButtomColoumn;
    [SerializeField]
    private Button m_SecondSlot;
    [SerializeField]
    private Button m_HomeButton;

    /// <summary> 押す場所へのアローアイコン </summary>
    private CUIArrowAnm arrow;

    private void Start()
    {
    }

    /// <summary>
    /// 引数の状態によって全てのボタンのInteractableを変更
    /// </summary>
    private void AllButtonInteractableChange(bool isInteractable)
    {
        // Passing true also collects buttons on inactive children, so hidden buttons get the same
        // state.
        Button[] buttons = m_MainCanvas.GetComponentsInChildren<Button>(true);
        for(int i=0;i<buttons.Length;i++)
        {
            buttons[i].interactable = isInteractable;

        }
        Button[] bottomButtons = m_ButtomColoumn.GetComponentsInChildren<Button>(true);
        for (int i = 0; i < bottomButtons.Length; i++)
        {
            bottomButtons[i].interactable = isInteractable;

        }
    }

    /// <summary>
    /// 押す場所指示をホームボタンに変更
    /// </summary>
    private void SecondSlotTap()
    {
        // The slot is locked before home is enabled, and the arrow must already exist before it is
        // moved below the home button.
        m_SecondSlot.interactable = false;
        m_HomeButton.interactable = true;
        arrow.ChangeParent(m_HomeButton.gameObject.transform,CUIArrowAnm.ArrowPos.under,0);
    }
    /// <summary>
    /// HomeButton押下のチュートリアル終了設定
    /// </summary>
    private void HomeButtonTap()
    {
        // SetTutorialData only changes the data in memory; Save is what persists it.
        CMonoSingleton<CSaveDataManager>.Instance.UserData.SetTutorialData(m_UserTutorialData);
        CMonoSingleton<CSaveDataManager>.Instance.Save();
    }
}
