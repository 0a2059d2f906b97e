/*
 * Makes the player controller look behind when the button is clicked, and does nothing while no
 * controller instance exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CUIHudRotateButton : MonoBehaviour
{
    [SerializeField]
    public Button button;

    void Awake()
    {
        button.onClick.AddListener(() =>
        {
            if(CPlayerController.instance != null)
            {
                CPlayerController.instance.LookBehind();
            }

            return;
        });
		

    }
}
