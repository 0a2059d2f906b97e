/*
 * Shows the selected weapon for repair: icon, rarity, name, a durability gauge of Durability minus
 * Fatigue out of 100, the status panels, and one of several button groups chosen by the weapon's
 * repair state at server time. In the None state it shows the full repair time and its GMoney
 * cost. While repairing, it starts UpdateTimeLabel, which counts down and calls SetCurrentWeapon
 * again when the time is up, so the panel moves to the next state by itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class WeaponRepairStatusPanel : MonoBehaviour
{
    [SerializeField]
    private Image m_Icon_WeaponImage;
    [SerializeField]
    private CUIRaritySetter m_RaritySetter;
    [SerializeField]
    private SelectWeaponStatusPanel m_WeaponStatusPanel;
    [SerializeField]
    private Text m_Txt_WeponName;
    [SerializeField]
    // 耐久ゲージ.
    private CUIImageGauge gauge;

	//修理時間
    [SerializeField]
    private Text m_TimeText;

	[SerializeField]
	private GameObject[] SwitchButtonBase;

    [SerializeField]
    private TemplateButtonController RepairButton;

    [SerializeField]
    private Text m_CostText;
    [SerializeField]
    private Text m_CostLabel;

    Coroutine timeCoroutine;
    /// <summary>
    /// Id of the weapon currently shown; the countdown writes the label only while this still
    /// equals the id it started with.
    /// </summary>
    int currentWeaponID;


    public void SetCurrentWeapon(IUserWeaponData i_CurrentWeapon)
    {
        if (i_CurrentWeapon != null && i_CurrentWeapon.Def != null)
        {
            currentWeaponID = i_CurrentWeapon.WeaponId;

            this.gameObject.SetActive(true);

            // 画像の設定.
            IWeaponDef def = i_CurrentWeapon.Def;

            CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(def.PicResPath, m_Icon_WeaponImage);

            // ランクの設定.
            m_RaritySetter.SetRarity((int)def.Rarety);

            // 武器名.
            m_Txt_WeponName.text = i_CurrentWeapon.NameWithLevel;


            //耐久
            float dura = i_CurrentWeapon.GetAppliedPerfParams().Durability - i_CurrentWeapon.Fatigue;
            gauge.SetValue(dura, 100, true);

            //ステータス
            m_WeaponStatusPanel.SetCurrentWeapon(i_CurrentWeapon, false);

            //比較（修理できる状態かをチェック）
            m_WeaponStatusPanel.SetAfterWeapon(i_CurrentWeapon, true, true);

            // Computed for every state but shown, with its cost, only in the None state.
            int duration = CUserData.CalcWeaponRepairDuration(i_CurrentWeapon);

            var state = i_CurrentWeapon.CheckRepairState(CWebRequestManager.Instance.NowTime);
            //1つだけアクティブに
            for (int i = 0; i < SwitchButtonBase.Length; i++)
            {
                // Only the group whose index equals the state's integer value stays active, so
                // SwitchButtonBase must be ordered like ERepairState.
                SwitchButtonBase[i].SetActive((i == (int)state));
            }

            if (state != ERepairState.None)
            {
                m_CostText.gameObject.SetActive(false);
                m_CostLabel.gameObject.SetActive(false);
                if (state == ERepairState.Repairing)
                {
                    // Stops an earlier countdown before starting a new one.
                    if (timeCoroutine != null)
                    {
                        StopCoroutine(timeCoroutine);
                    }
                    
                    timeCoroutine = StartCoroutine(UpdateTimeLabel(i_CurrentWeapon));

                }
                else
                {
                    m_TimeText.text = "00:00:00";

                }
                

            }
            else
            {
                // 直す時間.
                TimeSpan ts = new TimeSpan(0, 0, duration);
                // TimeSpan(0, 0, duration) treats the duration as seconds, so 5400 shows as
                // 01:30:00; the cost is derived from the same value.
                m_TimeText.text = ts.ToString();

                m_CostText.gameObject.SetActive(true);
                m_CostLabel.gameObject.SetActive(true);

                int cost = CUserData.CalcWeaponRepairPriceGMoney(duration);
                m_CostText.text = cost.ToString();
            }
        }
        else
        {
            // なにそれ?という状態だけど、とりあえず非表示.
            this.gameObject.SetActive(false);
        }
    }

    IEnumerator UpdateTimeLabel(IUserWeaponData i_CurrentWeapon)
    {
        int repairingWeaponID = i_CurrentWeapon.WeaponId;

        TimeSpan ts = i_CurrentWeapon.RepairEndDate- CWebRequestManager.Instance.NowTime;

        // A repair whose end time has already passed leaves the label unchanged and ends at once.
        if (ts.TotalSeconds < 0)
        {
            yield break;
        }


        while (ts.TotalSeconds > 0)
        {
            if(currentWeaponID==repairingWeaponID)
            {
                ts = i_CurrentWeapon.RepairEndDate - CWebRequestManager.Instance.NowTime;

                // Only hours, minutes and seconds are kept for display: with 3725 seconds left the
                // label reads 01:02:05, and at 60 seconds or less a fixed text replaces the clock.
                TimeSpan ts2 = new TimeSpan(ts.Hours, ts.Minutes, ts.Seconds);
                if (ts.TotalSeconds > 60)
                {
                    m_TimeText.text = ts2.ToString();
                }
                else
                {
                    m_TimeText.text = "(あと少し)";
                }
            }
                // Refreshes ten times a second.
                yield return new WaitForSeconds(0.1f);

        }

        // Once the end time is reached the whole panel is rebuilt, so the state check picks the
        // next button group.
        SetCurrentWeapon(i_CurrentWeapon);


    }

}
