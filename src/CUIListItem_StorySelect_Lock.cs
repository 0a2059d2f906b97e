/*
 * List row for a locked story entry, showing its unlock condition text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Assertions;

/// <summary>
/// ストーリーセレクト画面のロック時 リストアイテム.
/// </summary>
public class CUIListItem_StorySelect_Lock : MonoBehaviour{
    /// <summary>
    /// 解放条件のテキスト.
    /// </summary>
    [SerializeField] private Text m_ConditionText = null;

    /// <summary>
    /// リストアイテムの設定.
    /// </summary>
    public void SetupListItem(string condition){
        m_ConditionText.ValidAction(text => {
            // A null or empty condition hides the text object; a non-empty one reactivates it, so
            // the row can be reused in either state.
            if(!string.IsNullOrEmpty(condition)){
                text.gameObject.SetActive(true);
                text.text = condition;
            }else{
                text.gameObject.SetActive(false);
            }
        });
    }
}
