/*
 * Button subclass whose interactable setter also greys out a list of images through a material
 * float and toggles objects that should show only while the button is interactable. Start gives
 * each target image its own copy of its material, so changing the grey value does not affect other
 * images that share the original. Start also sets the initial grey value from the current state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TemplateButtonController : Button
{
	[SerializeField]
	List<Image> targetList = new List<Image>();

	/// <summary>
	/// 0 is written to this float while interactable and 1 while not.
	/// </summary>
	static string grayScaleProperty = "_Rate";

	[SerializeField]
	List<GameObject> activeWhenInteractable = new List<GameObject>();

	#region Memberfunction for TemplateButtonController instance


	/// <summary>
	/// Override of transform interactable
	/// </summary>
	public new bool interactable {
		get { return base.interactable; }
		// This property hides the base one, so the grey and object updates run only when
		// interactable is set through this type; setting it through a Button reference skips them.
		set {
			base.interactable = value;
			setInteractive (value);
			UpdateActivateObject ();
		}
	}

	#endregion

	#region Memberfunction for Monobehaviour

	void Start()
	{
		// Does nothing unless the application is playing.
		if (Application.isPlaying == false) {
			return;
		}

		for (int i = 0; i < targetList.Count; ++i) {
			var existedMaterial = targetList[i].material;
			// Instantiate copies the material, and CopyPropertiesFromMaterial then reapplies the
			// original's values.
			targetList [i].material = Instantiate (targetList [i].material);
			targetList [i].material.CopyPropertiesFromMaterial (existedMaterial);
			targetList [i].material.SetFloat (grayScaleProperty, interactable == true ? 0 : 1);
		}

		UpdateActivateObject ();

	}

	void UpdateActivateObject ()
	{
		for (int i = 0; i < activeWhenInteractable.Count; ++i) {
			if (activeWhenInteractable [i] != null) {
				activeWhenInteractable [i].SetActive (interactable);
			}
		}
	}

	#endregion

	#region Memberfunction for TemplateButtonController instance

	/// <summary>
	/// Sets the interactive.
	/// </summary>
	/// <param name="isGray">If set to <c>true</c> the targets are drawn without gray and receive raycasts.</param>
	void setInteractive(bool isGray)
    {
        var grayByte = isGray ? 0 : 1;

		for (var i = 0; i < targetList.Count; ++i)
        {
			if(targetList[i] != null)
			{
				targetList[i].material.SetFloat(grayScaleProperty, grayByte);
				// Greyed images also stop receiving raycasts.
				targetList[i].raycastTarget = isGray;
			}
        }
		
    }

	#endregion
}
