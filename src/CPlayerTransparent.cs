using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes a character see-through (the cloak): its materials are switched to a transparency shader
/// and faded, its projector shadow follows; the saved shaders are put back afterwards.
/// CharacterDisappearEffect drives the same materials with its own dissolve ramps.
/// </summary>
public class CPlayerTransparent : MonoBehaviour
{
	private const string DefaultShaderPath = "Transparent/Diffuse";
	private static readonly string[] MainTextureNames = { "_MainTex", "_BaseMap", "_Albedo" };

	// alpha the character fades to while transparent, and the fade time
	private const float TransparentAlpha = 0.3f;
	private const float FadeTime = 0.5f;

	protected List<Material> oldMaterialList = new List<Material>();
	protected Dictionary<Material, Shader> beforeShaders = new Dictionary<Material, Shader>();
	protected Shader transparencyShader = null;
	protected Projector m_Projector = null;

	private bool m_bDestroying = false;

	/// <summary>
	/// Shader used for the transparent look, looked up by its path.
	/// </summary>
	public void changeShaderPath(string i_Path)
	{
		transparencyShader = Shader.Find(i_Path);
	}

	/// <summary>
	/// The projector that casts the character's shadow; it fades along with the character.
	/// </summary>
	public void setupProjector(Projector i_Projector)
	{
		m_Projector = i_Projector;
	}

	/// <summary>
	/// Collects the materials of every renderer under this object and remembers their shaders.
	/// </summary>
	public void cachMaterial()
	{
		oldMaterialList.Clear();
		beforeShaders.Clear();
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true)) {
			foreach (Material m in r.materials) {
				if (m == null || beforeShaders.ContainsKey(m)) {
					continue;
				}
				oldMaterialList.Add(m);
				beforeShaders[m] = m.shader;
			}
		}
	}

	/// <summary>
	/// Puts every cached material on the transparency shader (caching them first if needed).
	/// </summary>
	public void InitTranspareent()
	{
		if (transparencyShader == null) {
			changeShaderPath(DefaultShaderPath);
		}
		if (oldMaterialList.Count == 0) {
			cachMaterial();
		}
		foreach (Material m in oldMaterialList) {
			initTransparentMaterial(m);
		}
	}

	/// <summary>
	/// Name of the material's main texture property, or "" when it has none.
	/// </summary>
	protected string getMaterialMainTexture(Material i_Mat)
	{
		foreach (string name in MainTextureNames) {
			if (i_Mat.GetTexture(name) != null) {
				return name;
			}
		}
		return string.Empty;
	}

	protected virtual void initTransparentMaterial(Material m)
	{
		string mainTexName = getMaterialMainTexture(m);
		Texture mainTex = (mainTexName == string.Empty) ? null : m.GetTexture(mainTexName);
		m.shader = transparencyShader;
		if (mainTex != null) {
			m.SetTexture("_MainTex", mainTex);
		}
	}

	public virtual void startTransparent()
	{
		StopAllCoroutines();
		StartCoroutine(fadeCoroutine(1f, TransparentAlpha));
	}

	public virtual void stopTransparent()
	{
		StopAllCoroutines();
		StartCoroutine(fadeCoroutine(TransparentAlpha, 1f));
	}

	/// <summary>
	/// Back to the saved shaders and full colour at once.
	/// </summary>
	public virtual void ResetImmediate()
	{
		foreach (Material m in beforeShaders.Keys) {
			m.shader = beforeShaders[m];
			m.color = Color.white;
		}
	}

	public void ResetDestroyingState()
	{
		m_bDestroying = false;
	}

	/// <summary>
	/// Fades back in, restores the shaders and removes this component (the cloak has ended).
	/// </summary>
	public IEnumerator destroyRoutine()
	{
		if (m_bDestroying) {
			yield break;
		}
		m_bDestroying = true;
		StopAllCoroutines();
		yield return fadeCoroutine(TransparentAlpha, 1f);
		if (!m_bDestroying) {
			yield break;
		}
		ResetImmediate();
		Destroy(this);
	}

	/// <summary>
	/// Sets the shadow's fade at elapsed time i_Time (seconds, 1 = end) of a ramp from i_From to i_To.
	/// </summary>
	protected void shadowTransformation(float i_From, float i_To, float i_Time)
	{
		if (m_Projector == null || m_Projector.material == null) {
			return;
		}
		m_Projector.material.SetFloat("_PatternThreshHold", Mathf.Lerp(i_From, i_To, i_Time));
	}

	private IEnumerator fadeCoroutine(float i_From, float i_To)
	{
		for (float t = 0f; t < FadeTime; t += Time.deltaTime) {
			setAlpha(Mathf.Lerp(i_From, i_To, t / FadeTime));
			yield return null;
		}
		setAlpha(i_To);
	}

	private void setAlpha(float i_Alpha)
	{
		foreach (Material m in oldMaterialList) {
			Color c = m.color;
			c.a = i_Alpha;
			m.color = c;
		}
	}
}
