/*
 * Drives left and right arrow buttons for the CustomForcusScrollRect on the same object. Each
 * click moves the target index by one, then refreshes both buttons' interactable state from the
 * scroll rect's slidable flags. The left button starts disabled. The right button keeps its
 * inspector state until the first refresh.
 */
using UnityEngine.UI;
using UnityEngine;

public class GachaArrowButton : MonoBehaviour {

    [SerializeField]
    TemplateButtonController leftButton;

    [SerializeField]
    TemplateButtonController rightButton;

    CustomForcusScrollRect scrollScript;

    void Awake()
    {
        scrollScript = GetComponent<CustomForcusScrollRect>();

    }

    // Use this for initialization
    void Start ()
    {
        leftButton.onClick.AddListener(SlideToLeft);
        rightButton.onClick.AddListener(SlideToRight);

        leftButton.interactable = false;
	}

    
    void SlideToLeft()
    {
        scrollScript.SetTargetIndex(scrollScript.CurrentIndex - 1);

        SetButtonInteractable();
    }

    void SlideToRight()
    {
        scrollScript.SetTargetIndex(scrollScript.CurrentIndex + 1);
        SetButtonInteractable();
    }

    public void SetButtonInteractable()
    {
        leftButton.interactable = scrollScript.IsLeftSlidable;
        rightButton.interactable = scrollScript.IsRightSlidable;
    }
}
