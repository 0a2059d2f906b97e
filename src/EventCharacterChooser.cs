/*
 * Drives one character slot: picking a dropdown entry destroys the previous character and clones
 * the named one from the scene manager under the stand point. It then connects both clothing
 * choosers and caches the clone's Animator and disappear effect. PlayPose and playAppearEffect act
 * on whichever clone is current and do nothing before one exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class EventCharacterChooser : MonoBehaviour
{
	
	[SerializeField]
	private Dropdown dropDown;
	
	[SerializeField]
	private Transform characterStandPoint;

	[SerializeField]
	private EventCharacterClothChooser clothChooserTop;

	[SerializeField]
	private EventCharacterClothChooser clothChooserBottom;

	public CharacterDisappearEffect disappearEffect{ get; private set; }

	private GameObject createdCharacter;

	private Animator anim;

	private void Start ()
	{
		dropDown.onValueChanged.AddListener (OnSelectCharacter);
	}

	public void RefreshOptionList(List<string> items)
	{
		dropDown.ClearOptions ();
		dropDown.AddOptions (items);
	}

	/// <summary>
	/// Index 0 is the "None" entry, so it only clears the slot. Any other entry's text is the key
	/// passed to cloneCharacter.
	/// </summary>
	public void OnSelectCharacter(int index)
	{
		destroyPreviousCharacter ();

		if (index == 0)
		{
			return;
		}

		var selectKey = dropDown.options [index].text;

		createdCharacter = EventCharacterSceneManager.instance.cloneCharacter (selectKey);
		createdCharacter.SetActive (true);
		createdCharacter.transform.SetParent (characterStandPoint);
		createdCharacter.transform.localPosition = Vector3.zero;
		// The clone is turned 180 degrees about Y relative to the stand point.
		createdCharacter.transform.localRotation = Quaternion.AngleAxis (180, Vector3.up);

		clothChooserTop.setTargetSkinController (createdCharacter);
		clothChooserBottom.setTargetSkinController (createdCharacter);

		anim = createdCharacter.GetComponentInChildren<Animator> ();

		disappearEffect = createdCharacter.GetComponent<CharacterDisappearEffect> ();
		disappearEffect.changeShaderPath ("TALLERIA/Home/Character/Disappear");
		var projector = createdCharacter.GetComponentInChildren<Projector> ();
		disappearEffect.setupProjector (projector);

	}

	private void destroyPreviousCharacter()
	{
		if (createdCharacter == null)
		{
			return;
		}
		Destroy (createdCharacter);
	}

	public void PlayPose(string pose,bool pause = false)
	{
		if (anim == null)
		{
			return;
		}

		anim.Play(pose);
		// A speed of 0 holds the pose on its first frame, while any other call resumes at normal
		// speed.
		anim.speed = pause?0:1;
	}

	public void playAppearEffect()
	{
		if (disappearEffect == null)
		{
			return;
		}
		disappearEffect.InitTranspareent ();
		disappearEffect.stopTransparent ();

	}

}
