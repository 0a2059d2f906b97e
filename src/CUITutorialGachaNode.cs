/*
 * Tutorial add-on for a gacha banner. Awake fetches the banner unit and Button on the same object
 * and wires the click to CallBack, which hides the arrow and runs the stored callback.
 * SetAddButtonArrow shows or hides an arrow above the button. SetCallback both stores the callback
 * and makes the button interactable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// チュートリアル用ガチャバナーノードクラス
/// </summary>
public class CUITutorialGachaNode : MonoBehaviour
{
    /// <summary> 矢印UI </summary>
    private CUIArrowAnm m_TutoArrow;
    /// <summary> 押下時にコールバック呼び出し </summary>
    private Action m_Callback;

    /// <summary>
    /// Both properties are filled in Awake from components on this object and are not assigned
    /// anywhere else.
    /// </summary>
    public CGacha_ListUnit SetData { get; private set; }

    public Button SetButton { get; private set; }

    /// <summary>
    /// 初期化処理
    /// </summary>
    private void Awake()
    {
        SetData = GetComponent<CGacha_ListUnit>();
        SetButton = GetComponent<Button>();
        // A Button must be on the same object, since the listener is added in Awake.
        SetButton.onClick.AddListener(CallBack);
    }

    /// <summary>
    /// 実コールバック処理
    /// </summary>
    private void CallBack()
    {
        m_TutoArrow.ValidAction(ar => ar.gameObject.SetActive(false));
        m_Callback.ValidAction(act => act());
    }

    /// <summary>
    /// 矢印UI設定
    /// </summary>
    public void SetAddButtonArrow(bool isView)
    {
        // A hide request before any arrow exists does nothing; the first show creates the arrow
        // above the button.
        if (m_TutoArrow == null)
        {
            if (isView == false)
            {
                return;
            }

            m_TutoArrow = CUIArrowAnm.Instantiate(SetButton.gameObject.transform, CUIArrowAnm.ArrowPos.upper, 0);
        }

        m_TutoArrow.gameObject.SetActive(isView);
    }

    /// <summary>
    /// コールバック設定
    /// </summary>
    public void SetCallback(Action i_Callback)
    {
        // Setting a callback also unlocks the button, so arming a banner takes this single call.
        SetButton.interactable = true;
        m_Callback = i_Callback;
    }
}
