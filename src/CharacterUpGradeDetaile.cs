/*
 * Shows a character's details with a switch between a performance view and a profile view. Start
 * builds the name-to-header map and opens the performance view. SetCharacterDetails fills header,
 * stats, class icon, level and both texts, SecretCharacterDetails replaces them with a hidden
 * placeholder, and ChangeRoot flips between the two views. SetCharacterDetails reads the map, so
 * it depends on Start having run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// キャラ詳細クラス
/// </summary>
public class CharacterUpGradeDetaile : MonoBehaviour 
{
    [SerializeField]
    private Text characterLevel;

    [SerializeField]
    private List<CharacterDetailsHeader> detailHeaderList;

    [SerializeField]
    private CharacterDetailsBody characterDetailsBody;

    [SerializeField]
    private Image classImage;

    /// <summary>
    /// 秘密ネーム
    /// </summary>
    [SerializeField]
    private GameObject secretName;

    /// <summary>
    /// プロフィールのルートオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject profileRoot;

    /// <summary>
    /// 詳細情報のルートオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject detaileRoot;

    /// <summary>
    /// プロフィールテキスト
    /// </summary>
    [SerializeField]
    private Text profileText;

    /// <summary>
    /// 詳細情報のテキスト
    /// </summary>
    [SerializeField]
    private Text performanceText;

    /// <summary>
    /// きりかわりボタン
    /// </summary>
    [SerializeField]
    private GameObject changeButton;
    
    /// <summary>
    /// Maps each header's CharacterName to its object and is looked up by the character's
    /// FirstNameEn.
    /// </summary>
    private Dictionary<string, GameObject> characterDetailHeaderDictionary;


    /// <summary>
    /// 詳細情報が優先的に表示されているか
    /// </summary>
    private bool enableDetaile = true;

    private void Start()
    {
        // Starts in the performance view, matching the initial value of enableDetaile.
        enableDetaile = true;
        profileRoot.SetActive(false);
        detaileRoot.SetActive(true);

        characterDetailHeaderDictionary = new Dictionary<string, GameObject>();
        for (int i = 0; i < detailHeaderList.Count; i++)
        {
            characterDetailHeaderDictionary.Add(detailHeaderList[i].CharacterName, detailHeaderList[i].CharacterNameObject);
        }
    }

    /// <summary>
    /// キャラの詳細を反映する
    /// </summary>
    /// <param name="target"></param>
    /// <param name="characterLevel"></param>
    public void SetCharacterDetails( ICharacterDef target , int characterLevel)
    {
        // A name with no header leaves headerObj null.
        GameObject headerObj;
        characterDetailHeaderDictionary.TryGetValue(target.FirstNameEn, out headerObj);
        // Hiding the secret name here, and showing the switch button below, undoes
        // SecretCharacterDetails; the current view, profile or performance, is kept as it was.
        secretName.SetActive(false);
        for (int i = 0; i < detailHeaderList.Count; i++)
        {
            detailHeaderList[i].CharacterNameObject.SetActive(false);
        }
        if (headerObj != null)
        {
            headerObj.SetActive(true);
        }

        // Stats are read at the same level that is shown plus one below.
        var perfectParams = target.GetPerfParams(characterLevel);

        characterDetailsBody.SetParam(target, perfectParams);
        classImage.sprite = IconPool.instance.classIconDetails[target.Class];

        this.characterLevel.text = (characterLevel + 1).ToString();

        profileText.text = target.Description;
        performanceText.text = target.CharaPerformance;
        changeButton.SetActive(true);


    }
    /// <summary>
    /// 秘密表示
    /// </summary>
    public void SecretCharacterDetails()
    {
        // Forces the performance view and hides the switch button, so the profile view can't be
        // opened for a hidden character.
        secretName.SetActive(true);
        profileRoot.SetActive(false);
        detaileRoot.SetActive(true);
        enableDetaile = true;
        changeButton.SetActive(false);
        for (int i = 0; i < detailHeaderList.Count; i++)
        {
            detailHeaderList[i].CharacterNameObject.SetActive(false);
        }

        // Level and class icon become fixed placeholders: level 1 and the icon for EClass.None.
        characterLevel.text = "1";

        classImage.sprite = IconPool.instance.classIconDetails[EClass.None];
        characterDetailsBody.SetSecretParam();
    }

    /// <summary>
    /// 表示の切り替え
    /// </summary>
    public void ChangeRoot()
    {
        // Exactly one of the two roots is active after each flip, and enableDetaile records which.
        enableDetaile = !enableDetaile;

        profileRoot.SetActive(!enableDetaile);
        detaileRoot.SetActive(enableDetaile);
    }

}
