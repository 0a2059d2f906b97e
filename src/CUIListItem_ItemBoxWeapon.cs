/*
 * Fills one weapon row in the item box: name, attack, anti-object category, two parameter texts
 * and a durability gauge. SetupContents looks up the weapon definition by id. When both data and
 * definition exist, it reads performance for the weapon's level and strength for its state;
 * otherwise every field is reset to empty or zero.
 */
using UnityEngine;
using UnityEngine.UI;


/** アイテムボックス専用の武器一覧アイテム */
public class CUIListItem_ItemBoxWeapon : AUIListItem_Weapon
{
    //============================================================
    //インスペクタ設定項目
    //============================================================
    [SerializeField] private Image m_DurabilityGaugeImage;

    //============================================================
    // private, protected変数
    //============================================================
    private IUserWeaponData m_WeaponData;



    //============================================================
    //メソッド
    //============================================================
    /** 耐久ゲージ設定 */
    protected void SetDurabilityRatio(float i_Ratio)
    {
        // The gauge is optional; without an assigned image the ratio is simply dropped.
        if (m_DurabilityGaugeImage == null)
        {
            return;
        }

        m_DurabilityGaugeImage.fillAmount = i_Ratio;
    }

    /** パラメータ表示 */
    public void SetupContents(IUserWeaponData i_Data)
    {
        m_WeaponData = i_Data;
        // The data is stored before the check, so m_WeaponData also ends up holding null input.
        var wpnDef = (i_Data != null) ? CResourceManager.Instance.DB.GetWeaponDef(m_WeaponData.WeaponId) : null;

        if (m_WeaponData != null && wpnDef != null)
        {
            // The weapon's own level picks the stats shown.
            int lv = i_Data.Level;
            var wpnPerfParams = wpnDef.GetPerfParams(lv);
            // Attack uses MaxDamage from the strength parameters chosen by the weapon's state.
            var strengthParams = wpnPerfParams.GetStrengthParams(i_Data.State);
            //名前
            this.SetName(wpnDef.Name);
            //攻撃力
            SetAtkValue(strengthParams.MaxDamage);
            //対パネル
            SetAntiObjectCategory(wpnDef.AntiObjCat);
            //その他1
            SetParamsText0(MakeParamsText0(wpnDef, lv));
            //その他2
            SetParamsText1(MakeParamsText1(wpnDef, lv));
            //耐久
            float fDurRatio = (0.0f < wpnPerfParams.Durability)
                ? (Mathf.Max(wpnPerfParams.Durability - i_Data.Fatigue, 0.0f) / wpnPerfParams.Durability)
                : 0.0f;
            // The ratio is remaining durability over full durability, floored at 0. Durability 100
            // with Fatigue 30 gives 0.7, Fatigue 130 gives 0, and a Durability of 0 or less gives
            // 0 without dividing.
            SetDurabilityRatio(fDurRatio);
        }
        else
        {
            //名前
            this.SetName(string.Empty);
            //攻撃力
            SetAtkValue(0);
            //対パネル
            SetAntiObjectCategory(EObjectCategory.None);
            //その他1
            SetParamsText0(string.Empty);
            //その他2
            SetParamsText1(string.Empty);
            //耐久
            SetDurabilityRatio(0);
        }
    }
}
