using UnityEngine;

/// <summary>
/// ショップの各ページ(列)の基底; also keeps the player's clan level that clan-limited products are shown against
/// </summary>
public abstract class AUIShopColumnBase : MonoBehaviour
{
	private static int s_PlayerClanLevel = 0;

	public static int PlayerClanLevel { get { return s_PlayerClanLevel; } }

	/// <summary>
	/// Set from the clan info reply.
	/// </summary>
	public static void registerPlayerClanLevelForShow( int i_Level )
	{
		s_PlayerClanLevel = i_Level;
	}

	/// <summary>
	/// ページが開かれた時の初期化
	/// </summary>
	public virtual void PageInit()
	{
	}

	/// <summary>
	/// 購入後の更新
	/// </summary>
	public virtual void CallbackBuyAfter()
	{
		PageInit();
	}
}
