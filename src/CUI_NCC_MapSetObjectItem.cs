using UnityEngine;
using UnityEngine.UI;

public class CUI_NCC_MapSetObjectItem : CMonoBehaviour 
{
	[SerializeField] Text m_Text = null;

	/// <summary>
	/// A missing Text component is ignored.
	/// </summary>
	public void Set(string i_Str)
	{
		if(m_Text != null) { m_Text.text = i_Str; }
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
