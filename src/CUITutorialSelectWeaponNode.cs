/*
 * Tutorial add-on for a weapon item node with several repair buttons. Start wires every button to
 * one handler and creates the arrow list. SetArrowButton unlocks each button, stores the callback
 * and places one arrow per button. A press hides all arrows and runs the callback. The properties
 * look up the item's user data and master definition from its ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 武器強化武器ノードクラス
/// </summary>
public class CUITutorialSelectWeaponNode : MonoBehaviour
{
    [SerializeField]
    private CUI_HaveWeaponItem m_WeaponItem;

    /// <summary> 装備設定用ボタン </summary>
    [SerializeField]
    private Button[] m_RepaireButtons;

    /// <summary> 矢印UI </summary>
    private List<CUIArrowAnm> m_TutoArrow;
    /// <summary> コールバック </summary>
    private Action m_Callback;


    /// <summary>
    /// 武器アイテムノードクラスのインスタンスを取得
    /// </summary>
    public CUI_NCC_WeaponItem WeaponItem { get { return m_WeaponItem as CUI_NCC_WeaponItem; } }

    /// <summary>
    /// 武器アイテムのデータクラスのインスタンスを取得(設定データ)
    /// </summary>
    public CNCC_WeaponItemData SetData { get { return m_WeaponItem.m_ItemData; } }

    /// <summary>
    /// ユーザーデータから該当する武器データを取得
    /// </summary>
    public IUserWeaponData WeaponUserData
    {
        // Looks up the data by belonging id from the save data on every access; nothing is cached.
        get
        {
            return CMonoSingleton<CSaveDataManager>.Instance.UserData.GetWeaponData(SetData.m_BelongingId);
        }
    }

    /// <summary>
    /// データベースから該当する武器Defクラスのインスタンスを取得(マスタデータ)
    /// </summary>
    public IWeaponDef WeaponDef { get { return CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(SetData.m_DefId); } }


    /// <summary>
    /// The list is created here, so SetArrowButton must not run before Start.
    /// </summary>
    private void Start()
    {
        // 矢印初期化
        m_TutoArrow = new List<CUIArrowAnm>();
        foreach (Button b in m_RepaireButtons)
        {
            b.onClick.AddListener(OnClickRepaireButton);
        }
    }

    /// <summary>
    /// 矢印UI設定
    /// </summary>
    public void SetArrowButton(Action callback)
    {
        // The first call adds one arrow per button; later calls move the existing ones. For
        // example, with 3 buttons and an empty list, 3 arrows are created. With no buttons, the
        // callback is not stored.
        for(int i=0;i<m_RepaireButtons.Length;i++)
        {
            m_RepaireButtons[i].interactable = true;
            m_Callback = callback;

            if (i >= m_TutoArrow.Count)
            {
                m_TutoArrow.Add(CUIArrowAnm.Instantiate(m_RepaireButtons[i].gameObject.transform, CUIArrowAnm.ArrowPos.left, 0));
            }
            else
            {
                m_TutoArrow[i].ChangeParent(m_RepaireButtons[i].gameObject.transform, CUIArrowAnm.ArrowPos.left, 0);
            }
        }
    }
    /// <summary>
    /// 装備設定ボタン押下時の処理
    /// </summary>
    private void OnClickRepaireButton()
    {
        // Any button hides every arrow, not only its own.
        m_TutoArrow.ValidAction(arrow => arrow.ForEach(ar => ar.gameObject.SetActive(false)));
        m_Callback.ValidAction(act => act());
    }

    public void DisabledList()
    {
    }
}
