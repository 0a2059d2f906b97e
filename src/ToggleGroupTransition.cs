/*
 * Swaps each listed toggle's Image between an on sprite and an off sprite to match the toggle's
 * state, once in Start and again on every value change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class ToggleGroupTransition : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> toggleList;
    [SerializeField]
    private Sprite toggleOnImgSprite;
    [SerializeField]
    private Sprite toggleOffImgSprite;

    private void Start()
    {
        for (int j = 0; j < this.toggleList.Count; j++)
        {
            GameObject tempToggle = this.toggleList[j];
            Image img = tempToggle.GetComponent<Image>();
            Toggle toggle = tempToggle.GetComponent<Toggle>();

            // Objects missing either component are skipped and get no listener.
            if (img == null || toggle == null)
            {
                continue;
            }

            SetImageSprite(img, toggle);

            // img and toggle are declared inside the loop, so each listener updates its own pair.
            toggle.onValueChanged.AddListener(
                (value) =>
                {
                    SetImageSprite(img, toggle);
                }
            );
        }
    }

    public void SetImageSprite(Image img, Toggle toggle)
    {
        // Nothing changes unless both sprites are assigned.
        if (toggleOnImgSprite != null && toggleOffImgSprite != null)
        {
            img.sprite = (!toggle.isOn) ? toggleOffImgSprite : toggleOnImgSprite;
        }
    }
}
