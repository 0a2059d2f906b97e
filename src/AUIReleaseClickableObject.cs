using System.Collections.Generic;
using UnityEngine;

/// <summary>터치를 뗐을 때, 터치가 일어난 영역 내에 있으면 클릭 성공 판정을 하는 컴포넌트</summary>
public abstract class AUIReleaseClickableObject : AUIClickableObject
{
	[SerializeField]
	protected RectTransform m_ButtonRT;

	// -------------------------------------------------------------------
	/// <summary>상호작용 가능 상황인지 알려주는 메서드이다.</summary>
	public abstract bool GetHitState();
	// -------------------------------------------------------------------
	private Dictionary<int, CHitCheckWork> m_HitCheckWorks = new Dictionary<int, CHitCheckWork>();

	//////////////////////////////////////////////////////////////////////////
	/// <summary>해당 핑거 ID로 터치한 것이 이 오브젝트에 닿았는지 확인하는 메서드</summary>
	public bool CheckHitPanel(CInputManager.ITouchInfo i_Touch)
	{
		if (!GetHitState())
		{
			return false;
		}

		CHitCheckWork tmpHitCheckWork;
		// A finger with no entry yet, such as one before UpdateHitState has seen it, never counts
		// as a hit.
		if (!m_HitCheckWorks.TryGetValue(i_Touch.FingerId, out tmpHitCheckWork))
		{
			return false;
		}

		return tmpHitCheckWork.eHitState == EHitState.Success;
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>현 상태를 무효화하여 터치한 것이 이 오브젝트와 대응하지 않게 만드는 메서드이다.</summary>
	protected void InvalidateHitCheckWork()
	{
		// Entries are reference objects, so setting the state here changes the stored entry.
		foreach (var tmpPair in m_HitCheckWorks)
		{
			var tmpState = tmpPair.Value;
			tmpState.eHitState = EHitState.Fail;
		}
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>뗐을 때의 판정을 갱신하는 메서드</summary>
	public void UpdateHitState(CInputManager.ITouchInfo[] i_aTouchInfo)
	{
		// 처음으로 터치한 것들을 추가한다.
		foreach (CInputManager.ITouchInfo tmpTouchInfo in i_aTouchInfo)
		{
			CHitCheckWork tmpHitCheckWork;
			if (m_HitCheckWorks.TryGetValue(tmpTouchInfo.FingerId, out tmpHitCheckWork))
			{
				tmpHitCheckWork.tmpTouchInfo = tmpTouchInfo;
				continue;
			}

			tmpHitCheckWork = new CHitCheckWork();
			// Only a touch first seen in its Began phase can succeed; a finger that slid in from
			// elsewhere is recorded as Fail and stays so until it lifts.
			tmpHitCheckWork.eHitState = (tmpTouchInfo.eTouchPhase == TouchPhase.Began ? EHitState.Polling : EHitState.Fail);
			tmpHitCheckWork.tmpTouchInfo = tmpTouchInfo;

			m_HitCheckWorks.Add(tmpTouchInfo.FingerId, tmpHitCheckWork);
		}

		// 준비한 임시 처리만 하고 기존에 이미 준비해놓은 것이면 처리를 무시한다.
		{
			List<int> tmpRemoveKeys = new List<int>(8);
			foreach (KeyValuePair<int, CHitCheckWork> tmpPair in m_HitCheckWorks)
			{
				CHitCheckWork tmpWork = tmpPair.Value;
				CInputManager.ITouchInfo tmpTouchInfo = tmpWork.tmpTouchInfo;
				// Cleared on every pass so that next pass a null value marks a finger no longer in
				// the input array, meaning it has expired.
				tmpWork.tmpTouchInfo = null;

				// 대상 손가락 아이디로 준비된 클릭 처리가 없다.
				if (tmpTouchInfo == null)
				{ // 준비가 되어있고 만료가 됐다면 남아있는 상태 정보.
					tmpRemoveKeys.Add(tmpPair.Key);
					continue;
				}

				// 이미 클릭 성공으로 끝난 상태 정보.
				if (tmpWork.eHitState == EHitState.Success)
				{
					// A Success is reported for one frame only, between this update and the next,
					// then dropped so the finger can start over.
					tmpRemoveKeys.Add(tmpPair.Key);
					continue;
				}

				// 이미 클릭 실패 상태로 끝난 상태 정보.
				if (tmpWork.eHitState == EHitState.Fail)
				{
					// Fail entries are kept rather than removed, so a finger that left the rect
					// cannot succeed by coming back and lifting inside.
					continue;
				}

				// 객체가 클릭 불가능 상황이면 실패로 돌린다.
				if (!GetHitState())
				{ // 손가락이 바뀌어도 무시해야 할 상황이라 실패로.
					tmpWork.eHitState = EHitState.Fail;
					continue;
				}

				// 범위 밖이면 실패로.
				if (!CheckHitRectTransform(m_ButtonRT, tmpTouchInfo.Pos, true))
				{ // 손가락이 바뀌어도 범위가 바뀐 것이므로 실패로.
					tmpWork.eHitState = EHitState.Fail;
					continue;
				}

				// 범위 밖이 아니라면... 떼는지를 확인한다.
				if (tmpTouchInfo.eTouchPhase != TouchPhase.Ended)
				{
					// Still held inside the rect, so the entry keeps polling.
					continue;
				}

				tmpWork.eHitState = EHitState.Success;
			}

			// 만료된 것들 제거.
			foreach (int tmpRemoveKey in tmpRemoveKeys)
			{
				m_HitCheckWorks.Remove(tmpRemoveKey);
			}
		}
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
	}

	// ---------------------------------------------------------------
	private enum EHitState
	{
		Polling,
		Fail,
		Success,
	}

	private class CHitCheckWork
	{
		public EHitState eHitState;
		public CInputManager.ITouchInfo tmpTouchInfo;

		public CHitCheckWork()
		{
			this.eHitState = EHitState.Polling;
			this.tmpTouchInfo = null;
		}
	}
}
