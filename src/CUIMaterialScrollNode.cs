/*
 * Draws one row of the material list from its CUIMaterialScrollData. It sets the name, rarity and
 * count text, and enables the add and decrease buttons from the data's flags. Clicking plays a
 * sound, shifts the data's active counter and redraws the row; it does not call CheckChangeStatus,
 * so the buttons keep the flags as last computed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CUIMaterialScrollNode
/// </summary>
public class CUIMaterialScrollNode : AUIScrollNodeBase<CUIMaterialScrollData>
{
	[SerializeField] 
	private Text Name;

	//個数表示(使用数と所持数)
	[SerializeField] 
	private Text CountText;

	//レアリティ表示様
	[SerializeField] 
	private CUIRaritySetter m_RaritySetter;
	
	//矢印ボタン(増加用と減少用)
	[SerializeField] 
	private Button AddButton;

	[SerializeField] 
	private Button DecButton;

	//画面で見ている素材は増強時の素材か所持素材画面の素材か
	[SerializeField] 
	private bool isPossessionView;

	public override void ChangeData(int dataId, CUIMaterialScrollData data)
	{
		// The base stores data as CacheData first, which UpdateData then reads.
		base.ChangeData(dataId, data);
		this.UpdateData();
	}

	//カウントを増減する
	public void ChangeMaterialCount( int diff )
	{
		CMonoSingleton<CAdxManager>.Instance.PlaySE( 10012);
		this.CacheData.ChangeCount( diff );
		this.UpdateData();
	}

	public override void UpdateData()
	{
		if( this.CacheData == null )
		{
			return;
		}

		//個数調整用ボタン設定
		if( DecButton != null ) {
			DecButton.interactable = this.CacheData.m_bCanDec;
		}
		if( AddButton != null ) {
			AddButton.interactable = this.CacheData.m_bCanAdd;
		}

		IMaterialDef def = this.CacheData.MaterialDef;
		if( def != null) {
			Name.text = def.Name;
			m_RaritySetter.SetRarity( (int)def.Rarety );
		}
		
		CountText.text = this.CacheData.GetCountString( this.isPossessionView );
		
		base.UpdateData();
	}
}
