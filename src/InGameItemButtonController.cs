/*
 * Drives a boost item button whose interactable state, gray scale, raycast target and count label
 * all follow an item count. UpdateInteractionState applies a count to the visuals and can also
 * store it. Disable shows zero but leaves the stored count alone, so Enable can restore it. A
 * forced disable blocks Enable until unforceDisable clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameItemButtonController : MonoBehaviour {
    [SerializeField]
    public UIGrayScaleController grayscale;
    [SerializeField]
    private Button button;
    [SerializeField]
    private Image image;
    [SerializeField]
    private GameObject numbersRoot;
    [SerializeField]
    private Text numbersText;
    [SerializeField]
    private CSO_BoostItemDef boostItem;
    private int numbers;
    private bool forceDisable;
    [SerializeField]
    private bool useWhenPress;

    public CSO_BoostItemDef BoostItem {
        get {
            return this.boostItem;
        }
    }

    public bool Init(int itemID) {
        return itemID == this.boostItem.m_Def.Id;
    }

    public void ActivateButton() {
        this.gameObject.SetActive(true);
        // Activation shows a count of 1 and moves the button last among its siblings.
        UpdateInteractionState(1);
        this.transform.SetAsLastSibling();
    }

    public void UpdateInteractionState(int number, bool applyNumber = true) {
        bool interactable = 0 < number;
        this.button.interactable = interactable;
        this.grayscale.grayScale = interactable ? 0 : 1;
        this.image.raycastTarget = interactable;
        this.numbersText.text = number.ToString();
        // The count label shows only above one; e.g. a count of 1 enables the button but hides the
        // number.
        this.numbersRoot.SetActive(1 < number);

        if (applyNumber) {
            this.numbers = number;
        }
    }

    public void UsedItem() {
        // Only buttons flagged useWhenPress spend an item on press; the grenade spends its item
        // through DecreaseNumber when it fires.
        if (!this.useWhenPress) {
            return;
        }
        DecreaseNumber();
    }

    public void DecreaseNumber() {
        CGameInfoOnline curGame = AGameInfo.Current as CGameInfoOnline;
        if (curGame != null) {
            curGame.UseItem(this.boostItem.m_Def.id, 1, true);
        }
        // The local count drops even outside an online game; the game-side UseItem call happens
        // only for CGameInfoOnline.
        UpdateInteractionState(this.numbers - 1);
    }

    public void Enable() {
        // A stored count of zero disables the button before the force flag is checked.
        if (this.numbers <= 0) {
            this.Disable();
            return;
        }

        if (forceDisable) {
            return;
        }

        UpdateInteractionState(this.numbers);
    }

    public void Disable(bool force = false) {
        if (force) {
            this.forceDisable = true;
        }
        UpdateInteractionState(0, false);
    }

    public void unforceDisable() {
        this.forceDisable = false;
    }
}
