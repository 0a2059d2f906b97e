/*
 * Shows one chat choice: SetParams fills the label from a message definition, or greys the column
 * and labels it "Empty" when given null. Close(true) on a filled column runs the decide callback
 * and enters PlayDecide, where Update counts m_PlayTime down by frame time and then closes the
 * column.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CChatColumn : MonoBehaviour
{
	public RectTransform m_RootRT;
	public GameObject m_BaseObj;

	public Text m_Text;

	public enum EState
	{
		Close,
		Open,
		PlayDecide,
	}

	[NonSerialized]
	public EState m_State;
	[NonSerialized]
	public float m_PlayTime;
	[NonSerialized]
	public Action<IChatMessageDef> m_OnDecideAction;
	[NonSerialized]
	public IChatMessageDef m_MsgDef;

	public void Start()
	{
	}
	private void SetGray(bool isGray = true)
	{
		// Every child Image shares the grayscale material; setting the material to null returns
		// each Image to Unity's default UI material.
		if (isGray)
		{
			// 회색.
			Image[] ImageList = GetComponentsInChildren<Image>();
			foreach (var image in ImageList)
			{
				image.material = CMonoSingleton<UIIngameResources>.Instance.GrayScaleMaterial;
			}
		}
		else
		{
			// 회색를 제거.
			Image[] ImageList = GetComponentsInChildren<Image>();
			foreach (var image in ImageList)
			{
				image.material = null;
			}
		}
	}
	public void Update()
	{
		if (m_State == EState.PlayDecide)
		{
			if (m_PlayTime > 0.0f)
			{
				m_PlayTime -= Time.deltaTime;
				return;
			}

			// Passing false skips the callback branch, so the column goes straight to Close and
			// m_PlayTime resets to zero.
			Close(false);
			return;
		}
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>연다</summary>
	public void Open()
	{
		m_State = EState.Open;

		// 루트를 활성화한다.
		m_RootRT.gameObject.SetActive(true);

		// 포커스 되어 있지 않은 상태로 시작한다.
		SetFocus(false);
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>닫는다</summary>
	public void Close(bool bDecide)
	{
		// An empty column has no m_MsgDef, so Close(true) on it never fires the callback and just
		// closes.
		if (bDecide && IsEnable())
		{
			// 선택 이벤트 액션 실행.
			if (m_OnDecideAction != null)
			{
				m_OnDecideAction(m_MsgDef);
			}

			// 닫기 연출을 실행한다.
			m_State = EState.PlayDecide;
			// m_PlayTime is left as it is, so if it is zero or less, the next Update closes the
			// column at once.
			return;
		}

		// 닫히는 상태로 한다.
		m_State = EState.Close;

		m_PlayTime = 0.0f;
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>포커싱 상태를 설정한다.</summary>
	public void SetFocus(bool bFocus)
	{
		if (!IsEnable())
		{
			return;
		}
	}

	//////////////////////////////////////////////////////////////////////////
	/// <summary>세팅</summary>
	public void SetParams(IChatMessageDef def, Action<IChatMessageDef> onDecideAction)
	{
		if (def != null)
		{
			SetGray(false);
			m_Text.text = def.Name;
			m_OnDecideAction = onDecideAction;
			m_MsgDef = def;
		}
		else
		{
			// A null definition also clears the callback, which keeps IsEnable false.
			SetGray(true);
			m_Text.text = "Empty";
			m_OnDecideAction = null;
			m_MsgDef = null;
		}
	}

	/// <summary>현재 제 역할을 수행할 수 있는지 알려준다.</summary>
	public bool IsEnable()
	{
		return m_MsgDef != null;
	}

	/// <summary>채팅에 대한 명령 선택 연출 중에 있는지 알려준다.</summary>
	public bool IsDecidePlaying()
	{
		return m_PlayTime > 0.0f;
	}
}
