/*
 * Camera image effect that copies the rendered image to the destination unchanged, without a
 * material.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	[RequireComponent (typeof(Camera))]
	[AddComponentMenu ("Image Effects/Other/Screen 2D Expression")]
	public class Screen2DExpression : MonoBehaviour
	{
		void OnRenderImage (RenderTexture source, RenderTexture destination)
		{
			Graphics.Blit (source, destination);
		}
	}
}
