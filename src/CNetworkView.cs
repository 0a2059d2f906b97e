/*
 * Wraps either a PhotonView or a Unity legacy NetworkView behind one component, and most members
 * dispatch on CNetworkManager.Instance.Subsystem. Both view getters share the single cached field
 * m_NetworkViewImpl, so whichever getter fills it first decides the cached component type until
 * Reset clears it. Legacy view IDs are exposed as the middle int of a SSerializableNetworkViewID,
 * which matches Photon's plain int IDs. Awake removes any legacy NetworkView on the object.
 * OnDestroy clears buffered RPCs for the view unless the application has already quit.
 */
using System.Collections.Generic;
using UnityEngine;

// 各NetworkViewの制御をほぼ全て吸収するクラス
[RequireComponent(typeof(PhotonView))]
public class CNetworkView : CMonoBehaviour
{
	// =======================================================================
	// 定数
	// =======================================================================
	
	public const int InvalidNetworkID = -1;
	
	// RPCのポストフィックス
	private static readonly string RPC_POSTFIX_PHOTON = "_Photon";
	/// <summary>
	/// Appended to the method name by RequestServerResponse, so "Foo" is sent to the host as
	/// "Foo_Photon" or "Foo_Legacy".
	/// </summary>
	private static readonly string RPC_POSTFIX_LEGACY = "_Legacy";
	
	// =======================================================================
	// シーンNetworkViewID関連
	// =======================================================================
	
	// シーンネットワークビューIDテーブル
	private static readonly Dictionary<string,int> m_SceneViewIDTable = 
		new Dictionary<string,int>(){
			{"subsystem", 999},
			{"gameinfo",  998},
		};
	
	
	// シーンネットワークビューIDテーブル
	public static Dictionary<string,int> SceneViewIDTable{
		// Returns the shared dictionary itself, so a caller that changes it also changes what
		// GetSceneViewID finds.
		get{
			return m_SceneViewIDTable;
		}
	}
	
	// キーからシーンネットワークビューIDを取得
	public static int GetSceneViewID( string i_Key ){
		int sceneViewID;
		// "subsystem" yields 999, while an unknown key such as "lobby" yields InvalidNetworkID
		// (-1). A null key throws from TryGetValue.
		if( m_SceneViewIDTable.TryGetValue( i_Key, out sceneViewID ) )
		{
			return sceneViewID;
		}
		
		// 見つからない場合は無効な値を返す
		return InvalidNetworkID;
	}

	// =======================================================================
	// プロパティ
	// =======================================================================
	
	// 自分のものかどうか
	public bool isMine{
		get{
			// サブシステムに応じて処理を適切に呼び分ける
			switch(CNetworkManager.Instance.Subsystem)
			{
				case CNetworkManager.ESubsystem.Photon:{
						return GetPhotonView.isMine;
					}
					
				case CNetworkManager.ESubsystem.Legacy:{
						// オフラインモードなら無条件に自分のもの
						if( CMonoSingleton<CNetworkManager>.Instance.OfflineMode ){
							return true;
						}
						
						return GetNetworkView.isMine;
					}
			}
			
			// ここには基本絶対に来ないはず
			return false;
		}
	}
	
	// シーンオブジェクトかどうか
	public bool isSceneView{
		get{
			// Photonを使用しているならPhotonメソッドを使用
			if( CNetworkManager.Instance.Subsystem == CNetworkManager.ESubsystem.Photon && GetPhotonView != null ){
				return GetPhotonView.isSceneView;
			}
			
			return m_bIsSceneObject;
		}
	}
	
	// ビューID
	public int viewID{
		get{
			switch(CNetworkManager.Instance.Subsystem)
			{
				case CNetworkManager.ESubsystem.Photon:{
						return GetPhotonView.viewID;
					}
					
				case CNetworkManager.ESubsystem.Legacy:{
						// Only the middle int is returned, so the outer two fields of a legacy ID
						// are not reflected in this value.
						return new SSerializableNetworkViewID( GetNetworkView.viewID ).m_IntB;
					}
			}
			
			// ここには基本絶対に来ないはず
			return InvalidNetworkID;
		}
		set{
			switch(CNetworkManager.Instance.Subsystem)
			{
				// Under Photon an assignment has no effect.
				case CNetworkManager.ESubsystem.Photon:{
						break;
					}
					
				case CNetworkManager.ESubsystem.Legacy:{
						// Writes (0, value, 0), the inverse of the getter, so setting 42 makes the
						// getter return 42.
						SSerializableNetworkViewID id = new SSerializableNetworkViewID( 0, value, 0 );
						GetNetworkView.viewID = CNetworkSerializeUtility.ToViewID( id );
						break;
					}
			}	
		}
	}
	
	public void SetViewID( NetworkViewID i_ViewID )
	{
		// The ID is applied only under the legacy subsystem and is ignored otherwise.
		if( CNetworkManager.Instance.IsUnityLegacy )
		{
			GetNetworkView.viewID = i_ViewID;		
		}
	}
	
	// インスタンス化時の引数
	public object[] instantiationData{
		get{
			switch(CNetworkManager.Instance.Subsystem)
			{
				case CNetworkManager.ESubsystem.Photon:{
						return GetPhotonView.instantiationData;
					}
					
				case CNetworkManager.ESubsystem.Legacy:{
						// Looked up from the legacy subsystem singleton, keyed by this view's
						// NetworkViewID.
						return CMonoSingleton<CNetworkSubsystem_UnityLegacy>.Instance.GetInstantiationData( GetNetworkView.viewID );
					}
			}
			
			// ここには基本絶対に来ないはず
			return null;
		}
		set{
			switch(CNetworkManager.Instance.Subsystem)
			{
				// Only Photon stores the value; under Legacy the assignment has no effect.
				case CNetworkManager.ESubsystem.Photon:{
						GetPhotonView.instantiationData = value;
						break;
					}
			}
		}
	}

	// =======================================================================
	// パブリックメソッド
	// =======================================================================

	// RPC呼び出し
	public void RPC( string i_MethodName, ENetTargets i_Target, bool i_bExcludeLocal, params object[] i_Parameters )
	{
		switch(CNetworkManager.Instance.Subsystem)
		{
			case CNetworkManager.ESubsystem.Photon:{
					GetPhotonView.RPC( i_MethodName, CNetworkSubsystem_Photon.ENetTargetToPhotonTarget( i_Target, i_bExcludeLocal ), i_Parameters );
					break;
				}
				
			case CNetworkManager.ESubsystem.Legacy:{
					// In offline mode the legacy RPC is not sent at all, so no receiver, local or
					// remote, gets it through this call.
					if( !CNetworkManager.Instance.OfflineMode )
					{
						GetNetworkView.RPC( i_MethodName, CNetworkSubsystem_UnityLegacy.ENetTargetToRPCMode( i_Target, i_bExcludeLocal ), i_Parameters );
					}
					break;
				}
		}	
	}
	
	// RPC呼び出し(特定のプレイヤーにのみ送信)
	public void RPCTo( string i_MethodName, object i_Receiver, params object[] i_Parameters )
	{
		switch(CNetworkManager.Instance.Subsystem)
		{
			case CNetworkManager.ESubsystem.Photon:{
					// A receiver that is not a PhotonPlayer becomes null through the as-cast, and
					// the method returns without sending.
					PhotonPlayer receiver = i_Receiver as PhotonPlayer;
				if(receiver.CheckNull()){
					return;
				}
				
				GetPhotonView.RPC( i_MethodName, receiver, i_Parameters );
					break;
				}
				
			case CNetworkManager.ESubsystem.Legacy:{
						// Receivers that are not a NetworkPlayer are skipped without sending.
						if( i_Receiver is NetworkPlayer )
						{
							NetworkPlayer player = (NetworkPlayer)i_Receiver;
							GetNetworkView.RPC( i_MethodName, player, i_Parameters );
						}
						break;
					}
		}
	}
	
	// ホストに対してリクエストを送る
	// RPCのポストフィックスがサーバー側の処理名に付く
	public void RequestServerResponse( string i_MethodName, params object[] i_Parameters )
	{
		Debug.Log("Request server response");
		List<object> paramList = new List<object>();
		
		switch( CNetworkManager.Instance.Subsystem )
		{
			// Photonはマスタークライアントに送るだけでok
			case CNetworkManager.ESubsystem.Photon:{
					// The sender's player is prepended so the host handler receives it as its
					// first argument. For example, ("Buy", 3) calls "Buy_Photon" with (player, 3).
					paramList.Add( PhotonNetwork.player );
					paramList.AddRange( i_Parameters );
					GetPhotonView.RPC( i_MethodName + RPC_POSTFIX_PHOTON, PhotonTargets.MasterClient, paramList.ToArray() );
					break;
				}
				
			// Legacyはサーバーに送る
			case CNetworkManager.ESubsystem.Legacy:{
					paramList.Add( Network.player );
					paramList.AddRange( i_Parameters );
					GetNetworkView.RPC( i_MethodName + RPC_POSTFIX_LEGACY, RPCMode.Server, paramList.ToArray() );
					break;
				}
		}
	}

	// =======================================================================
	// NetworkView取得関連
	// =======================================================================
	
	// PhotonViewの取得
	public PhotonView GetPhotonView{
		get{
			// The as-cast returns null when the cached component has the other type, so after
			// GetNetworkView has cached a NetworkView this getter yields null until Reset.
			if(m_NetworkViewImpl.IsNull()){
				m_NetworkViewImpl = GetComponent<PhotonView>();
			}
			return m_NetworkViewImpl as PhotonView;
		}
	}
	
	// NetworkViewの取得
	public NetworkView GetNetworkView{
		get{
			if(m_NetworkViewImpl.IsNull()){
				m_NetworkViewImpl = GetComponent<NetworkView>();
			}
			return m_NetworkViewImpl as NetworkView;
		}
	}
	
	// =======================================================================
	// 静的メソッド
	// =======================================================================
	
	// GameObjectから取得
	public static CNetworkView Get( GameObject i_GameObj ){
		// Yields null when the object has no CNetworkView.
		return i_GameObj.GetComponent<CNetworkView>();
	}

	// =======================================================================
	// ライフサイクル
	// =======================================================================
	
	// Awake
	void Awake()
	{
		// NetworkViewは必ず削除しておく
		NetworkView networkView = GetComponent<NetworkView>();
		if( networkView != null )
		{
			Destroy( networkView );
		}
	}
	
	// リセット
	public void Reset()
	{
		// Clearing the cache makes the next getter call look the component up again with
		// GetComponent.
		m_NetworkViewImpl = null;
	}
	
	// 終了
	protected virtual void OnDestroy()
	{
		// 確率次第ではOnDestroyがゲーム終了後に呼ばれてくることがあるので
		// CMonoSingleton<CNetworkManager>.Instance が破棄されていた場合はそのまま処理を返す
		if(CMonoSingleton<CNetworkManager>.IsAppQuitted)
		{
			return;
		}
		
		switch(CNetworkManager.Instance.Subsystem)
		{
			case CNetworkManager.ESubsystem.Photon:{
						// 所有権がないなら無条件で戻る
						if(!isMine){
							return;
						}
						
						// 関連するRPCを削除
						PhotonNetwork.RemoveRPCs( GetPhotonView );
					break;
					}
					
			case CNetworkManager.ESubsystem.Legacy:{
					// Legacy RPC removal runs regardless of ownership, unlike the Photon branch,
					// which requires isMine.
					UnityEngine.Network.RemoveRPCs( GetNetworkView.viewID );
					break;
					}
		}
	}
	
	// MonoBehaviorを継承しているもののみ対象
	protected Behaviour m_NetworkViewImpl = null;	// NetworkView本体
	/// <summary>
	/// Read by isSceneView whenever Photon's own flag is not used.
	/// </summary>
	public bool m_bIsSceneObject = false;			// シーンオブジェクトかどうか
}
