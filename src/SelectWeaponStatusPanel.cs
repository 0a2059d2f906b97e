/*
 * Drives a panel of stat rows comparing the current weapon with a previewed one, together with
 * equip, remove and tutorial select buttons and a detail window. The stored currentWeapon and
 * afterWeapon are shared state: SetCurrentWeapon stores the current weapon and has every row show
 * its values, then SetAfterWeapon stores the preview and has every row show its difference against
 * the stored current weapon, so it must run after SetCurrentWeapon. OpenDetaileWindow shows the
 * preview weapon when one is set, otherwise the current one. SetTutorialSelectWeapon is a separate
 * path that fills name, icon and rarity and wires the select button to a callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 現在の武器とプレビション武器の差分情報を表示させるパネルのスクリプト
/// </summary>
public class SelectWeaponStatusPanel : MonoBehaviour
{
    /// <summary>
    /// Each row carries its own stat type, so this list only sets which rows are updated and in
    /// what order.
    /// </summary>
    [SerializeField] private List<SelectWeaponStatusDiff> weaponStatusList; //ステータスの差分情報をセットしているgameobjecを入れておく
    [SerializeField] private TemplateButtonController equipButton;          //武器を装備するボタン
    [SerializeField] private TemplateButtonController removeButton;         //すでに装備されている武器を装備解除するボタン
    [SerializeField] private Text Name;                                     //チュートリアル：選択画面の武器名
    [SerializeField] private Image Icon;                                    //チュートリアル：選択画面の武器の画像
    [SerializeField] private Button SelectButton;                           //チュートリアル：選択ボタン
    [SerializeField] private CUIRaritySetter Rarity;                                 //チュートリアル：選択画面の武器のレア度
    [SerializeField] WeaponDetaileWindow Detaile;

    private IUserWeaponData currentWeapon;                                  //現在の武器
    private IUserWeaponData afterWeapon;                                    //プレビュー武器

    public IUserWeaponData CurrentWeapon { get { return currentWeapon; } }

    public IUserWeaponData AfterWeapon { get { return afterWeapon; } }

    /// <summary>
    /// 武器の詳細ウィンドウを開く
    /// </summary>
    public void OpenDetaileWindow()
    {
        //詳細を開く
        if (Detaile != null)
        {
            // Only an Ok button is offered in the detail window.
            Detaile.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            Detaile.Open();
            // Closing is registered on the back history, and the window's button calls
            // InvokeAction rather than Close, so both the back operation and the Ok button close
            // it through that history.
            BackHistoryManager.Instance.AddAction(() => 
            {
                Detaile.Close();
            });
            Detaile.OnButtonClickCallback = buttuonID =>
            {
                BackHistoryManager.Instance.InvokeAction();
            };
            Detaile.gameObject.SetActive(true);
            //強化後のデータをセットして表示
            if (afterWeapon != null)
            {
                // The preview weapon takes priority; with neither weapon set the window opens
                // without new data.
                Detaile.SetDef(afterWeapon);
            }
            else if (currentWeapon != null)
            {
                Detaile.SetDef(currentWeapon);
            }
        }
    }

    /// <summary>
    /// 現在の武器データを設定する
    /// </summary>
    /// <param name="i_CurrentWeapon">武器データ</param>
    public void SetCurrentWeapon(IUserWeaponData i_CurrentWeapon, bool isNoDeterioration = false)
    {
        currentWeapon = i_CurrentWeapon;

        foreach (SelectWeaponStatusDiff statusDiff in weaponStatusList)
        {
            // Rows only get their value label here; difference indicators from an earlier preview
            // stay until SetAfterWeapon runs.
            statusDiff.SetCurrentParam(currentWeapon,isNoDeterioration);
        }
    }

    /// <summary>
    /// チュートリアル用の武器データを設定
    /// </summary>
    /// <param name="i_CurrentWeapon"></param>
    /// <param name="callback"></param>
    public void SetTutorialSelectWeapon(IUserWeaponData i_CurrentWeapon, Action<IWeaponDef> callback)
    {
        currentWeapon = i_CurrentWeapon;

        foreach (SelectWeaponStatusDiff statusDiff in weaponStatusList)
        {
            // The deterioration flag is left at its default false for the tutorial.
            statusDiff.SetCurrentParam(currentWeapon);
        }

        if (Name != null)
        {
            Name.text = i_CurrentWeapon.NameWithLevel;
        }
        if (Icon != null)
        {
            // The sprite at the weapon's PicResPath is loaded asynchronously by the resource
            // manager into Icon.
            CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(i_CurrentWeapon.Def.PicResPath, Icon);
        }
        if(Rarity != null)
        {
            Rarity.SetRarity((int)i_CurrentWeapon.Def.Rarety);
        }
        if(SelectButton != null)
        {
            // The select button hands the weapon's Def to the caller's callback.
            SelectButton.onClick.AddListener(() => { callback(i_CurrentWeapon.Def); });
        }
        SelectButton.ValidAction(btn => 
        {
            btn.gameObject.SetActive(true);
        });
        // The remove button is hidden on the tutorial selection.
        removeButton.ValidAction(btn => 
        {
            btn.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// プレビション武器のデータを設定する
    ///     必ず、SetCurrentWeapon を 実行後に実行すること
    /// </summary>
    /// <param name="i_AfterWeapon">武器データ</param>
    public void SetAfterWeapon(IUserWeaponData i_AfterWeapon, bool isNoDeterioration = false, bool canEquip = true)
    {
        // A null preview clears the stored one; rows then hide their difference parts but keep
        // whatever value text they last showed.
        afterWeapon = i_AfterWeapon;

        foreach (SelectWeaponStatusDiff statusDiff in weaponStatusList)
        {
            if (afterWeapon != null)
            {
                statusDiff.SetDiffValue(currentWeapon, afterWeapon, isNoDeterioration);
            }
            else
            {
                statusDiff.HideAfterParam();
            }
        }
        equipButton.ValidAction(btn =>
        {
            // canEquip defaults to true, so the equip button becomes usable unless the caller
            // passes false.
            btn.interactable = canEquip;
        });
    }

    /// <summary>
    /// Closeしたらパネルを閉じるためにスクリプトOn/OffをActiveに設定してあげる
    ///     ※キャラクターの UIの親Canvas の下にこのスクリプトが貼ってあるGameObjectがあること
    /// </summary>
    public void Close()
    {
        // Deactivates this panel's whole GameObject.
        gameObject.SetActive(false);
    }

    public void EquipButtonVisibility(bool visible)
    {
        // Equip and remove are always shown opposite to each other, each only if assigned.
        if (equipButton != null)
            equipButton.gameObject.SetActive(visible);
        if (removeButton != null)
            removeButton.gameObject.SetActive(!visible);
    }
}
