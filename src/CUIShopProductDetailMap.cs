/*
 * Shows a base map product: its name, its preview image, and a two-column list of placed field
 * objects with their counts, plus one background line per row. Both SetData overloads resolve an
 * IBaseMapDef and pass it to SetDef, which rebuilds the list from CUserMapInfo on every call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUIShopProductDetailMap : MonoBehaviour , IUIShopProductNodeBase
{
	#region Validput項目

	/// <summary> エフェクト対象 id</summary>
	[SerializeField]
	Text m_MapObjects;

	/// <summary> エフェクト対象 key</summary>
	[SerializeField]
	Text m_MapObjectsParam;

	/// <summary> 所持数</summary>
	[SerializeField]
	Text possessionText;

	/// <summary> ベースマップ画像</summary>
	[SerializeField]
	Image MapImage;

	/// <summary> 商品名</summary>
	[SerializeField]
	Text NameText;

	/// <summary> Markerイベント対象位置の壁付き謎線</summary>
	[SerializeField]
	List<GameObject> BGLines;

	#endregion

	/// <summary>
	/// Placed-object entries for the map shown last; SetDef replaces them each time.
	/// </summary>
	protected List<CUserMapInfo.SBasemapPlaceData> m_DataList = new List<CUserMapInfo.SBasemapPlaceData>();

	/// <summary>
	/// 1回購入の詳細
	/// </summary>
	/// <param name="data"></param>
	public void SetData( CUIShopScrollData data )
	{
		IShopItemElement element = data.GetElement( EShopItemType.BaseMap );
		if( element == null )
		{
			return;
		}

		IBaseMapDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetBaseMapDef( element.ItemId );
		if( def == null )
		{
			return;
		}

		SetDef( def );
	}

	public void SetData( int itemType , int itemId )
	{
		if( itemType != (int)ERewardItemType.MAP )
		{
			return;
		}

		IBaseMapDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetBaseMapDef( itemId );
		if( def == null )
		{
			return;
		}

		SetDef( def );
	}

	private void SetDef( IBaseMapDef baseMapDef )
	{
		CSaveDataManager sm = CMonoSingleton<CSaveDataManager>.Instance;
		CResourceManager rm = CMonoSingleton<CResourceManager>.Instance;

		m_DataList.Clear();

		int maxBasemapCount = sm.UserData.MaxBasemapCount;

		// 有効中のベースマップ情報を取得
		m_DataList = CUserMapInfo.GetBasemapPlaceDataList( baseMapDef.Id );

		// ソート
		// アイテム・オブジェクトの順
		// Id番号の昇順
		m_DataList.Sort( ( a , b ) =>
		{
			// Orders entries by FieldObjType descending, then by Id ascending. For example, type 2
			// comes before type 1, and two type-1 entries with ids 5 and 3 end up as 3, 5. A field
			// object definition is expected for every id.
			IFieldObjectDef objectA = rm.DB.GetFieldObjectDef( a.id );
			IFieldObjectDef objectB = rm.DB.GetFieldObjectDef( b.id );

			if( objectB.FieldObjType != objectA.FieldObjType )
			{
				return ( int )objectB.FieldObjType - ( int )objectA.FieldObjType;
			}
			else
			{
				return objectA.Id - objectB.Id;
			}
		} );

		// 各情報の設定
		m_MapObjects.text = string.Empty;		//オブジェクト名
		m_MapObjectsParam.text = string.Empty;	//オブジェクト数

		// 一時的に設定から外し、下記に戻す
		foreach( GameObject go in BGLines )
		{
			// Every line is hidden first so lines left from an earlier, longer list do not stay
			// visible.
			go.SetActive( false );
		}

		// 設置物情報
		int index = 0;
		foreach( CUserMapInfo.SBasemapPlaceData data in m_DataList )
		{
			IFieldObjectDef objDef = rm.DB.GetFieldObjectDef( data.id );
			// Names and counts go into two texts, one \r\n-ended row per entry, so row n of each
			// refers to the same object.
			m_MapObjects.text += string.Format( "{0}\r\n" , objDef.Name );
			m_MapObjectsParam.text += string.Format( "ｘ{0}\r\n" , data.count );

			// 表示する背景線
			if( BGLines.Count > index )
			{
				BGLines[index].gameObject.SetActive( true );
			}

			index++;
		}

		NameText.text = baseMapDef.Name;	// マップ名
		int now = sm.UserData.GetTotalBaseMapCount();

		//	データを読んで画像の差し替え
		MapImage.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>( baseMapDef.PreviewTextureResPath );
	}

	/// <summary>
	/// Maps a map effect to its label from the common parameters. Any value not listed gives an
	/// empty string.
	/// </summary>
	private string MapEffectType2String( EMapEffectType mapEffectType )
	{
		ICommonParametersDef commonParams = CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef();

		switch( mapEffectType )
		{
			case EMapEffectType.None: return commonParams.TextMapEffectNone;
			case EMapEffectType.PlayerHpUp: return commonParams.TextMapEffectPlayerHpUp;
			case EMapEffectType.PlayerAttackUp: return commonParams.TextMapEffectPlayerAttackUp;
			case EMapEffectType.PlayerClassUp: return commonParams.TextMapEffectPlayerClassUp;
			case EMapEffectType.FieldObjHpUp: return commonParams.TextMapEffectFieldObjHpUp;
			case EMapEffectType.FieldObjAttackUp: return commonParams.TextMapEffectFieldObjAttackUp;
			case EMapEffectType.PlayerSpeedUp: return commonParams.TextMapEffectPlayerSpeedUp;
		}
		return string.Empty;
	}
}
