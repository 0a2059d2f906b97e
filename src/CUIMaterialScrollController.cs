/*
 * Scroll list data for materials. Each entry wraps a user material record and adds two counters,
 * useCount and addCount, for how many of that material the player has assigned. SetViewType
 * chooses which counter ChangeCount and the count text use. CheckChangeStatus recomputes the add
 * and decrease flags, which only it and the constructors set, so it needs calling after counts
 * change. The getters multiply the counters by per-material values from the resource database and
 * return 0 when no definition is found.
 */
using UnityEngine;

/// <summary>
/// CUIMaterialScrollController
/// </summary>
public class CUIMaterialScrollController :AUIScrollController<CUIMaterialScrollData>{
	
}

/// <summary>
/// CUIMaterialScrollData
/// </summary>
public class CUIMaterialScrollData : CUserMaterialData 
{
	public CUIMaterialScrollData( IUserMaterialData data ) : base(data) 
	{
		// A new entry starts empty, allows adding but not decreasing, and counts uses.
		useCount           = 0;
		addCount           = 0;
		
		m_bCanAdd          = true;
		m_bCanDec          = false;

		m_bViewAddCount    = false;
	}
	
	public CUIMaterialScrollData( CUIMaterialScrollData data ) : base(data)
	{
		useCount           = data.useCount;
		addCount           = data.addCount;
		
		m_bCanAdd          = data.m_bCanAdd;
		m_bCanDec          = data.m_bCanDec;

		m_bViewAddCount    = data.m_bViewAddCount;
	}
	
	public int useCount { get; private set; }
	public int addCount { get; private set; }

	public bool m_bCanAdd { get; private set; }
	public bool m_bCanDec { get; private set; }

	public bool m_bViewAddCount { get; private set; }

	public IMaterialDef MaterialDef
	{
		get
		{
			// Looked up again on every access, not cached.
			return CMonoSingleton<CResourceManager>.Instance.DB.GetMaterialDef(this.materialId);
		}
	}

	public void ChangeCount(int diff)
	{
		if( m_bViewAddCount )
		{
			// diff is added as given, with no bounds check; limits come from the buttons enabled
			// by CheckChangeStatus.
			addCount += diff;
		}
		else
		{
			useCount += diff;
		}
	}

	//対応部位が最大まで使われているかどうかでボタンのアクティブを調整する
	public void CheckChangeStatus( bool isMax )
	{
		// With count 5, use 3 and add 1, adding is allowed because 5 > 4, unless isMax is set.
		m_bCanAdd = this.count > ( useCount + addCount ) && !isMax;
		m_bCanDec = ( !m_bViewAddCount ) ? useCount > 0 : addCount > 0;
	}

	//レベル上げした時の獲得経験値
	public int GetUpgradePoint()
	{
		return ( MaterialDef.IsNull() ) ? 0 : useCount * MaterialDef.ReinforcePoint;
	}

	//レベル限界突破でゲージが増加する量
	public float GetUpgradeSuccessUpPercent( ERarety i_eRarety )
	{
		if( MaterialDef.IsNull() )
		{
			Debug.Log( "NULL" );
			return 0;
		}
		return addCount * MaterialDef.GetReinforceSuccessUpPercent( i_eRarety );
	}
	
	//増強した時の消費額
	public int GetUpgradeCost( ERarety i_eRarety )
	{
		// Charges for both counters, e.g. use 2, add 1 and price 100 give 300.
		return ( MaterialDef.IsNull() ) ? 0 : ( useCount + addCount ) * MaterialDef.GetReinforcePriceGMoney( i_eRarety );
	}
	
	//表示するときのカウント情報取得
	public string GetCountString( bool isPossessionView )
	{
		string view = ( m_bViewAddCount ) ? addCount.ToString() : useCount.ToString();

		if( isPossessionView )
		{
			// Appends what remains, e.g. count 5, use 2, add 1 gives "2 (2)".
			view = view + " (" + (count - useCount - addCount).ToString() + ")";
		}

		return view;
	}

	//増強画面からUI画面に遷移するときに強化情報をリセットする
	public void ResetCount( bool isAddCountOnly )
	{
		if( isAddCountOnly )
		{
			addCount = 0;
		}
		else
		{
			useCount = addCount = 0;
		}
	}

	//素材タイプが消費タイプか獲得タイプでカウント情報の取得が変わるので変更できる関数
	public void SetViewType( bool i_bViewAddCount )
	{
		m_bViewAddCount = i_bViewAddCount;
	}
}
