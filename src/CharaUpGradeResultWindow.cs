/*
 * Shows the outcome of an upgrade. Open builds a name-to-header map on its first call, activates
 * the window and passes the character's definition with its current and after-upgrade levels to
 * SetCharacterDetails. SetCharacterDetails shows only the matching header, fills the before values
 * and the before-to-after change, sets the class icon and writes the level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// 強化結果ウィンドウクラス
/// </summary>
public class CharaUpGradeResultWindow : MonoBehaviour 
{
    [SerializeField]
    private Text characterLevelText;

    [SerializeField]
    private List<CharacterDetailsHeader> detailHeaderList;

    [SerializeField]
    private UpGradeDetailesBody beforeDetailes;

    [SerializeField]
    private UpGradeDetailesBody changeDetailes;

    [SerializeField]
    private Image classImage;

    private Dictionary<string, GameObject> characterDetailHeaderDictionary;

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void Open(CUICharacterUpgradeScrollData inData)
    {
        // Built only once, so headers added to detailHeaderList afterwards are not picked up;
        // Dictionary.Add throws if two headers share a CharacterName.
        if (characterDetailHeaderDictionary == null)
        {
            characterDetailHeaderDictionary = new Dictionary<string, GameObject>();
            for (int i = 0; i < detailHeaderList.Count; i++)
            {
                characterDetailHeaderDictionary.Add(detailHeaderList[i].CharacterName, detailHeaderList[i].CharacterNameObject);
            }
        }

        gameObject.SetActive(true);
        SetCharacterDetails(inData.Def, inData.Level, inData.UpgradeAfterLevel);
    }

    /// <summary>
    /// キャラの詳細を反映する
    /// </summary>
    private void SetCharacterDetails( ICharacterDef target , int characterLevel , int afterCharacterLevel )
    {
        // A name with no header leaves headerObj null.
        GameObject headerObj;
        characterDetailHeaderDictionary.TryGetValue(target.FirstNameEn, out headerObj);
        // All headers are hidden first so that only the matching one stays visible.
        for (int i = 0; i < detailHeaderList.Count; i++)
        {
            detailHeaderList[i].CharacterNameObject.SetActive(false);
        }
        if (headerObj != null)
        {
            headerObj.SetActive(true);
        }

        // Both parameter sets come from the same definition, so the change shown comes only from
        // the level difference.
        var beforeParams = target.GetPerfParams(characterLevel);
        var afterParams = target.GetPerfParams(afterCharacterLevel);

        beforeDetailes.SetParam(target, beforeParams, true);//変更対象の情報。空の部品が特種化反応して困る
        changeDetailes.ChangeSetParam(target, beforeParams, afterParams);
        
        //ScrollDataのClassを取ると.none
        classImage.sprite = IconPool.instance.classIconDetails[target.Class];

        // Shows characterLevel plus one, which is the level before the upgrade, not the
        // after-upgrade level.
        characterLevelText.text = (characterLevel+1).ToString();
        
    }
}
