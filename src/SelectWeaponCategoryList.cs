/*
 * Runs one weapon or material category button, enabling it only when the user owns something that
 * matches its category; for weapons it can also print an owned-count label. SetWeaponType, run
 * from Awake with the inspector-assigned type, chooses the material or weapon check according to
 * IsMaterialCategory, and the update methods can be called again later to refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectWeaponCategoryList : MonoBehaviour
{
    [SerializeField] private EWeaponType type;
    [SerializeField] private Text NumbersText;
    [SerializeField] private Text NameText;
    [SerializeField] private bool IsWeaponUpGrade = false;
    [SerializeField] private bool IsMaterialCategory = false;
    [SerializeField] private GameObject InactiveObjectForItemBox = null;

    public EWeaponType WeaponType
    {
        get
        {
            return type;
        }
    }

    /// <summary>
    /// The initial button state comes from the serialized type.
    /// </summary>
    void Awake()
    {
        SetWeaponType(type);
    }

    public void SetWeaponType(EWeaponType i_Type)
    {
        type = i_Type;

        if( IsMaterialCategory )
        {
            UpdateHaveMaterial();
        }
        else
        {
            UpdateHaveWeapon();
        }
    }

    public string GetTextName()
    {
        string str = string.Empty;

        if(NameText != null)
        {
            str += NameText.text;
        }

        return str;
    }

    //アップデートは武器リスト、武器強化リストから呼ばれる
    public void UpdateHaveWeapon()
    {
        // ForEachWeaponData keeps iterating while the callback returns true, so the scan stops at
        // the first match. EWeaponType.Unknown matches every weapon. In upgrade mode, weapons at
        // or above max level do not count; for example, if every owned rifle is at max level, a
        // rifle upgrade button stays disabled.
        bool haveWeapon = false;
        CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachWeaponData(
            (arg) =>
            {
                //回すだけ回して所有武器が見つかれば終了
                if(arg.Def.WeaponType == type || type == EWeaponType.Unknown)
                {
                    //マックスレベルの武器遷移用のボタンかどうか
                    IWeaponDef weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(arg.WeaponId);

                    //見つかった武器がマックスレベルの武器だったら
                    if( IsWeaponUpGrade && arg.Level >= weaponDef.MaxLevel )
                    {
                        //trueを返して次の武器を探し続ける
                        return true;
                    }

                    haveWeapon = true;
                    return false;    //終了
                }
                else
                {
                    return true;    //条件を満たさなければtrueを返して次へ
                }
            }
        );

        Button button = GetComponent<Button>();
        if(button != null)
        {
            button.interactable = haveWeapon;
        }

        // The label shows the user's total weapon count against the limit, not filtered by this
        // button's type; for example, 12 owned with a limit of 50 reads (12/50).
        if(NumbersText == null)
        {
            return;
        }

        int weaponCount = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetTotalWeaponCount(true, true);    //現在の所有数
        int maxCount = CMonoSingleton<CSaveDataManager>.Instance.UserData.MaxWeaponCount;    //最大所有数
        NumbersText.text = "(" + weaponCount + "/" + maxCount + ")";
    }

    /// <summary>
    /// Enables the button when any material matching this type has a positive count; the Etc
    /// material category also counts any chip with a positive count. The optional placeholder
    /// object is shown exactly when nothing is owned.
    /// </summary>
    public void UpdateHaveMaterial()
    {
        bool haveMaterial = false;
        CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachMaterialData(
            (arg) =>
            {
                //回すだけ回して所有素材が見つかれば終了
                if(arg.Def.IsMatchWeaponType(type) && arg.Count > 0)
                {
                    haveMaterial = true;
                    return false;    //終了
                }
                else
                {
                    return true;    //条件を満たさなければtrueを返して次へ
                }
            });

        if(   IsMaterialCategory 
           && type == EWeaponType.Etc )
        {
            CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachChipData(
            (arg) =>
            {
                if(arg.Count > 0)
                {
                    haveMaterial = true;
                    return false;    //終了
                }
                else
                {
                    return true;    //条件を満たさなければtrueを返して次へ
                }
            });
        }

        Button button = GetComponent<Button>();
        if(button != null)
        {
            button.interactable = haveMaterial;
        }

        if( InactiveObjectForItemBox != null )
        {
            InactiveObjectForItemBox.SetActive( !haveMaterial );
        }
    }
}
