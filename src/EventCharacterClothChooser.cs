/*
 * Lists the clothes of one part for the current character and applies the chosen one.
 * setTargetSkinController fills the dropdown from the scene manager's filtered list, and
 * OnSelectCloth loads that entry's model and hands it to the skin controller.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EventCharacterClothChooser : MonoBehaviour 
{
	[SerializeField]
	private Dropdown dropDown;

	private List<CSO_ClothesDef> clothList;

	[SerializeField]
	private string filterParts;

	[SerializeField]
	private EventCharacterChangeSkinController targetSkinController;

	void Start ()
	{
		dropDown.onValueChanged.AddListener (OnSelectCloth);
	}

	public void setTargetSkinController(GameObject target)
	{
		targetSkinController = target.GetComponent<EventCharacterChangeSkinController> ();

		// A character without a skin controller leaves this chooser unchanged.
		if (targetSkinController == null)
		{
			return;
		}

		gameObject.SetActive (true);

		clothList = EventCharacterSceneManager.instance.GetClothDefList (targetSkinController.CharacterType, filterParts);

		var tmpList = new List<string> ();

		for (int i = 0; i < clothList.Count; i++) 
		{
			tmpList.Add(clothList[i].m_Def.Name);
		}

		// Options are replaced on each character change so they match the current list.
		dropDown.ClearOptions ();
		dropDown.AddOptions (tmpList);
	}

	public void OnSelectCloth(int index)
	{
		// Dropdown indices map straight into clothList, because the options were built from it in
		// the same order.
		var createObject = Resources.Load<GameObject>(clothList[index].m_Def.EventModelResPath);

		targetSkinController.instantiateSkinObject (createObject);
	}
}
