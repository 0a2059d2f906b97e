// Stand-in for the Unity engine UI: Graphic, MaskableGraphic, Image, RawImage, Text, Mask (values kept, nothing drawn)
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] protected Color m_Color = Color.white;
		[SerializeField] protected Material m_Material;
		[SerializeField] bool m_RaycastTarget = true;
		RectTransform m_RectTransform;

		public virtual Color color { get { return m_Color; } set { if (m_Color == value) return; m_Color = value; SetVerticesDirty(); } }
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		static Material s_DefaultMaterial;
		public virtual Material material { get { return m_Material != null ? m_Material : (s_DefaultMaterial ?? (s_DefaultMaterial = Canvas.GetDefaultCanvasMaterial())); } set { if (m_Material == value) return; m_Material = value; SetMaterialDirty(); } }
		public RectTransform rectTransform { get { if (m_RectTransform == null) m_RectTransform = GetComponent<RectTransform>(); return m_RectTransform; } }

		/// <summary>
		/// These dirty calls and UpdateMaterial do nothing here, while Unity queues the graphic for
		/// a canvas rebuild.
		/// </summary>
		public virtual void SetVerticesDirty() { }
		public virtual void SetMaterialDirty() { }
		protected virtual void UpdateMaterial() { }
		public virtual void SetNativeSize() { }
		protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
		protected virtual void OnFillVBO(List<UIVertex> vbo) { }
		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true); }
		/// <summary>
		/// No fade happens here, while Unity tweens the canvas renderer's color.
		/// </summary>
		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB) { }
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }

		[SerializeField] Sprite m_Sprite;
		[SerializeField] Type m_Type = Type.Simple;
		[SerializeField] float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { if (m_Sprite == value) return; m_Sprite = value; SetVerticesDirty(); } }
		public Type type { get { return m_Type; } set { m_Type = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;
		public Texture texture { get { return m_Texture; } set { if (m_Texture == value) return; m_Texture = value; SetVerticesDirty(); } }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = string.Empty;
		[SerializeField] int m_FontSize = 14;
		readonly TextGenerator m_Generator = new TextGenerator();

		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; SetVerticesDirty(); } }
		// Laid out by the engine's grid text generator, unwrapped
		public TextGenerator cachedTextGenerator { get { m_Generator.Populate(m_Text, Settings()); return m_Generator; } }
		/// <summary>
		/// Measured with only font size and overflow, with no font and no division by pixels per
		/// unit, unlike Unity's Text.
		/// </summary>
		public virtual float preferredWidth { get { return m_Generator.GetPreferredWidth(m_Text, Settings()); } }
		TextGenerationSettings Settings() { return new TextGenerationSettings { fontSize = m_FontSize, horizontalOverflow = HorizontalWrapMode.Overflow }; }
	}

	/// <summary>
	/// Unlike Unity's Mask, this stub clips nothing.
	/// </summary>
	public class Mask : UIBehaviour { }
}
