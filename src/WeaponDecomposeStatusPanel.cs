/*
 * Shows the weapon chosen for decomposition: its asynchronously loaded icon, rarity, name with
 * level and status with no comparison weapon, and makes the decompose button interactable; a null
 * weapon, or one without a definition, hides the panel instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponDecomposeStatusPanel : MonoBehaviour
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
    private TemplateButtonController m_DecomposeButton;

	public void SetCurrentWeapon(IUserWeaponData i_CurrentWeapon)
	{
		// Both the weapon and its Def are required, since every field below reads from one of
		// them.
		if (i_CurrentWeapon != null && i_CurrentWeapon.Def != null)
		{
			this.gameObject.SetActive(true);

			// 画像の設定.
			IWeaponDef def = i_CurrentWeapon.Def;
			
			CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(def.PicResPath, m_Icon_WeaponImage);

			// ランクの設定.
			m_RaritySetter.SetRarity((int)def.Rarety );

			// 武器名.
			m_Txt_WeponName.text = i_CurrentWeapon.NameWithLevel;

			// ステータスをセット.
			m_WeaponStatusPanel.SetCurrentWeapon(i_CurrentWeapon, false);
			m_WeaponStatusPanel.SetAfterWeapon(null, false, true);
            m_DecomposeButton.interactable = true;
        

        }
        else
        {
			// なにそれ?という状態だけど、とりあえず非表示.
			this.gameObject.SetActive(false);
        }
	}
}
