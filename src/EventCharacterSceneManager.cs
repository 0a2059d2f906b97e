/*
 * Central scene object reachable through the static instance. Start loads every clothes
 * definition, maps each character controller under its type name without the "PC_" prefix, and
 * fills every chooser with those names after a leading "None". Choosers clone characters and query
 * filtered clothes through it. Poses play on all choosers at once, optionally after an appear
 * effect and a delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EventCharacterSceneManager : MonoBehaviour 
{

	[SerializeField]
	private List<EventCharacterChangeSkinController> characterSkinController;

	[SerializeField]
	private List<EventCharacterChooser> chooserList;

	[SerializeField]
	private float delayPlayAnimation;

	[SerializeField]
	private Toggle useAppearEffect;

	public Dictionary<string,EventCharacterChangeSkinController> characterDictionary{ get; private set;}

	public static EventCharacterSceneManager instance;


	void Start ()
	{
		instance = this;

		loadCloth ();
		// The dictionary must exist before the choosers are filled, since their options are its
		// keys.
		setupCharacterDictionary ();
		setUpCharacterChooser ();
	}

	void OnDestroy ()
	{
		instance = null;
	}

	private void setupCharacterDictionary()
	{
		characterDictionary = new Dictionary<string, EventCharacterChangeSkinController> ();

		for (int i = 0; i < characterSkinController.Count; i++) 
		{
			var key = characterSkinController[i].CharacterType.ToString();
			// For example, a type named PC_Foo becomes the key "Foo". Two controllers of the same
			// type would throw on Add.
			key = key.Replace("PC_",string.Empty);

			characterDictionary.Add(key,characterSkinController[i]);
		}
	}

	private void setUpCharacterChooser ()
	{
		var items = new List<string>(characterDictionary.Keys);

		items.Insert(0,"None");

		for (int i = 0; i < chooserList.Count; i++) 
		{
			chooserList[i].RefreshOptionList(items);		
		}
	}


	private List<CSO_ClothesDef> clothDefList;

	private void loadCloth()
	{
		clothDefList = new List<CSO_ClothesDef> ();

		clothDefList.AddRange (Resources.LoadAll<CSO_ClothesDef> ("ScriptableObjects/ClothesDef/"));
	}

	public GameObject cloneCharacter(string characterName)
	{
		if (!characterDictionary.ContainsKey(characterName))
		{
			// An unknown name returns null.
			return null;
		}

		var character = characterDictionary [characterName];

		var createdCharacter = Instantiate(character.gameObject) as GameObject;

		return createdCharacter;
	}


	public List<CSO_ClothesDef> GetClothDefList(ECharacter chara,string filterKeyWords)
	{
		var filteredCloth = new List<CSO_ClothesDef> ();

		for (int i = 0; i < clothDefList.Count; i++) 
		{
			if (chara != clothDefList[i].m_Def.EquippableChara)
			{
				continue;
			}


			// An empty filter accepts every clothing item for the character. Otherwise the model
			// path must contain the filter text.
			if (!clothDefList[i].m_Def.EventModelResPath.Contains(filterKeyWords)
			    && filterKeyWords != string.Empty) 
			{
				continue;
			}
			filteredCloth.Add (clothDefList [i]);
		}

		return filteredCloth;
	}

	public void PlayCharacterPose(string pose)
	{
		if (useAppearEffect.isOn)
		{
			PlayAppearPose(pose);
			return;
		}
		directionPlayAnimation (pose);
	}

	/// <summary>
	/// This pauses each chooser on the pose and starts its appear effect. After delayPlayAnimation
	/// seconds, the pose is replayed at normal speed.
	/// </summary>
	private void PlayAppearPose(string pose)
	{
		for (int i = 0; i < chooserList.Count; i++) 
		{
			chooserList[i].PlayPose (pose, true);
			chooserList[i].playAppearEffect();
		}

		for (int i = 0; i < chooserList.Count; i++) 
		{
			chooserList[i].playAppearEffect();
		}
		this.DelayAction (delayPlayAnimation,()=>{directionPlayAnimation(pose);});
	}

	private void directionPlayAnimation(string pose)
	{
		for (int i = 0; i < chooserList.Count; i++) 
		{
			chooserList[i].PlayPose (pose);
		}
	}

	public void adjustPosition(Vector3 position)
	{
		// This moves the manager's own transform, along with anything placed under it.
		transform.position = position;
	}


}
