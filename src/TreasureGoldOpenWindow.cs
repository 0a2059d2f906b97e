/*
 * Confirmation dialog for opening a treasure box at once with gold. It shows the cost and switches
 * between an OK view and a not-enough-gold view by comparing money with OpenCost. Clicks are
 * reported through OnButtonClick using the three button-id constants.
 */
using UnityEngine;
using UnityEngine.UI;

public class TreasureGoldOpenWindow : AUIMessageWin {

    public const int BUTTONID_OK = 0;
    public const int BUTTONID_CLOSE = 1;
    public const int BUTTONID_SHOP = 2;

    [SerializeField]
    private Image icon;

    [SerializeField]
    private GameObject OKObject;
    [SerializeField]
    private GameObject NGObject;
    [SerializeField]
    private Button GoShopButton;

    [SerializeField]
    private TemplateButtonController CancelButton;

    public void OpenWithData (CUserReplicationData.TreasureDropResult data , bool isResultOpen = false) {
        CResourceManager.Instance.SetSpriteAsync(data.IconPath ,icon);

        // Before the receive tutorial is viewed, Cancel is disabled and the back key is blocked,
        // so the dialog cannot be dismissed in those ways.
        bool firstTutorial = CMonoSingleton<CSaveDataManager>.Instance.UserData.IsViewedFirstCheckOnly(ETutorialFirstView.TreasureBoxRecieve);
        CancelButton.ValidAction(btn => {
            btn.interactable = firstTutorial;
        });
        if (!firstTutorial)
        {
            BackKeyContoroller.Instance.DisableBackKey();
        }

        // Equal money counts as enough; for example, 100 against a cost of 100 shows the OK view.
        if (CMonoSingleton<CSaveDataManager>.Instance.UserData.RMoney >= (ulong)data.OpenCost) {
            OKObject.SetActive(true);
            NGObject.SetActive(false);

            string gold = "<color=#ff0000>"+data.OpenCost.ToString()+"</color> を使用して";
            string openName = data.Name + "\n\nを今すぐ開封しますか？";

            SetMessageText(0 , gold);
            SetMessageText(1 ,openName);
        }
        else{
            OKObject.SetActive(false);
            NGObject.SetActive(true);

            string gold = "<color=#ff0000>"+data.OpenCost.ToString()+"</color> が必要です。";
            string openName = "Goldが不足しています。";

            SetMessageText(0 , gold);
            SetMessageText(1 ,openName);

            // The shop button is hidden when the dialog is opened from a result screen.
            GoShopButton.gameObject.SetActive(!isResultOpen);
        }

        this.Open();
    }

    /// <summary>
    /// These handlers map each UI button to its id constant for the base class.
    /// </summary>
    public void OnClickCloseButton()
    {
        OnButtonClick(BUTTONID_CLOSE);
    }

    public void OnClickOKButton()
    {
        OnButtonClick(BUTTONID_OK);
    }

    public void OnClickShopButton()
    {
        OnButtonClick(BUTTONID_SHOP);
    }
	
}
