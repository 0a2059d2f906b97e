/*
 * Sets a grayscale rate on a list of Images through the shader float _Rate. Start gives each
 * non-null Image its own material copy, so later changes affect only that Image, and seeds the
 * copy with startScale. The grayScale setter changes all targets, and setGrayScale changes one
 * target by index.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIGrayScaleController : MonoBehaviour
{
	[SerializeField]
	private float startScale;

	[SerializeField]
	private List<Image> targetList = new List<Image>();

	public float grayScale{	set{ setGrayScal (value); }}
	public int TargetNumbers { get { return targetList.Count; } }

	private static string grayScaleProperty = "_Rate";

	void Start ()
	{
		for (int i = 0; i < targetList.Count; i++) {
			if (targetList [i] == null)
				continue;

			var baseMat = targetList [i].material;
			var mat = Instantiate (targetList[i].material);
			mat.CopyPropertiesFromMaterial (baseMat);
			targetList [i].material = mat;
			targetList [i].material.SetFloat(grayScaleProperty,startScale);
		}
	}

	private void setGrayScal(float gray)
	{
		for (int i = 0; i < targetList.Count; i++) {
			targetList [i].material.SetFloat(grayScaleProperty,gray);
		}
	}

	public void setGrayScale(int index, float gray)
	{
		targetList [index].material.SetFloat(grayScaleProperty,gray);
	}
}
