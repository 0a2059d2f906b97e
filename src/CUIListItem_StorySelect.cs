/*
 * List row for the story select screen. SetupListItem shows the icon for one game mode, the title
 * and the NEW badge. SetToggleNewAction wires the Toggle on the same GameObject so selecting the
 * row shows the selection highlight and runs a caller action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Assertions;

/// <summary>
/// ストーリーセレクト画面のリストアイテム.
/// </summary>
public class CUIListItem_StorySelect : MonoBehaviour{
    /*===== Variables ================================================*/
    /// <summary>
    /// アイコン画像.
    /// </summary>
    [SerializeField] private Image[] m_ModeIconImage = null;

    /// <summary>
    /// タイトル.
    /// </summary>
    [SerializeField] private Text m_TitleText = null;

    /// <summary>
    /// 選択時.
    /// </summary>
    [SerializeField] private GameObject m_ChoiceObject = null;
    
    /// <summary>
    /// NEWアイコン.
    /// </summary>
    [SerializeField] private GameObject m_NewIcon = null;


    /// <summary>
    /// トグルの選択アクションを設定する.
    /// </summary>
    public void SetToggleNewAction(UnityEngine.Events.UnityAction selectedAction)
    {
        Toggle toggle = this.GetComponent<Toggle>();
        // Existing listeners are removed first, so calling this again on a reused row replaces the
        // action instead of adding a second one.
        toggle.onValueChanged.RemoveAllListeners();
        toggle.onValueChanged.AddListener((bool selected) => {
            m_ChoiceObject.ValidAction( obj => {
                obj.SetActive(selected);
            });
            // The highlight follows both on and off changes, but the action runs only when the
            // toggle turns on.
            if(selected)
                selectedAction();
        });
    }
    
    
    /// <summary>
    /// リストアイテムの設定.
    /// </summary>
    public void SetupListItem(EGameMode gameMode, string title, bool isNew)
    {
        // ゲームモード画像の設定
        foreach (int mode in System.Enum.GetValues(typeof(EGameMode)) ){
            // 設定できる画像を越えたら終了する
            if (mode >= m_ModeIconImage.Length)break;

            // Each mode value indexes the icon array and only the icon equal to gameMode is
            // activated; with three icons and gameMode 1, icons 0 and 2 are hidden and icon 1
            // shown. Icons past the last mode value are left untouched.
            m_ModeIconImage[mode].ValidAction(image => {
                image.gameObject.SetActive(mode == (int)gameMode);
            });
         }
        
        // タイトル名
        this.m_TitleText.ValidAction( text => {
            text.text = title;
        });

        // NEWアイコン
        this.m_NewIcon.ValidAction( icon => {
            icon.SetActive(isNew);
        });
    }
}
