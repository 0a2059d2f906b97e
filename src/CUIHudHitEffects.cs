/*
 * Spawns short-lived hit marks on the HUD. AddDamage and AddDownOrKill each pick a prefab,
 * instantiate it and pass it to Add. Add parents the copy under the canvas (or under this object),
 * moves it to the main camera's screen point and records it with the full life time. Update counts
 * every record down each frame, destroying and dropping it once its time runs out or its object is
 * already gone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hit marks on the HUD sub canvas: a damage number at each hit (head hits in their own colour)
/// and a kill / destroy mark where a target went down; each disappears after its life time.
/// </summary>
public class CUIHudHitEffects : MonoBehaviour
{
	public enum EType
	{
		None,
		Kill,
		Destroy,
	}

	[SerializeField] private Text m_DamageTextPrefab = null;
	[SerializeField] private GameObject m_KillMarkPrefab = null;
	[SerializeField] private GameObject m_DestroyMarkPrefab = null;
	[SerializeField] private Color m_DamageColor = Color.white;
	[SerializeField] private Color m_HeadShotColor = Color.yellow;
	[SerializeField] private float m_LifeTime = 1.0f;

	private class CEffect
	{
		public GameObject go;
		public float remain;
	}

	private readonly List<CEffect> m_Effects = new List<CEffect>();

	public Canvas CanvasRef { get; set; }

	public void AddDamage(Vector3 i_vWorldPos, int i_Damage, bool i_bHead)
	{
		// With no damage text prefab assigned, damage numbers are silently skipped.
		if (m_DamageTextPrefab == null) {
			return;
		}
		Text text = Instantiate(m_DamageTextPrefab);
		text.text = i_Damage.ToString();
		text.color = i_bHead ? m_HeadShotColor : m_DamageColor;
		Add(text.gameObject, i_vWorldPos);
	}

	public void AddDownOrKill(Vector3 i_vWorldPos, EType i_eType)
	{
		// Only Kill and Destroy have a mark; None or any other value gives a null prefab, so
		// nothing is spawned.
		GameObject prefab = (i_eType == EType.Kill) ? m_KillMarkPrefab : ((i_eType == EType.Destroy) ? m_DestroyMarkPrefab : null);
		if (prefab == null) {
			return;
		}
		Add(Instantiate(prefab), i_vWorldPos);
	}

	private void Add(GameObject i_Go, Vector3 i_vWorldPos)
	{
		Transform parent = (CanvasRef != null) ? CanvasRef.transform : transform;
		// Passing false keeps the prefab's local layout instead of its world placement; the
		// position is set right after.
		i_Go.transform.SetParent(parent, false);
		Camera cam = Camera.main;
		// Without a main camera the world position is used as the screen position unchanged.
		i_Go.transform.position = (cam != null) ? cam.WorldToScreenPoint(i_vWorldPos) : i_vWorldPos;
		m_Effects.Add(new CEffect() { go = i_Go, remain = m_LifeTime });
	}

	private void Update()
	{
		// Walks backwards so that RemoveAt does not skip the entry shifted into the freed index.
		for (int i = m_Effects.Count - 1; 0 <= i; --i) {
			CEffect effect = m_Effects[i];
			effect.remain -= Time.deltaTime;
			if (effect.remain <= 0f || effect.go == null) {
				if (effect.go != null) {
					Destroy(effect.go);
				}
				m_Effects.RemoveAt(i);
			}
		}
	}
}
