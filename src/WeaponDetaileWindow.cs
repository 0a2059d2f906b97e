/*
 * Detail window that fills its texts, rarity and picture from one IUserWeaponData. SetDef writes
 * ten status lines in a fixed order. It then sets the name with a plus-level suffix, the rarity,
 * the category through CategoryName.ValidAction, the description, and the sprite loaded from the
 * definition's picture path. A null weapon leaves the window unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WeaponDetaileWindow : CUICmnMessageWin
{
    [SerializeField]
    Text paramText;

    [SerializeField]
    CUIRaritySetter rarity;

    [SerializeField]
    Image ItemImage;

    [SerializeField]
    Text explanationText;

    [SerializeField]
    Text CategoryName;

    [SerializeField]
    Text ItemName;

    public void SetDef(IUserWeaponData weaponData)
    {
        if(weaponData == null)
        {
            return;
        }

        // Each line is one value from GetValueString with false as its second argument. Lines are
        // joined with newlines, and the text ends with a trailing newline.
        paramText.text = weaponData.GetValueString(SelectWeaponStatusDiff.WeaponStatusType.NeedLevel,false) + "\n";
        paramText.text += weaponData.GetValueString(SelectWeaponStatusDiff.WeaponStatusType.AntiHuman,false) + "\n";
        paramText.text += weaponData.GetValueString(SelectWeaponStatusDiff.WeaponStatusType.AntiMaterial,false) + "\n";
        paramText.text += weaponData.GetValueString(SelectWeaponStatusDiff.WeaponStatusType.Weight,false) + "\n";
        paramText.text += weaponData.GetValueString(SelectWeaponStatusDiff.WeaponStatusType.AmmoMagazineCount,false) + "\n";
        paramText.text += weaponData.GetValueString(SelectWeaponStatusDiff.WeaponStatusType.AmmoSpareCount,false) + "\n";
        paramText.text += weaponData.GetValueString(SelectWeaponStatusDiff.WeaponStatusType.Accuracy,false) + "\n";
        paramText.text += weaponData.GetValueString(SelectWeaponStatusDiff.WeaponStatusType.Recoil,false) + "\n";
        paramText.text += weaponData.GetValueString(SelectWeaponStatusDiff.WeaponStatusType.Range,false) + "\n";
        paramText.text += weaponData.GetValueString(SelectWeaponStatusDiff.WeaponStatusType.RapidFire,false) + "\n";

        // Level 0 or below gets no suffix; for example, level 3 appends +3 to the name.
        var plus = weaponData.Level <= 0 ? string.Empty : "+" + weaponData.Level.ToString();

        ItemName.text = weaponData.Def.Name + plus;
        rarity.SetRarity((int)weaponData.Def.Rarety);

        CategoryName.ValidAction((txt) => 
        {
            txt.text = weaponData.Def.CategoryName;
        });

        explanationText.text = weaponData.Def.Description;

        ItemImage.sprite = CResourceManager.Instance.Load<Sprite>(weaponData.Def.PicResPath);
        // Resizes the image to the loaded sprite's own pixel size.
        ItemImage.SetNativeSize();
    }
}
