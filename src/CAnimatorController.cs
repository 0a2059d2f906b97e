/*
 * Wraps the Animator on the same object. It keeps a per-layer snapshot of state, clip and
 * transition info, and compares each new snapshot with the previous one to raise transition-end,
 * state-change and transition-begin callbacks. It also computes scaled root motion and applies it
 * to the transform itself. CheckAnimator does this work; OnAnimatorMove calls it and then raises
 * m_OnAnimatorMoveEvent. The Animator* methods set parameters and play or cross-fade states
 * locally, send the same call as an RPC, or both, and each RPC_ handler repeats the call on the
 * receiving side.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Animator))]
public class CAnimatorController : CMonoBehaviour
{
	protected override void Awake()
	{
		UseNetwork = true; // 강제로 UseNetwork를 True로 설정한다 (컴포넌트가 추가될 시점에는 모델이 세팅된 후일것이므로 무방)

		base.Awake();

        // Scales of one pass root motion through unchanged, and the zero deltas cover any read
        // before the first CheckAnimator.
        m_vRootPosScale  = Vector3.one;
        m_vRootRotScale  = Vector3.one;
        m_vRootPosDelta  = Vector3.zero;
        m_qRootRotDelta  = Quaternion.identity;

        // create layer info instance
        m_Animator      = GetComponent<Animator>();

        // Takes an initial snapshot of every layer so the first CheckAnimator compares against
        // real values. Without it, the default previous state would differ from the real state and
        // raise a spurious state-change callback.
        List<CLayerInfo> vInfos = new List<CLayerInfo>();
        for (int i = 0; i < m_Animator.layerCount; i++)
        {
        	CLayerInfo info                     = new CLayerInfo();
        	info.m_LayerIndex                   = i;
        	info.m_Name                         = m_Animator.GetLayerName(i);
        	info.m_CurrentStateInfo             = m_Animator.GetCurrentAnimatorStateInfo(i);
        	info.m_aCurrentClipInfos            = m_Animator.GetCurrentAnimatorClipInfo(i);
        	info.m_IsInTransition               = m_Animator.IsInTransition(i);
        	info.m_TransitionInfo               = m_Animator.GetAnimatorTransitionInfo(i);
        	info.m_NextStateInfo                = m_Animator.GetNextAnimatorStateInfo(i);

        	// Callbacks start empty; owners set them through GetLayerInfo and the ILayerInfo
        	// setters.
        	info.m_OnTransitionBegin            = null;
        	info.m_OnTransitionEnd              = null;
        	info.m_OnStateChange                = null;

        	vInfos.Add(info);
        }
        m_aLayerInfos = vInfos.ToArray();

        // 루트 모션 끄기
        m_Animator.applyRootMotion = false;
	}

    public Animator AnimatorRef
    {
    	get { return m_Animator; }
    }

    /// <summary>
    /// Per-axis multipliers for the root position delta: zero turns it off and one passes it
    /// through unchanged.
    /// </summary>
    public Vector3 RootPositionScale
    {
        get { return m_vRootPosScale; }
        set { m_vRootPosScale = value; }
    }

    /// <summary>
    /// Per-axis multipliers applied to the signed Euler angles of the root rotation delta, with the
    /// same zero and one rules.
    /// </summary>
    public Vector3 RootRotationScale
    {
        get { return m_vRootRotScale; }
        set { m_vRootRotScale = value; }
    }

    /// <summary>
    /// Last delta computed by CheckAnimator, after scaling. It is updated even when
    /// IsApplyRootPosition is false, so other code can apply it.
    /// </summary>
    public Vector3 RootPositionDelta
    {
    	get { return m_vRootPosDelta; }
    }

    public Quaternion RootRotationDelta
    {
    	get { return m_qRootRotDelta; }
    }

    /// <summary>
    /// When true, CheckAnimator adds the scaled position delta to transform.localPosition.
    /// </summary>
    [SerializeField]
    protected bool  m_bApplyRootPos;
    public bool IsApplyRootPosition
    {
        get { return m_bApplyRootPos; }
        set { m_bApplyRootPos = value; }
    }

    /// <summary>
    /// When true, CheckAnimator multiplies the scaled rotation delta into transform.rotation.
    /// </summary>
    [SerializeField]
    protected bool  m_bApplyRootRot;
    public bool IsApplyRootRotation
    {
        get { return m_bApplyRootRot; }
        set { m_bApplyRootRot = value; }
    }

	/// <summary>
	/// Defining this callback hands root motion to script in Unity. The layer update runs first, so
	/// m_OnAnimatorMoveEvent subscribers see this frame's snapshot and root deltas.
	/// </summary>
	protected virtual void OnAnimatorMove()
    {
        CheckAnimator();

        if (m_OnAnimatorMoveEvent != null)
        {
            m_OnAnimatorMoveEvent();
        }
    }

    public delegate void OnAnimatorMoveEvent();
    protected event OnAnimatorMoveEvent m_OnAnimatorMoveEvent;

    /// <summary>
    /// With i_bDisableCallback true, snapshots are refreshed without raising any per-layer
    /// callback, so changes seen in that call are not reported later either.
    /// </summary>
    public virtual void CheckAnimator(bool i_bDisableCallback = false)
    {
        // 한 프레임 안에서 여러번 체크하는 것은 의미가 없다
        if (m_LastCheckTime == Time.time)
            return;

        m_LastCheckTime = Time.time;

        // update layer information
        for (int i = 0; i < m_aLayerInfos.Length; i++)
        {
            CLayerInfo info                 = m_aLayerInfos[i];
            // 백업
            AnimatorStateInfo prevState     = info.m_CurrentStateInfo;
            // The old values are copied before refreshing, so the comparisons below see the change
            // between two checks.
            bool prevTransition             = info.m_IsInTransition;
            AnimatorTransitionInfo prevTransitionInfo   = info.m_TransitionInfo;


            info.m_CurrentStateInfo             = m_Animator.GetCurrentAnimatorStateInfo(i);
            info.m_aCurrentClipInfos            = m_Animator.GetCurrentAnimatorClipInfo(i);
            info.m_IsInTransition               = m_Animator.IsInTransition(i);
            info.m_TransitionInfo               = m_Animator.GetAnimatorTransitionInfo(i);
            info.m_NextStateInfo                = m_Animator.GetNextAnimatorStateInfo(i);

            // Root motion below is still computed and applied when callbacks are skipped.
            if (i_bDisableCallback) continue;

            // For one layer, callbacks fire in this order: transition end, state change,
            // transition begin. Only changes of the in-transition flag are compared, so if one
            // transition ends and another starts between two checks, neither end nor begin is
            // raised.
            if (prevTransition == true && info.m_IsInTransition == false)
            {
                // transition end event
                OnTransitionEnd(info, ref prevTransitionInfo);
            }

            // A change in either the full path hash or the tag hash counts as a state change, and
            // the old state is passed to the handler by ref.
            if (prevState.fullPathHash != info.m_CurrentStateInfo.fullPathHash
            || prevState.tagHash != info.m_CurrentStateInfo.tagHash)
            {
                // state change event
                OnStateChange(info, ref prevState);
            }

            if (prevTransition == false && info.m_IsInTransition == true)
            {
                // transition begin event
                OnTransitionBegin(info);
            }
        }

        // 루트 모션
        if (m_Animator.applyRootMotion == false)
        {
            // scale 값에 따라 결과 계산
            if (m_vRootRotScale != Vector3.zero)
            {
                // This whole block runs only while applyRootMotion is false, as Awake sets it. If
                // it is turned on elsewhere, no delta is computed or applied here.
                m_qRootRotDelta = m_Animator.deltaRotation;
                if (m_vRootRotScale != Vector3.one)
                {
                    // eulerAngles gives each axis as 0 to 360 degrees, so DeltaAngle first maps it
                    // to -180 to 180. For example, a yaw of 350 becomes -10 and with scale 0.5
                    // gives -5, where scaling 350 directly would give 175.
                    Vector3 euler       = m_qRootRotDelta.eulerAngles;
                    euler.x             = Mathf.DeltaAngle(0f, euler.x) * m_vRootRotScale.x;
                    euler.y             = Mathf.DeltaAngle(0f, euler.y) * m_vRootRotScale.y;
                    euler.z             = Mathf.DeltaAngle(0f, euler.z) * m_vRootRotScale.z;

                    m_qRootRotDelta     = Quaternion.Euler(euler);
                }
            }
            else
            {
                // A zero scale gives no rotation at all without reading the Animator.
                m_qRootRotDelta     = Quaternion.identity;
            }

            if (m_vRootPosScale != Vector3.zero)
            {
                m_vRootPosDelta = m_Animator.deltaPosition;
                if (m_vRootPosScale != Vector3.one)
                {
                    // Each axis is scaled on its own; for example, delta (0.2, 0, 0.4) with scale
                    // (1, 0, 0.5) gives (0.2, 0, 0.2).
                    m_vRootPosDelta.x   *= m_vRootPosScale.x;
                    m_vRootPosDelta.y   *= m_vRootPosScale.y;
                    m_vRootPosDelta.z   *= m_vRootPosScale.z;
                }
            }
            else
            {
                m_vRootPosDelta = Vector3.zero;
            }

            // apply values
            if (m_bApplyRootRot)    transform.rotation              *= m_qRootRotDelta;
            // The rotation is multiplied on the right, so it turns about the object's own axes,
            // while the position delta is added to localPosition.
            if (m_bApplyRootPos)    transform.localPosition         += m_vRootPosDelta;
        }
    }

    // transition 시작될 때 호출
    protected virtual void OnTransitionBegin(CLayerInfo i_Info)
    {
        // Each per-layer handler is one assignable delegate; subclasses can also override these
        // three hooks and react without it.
        if (i_Info.m_OnTransitionBegin != null)
            i_Info.m_OnTransitionBegin(m_Animator);
    }

    // transition 종료 되었을 때 호출
    protected virtual void OnTransitionEnd(CLayerInfo i_Info, ref AnimatorTransitionInfo i_EndTransitionInfo)
    {
        if (i_Info.m_OnTransitionEnd != null)
            i_Info.m_OnTransitionEnd(m_Animator, i_Info, ref i_EndTransitionInfo);
    }

    // state 변경됐을 때 호출
    protected virtual void OnStateChange(CLayerInfo i_Info, ref AnimatorStateInfo i_PrevStateInfo)
    {
        if (i_Info.m_OnStateChange != null)
            i_Info.m_OnStateChange(m_Animator, i_Info, ref i_PrevStateInfo);
    }

	/// <summary>
	/// Read-only view of a layer snapshot handed out by GetLayerInfo. The callbacks are write-only,
	/// and assigning one replaces the previous handler.
	/// </summary>
	public interface ILayerInfo
    {
        int LayerIndex { get; }
        string Name { get; }
        AnimatorStateInfo CurrentStateInfo { get; }
        AnimatorClipInfo[] CurrentClipInfos { get; }
        bool IsInTransition { get; }
        AnimatorTransitionInfo TransitionInfo { get; }
        AnimatorStateInfo NextStateInfo { get; }

        OnTransitionBeginDelegate OnTransitionBegin { set; }
        OnTransitionEndDelegate OnTransitionEnd { set; }
        OnStateChangeDelegate OnStateChange { set; }
    }

    /// <summary>
    /// Fields are public so CAnimatorController can refresh them in place on each check; outside
    /// code sees only the ILayerInfo view.
    /// </summary>
    protected class CLayerInfo : ILayerInfo
    {
        public int LayerIndex { get { return m_LayerIndex; } }
        public string Name { get { return m_Name; } }
        public AnimatorStateInfo CurrentStateInfo { get { return m_CurrentStateInfo; } }
        public AnimatorClipInfo[] CurrentClipInfos { get { return m_aCurrentClipInfos; } }
        public bool IsInTransition { get { return m_IsInTransition; } }
        public AnimatorTransitionInfo TransitionInfo { get { return m_TransitionInfo; } }
        public AnimatorStateInfo NextStateInfo { get { return m_NextStateInfo; } }

        public OnTransitionBeginDelegate OnTransitionBegin { set { m_OnTransitionBegin = value; } }
        public OnTransitionEndDelegate OnTransitionEnd { set { m_OnTransitionEnd = value; } }
        public OnStateChangeDelegate OnStateChange { set { m_OnStateChange = value; } }

        public int m_LayerIndex;
        public string m_Name;
        public AnimatorStateInfo m_CurrentStateInfo;
        public AnimatorClipInfo[] m_aCurrentClipInfos;
        public bool m_IsInTransition;
        public AnimatorTransitionInfo m_TransitionInfo;
        public AnimatorStateInfo m_NextStateInfo;

        public OnTransitionBeginDelegate m_OnTransitionBegin;
        public OnTransitionEndDelegate m_OnTransitionEnd;
        public OnStateChangeDelegate m_OnStateChange;
    }

    public delegate void OnTransitionBeginDelegate(Animator i_Animator);

    public delegate void OnStateChangeDelegate(
    	Animator                i_Animator,
    	ILayerInfo              i_Info,
    	ref AnimatorStateInfo   i_PrevStateInfo
    );

    public delegate void OnTransitionEndDelegate(
    	Animator                  i_Animator,
    	ILayerInfo                i_Info,
    	ref AnimatorTransitionInfo i_EndTransitionInfo
    );

    /// <summary>
    /// Returns null for an index outside 0 to layerCount - 1 instead of throwing.
    /// </summary>
    public ILayerInfo GetLayerInfo(int i_Layer)
    {
    	if (i_Layer < 0 || m_aLayerInfos.Length <= i_Layer)
    		return null;

    	return m_aLayerInfos[i_Layer];
    }

    /// <summary>
    /// The local call and the RPC are decided separately, so one target can trigger both.
    /// ENetTargets.Local never sends an RPC, and an RPC is sent only when NetworkID is not -1. The
    /// RPC name string must match the handler method name.
    /// </summary>
    public void AnimatorCrossFade(ENetTargets i_eNetTargets, int i_StateFullPathHash, float i_TransitionDuration, int i_Layer = -1, float i_NormalizedTime = float.NegativeInfinity)
    {
        if (CNetworkManager.IsLocalTarget(i_eNetTargets) && m_Animator != null)
        {
            // 로컬 처리
            m_Animator.CrossFade(i_StateFullPathHash, i_TransitionDuration, i_Layer, i_NormalizedTime);
        }

        if (NetworkID != -1 && i_eNetTargets != ENetTargets.Local)
        {
            // RPC
            NetworkView.RPC("RPC_AnimatorCrossFade", i_eNetTargets, true,
             i_StateFullPathHash, i_TransitionDuration, i_Layer, i_NormalizedTime);
        }
    }

    /// <summary>
    /// Receiving side: repeats the cross-fade with the sender's arguments, including a default
    /// layer or time the caller left unchanged.
    /// </summary>
    [PunRPC, RPC]
    protected void RPC_AnimatorCrossFade(int i_StateFullPathHash, float i_TransitionDuration, int i_Layer, float i_NormalizedTime)
    {
        if (m_Animator == null) return;

        m_Animator.CrossFade(i_StateFullPathHash, i_TransitionDuration, i_Layer, i_NormalizedTime);
    }

    /// <summary>
    /// Same local-then-RPC pattern as AnimatorCrossFade, with Play instead of CrossFade.
    /// </summary>
    public void AnimatorPlay(ENetTargets i_eNetTargets, int i_StateFullPathHash, int i_Layer = -1, float i_NormalizedTime = float.NegativeInfinity)
    {
        if (CNetworkManager.IsLocalTarget(i_eNetTargets) && m_Animator != null)
        {
            // 로컬 처리
            m_Animator.Play(i_StateFullPathHash, i_Layer, i_NormalizedTime);
        }

        if (NetworkID != -1 && i_eNetTargets != ENetTargets.Local)
        {
            // RPC
            NetworkView.RPC("RPC_AnimatorPlay", i_eNetTargets, true,
             i_StateFullPathHash, i_Layer, i_NormalizedTime);
        }
    }

    [PunRPC, RPC]
    protected void RPC_AnimatorPlay(int i_StateFullPathHash, int i_Layer, float i_NormalizedTime)
    {
        if (m_Animator == null) return;

        m_Animator.Play(i_StateFullPathHash, i_Layer, i_NormalizedTime);
    }

    /// <summary>
    /// Same pattern; parameters are addressed by integer id, such as one from
    /// Animator.StringToHash.
    /// </summary>
    public void AnimatorSetTrigger(ENetTargets i_eNetTargets, int i_ParamId)
    {
        if (CNetworkManager.IsLocalTarget(i_eNetTargets) && m_Animator != null)
        {
            // 로컬 처리
            m_Animator.SetTrigger(i_ParamId);
        }

        if (NetworkID != -1 && i_eNetTargets != ENetTargets.Local)
        {
            // RPC
            NetworkView.RPC("RPC_AnimatorSetTrigger", i_eNetTargets, true,
             i_ParamId);
        }
    }

    [PunRPC, RPC]
    protected void RPC_AnimatorSetTrigger(int i_ParamId)
    {
        if (m_Animator == null) return;

        m_Animator.SetTrigger(i_ParamId);
    }


    public void AnimatorSetBool(ENetTargets i_eNetTargets, int i_ParamId, bool i_bValue)
    {
        if (CNetworkManager.IsLocalTarget(i_eNetTargets) && m_Animator != null)
        {
            // 로컬 처리
            m_Animator.SetBool(i_ParamId, i_bValue);
        }

        if (NetworkID != -1 && i_eNetTargets != ENetTargets.Local)
        {
            // RPC
            NetworkView.RPC("RPC_AnimatorSetBool", i_eNetTargets, true,
             i_ParamId, i_bValue);
        }
    }

    [PunRPC, RPC]
    protected void RPC_AnimatorSetBool(int i_ParamId, bool i_bValue)
    {
        if (m_Animator == null) return;

        m_Animator.SetBool(i_ParamId, i_bValue);
    }

    /// <summary>
    /// The animation name depends on the weapon type, and GrenadeLauncher gets its own name. The
    /// clip plays on layer index 8 from normalized time 0, restarting even if it is already
    /// playing. The RPC sends the weapon type, not the name, so RPC_playHurtAnimation repeats the
    /// same choice and the two must be kept alike.
    /// </summary>
    public void PlayHurtAnimation(ENetTargets i_eNetTargets, EWeaponType weaponType)
    {
        string hurtAnimationName = GameDef.hurtAnimationName;
        if (weaponType == EWeaponType.GrenadeLauncher)
        {
            hurtAnimationName = GameDef.hurtByRocketLauncherAnimationName;
        }
        if (CNetworkManager.IsLocalTarget(i_eNetTargets) && m_Animator != null)
        {
            // 로컬 처리
            m_Animator.Play(hurtAnimationName, 8, 0f);
        }
        if (NetworkID != -1 && i_eNetTargets != ENetTargets.Local)
        {
            NetworkView.RPC("RPC_playHurtAnimation", i_eNetTargets, true,weaponType);
        }
    }

    [PunRPC, RPC]
    protected void RPC_playHurtAnimation(EWeaponType weaponType)
    {
        if (m_Animator == null) return;

        string hurtAnimationName = GameDef.hurtAnimationName;
        if (weaponType == EWeaponType.GrenadeLauncher)
        {
            hurtAnimationName = GameDef.hurtByRocketLauncherAnimationName;
        }
        m_Animator.Play(hurtAnimationName, 8, 0f);
    }

    /// <summary>
    /// Same pattern for integer parameters.
    /// </summary>
    public void AnimatorSetInteger(ENetTargets i_eNetTargets, int i_ParamId, int i_Value)
    {
        if (CNetworkManager.IsLocalTarget(i_eNetTargets) && m_Animator != null)
        {
            // 로컬 처리
            m_Animator.SetInteger(i_ParamId, i_Value);
        }

        if (NetworkID != -1 && i_eNetTargets != ENetTargets.Local)
        {
            // RPC
            NetworkView.RPC("RPC_AnimatorSetInteger", i_eNetTargets, true,
             i_ParamId, i_Value);
        }
    }

    [PunRPC, RPC]
    protected void RPC_AnimatorSetInteger(int i_ParamId, int i_Value)
    {
        if (m_Animator == null) return;

        m_Animator.SetInteger(i_ParamId, i_Value);
    }

    /// <summary>
    /// Same pattern for float parameters.
    /// </summary>
    public void AnimatorSetFloat(ENetTargets i_eNetTargets, int i_ParamId, float i_Value)
    {
        if (CNetworkManager.IsLocalTarget(i_eNetTargets) && m_Animator != null)
        {
            // 로컬 처리
            m_Animator.SetFloat(i_ParamId, i_Value);
        }

        if (NetworkID != -1 && i_eNetTargets != ENetTargets.Local)
        {
            // RPC
            NetworkView.RPC("RPC_AnimatorSetFloat", i_eNetTargets, true,
             i_ParamId, i_Value);
        }
    }

    [PunRPC, RPC]
    protected void RPC_AnimatorSetFloat(int i_ParamId, float i_Value)
    {
        if (m_Animator == null) return;

        m_Animator.SetFloat(i_ParamId, i_Value);
    }

    /// <summary>
    /// Layer weight changes go out the same way, so receivers blend the same layer.
    /// </summary>
    public void AnimatorSetLayerWeight(ENetTargets i_eNetTargets, int i_LayerIndex, float i_Weight)
    {
        if (CNetworkManager.IsLocalTarget(i_eNetTargets) && m_Animator != null)
        {
            // 로컬 처리
            m_Animator.SetLayerWeight(i_LayerIndex, i_Weight);
        }

        if (NetworkID != -1 && i_eNetTargets != ENetTargets.Local)
        {
            // RPC
            NetworkView.RPC("RPC_AnimatorSetLayerWeight", i_eNetTargets, true,
             i_LayerIndex, i_Weight);
        }
    }

    [PunRPC, RPC]
    protected void RPC_AnimatorSetLayerWeight(int i_LayerIndex, float i_Weight)
    {
        if (m_Animator == null) return;

        m_Animator.SetLayerWeight(i_LayerIndex, i_Weight);
    }

	protected Animator          m_Animator;
	protected CLayerInfo[]      m_aLayerInfos;
    /// <summary>
    /// Time.time of the last CheckAnimator run, used to skip further runs with the same time value.
    /// </summary>
    protected float             m_LastCheckTime;
    protected Vector3           m_vRootPosScale;
    protected Vector3           m_vRootRotScale;
    /// <summary>
    /// Results of the last root-motion computation, exposed by RootPositionDelta and
    /// RootRotationDelta.
    /// </summary>
    protected Vector3           m_vRootPosDelta;
    protected Quaternion        m_qRootRotDelta;
}
