/*
 * Links a controller to one APawn and drives the controller as a state machine of coroutines.
 * Possess detaches the pawn from any previous controller, links both sides and then calls
 * OnPossess. StartStateCoroutine only records the requested enumerator, and Update swaps it in on
 * a later frame after stopping the running one. A stopped state is kept so that
 * ResumeStateCoroutine can queue it again. The remaining pawn, match, damage, action and chat
 * hooks are empty virtuals for derived controllers.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(APawn))]
public abstract class APawnController : CMonoBehaviour 
{
	// #### メンバ変数 #### 
	APawn				m_Pawn = null;

	// #### プロパティー ####

	// ゲームインフォの取得.
	public CGameInfoBase GameInfoBase
	{
		get { return CGameInfoBase.Current; }
	}

	// このコントローラーが操作するポーンの取得.
	public APawn Pawn
	{
		get
		{
			if(null == m_Pawn)
			{
				m_Pawn = GetComponentInChildren<APawn>();
			}
			return m_Pawn;
		}
	}

	public CPawnReplicationInfo PRI
	{
			get
			{
				if(null != Pawn)
				{
					return Pawn.PRI;
				}
				return null;
			}
	}

	// 所属チームIDの取得.
	public int TeamId
	{
		get
		{
			if(null != Pawn)
			{
				return Pawn.TeamId;
			}
			// -1 stands for no team when no pawn is attached.
			return -1;
		}
	}

	// 敵対するチームのチームID.
	public int EnemyTeamID
	{
		get
		{
			if(null != Pawn)
			{
				return Pawn.EnemyTeamID;
			}

			return -1;
		}
	}

	public int TeamPlayerIndex
	{
		  get
			{
				if(null != Pawn && null != Pawn.PRI)
				{
					return Pawn.PRI.PRD.TeamPlayerIndex;
				}
				return 0;
			}
	}

	public string StateName
	{
			get
			{
				// The pending state is named in preference to the running one. For a ToString of
				// "Ctrl+<Idle>d__5", the text between the first '<' and the first '>' gives
				// "Idle". Without both brackets, the whole string is returned.
				string stateName = string.Empty;
				if(null != m_NextStateCoroutine)
				{	// 最終ステート.
					stateName = m_NextStateCoroutine.ToString();
				}
				else if(null != m_CurrentStateCoroutine)
				{	// 現在ステート.
					stateName = m_CurrentStateCoroutine.ToString();
				}
				else
				{	// ステートが無い.
					return string.Empty;
				}

				int iClassNameStart		= stateName.IndexOf('<');
				int iClassNameEnd		= stateName.IndexOf('>');
				if(0 <= iClassNameStart && 0 <= iClassNameEnd)
				{	// 目的のクラス名を持っていたので加工して返す.
					return stateName.Substring(iClassNameStart + 1, iClassNameEnd - (iClassNameStart + 1));
				}

				// 目的のクラス名が無いので無加工で返す.
				return stateName;
			}
	}



	// 操作先Pawnへスポーン可能か.
	public virtual bool CanSpawnFrom(CSpawnPoint i_Point)
	{
		// スポーン地点が無効な場合.
		if(null == i_Point)
		{
			return false;
		}

		// スポーン地点が使用済みの場合.
		if(i_Point.IsUsed)
		{
			return false;
		}

		// スポーン地点が所属チームと違う場合.
		if(0 <= i_Point.TeamId && i_Point.TeamId != TeamId)
		{
			return false;
		}

		// 可能.
		return true;
	}


	// 操作対象決定.
	// --> 遷移に行った側は元々いた側の処理.
	// --> 遷移された側は遷移された側の処理.
	public virtual void Possess(APawn i_Pawn)
	{
		// 対象が不正な場合.
		if(null == i_Pawn)
		{
			return;
		}

		// 遷移先が操作者を持っている場合.
		if(null != i_Pawn.PawnController)
		{	// 遷移先のポーンが持っている現在の操作者から離れさせる.
			// The old controller clears its own reference through UnPossess before this one takes
			// the pawn.
			i_Pawn.PawnController.UnPossess();
		}

		// 遷移先がコントローラーが指定された.
		i_Pawn.PossessedBy(this);

		// 操作対象を保持.
		m_Pawn = i_Pawn;

		// 遷移出来た場合に実行.
		OnPossess(i_Pawn);
	}


	// ポーンに乗り移られた時の処理. --> 派生クラスで定義.
	protected virtual void OnPossess(APawn i_Pawn)
	{
		OnSetPawnTeamId(-1);
	}

	// 操作對象解除.
	// --> 遷移に行った側は元々いた側の処理.
	// --> 遷移された側は遷移された側の処理.
	public virtual void UnPossess()
	{
		// 操作できなくなった時の処理.
		OnUnPossess();

		// 現在ポーンがいる場合.
		if(null != m_Pawn)
		{
			// OnUnPossess has already run while m_Pawn was still set, so overrides can still reach
			// the pawn before it is released.
			m_Pawn.UnPossessed();
			m_Pawn = null;
		}
	}

	// ポーンから引き剥がされた時の処理. --> 派生クラスで定義.
	protected virtual void OnUnPossess()
	{
	}

	// 遷移対象のチームIDが変わった時の処理.
	public virtual void OnSetPawnTeamId(int i_OldTeamId)
	{
	}

	// 遷移対象Pawn情報の探索状態が変わった時の処理.
	public virtual void OnSetDiscoveryState(bool isDiscovery)
	{

	}

	// 遷移対象Pawnの再生成.
	// --> 派生クラス側で状態をリセットし生成を行わせる.
	public virtual void Restart()
	{
		m_Pawn.NetSync_Restart();
	}


	// 試合開始時の処理.
	public virtual void OnMatchStart()
	{ 
	}

	// 試合終了時の処理.
	public virtual void OnMatchEnd()
	{ 
	}


	// 被攻撃時のリアクション.
	public virtual void OnPawnTakeDamage(ref SDamageInfo i_Info)
	{
	}

	// ダウン時のリアクション.
	public virtual void OnPawnDowned(ref SDamageInfo i_Info)
	{
	}

	// 死亡時のリアクション.
	public virtual void OnPawnDie(ref SDamageInfo i_Info)
	{
	}

	// アクション関係の通知.
	public virtual void OnPawnActionStarted(int i_NewActionId, int i_PrevActionId)
	{
	}
	public virtual void OnPawnActionEnded(int i_EndActionId, int i_NextAction)
	{
	}


	// 次の処理コルーチンの設定.
	public virtual void StartStateCoroutine(System.Collections.IEnumerator i_NewStateCoroutine)
	{
		// 遷移先の設定.
		m_NextStateCoroutine = i_NewStateCoroutine;

		// 遷移先が設定されていない場合.
		if(null == m_NextStateCoroutine)
		{	// 現在のステート処理を停止.
			// A null request also stops the running state at once, without waiting for Update.
			StopStateCoroutine();
		}
	}

	// 停止中の処理コルーチンを中断.
	// --> 次ステートリセット時にこのステートで続きから動作させるため保存しておく.
	public virtual void StopStateCoroutine()
	{
		// 実行中のステートコルーチンが存在する場合.
		if(null != m_CurrentStateCoroutine)
		{
			StopCoroutine(m_CurrentStateCoroutine);

			// 中断したステートの処理を再開出来るように保存しておく.
			m_PrevStateCoroutine = m_CurrentStateCoroutine;
			// 実行中だったステート情報は破棄する.
			m_CurrentStateCoroutine = null;
		}
	}

	// 中断したステートの処理を再開出来るように設定
	// --> 設定できたらtrue / できなかったらfalse.
	public bool ResumeStateCoroutine()
	{	// 中断されたステートが無い.
		if(null == m_PrevStateCoroutine)
		{
			return false;
		}

		// 中断したステートの処理を再開出来るように設定する.
		m_NextStateCoroutine = m_PrevStateCoroutine;
		// 再開したため中断ステート情報を破棄しておく.
		m_PrevStateCoroutine = null;

		return true;
	}


	// チャットコメント受信時の処理.
	// --> textのみよう.
	public virtual void OnReceivedChatMessage(IPawnReplicationData i_SendFromPRD, string i_Message)
	{
	}

	// チャットコメント受信時の処理.
	// --> 定形文.
	public virtual void OnReceivedChatMessage(IPawnReplicationData i_SendFromPRD, IChatMessageDef i_MsgDef)
	{
	}

	// #### 内部処理 #### 

	// 初期化.
	protected override void Awake()
	{
		base.Awake();
	}

	protected virtual void Start()
	{
		// 指定Pawnがある場合は操作する.
		APawn	pawn = GetComponent<APawn>();
		if(null != pawn)
		{
			Possess(pawn);
		}

		// 指定Pawnがいなくても生成は行う.
		Restart();
	}

	// 更新.
	protected virtual void Update()
	{
		// 次ステート情報がある場合.
		if(null != m_NextStateCoroutine)
		{
			// 次ステート情報が実行中ステートと違う場合.
			if(m_NextStateCoroutine != m_CurrentStateCoroutine)
			{
				// 実行中ステートが動いてる可能性があるので一旦停止させておく.
				StopStateCoroutine();

				// 次ステート情報を実行中ステート情報に設定.
				m_CurrentStateCoroutine = m_NextStateCoroutine;
				// The StopStateCoroutine call above moved the replaced state into
				// m_PrevStateCoroutine, so every switch leaves the old state resumable.
				m_NextStateCoroutine = null;

				// 実行中ステートの処理を開始させる.
				StartCoroutine(m_CurrentStateCoroutine);
			} else {
				// Requesting the state that is already running only clears the request, so the
				// same coroutine is not started twice.
				m_NextStateCoroutine = null;
			}
		}
	}


	// ### メンバ変数 ###
	private IEnumerator m_PrevStateCoroutine	= null;
	private IEnumerator m_NextStateCoroutine		= null;
	private IEnumerator m_CurrentStateCoroutine	= null;
}
