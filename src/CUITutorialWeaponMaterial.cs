/*
 * Tutorial add-on for a material list node. Only materials of rarity R1 keep their buttons and can
 * show an arrow by the add button; any other material has both buttons disabled. SetChangeCallback
 * adds one listener to both buttons.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;

/// <summary>
/// チュートリアル用選択リストクラス
/// </summary>
public class CUITutorialWeaponMaterial : MonoBehaviour
{
    [SerializeField]
    private CUIMaterialScrollNode node;

    [SerializeField]
    private Button m_AddButton;

    [SerializeField]
    private Button m_DecButton;

    /// <summary> 矢印UIクラスのインスタンス </summary>
    private CUIArrowAnm m_TutoArrow;

    /// <summary>
    /// 素材のデータクラスのインスタンスを取得(初期化済みデータ)
    /// </summary>
    public CUIMaterialScrollData SetData { get { return node.CacheData; } }


    /// <summary>
    /// 矢印UI設定
    /// </summary>
    public void SetAddButtonArrow(bool isView)
    {
        // Any material other than R1 is locked out and gets no arrow, whatever isView is.
        if (SetData.MaterialDef.Rarety != ERarety.R1)
        {
            m_AddButton.interactable = false;
            m_DecButton.interactable = false;
            return;
        }

        // A hide request before any arrow exists does nothing; the first show creates the arrow to
        // the left of the add button.
        if (m_TutoArrow == null)
        {
            if (isView == false)
            {
                return;
            }

            m_TutoArrow = CUIArrowAnm.Instantiate(m_AddButton.gameObject.transform, CUIArrowAnm.ArrowPos.left, 0);
        }

        m_TutoArrow.gameObject.SetActive(isView);
    }

    /// <summary>
    /// 押下時処理への追加
    /// </summary>
    /// <param name="callback"></param>
    public void SetChangeCallback(UnityAction callback)
    {
        // This appends a listener; repeated calls make one press run the callback several times.
        m_AddButton.onClick.AddListener(callback);
        m_DecButton.onClick.AddListener(callback);
    }
}
