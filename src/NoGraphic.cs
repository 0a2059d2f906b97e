/*
 * A UI Graphic that draws nothing. It builds an empty mesh, reports a clear color and ignores
 * color, material and fade changes, while its RectTransform still gives it an area for UI
 * raycasts.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;


[ExecuteInEditMode]
public class NoGraphic : Graphic
{
	public override Color color
	{
		get { return Color.clear; }
		set
		{
		}
	}

	public override void SetMaterialDirty()
	{
	}

	protected override void UpdateMaterial()
	{
	}

	public override void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
	{
	}

	public override void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
	{
	}

	public override void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
	{
	}

	/// <summary>
	/// Leaving the vertex helper empty means no geometry is produced for this graphic.
	/// </summary>
	protected override void OnPopulateMesh(VertexHelper vh)
	{
	}
	
	protected override void OnFillVBO(List<UIVertex> vbo)
	{
	}
}
