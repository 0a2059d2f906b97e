/*
 * Fires a class skill scaled by the first effect factor of the button's boost item, skips the
 * press while the class action interval is still running, then spends the item.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameItemSkill : MonoBehaviour {

    [SerializeField]
    private EClass skillType;

    [SerializeField]
    private InGameItemButtonController buttonController;

    public void SetInstData() {
    }

    public void OnClick() {
        if (CPlayerController.instance.m_ClassActionIntervalRemain > 0.0f) {
            return;
        }

        CPlayerController.instance.ActiveSkill(skillType, buttonController.BoostItem.m_Def.effectList[0].factor);
        CPlayerController.instance.OnClassActionExecuted();

        buttonController.UsedItem();
    }
}
