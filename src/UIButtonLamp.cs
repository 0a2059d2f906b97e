/*
 * Shows this Image only while the nearest Button on this object or a parent is interactable,
 * checked every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonLamp : MonoBehaviour {
	Button button;
	Image image;

    void Awake()
    {
		button = GetComponentInParent<Button> ();
		image = GetComponent<Image> ();
    }

    // Update is called once per frame
    void Update()
    {
		image.enabled = button.interactable;
    }
}
