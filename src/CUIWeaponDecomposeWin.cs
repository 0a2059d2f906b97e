/*
 * Shows the materials gained from decomposition. OpenWithData destroys earlier rows, records each
 * positive item as a reward, clones the hidden template row for each through SetParentItem, and
 * opens the window.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 武器分解結果ウィンドウ
/// </summary>
public class CUIWeaponDecomposeWin : AUIMessageWin
{
	[SerializeField] private RectTransform m_ListParent;
	[SerializeField] private RectTransform m_ItemBase;
	private List< RectTransform > m_AddItemList;

	//閉じるボタン
	[SerializeField] private Button CloseButton;
	public const   int BUTTONID_CLOSE = 0;

	protected override void Awake()
	{
		base.Awake();

		m_AddItemList = new List< RectTransform >();

		CloseButton.onClick.AddListener( () => OnButtonClick( BUTTONID_CLOSE ) );
	}

	public void OpenWithData(List<Pb.PBWeaponDecomposeResp.DecompItem> i_MaterialDataList )
	{
		this.m_ItemBase.gameObject.SetActive( false );
		// Clears rows from a previous opening so they don't stack.
		m_AddItemList.ForEach( ( RectTransform obj ) => { Destroy( obj.gameObject );	} );
		m_AddItemList = new List< RectTransform >();
		m_ListParent.anchoredPosition = Vector3.zero;

		bool textSet = false;
		foreach( Pb.PBWeaponDecomposeResp.DecompItem data in i_MaterialDataList )
		{
			// Items with no positive count are neither recorded nor shown.
			if( data.Num <= 0  ) continue;

			//武器を素材に変換する場所では武器の種類が存在するので以下の設定が必要
			if( !textSet )
			{
				IMaterialDef MaterialDef = CMonoSingleton<CResourceManager>.Instance.DB.GetMaterialDef( data.ItemId ) ;

				// Set only on the first shown item; with none, the text set before this call
				// stays.
				SetMessageText( 0, "上記素材を入手しました" );
				textSet = true;
			}
			// Recorded before the definition check in SetParentItem, so an item without a
			// definition is recorded but gets no row.
			CMonoSingleton<CSaveDataManager>.Instance.UserData.SetRewardItemData( 1 ,  data.ItemId , (int)data.Num );
			SetParentItem( this.m_ListParent , data );
		}
		this.Open();
	}

	//アイテム用リストの生成
	private void SetParentItem( RectTransform Parent , Pb.PBWeaponDecomposeResp.DecompItem data )
	{
		//現状あり得ないことだが。もしIDが登録されてなかったときは処理を抜ける
		IMaterialDef MaterialDef = CMonoSingleton<CResourceManager>.Instance.DB.GetMaterialDef( data.ItemId ) ;
		if( MaterialDef == null )
		{
			return;
		}

		RectTransform Item = Instantiate( m_ItemBase );
		// Passing false keeps the template's local layout instead of its world position.
		Item.SetParent( Parent , false );
		// Named by item id.
		Item.name = data.ItemId.ToString();

		CUIWeaponDecomposeNode itemInstance = Item.GetComponent<CUIWeaponDecomposeNode>();

		string rarityText    = RewardUtility.GetRewardLevelText( ERewardItemType.MATERIAL, data.ItemId );
		Sprite subIconSprite = IconPool.instance.ConvertItemIDToIcon( data.ItemId );
		itemInstance.SetData( MaterialDef.IconResPath, data.Num, MaterialDef.Name, rarityText, subIconSprite );
		Item.gameObject.SetActive( true );

		m_AddItemList.Add( Item );
	}
}
