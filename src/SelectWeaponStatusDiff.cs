/*
 * Shows one weapon stat on a selection screen and, when a preview weapon is given, how that stat
 * changes against the current weapon. Each instance is set in the inspector to one
 * WeaponStatusType, which picks both the value string and the branch used in SetDiffValue.
 * SetCurrentParam fills the value label; SetDiffValue puts the preview weapon's value there and
 * works out a signed difference for the chosen stat. setDiffValueStatus turns the sign of that
 * difference into the up or down icon and a colored label, or hides them at zero. Stats with no
 * comparison, and the no-preview case through HideAfterParam, hide the difference parts directly.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

/// <summary>
/// 総合性能の差分表示クラス
/// </summary>
public class SelectWeaponStatusDiff : MonoBehaviour
{
    /// <summary>
    /// 表示するステータスの種類
    /// </summary>
    public enum WeaponStatusType
    {
        /// <summary>
        /// Unity serializes statusType by its integer value, so these explicit numbers tie each
        /// object's inspector setting to a stat; renumbering would change what existing rows
        /// display.
        /// </summary>
        AntiHuman           =0,     //対人威力
        AntiMaterial        =1,     //対物威力
        Weight              =2,     //重量
        AmmoMagazineCount   =3,     //ロード弾数
        AmmoSpareCount      =4,     //予備弾数
        Accuracy            =5,     //照準安定性
        Recoil              =6,     //上昇反動
        Range               =7,     //射程距離
        RapidFire           =8,     //発射レート
        Durability          =9,     //装備耐久値
        WeaponPerformance   =10,    //武器性能
        WeaponLevel         =11,    //品位
        NeedLevel           =12,    //必要LV
        Category            =13,    //系統
    }
    /// <summary>
    /// Decides both the string GetValueString returns for the value label and which case of the
    /// switch in SetDiffValue runs.
    /// </summary>
    [SerializeField] private WeaponStatusType statusType;       //このスクリプトが表示するステータスの種類
    [SerializeField] private Text CurrentParam;                 //武器の現在のステータス値
    [SerializeField] private Text DiffValue;                    //武器のステータス差分値
    [SerializeField] private GameObject UpIcon;                 //ステータス差分値が上昇した時のアイコン
    [SerializeField] private GameObject DownIcon;               //ステータス差分値が下降した時のアイコン
    /// <summary>
    /// UpColor and DownColor are applied only to the DiffValue text, never to the icons or the
    /// value label.
    /// </summary>
    [SerializeField] private Color UpColor;                     //差分値が上がった時の文字色
    [SerializeField] private Color DownColor;                   //差分値が下がった時の文字色

    /// <summary>
    /// 表示する武器の情報を入れて表示させる
    /// </summary>
    /// <param name="currentParam">武器の情報</param>
    public void SetCurrentParam(IUserWeaponData currentParam, bool isNoDeterioration = false)
    {
        // A null weapon leaves the value label empty, so an empty slot shows no number.
        if (currentParam != null)
        {
            CurrentParam.text = currentParam.GetValueString(statusType, isNoDeterioration);
        }
        else
        {
            CurrentParam.text = string.Empty;
        }
    }

    /// <summary>
    /// 武器ステータスの差分諸々のオブジェクトを非表示にする
    /// </summary>
    public void HideAfterParam()
    {
        // Only visibility changes here; the old DiffValue text and color stay until
        // setDiffValueStatus writes them again.
        DiffValue.gameObject.SetActive(false);
        UpIcon.SetActive(false);
        DownIcon.SetActive(false);
    }

    /// <summary>
    /// 差分を表示させる
    /// </summary>
    /// <param name="currentParam">武器の現在の情報</param>
    /// <param name="afterParam">プレビュー武器の情報</param>
    public void SetDiffValue(IUserWeaponData currentParam, IUserWeaponData afterParam, bool isNoDeteriorationAfter = false)
    {
        // 差分値によって表示を変更するステータス
        if (afterParam != null)
        {
            // The value label is overwritten with the preview weapon's value, so after this call
            // the row reads as the preview weapon with its change beside it.
            CurrentParam.text = afterParam.GetValueString(statusType, isNoDeteriorationAfter);
        }
        else
        {
            CurrentParam.text = string.Empty;
        }

        switch (statusType)
        {
            case WeaponStatusType.WeaponLevel: //品位
                var currentLevel = currentParam.Level;
                var afterLevel = afterParam.Level;
                var diffOfLv = afterLevel - currentLevel;
                // Levels are compared as whole numbers, so going from level 3 to level 5 shows
                // "+2" with the up icon.
                setDiffValueStatus(diffOfLv, false, "0");
                break;

            case WeaponStatusType.AntiHuman: //対人威力
                float currentDamageToHuman = 0;
                if (currentParam != null)
                {
                    // The current weapon is always read with the deterioration flag false, while
                    // the preview side uses isNoDeteriorationAfter, so only the preview can be
                    // shown without deterioration.
                    currentDamageToHuman = currentParam.GetAppliedPerfParams(false).StrengthParams.DamageToHuman;
                    currentDamageToHuman = currentDamageToHuman.Round(0.5f);
                    // For shotguns the rounded damage is multiplied by PelletCount, so 12 with 8
                    // pellets compares as 96.
                    if (currentParam.Def.WeaponType == EWeaponType.Shotgun)
                        currentDamageToHuman *= currentParam.GetAppliedPerfParams(false).StrengthParams.PelletCount;
                }
                float afterDamageToHuman = 0;
                if (afterParam != null)
                {
                    afterDamageToHuman = afterParam.GetAppliedPerfParams(isNoDeteriorationAfter).StrengthParams.DamageToHuman;
                    afterDamageToHuman = afterDamageToHuman.Round(0.5f);
                    if (afterParam.Def.WeaponType == EWeaponType.Shotgun)
                        afterDamageToHuman *= afterParam.GetAppliedPerfParams(isNoDeteriorationAfter).StrengthParams.PelletCount;
                }
                var  diffDamageToHuman = afterDamageToHuman - currentDamageToHuman;
                // "F1" keeps one decimal, so 96 against a current 90.5 shows "+5.5".
                setDiffValueStatus(diffDamageToHuman, false, "F1");
                break;

            case WeaponStatusType.AntiMaterial: //対物威力
                float currentDamageToMaterial = 0;
                if (currentParam != null)
                {
                    currentDamageToMaterial = currentParam.GetAppliedPerfParams(false).StrengthParams.DamageToMaterial;
                    // Same rounding and shotgun pellet multiplication as the anti-human case,
                    // applied to material damage.
                    currentDamageToMaterial = currentDamageToMaterial.Round(0.5f);
                    if (currentParam.Def.WeaponType == EWeaponType.Shotgun)
                        currentDamageToMaterial *= currentParam.GetAppliedPerfParams(false).StrengthParams.PelletCount;
                }
                float afterDamageToMaterial = 0;
                if (afterParam != null)
                {
                    afterDamageToMaterial = afterParam.GetAppliedPerfParams(isNoDeteriorationAfter).StrengthParams.DamageToMaterial;
                    afterDamageToMaterial = afterDamageToMaterial.Round(0.5f);
                    if (afterParam.Def.WeaponType == EWeaponType.Shotgun)
                        afterDamageToMaterial *= afterParam.GetAppliedPerfParams(isNoDeteriorationAfter).StrengthParams.PelletCount;
                }
                  float diffDamageToMaterial= afterDamageToMaterial- currentDamageToMaterial;
                setDiffValueStatus(diffDamageToMaterial, false, "F1");
                break;

            case WeaponStatusType.Weight: //武器重量はDefにのみ反映される値なので、差分に対応させるには以下のように別の獲得元から値を持ってくる形にしないと向こうので0が返る
                int currentWeight = 0;
                if (currentParam != null)
                {
                    // Weight is looked up from the resource manager's weapon definitions by
                    // WeaponId; a current weapon with no definition counts as weight 0.
                    var currentWeaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(currentParam.WeaponId);
                    currentWeight = currentWeaponDef == null ? 0 : currentWeaponDef.Weight;
                }
                var afterWeaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(afterParam.WeaponId);
                var afterWeight = afterWeaponDef.Weight;
                var diffWeight = afterWeight - currentWeight;
                // Weight is an int, so the "0" format shows plain whole numbers such as "+3".
                setDiffValueStatus(diffWeight, false, "0");
                break;

            case WeaponStatusType.AmmoMagazineCount: //ロード弾数
                float  currentAmmoM = (currentParam == null ? 0 : currentParam.GetAppliedPerfParams(false).StrengthParams.MaxMagazineAmmoCount);
                var afterAmmoM = afterParam.GetAppliedPerfParams(isNoDeteriorationAfter).StrengthParams.MaxMagazineAmmoCount;
                float  diffAmmoM = afterAmmoM - currentAmmoM;
                setDiffValueStatus(diffAmmoM, false,"0");
                break;

            case WeaponStatusType.AmmoSpareCount:
                float currentAmmoS = (currentParam == null ? 0 : currentParam.GetAppliedPerfParams(false).StrengthParams.MaxSpareAmmoCount);
                var afterAmmoS = afterParam.GetAppliedPerfParams(isNoDeteriorationAfter).StrengthParams.MaxSpareAmmoCount;
                float  diffAmmoS= afterAmmoS - currentAmmoS;
                setDiffValueStatus(diffAmmoS, false, "0");
                break;

            case WeaponStatusType.Accuracy: //照準の安定性
                float currentAR = (currentParam == null ? 0 : currentParam.GetAppliedPerfParams(false).StrengthParams.AverageReticleArea);
                float afterAR = afterParam.GetAppliedPerfParams(isNoDeteriorationAfter).StrengthParams.AverageReticleArea;
                // The subtraction is reversed, so a smaller reticle area on the preview gives a
                // positive value and the up icon; 40 down to 30 gives +10. The true flag shows
                // only the icon.
                float  diffAR = currentAR - afterAR;
                setDiffValueStatus(diffAR, true, "0");
                break;

            case WeaponStatusType.Recoil: //上昇反動
                float currentMB= (currentParam == null ? 0 : currentParam.GetAppliedPerfParams(false).StrengthParams.MaxMuzzleBur);
                float afterMB = afterParam.GetAppliedPerfParams(isNoDeteriorationAfter).StrengthParams.MaxMuzzleBur;
                // Also current minus preview, so less muzzle rise on the preview counts as an
                // improvement and shows the up icon only.
                float  diffMB = currentMB - afterMB;
                setDiffValueStatus(diffMB, true, "0");
                break;

            case WeaponStatusType.Range: //射程距離
                float currentRange= (currentParam == null ? 0 : currentParam.GetAppliedPerfParams(false).StrengthParams.MaxRange);
                float afterRange = afterParam.GetAppliedPerfParams(isNoDeteriorationAfter).StrengthParams.MaxRange;
                float  diffRange = afterRange - currentRange;
                // Range uses the normal order, since a longer range is better, but still shows
                // only the icon.
                setDiffValueStatus(diffRange, true, "0");
                break;

            case WeaponStatusType.RapidFire: //発射レート
                float currentFire = (currentParam == null ? 0 : currentParam.GetAppliedPerfParams(false).StrengthParams.FireInterval);
                float afterFire = afterParam.GetAppliedPerfParams(isNoDeteriorationAfter).StrengthParams.FireInterval;
                // A shorter FireInterval means faster fire, so current minus preview makes a
                // faster preview weapon show the up icon.
                float  diffFire = currentFire - afterFire;
                setDiffValueStatus(diffFire, true, "0");
                break;

            case WeaponStatusType.Durability://装備耐久値
                // Durability, weapon performance and category show no change indicator; only the
                // value label is updated for them.
                DiffValue.gameObject.SetActive(false);
                UpIcon.SetActive(false);
                DownIcon.SetActive(false);
                break;

            case WeaponStatusType.WeaponPerformance:// 武器性能
                DiffValue.gameObject.SetActive( false);
                UpIcon.SetActive(false);
                DownIcon.SetActive(false);
                break;

            case WeaponStatusType.NeedLevel:
                var currentLv= currentParam == null ? 0 : currentParam.Def.UnlockCharacterLevel;
                var afterLv = afterParam.Def.UnlockCharacterLevel;
                var diff= afterLv- currentLv;
                setDiffValueStatus(0, false, "0");
                break;

            case WeaponStatusType.Category:
                DiffValue.gameObject.SetActive(false);
                UpIcon.SetActive(false);
                DownIcon.SetActive(false);
                break;

            default:
                DiffValue.gameObject.SetActive(false);
                UpIcon.SetActive(false);
                DownIcon.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 差分表示の制御はここで行う
    /// </summary>
    private void setDiffValueStatus(float diff, bool isOnlyIcon = false, string toString = "0")
    {
        // Only the sign of diff picks the branch; the format string affects the text alone.
        if (diff > 0)
        {
            // With isOnlyIcon the label is hidden, but its text and color are still set.
            DiffValue.gameObject.SetActive( !isOnlyIcon);
            // ToString adds a sign only for negative numbers, so "+" is prefixed by hand; 5.5 with
            // "F1" becomes "+5.5".
            DiffValue.text = "+"+diff.ToString(toString);
            DiffValue.color = UpColor;

            UpIcon.SetActive(true);
            DownIcon.SetActive(false);
        }
        else if (diff < 0)
        {
            DiffValue.gameObject.SetActive(!isOnlyIcon);
            // The minus sign comes from ToString itself, so -3 with "0" shows "-3".
            DiffValue.text = diff.ToString(toString);
            DiffValue.color = DownColor;

            UpIcon.SetActive(false);
            DownIcon.SetActive(true);
        }
        else
        {
            // An exact zero difference hides the label and both icons.
            DiffValue.gameObject.SetActive(false);
            UpIcon.SetActive(false);
            DownIcon.SetActive(false);
        }
    }
}
