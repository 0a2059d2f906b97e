/*
 * Draws one row of the weapon list from its SelectWeaponListData: name, icon, damage, weight,
 * ammo, rarity, equipping character, durability and repair state. UpdateData runs on every data
 * change and starts two kinds of coroutine, a background fade for the pickup flag and a countdown
 * for repairs. It stops earlier coroutines first, so old runs do not continue on new data. The
 * repair state it finds is cached for isRepaire and GetRepairState.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class SelectWeaponListNode : AUIScrollNodeBase<SelectWeaponListData>
{
    [SerializeField] protected Image backImage;
    [SerializeField] protected Text NameText;
    [SerializeField] protected Image CategoryIcon;
	[SerializeField] protected Text AntiHumanDamage;
	[SerializeField] protected Text AntiObjectDamage;
	[SerializeField] protected Text Weight;
    [SerializeField] protected Text ammoCountText = null;
    [SerializeField] protected Image EquipCharaIcon;
    [SerializeField] protected GameObject RepairObject;
    [SerializeField] protected GameObject RepairedObject;
    [SerializeField] protected Text TimeText;
    [SerializeField] protected CUIRaritySetter rarity;
    [SerializeField] protected CUIImageGauge gauge;
    [SerializeField] protected Image SelectImage = null;

    /// <summary>
    /// Fade length in seconds for the background colour change.
    /// </summary>
    float period = 0.3f;
    /// <summary>
    /// Repair state from the last UpdateData; it is not recomputed between calls.
    /// </summary>
    private ERepairState isRepairState;

	public override void ChangeData(int dataId, SelectWeaponListData data)
	{
		base.ChangeData(dataId, data);
		UpdateData();
	}

	public override void UpdateData()
	{
		if(CacheData == null)
		{
			return;
		}

		IWeaponDef def = CacheData.Def;
		if(def == null)
		{
			return;
		}

		NameText.text = CacheData.NameWithLevel;
		CategoryIcon.sprite = IconPool.instance.weaponIcon[def.WeaponType];

        IWeaponStrengthParams currentParam = CacheData.GetAppliedPerfParams(false).StrengthParams;
        
        string value;
        // Shotgun damage is shown per shot: rounded per-pellet damage times the pellet count at
        // the weapon's current level, e.g. 10 per pellet with 8 pellets shows 80. The damage comes
        // from the applied parameters, the pellet count from the definition.
        if(def.WeaponType != EWeaponType.Shotgun)
        {
            value = currentParam.DamageToHuman.Round(0.5f).ToString();
        }
        else
        {
            value = (currentParam.DamageToHuman.Round(0.5f) * def.GetPerfParams(CacheData.Level).StrengthParams.PelletCount).ToString();
        }
        AntiHumanDamage.text = value;
        
        string antiObject;
        if(def.WeaponType != EWeaponType.Shotgun)
        {
            antiObject = currentParam.DamageToMaterial.Round(0.5f).ToString();
        }
        else
        {
            antiObject = (currentParam.DamageToMaterial.Round(0.5f) * def.GetPerfParams(CacheData.Level).StrengthParams.PelletCount).ToString();
        }

        AntiObjectDamage.text = antiObject;

        Weight.text = def.Weight.ToString();
        
        // Shown as magazine/spare, e.g. 30/120.
        ammoCountText.ValidAction(tex => tex.text = currentParam.MaxMagazineAmmoCount.ToString() + "/" + currentParam.MaxSpareAmmoCount.ToString());
        
        rarity.SetRarity((int)def.Rarety);

        ICharacterDef charaData = CacheData.GetWeaponEquipCharacterData();
        if(charaData != null && EquipCharaIcon != null)
		{
            EquipCharaIcon.gameObject.SetActive(true);
            CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(charaData.IconSResPath, EquipCharaIcon, false);
		}
		else
		{
            EquipCharaIcon.ValidAction(icn => icn.gameObject.SetActive(false));
		}

        // Stops any fade or countdown from the previous run before new ones start, since
        // UpdateData can run again while they are still going.
        StopAllCoroutines();

        //選択状態に関係なくまず背景色を戻しておく
        if(backImage != null)
        {
            // Fades the highlight in for a picked-up row and out otherwise.
            if(CacheData.isPickuped)
            {
                lerpColor(Color.clear, Color.white);
            }
            else
            {
                lerpColor(Color.white, Color.clear);
            }
        }

        SelectImage.ValidAction(im => im.gameObject.SetActive(CacheData.isPickuped));


        ERepairState state = CacheData.CheckRepairState(CMonoSingleton<CWebRequestManager>.Instance.NowTime);//リペア状態かどうか判定
        isRepairState = state;
        RepairObject.ValidAction(obj => obj.SetActive( state == ERepairState.Repairing));
        RepairedObject.ValidAction(obj => obj.SetActive( state == ERepairState.Repaired));
        // Only repairing or repaired weapons get a live time label, and only while the row is
        // active, because Unity cannot start a coroutine on an inactive object.
        if( state == ERepairState.Repairing || state == ERepairState.Repaired)
        {
            if(TimeText != null && gameObject.activeSelf)
            {
                StopCoroutine(UpdateTimeLabel());
                StartCoroutine(UpdateTimeLabel());
            }
        }

        if (gauge != null) {
            // Remaining durability on a scale of 100, e.g. durability 100 with fatigue 35 fills
            // 65.
            float gaugeValue = CacheData.GetAppliedPerfParams(false).Durability - CacheData.Fatigue;
            gauge.SetValue(gaugeValue, 100, true, -1, false, 0);
        }


        base.UpdateData();
	}

    /// <summary>
    /// Does nothing when the row is inactive or the colour already equals the target, so repeated
    /// updates with the same flag do not restart the fade.
    /// </summary>
    private void lerpColor(Color start, Color target)
    {
        if(gameObject.activeSelf == false)
        {
            return; //オブジェクトが非アクティブの場合はコルーチンを動かさない
        }

        if(backImage.color == target)
        {
            return; //すでに色は決まっている
        }

        StartCoroutine(lerpColorCoroutine(start, target));
    }
    

    /// <summary>
    /// The fade starts from the given start colour, not the current one, and advances by frame
    /// time; the loop can end before t/period reaches 1, so the final assignment snaps to the
    /// target.
    /// </summary>
    IEnumerator lerpColorCoroutine(Color start, Color target)
    {

        float t = 0;

        while (t < period)
        {
            backImage.color = Color.Lerp(start, target, t / period);

            t += Time.deltaTime;

            yield return null;
        }

        backImage.color = target;
    }

    /// <summary>
    /// Returns at once if the end time has passed. Otherwise it refreshes every 0.1 seconds: above
    /// 60 seconds left it shows hours:minutes:seconds with days dropped, and below that a fixed
    /// short text. When time runs out it calls UpdateData so the row re-checks its repair state.
    /// </summary>
    IEnumerator UpdateTimeLabel()
    {
        TimeSpan ts = CacheData.RepairEndDate - CMonoSingleton<CWebRequestManager>.Instance.NowTime;
        if(ts.TotalSeconds < 0)
        {
            yield break;
        }

        while( ts.TotalSeconds > 0 )
        {
            //残り時間を更新
            ts = CacheData.RepairEndDate - CMonoSingleton<CWebRequestManager>.Instance.NowTime;
            TimeSpan viewTs = new TimeSpan(ts.Hours, ts.Minutes, ts.Seconds);

            if (ts.TotalSeconds > 60)
            {
                TimeText.text = "(あと " + viewTs.ToString() + ")";
            }
            else
            {
                TimeText.text = "(あと少し)";
            }

            yield return new WaitForSeconds(0.1f);
        }

        UpdateData();
    }


    /// <summary>
    /// True only in the None state, that is, neither repairing nor repaired.
    /// </summary>
    public bool isRepaire()
    {
        //修復できる状態かどうかを返す
        if(isRepairState == ERepairState.None)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The value reflects the time of the last UpdateData.
    /// </summary>
    public ERepairState GetRepairState()
    {
        return isRepairState;
    }
}
