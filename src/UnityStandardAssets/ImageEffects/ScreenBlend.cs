/*
 * Camera image effect that blends the texture field over the rendered image through the
 * Hidden/ScreenAlphaBlend shader, passing intensity and a fixed _UV_Transform vector.
 * CheckResources runs every frame and reuses the material while its shader still matches. When
 * CheckResources returns false, the image is copied through unchanged.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	[RequireComponent (typeof(Camera))]
	[AddComponentMenu ("Image Effects/Other/Screen Blend")]
	public class ScreenBlend : MonoBehaviour
	{
		public Texture texture;
		public float intensity = 1f;
		private Shader overlayShader;
		private Material overlayMaterial;
		protected bool isSupported=true;

		protected void NotSupported ()
		{
			enabled = false;
			isSupported = false;
			Debug.LogWarning ("The image effect " + ToString () + " has been disabled as it's not supported on the current platform.");
		}

		public bool CheckResources ()
		{
			isSupported = true;
			// Without support for image effects or render textures, the component disables itself
			// and logs a warning through NotSupported.
			if (!SystemInfo.supportsImageEffects || !SystemInfo.supportsRenderTextures)
			{
				NotSupported ();
			} else
			{
				overlayMaterial = CheckShaderAndCreateMaterial (overlayShader, overlayMaterial);
			}
			return isSupported;
		}

		protected Material CheckShaderAndCreateMaterial (Shader s, Material m2Create)
		{
			if (!s)
			{
				Debug.Log ("Missing shader in " + ToString ());
				enabled = false;
				return null;
			}

			// A supported shader with an existing material on that same shader is reused.
			// Otherwise a new material is made with DontSave, so it is not saved with the scene.
			if (s.isSupported && m2Create && m2Create.shader == s)
				return m2Create;

			if (!s.isSupported)
			{
				NotSupported ();
				Debug.Log ("The shader " + s.ToString () + " on effect " + ToString () + " is not supported on this platform!");
				return null;
			} else
			{
				m2Create = new Material (s);				
				if (m2Create)
				{
					m2Create.hideFlags = HideFlags.DontSave;
					return m2Create;
				} else
					return null;
			}
		}

		protected void Start ()
		{
			overlayShader = Shader.Find ("Hidden/ScreenAlphaBlend");
			CheckResources ();
		}

		void OnRenderImage (RenderTexture source, RenderTexture destination)
		{
			if (CheckResources () == false)
			{
				Graphics.Blit (source, destination);
				return;
			}
			Vector4 uv_transform = new Vector4 (1f, 0, 0, 1f);
			overlayMaterial.SetVector ("_UV_Transform", uv_transform);
            overlayMaterial.SetFloat ("_Intensity", intensity);
			overlayMaterial.SetTexture ("_Overlay", texture);
            Graphics.Blit (source, destination, overlayMaterial);
		}
	}
}
