/*
 * Fills the character details UI. Start maps each header's character name to its title object, and
 * setCharacterDetails shows the matching title, stats, class icon, 1-based level and profile text.
 * setEquipmentDetails fills one weapon panel per list entry. A secret mode hides the identifying
 * data, and an Animator "Profile" bool toggles the profile view.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HomeSceneCharacterDetails : MonoBehaviour {

    [SerializeField]
    private Text characterLevel;

    [SerializeField]
    private List<CharacterDetailsHeader> detailHeaderList;

    [SerializeField]
    private List<WeaponPanelController> weaponPannelList;

    [SerializeField]
    private CharacterDetailsBody characterDetailsBody;

    [SerializeField]
    private Image classIconDetails;

    [SerializeField]
    private GameObject SecretCharacter;

    [SerializeField]
    private Text profileText;

    [SerializeField]
    private Text paformanceText;

    [SerializeField]
    private Animator characterDetailsAnimator;

    [SerializeField]
    private GameObject profileButton;

    private Dictionary<string, GameObject> characterDetailHeaderDictionary;
    private bool enableProfile = false;

    void Start()
    {
        // Built in Start, so setCharacterDetails must not be called earlier; Dictionary.Add throws
        // if two headers share a name.
        characterDetailHeaderDictionary = new Dictionary<string, GameObject>();
        for (int i = 0; i < detailHeaderList.Count; i++)
        {
            characterDetailHeaderDictionary.Add(detailHeaderList[i].CharacterName, detailHeaderList[i].CharacterNameObject);
        }
    }

    /// this method takes the target character's data, and change the information shown on the ui
    public void setCharacterDetails(ICharacterDef target, int inCharacterLevel)
    {
        // change title on the detail page
        GameObject toShow;
        // An unmatched name leaves toShow null, so every title ends up hidden.
        characterDetailHeaderDictionary.TryGetValue(target.FirstNameEn, out toShow);

        for (int i = 0; i < detailHeaderList.Count; i++)
        {
            detailHeaderList[i].CharacterNameObject.SetActive(false);
        }
        if (toShow != null)
        {
            toShow.SetActive(true);
        }

        ICharacterPerfParams _params = target.GetPerfParams(inCharacterLevel);
        characterDetailsBody.SetParam(target, _params);

        SecretCharacter.SetActive(false);

        // The class icon is looked up by the character's class in the shared IconPool.
        classIconDetails.sprite = IconPool.instance.classIconDetails[target.Class];

        // update chaacter level
        int charaLevel = inCharacterLevel + 1;
        // The level is shown 1-based: a computed level of 4 is displayed as "5".
        characterLevel.text = charaLevel.ToString() ;

        profileText.text = target.Description;
        paformanceText.text = target.CharaPerformance;
    }

    /// <summary> Change weapon pannel display using received weapon data list </summary>
    /// <param name="weaponList">weapon data list</param>
    public void setEquipmentDetails(List<IUserWeaponData> weaponList)
    {
        // Panels are indexed like the list, so weaponPannelList needs at least as many entries as
        // weaponList (four from RefreshEquipment).
        for (int i = 0; i < weaponList.Count; i++)
        {
            if (weaponList.Count <= i)
            {
                break;
            }
            IUserWeaponData weapon_data = weaponList[i];
            if (weapon_data == null)
            {
                // Empty slots get the none icon, a dashed label and rarity 0.
                weaponPannelList[i].setWeaponDetails(IconPool.instance.noneWeaponIcon, "---------------");
                weaponPannelList[i].setRarity(0);
            }
            else
            {
                //set weapon Icon
                Sprite weaponIcon = IconPool.instance.weaponIcon[weapon_data.Def.WeaponType];
                weaponPannelList[i].setWeaponDetails(weaponIcon, weapon_data.Def.Name);

				// set weapon level
				string level = string.Empty;
				// The level suffix is added only above 0, so level 3 shows the name followed by
				// "+3" and level 0 shows the name alone.
				if (weapon_data.Level > 0) 
				{
					level = "+" + weapon_data.Level;
				}
                weaponPannelList[i].setWeaponDetails(weaponIcon, weapon_data.Def.Name + level);

                // change weapon rarety
                weaponPannelList[i].setRarity((int)weapon_data.Def.Rarety);
            }
        }
    }

    /// <summary>
    /// Closes the profile view, hides all titles, shows level 1 and the None class icon, and
    /// switches the body to secret parameters.
    /// </summary>
    public void secretCharacterDetails()
    {
        string boolName = "Profile";

        characterDetailsAnimator.SetBool(boolName, false);

        for (int i = 0; i < detailHeaderList.Count; i++)
        {
            detailHeaderList[i].CharacterNameObject.SetActive(false);
        }

        characterLevel.text = "1";

        classIconDetails.sprite = IconPool.instance.classIconDetails[EClass.None];

        SecretCharacter.SetActive(true);

        characterDetailsBody.SetSecretParam();
    }

    public void ProfileStateChange() {
        string boolName = "Profile";

        // Each call flips the stored state and pushes it to the Animator's "Profile" bool.
        enableProfile = !enableProfile;
        characterDetailsAnimator.SetBool(boolName, enableProfile);
    }

    public void EnableProfileStateButton(bool inEnable) {
        // Shows or hides the button that toggles the profile view.
        profileButton.SetActive(inEnable);
    }
}
