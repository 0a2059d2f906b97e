/*
 * Wraps a character chip list node for the tutorial. Both the add and decrease buttons run one
 * handler, which hides the pointing arrow and invokes the stored callback. SetArrow creates the
 * arrow next to the add button the first time it is shown. Inactive disables both buttons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// チュートリアル時のチップリスト用ノードクラス
/// </summary>
public class CUITutorialCharaChipNode : MonoBehaviour
{
    [SerializeField]
    private CUICharaChipScrollNode node;


    [SerializeField]
    private Button m_AddButton;

    [SerializeField]
    private Button m_DecButton;


    /// <summary> 押す場所へのアローアイコン </summary>
    private CUIArrowAnm arrow;

    /// <summary> コールバック </summary>
    private Action m_Callback;

    /// <summary>
    /// Returns the wrapped node's cached data.
    /// </summary>
    public CUICharaChipScrollData SetData { get { return node.CacheData; } }


    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        // Each call adds another listener to each button.
        m_AddButton.onClick.AddListener(OnClickChangeButton);
        m_DecButton.onClick.AddListener(OnClickChangeButton);
    }
    public void Inactive()
    {
        m_AddButton.interactable = false;
        m_DecButton.interactable = false;
    }

    /// <summary>
    /// アローの表示/非表示
    /// </summary>
    public void SetArrow(bool flg)
    {
        // A hide request before any arrow exists does nothing; the first show creates the arrow to
        // the left of the add button.
        if (arrow == null)
        {
            if (flg == false)
            {
                return;
            }

            arrow = CUIArrowAnm.Instantiate(m_AddButton.gameObject.transform, CUIArrowAnm.ArrowPos.left, 0);
        }

        // Once an arrow exists, the add button is made interactable on both show and hide.
        m_AddButton.interactable = true;
        arrow.gameObject.SetActive(flg);
    }

    /// <summary>
    /// コールバック設定
    /// </summary>
    /// <param name="i_Callback"></param>
    public void SetCallback(Action i_Callback)
    {
        m_Callback = i_Callback;
    }

    /// <summary>
    /// 変更ボタンのタップ処理
    /// </summary>
    private void OnClickChangeButton()
    {
        arrow.ValidAction(ar => ar.gameObject.SetActive(false));
        m_Callback.ValidAction(act => act());
    }
}
