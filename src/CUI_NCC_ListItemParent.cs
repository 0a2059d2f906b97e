using UnityEngine;

public class CUI_NCC_ListItemParent : CMonoBehaviour 
{
	[SerializeField] GameObject[] m_Items;
	/// <summary>
	/// Index into Items of the plate shown as active; it defaults to 1.
	/// </summary>
	[SerializeField] int m_ActivePlateIndex = 1;
	public GameObject[] Items { get { return this.m_Items; } }
	public int ActiveResIndex { get { return m_ActivePlateIndex; } }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
