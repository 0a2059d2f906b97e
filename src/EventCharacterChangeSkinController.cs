/*
 * Re-skins a character from outfit prefabs: Start caches every child renderer and mesh filter by
 * object name, then applies the top, bottom and optional accessory. instantiateSkinObject makes a
 * temporary copy of a prefab and, for each component whose name matches a cached one, copies
 * meshes and materials onto the character. It then destroys the copy. When the character
 * definition names a material, a texture property and a texture path, matching materials also get
 * that texture.
 */
using UnityEngine;
using System.Collections.Generic;
public class EventCharacterChangeSkinController : MonoBehaviour 
{
	/// <summary>
	/// These are keyed by GameObject name, so the names in a skin prefab must match the character's
	/// child names to take effect.
	/// </summary>
	private Dictionary<string,SkinnedMeshRenderer> characterSkinnedMeshRenderer; 
	private Dictionary<string,MeshRenderer> characterMeshRenderer; 
	private Dictionary<string,MeshFilter> characterMeshFilter; 
	[SerializeField]
	private ECharacter characterType;
	public ECharacter CharacterType
	{
		get{ return characterType; }
	}

	[SerializeField]
	private GameObject skinTop;

	[SerializeField]
	private GameObject skinBottom;

	[SerializeField]
	private GameObject defaultAccesary;

	[SerializeField]
	private CSO_CharacterDef currentCharacterDef;

	/// <summary>
	/// The cache must be built before any skin is applied, because every lookup goes through these
	/// dictionaries.
	/// </summary>
	void Start ()
	{
		cachRenderer ();
		instantiateSkinObject (skinTop);
		instantiateSkinObject (skinBottom);

		if (defaultAccesary != null)
		{
			instantiateSkinObject(defaultAccesary);
		}
	}

	/// <summary>
	/// Dictionary.Add throws on a repeated key, so each renderer and filter type needs unique child
	/// names.
	/// </summary>
	private void cachRenderer()
	{
		characterSkinnedMeshRenderer = new Dictionary<string,SkinnedMeshRenderer> ();
		var cachedSkinnedMeshRenderer = GetComponentsInChildren<SkinnedMeshRenderer> ();

		for (int i = 0; i < cachedSkinnedMeshRenderer.Length; i++) 
		{
			characterSkinnedMeshRenderer.Add (cachedSkinnedMeshRenderer [i].name, cachedSkinnedMeshRenderer [i]);
		}

		characterMeshRenderer = new Dictionary<string,MeshRenderer> ();
		var cachedMeshRenderer = GetComponentsInChildren<MeshRenderer> ();

		for (int i = 0; i < cachedMeshRenderer.Length; i++) 
		{
			characterMeshRenderer.Add (cachedMeshRenderer [i].name, cachedMeshRenderer [i]);
		}

		characterMeshFilter = new Dictionary<string,MeshFilter> ();
		var cachedMeshFilter = GetComponentsInChildren<MeshFilter> ();

		for (int i = 0; i < cachedMeshFilter.Length; i++) 
		{
			characterMeshFilter.Add (cachedMeshFilter [i].name, cachedMeshFilter [i]);
		}
	}

	public void instantiateSkinObject(GameObject skin)
	{
		if (skin == null)
		{
			return;
		}

		GameObject tmpSkinObject = Object.Instantiate (skin) as GameObject;

		var SkinnedMeshRenderers = tmpSkinObject.GetComponentsInChildren<SkinnedMeshRenderer> ();
		var MeshRenderers = tmpSkinObject.GetComponentsInChildren<MeshRenderer> ();
		var MeshFilters = tmpSkinObject.GetComponentsInChildren<MeshFilter> ();

		// currentCharacterDef is read here with no null check, so it has to be assigned.
		var MaterialName = currentCharacterDef.m_Def.EventModelSkinReplaceMaterialName;
		var TextureName = currentCharacterDef.m_Def.EventModelSkinReplaceTextureName;

		var texture = CMonoSingleton<CResourceManager>.Instance.Load<Texture2D> (currentCharacterDef.m_Def.EventModelSkinReplaceResPath);

		// Texture replacement runs only when the resource path, material name and texture property
		// name are all non-empty. The texture itself is loaded before this check either way.
		bool replaceMaterial = !string.IsNullOrEmpty (currentCharacterDef.m_Def.EventModelSkinReplaceResPath)
		                           && !string.IsNullOrEmpty (MaterialName) && !string.IsNullOrEmpty (TextureName);

		for (int j = 0; j < SkinnedMeshRenderers.Length; j++) 
		{
			if (!characterSkinnedMeshRenderer.ContainsKey (SkinnedMeshRenderers [j].name))
			{
				// Components with no same-named counterpart on the character are ignored.
				continue;
			}

			characterSkinnedMeshRenderer [SkinnedMeshRenderers [j].name].sharedMesh = SkinnedMeshRenderers [j].sharedMesh;
			characterSkinnedMeshRenderer [SkinnedMeshRenderers [j].name].materials = SkinnedMeshRenderers [j].materials;

			if (!replaceMaterial)
			{
				continue;
			}

			for (int i = 0; i < SkinnedMeshRenderers[j].materials.Length; i++) 
			{
				// StartsWith lets the match survive the " (Instance)" suffix Unity appends to
				// instanced material names.
				if (SkinnedMeshRenderers[j].materials [i].name.StartsWith (MaterialName)) 
				{
					SkinnedMeshRenderers[j].materials [i].SetTexture (TextureName, texture);
				}
			}
		}

		for (int j = 0; j < MeshRenderers.Length; j++) 
		{
			if (!characterMeshRenderer.ContainsKey (MeshRenderers [j].name))
			{
				continue;
			}

			// For plain mesh renderers, only the shared materials are copied.
			characterMeshRenderer [MeshRenderers [j].name].sharedMaterials = MeshRenderers [j].sharedMaterials;
		}

		for (int j = 0; j < MeshFilters.Length; j++) 
		{
			if (!characterMeshFilter.ContainsKey (MeshFilters[j].name))
			{
				continue;
			}

			characterMeshFilter[MeshFilters [j].name].mesh = MeshFilters [j].mesh;
		}

		// The copy is only a source of meshes and materials, so it is removed once they have been
		// transferred.
		Object.Destroy (tmpSkinObject);
	}
}
