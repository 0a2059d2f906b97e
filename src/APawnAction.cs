/*
 * Base for one action component of a pawn. It stores an integer action id, which NameToId derives
 * from the action name with Animator.StringToHash, and it finds its pawn lazily. Its checks for
 * chaining and overriding refuse by default, while CanDoAction allows. A derived action supplies
 * the network start call and its own coroutine. StartActionCoroutine runs that coroutine and
 * StopActionCoroutine cancels it through the stored handle.
 */
using UnityEngine;

public abstract partial class APawnAction : CMonoBehaviour
{
	int		m_ActionId;
	APawn	m_Pawn;
	/// <summary>
	/// Handle of the running action coroutine. It is null when none was started or after
	/// StopActionCoroutine, so a second stop does nothing.
	/// </summary>
	Coroutine m_ActionCoroutine = null;

	public int ActionId
	{
		get { return m_ActionId; }
	}

	public APawn Pawn
	{
		get
		{
			if(null == m_Pawn)
			{
				// Falls back to the APawn on the same GameObject when InitAction has not supplied
				// one.
				m_Pawn = GetComponent<APawn>();
			}
			return m_Pawn;
		}
	}

	public virtual bool CanTakeDamage
	{
		get { return true; }
	}


	// アクション開始をRPCを利用して送信 --> 派生クラスで定義.
	public abstract bool CallActionStartRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, bool i_bForceStart, int i_PrevActionId, IStartParams i_Params);


	// アクション名からID生成.
	public static int NameToId(string i_ActionName)
	{
		return Animator.StringToHash(i_ActionName);
	}


	// 生成.
	public virtual void InitAction(int i_ActionId, APawn i_Pawn)
	{
		m_ActionId = i_ActionId;
		m_Pawn		= i_Pawn;
	}

	// 次のアクションにチェインすることはできるか.
	public virtual bool CanChainAction(int i_NextActionId)
	{
		// 今回有効にするのは相互チェインだけ. --> なし.
		return false;
	}

	// 次のアクションに変更することはできるか.
	public virtual bool CanOverrideActionWith(int i_NewActionId)
	{
		// 別アクションの場合は変更不可.
		return false;
	}

	// 現在のアクションを変更することはできるか.
	public virtual bool CanOverrideAction(int i_CurrentActionId)
	{
		// 別アクションの場合は変更不可.
		return false;
	}


	// アクションを行える状況か. --> 派生クラスで定義.
	public virtual bool CanDoAction(bool i_bImmediate)
	{
		return true;
	}

	// アクション開始時処理.
	public virtual void ActionStarted(int i_PrevActionId, IStartParams i_Params)
	{
	}

	// アクション終了時処理.
	public virtual void ActionEnded(int i_NextActionId)
	{
	}


	// アクションコルーチンの開始.
	public void StartActionCoroutine()
	{
		m_ActionCoroutine = StartCoroutine(ActionCoroutine());
	}

	// アクションコルーチンの強制終了.
	public void StopActionCoroutine()
	{
		if(null != m_ActionCoroutine)
		{
			StopCoroutine(m_ActionCoroutine);
			m_ActionCoroutine = null;
		}
	}


	// アクションコルーチン.
	protected virtual System.Collections.IEnumerator ActionCoroutine()
	{
		yield break;
	}


	// 毎フレーム更新.
	public virtual void UpdateAction()
	{ 
	}

	// アクション用通知が来た時.
	public virtual void OnReceiveNotice(INoticeParams i_Params)
	{ 
	}

	// アクション用通知をRPCを利用して送信　--> 派生クラスで通知定義を行った場合はそちらを使う.
	public virtual bool CallActionNoticeRPC(ENetTargets i_eTargets, bool i_bExcludeLocal, int i_ActionId, INoticeParams i_Params)
	{
		return true;
	}


	// #### MonoBehavior Messages ####

	protected override void Awake()
	{
		// Set before base.Awake, so the flag already holds when the base class runs its own Awake.
		UseNetwork = true;
		base.Awake();
	}
}
