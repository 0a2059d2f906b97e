/*
 * A list item for one cloth definition. SetupContent stores the definition's Id, target character
 * and the definition itself, then sets the label. It needs m_NameText assigned.
 */
using DG;
using UnityEngine;
using UnityEngine.UI;

public class CUIListItem_ClothCheck : AUIListItem {

	[UnityEngine.SerializeField]
	private Text m_NameText = null;


	public IClothesDef ClothDef { get; private set; }

	private int clothID;
	private ECharacter targetCharacter;


	public int  ClothID {
		get{
			return clothID;
		}
	}

	public ECharacter TargetCharacter {
		get {
			return targetCharacter;
		}
	}
	public void SetupContent(string i_Name, int clothID,ECharacter target,IClothesDef icloth)
	{
		this.clothID = clothID;
		this.targetCharacter = target;
        ClothDef = icloth;
		this.m_NameText.text = i_Name;
	}

}
