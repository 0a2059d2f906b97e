/*
 * Gives the icon Image its own material copy in Start, then writes the tint, cutoff level and
 * brightness fields into that copy on every LateUpdate. Because of ExecuteInEditMode, Inspector
 * edits show without entering play mode.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class WeaponIconImageController : MonoBehaviour
{
	[SerializeField]
	private Image icon;

	[SerializeField]
	private Color blurTint;

	[SerializeField]
	private float blurOffLevel = 0.2f;

	[SerializeField]
	private float blurBrightness = 0.38f;

	void Start ()
	{
		var mat = Instantiate (icon.material);
		icon.material = mat;
	}

	private void LateUpdate ()
	{
		if (icon == null)
			return;
		icon.material.SetFloat ("_CutOffColorLevel", blurOffLevel);
		icon.material.SetColor ("_Tint", blurTint);
		icon.material.SetFloat ("_Brightness", blurBrightness);
	}
}
