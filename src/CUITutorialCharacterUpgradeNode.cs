/*
 * Wraps a character upgrade list node for the tutorial, adding a pointing arrow and a callback to
 * its reinforce button. Init wires the button to OnClickReinforceButton, which hides the arrow and
 * runs the callback. SetArrow creates the arrow the first time it is shown, and ButtonInteractive
 * reads or sets the button's state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// チュートリアル時のキャラ強化リスト用ノードクラス
/// </summary>
public class CUITutorialCharacterUpgradeNode : MonoBehaviour
{
    [SerializeField]
    private CUICharacterUpgradeScrollNode node;


    [SerializeField]
    private Button m_ReinforceButton;

    /// <summary> 押す場所へのアローアイコン </summary>
    private CUIArrowAnm arrow;

    /// <summary> コールバック </summary>
    private Action m_Callback;

    /// <summary>
    /// Returns the wrapped node's cached data.
    /// </summary>
    public CUICharacterUpgradeScrollData SetData { get { return node.CacheData; } }


    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        // Each call adds another listener to the reinforce button.
        m_ReinforceButton.onClick.AddListener(OnClickReinforceButton);
    }


    /// <summary>
    /// Reads and writes the reinforce button's interactable flag directly.
    /// </summary>
    public bool ButtonInteractive
    {
        get { return m_ReinforceButton.interactable; }
        set { m_ReinforceButton.interactable = value; }
    }

    /// <summary>
    /// 矢印の表示/非表示
    /// </summary>
    public void SetArrow(bool flg)
    {
        // A hide request before any arrow exists does nothing; the first show creates the arrow to
        // the left of the reinforce button.
        if (arrow == null)
        {
            if (flg == false)
            {
                return;
            }

            arrow = CUIArrowAnm.Instantiate(m_ReinforceButton.gameObject.transform, CUIArrowAnm.ArrowPos.left, 0);
        }
        

        // Unlike the chip node, showing the arrow does not change whether the button is
        // interactable.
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
    /// 強化ボタンのタップ処理
    /// </summary>
    public void OnClickReinforceButton()
    {
        arrow.ValidAction(ar => ar.gameObject.SetActive(false));
        m_Callback.ValidAction(act => act());
    }
}
