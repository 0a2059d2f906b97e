/*
 * Completion window after a weapon reinforcement. OpenWithData shows the weapon sprite at native
 * size, fills the status texts and the list of reinforcement results, then opens the window.
 * ReinforceResult pairs a parameter type with its value.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Assertions;

public class CUIWeaponReinforceCompleteWin : AUIMessageWin 
{
	[SerializeField] private UnityEngine.UI.Image m_ItemImage;
	[SerializeField] private CUIRaritySetter m_RaritySetter;
	[SerializeField] private CUI_WeaponStatusTexts m_StatusTexts;
	[SerializeField] private CUIWeaponReinforceParamView m_ReinforceParamView;

	protected override void Awake()
	{
		base.Awake();
	}

	public void OpenWithData( IWeaponDef i_WeaponDef , IUserWeaponData i_UserWeaponData , List< ReinforceResult > i_WeaponReinforceResults )
	{
		Sprite ImageSprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>( i_WeaponDef.PicResPath ); 
		// If the sprite fails CheckValid, the image keeps its previous sprite.
		if( ImageSprite.CheckValid() )
		{
			m_ItemImage.sprite = ImageSprite;
			m_ItemImage.SetNativeSize();
		}
		m_StatusTexts.Set( i_WeaponDef, i_UserWeaponData );
		m_ReinforceParamView.SetWeaponRainforceParamComplete( i_WeaponReinforceResults, i_UserWeaponData );
		this.Open();
	}

	public class ReinforceResult
	{
		public EWeaponReinforceParamType eType;
		public float fValue;

		public ReinforceResult( EWeaponReinforceParamType i_eType , float i_fValue )
		{
			eType = i_eType;
			fValue = i_fValue;
		}
	}

}
