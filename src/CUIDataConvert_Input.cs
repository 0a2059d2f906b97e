/*
 * Runs the data-transfer input screen: a transfer code and a password, both forced to upper case,
 * gate the Enter button, which sends them in a PBMigration request. The fields and button stay
 * locked while the request is pending. The response callback either forces a return to the title
 * screen or opens the shared message window, whose OK handler unlocks input. Awake wires every
 * listener and Start sets the initial disabled, gray state.
 */
using System;
using Pb;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CUIDataConvert_Input : MonoBehaviour
{
	[Serializable]
	private class CInputParts
	{
		public GameObject m_Root;

		public InputField m_InputText;
	}

	/// <summary>
	/// Minimum lengths for the code and password; the check in Awake repeats these values as
	/// literals, so both places must change together.
	/// </summary>
	private const int CodeTextCountMin = 12;

	private const int PassTextCountMin = 4;

	[SerializeField]
	private CUICmnMessageWin m_UICmnMsgWin;

	[SerializeField]
	private Button m_BackButton;

	[SerializeField]
	private Button m_EnterButton;

	[SerializeField]
	private UIGrayScaleController Scaler;

	[SerializeField]
	private CInputParts m_CodeInput;

	[SerializeField]
	private CInputParts m_PassInput;

	private void Awake()
	{
		m_BackButton.ValidAction(delegate (Button btn)
		{
			btn.onClick.RemoveAllListeners();
			btn.onClick.AddListener(delegate
			{
				(AGameInfo.Current as CGameInfo_DataConvert_Input).ValidAction(delegate (CGameInfo_DataConvert_Input gameInfo)
				{
					gameInfo.GotoNextScene(CGameInfo_DataConvert_Input.ENextScene.Title);
				});
			});
		});
		m_EnterButton.ValidAction(delegate (Button btn)
		{
			btn.onClick.RemoveAllListeners();
			btn.onClick.AddListener(delegate
			{
				InputEnter();
			});
		});
		Action<InputField> action = delegate (InputField inputField)
		{
			if (inputField.gameObject.GetComponent<CInputFieldCharCode>() == null)
			{
				inputField.gameObject.AddComponent<CInputFieldCharCode>();
			}
			inputField.onValueChanged.AddListener(delegate (string text)
			{
				string upperText = text.ToUpper();
				// Assigning the upper-cased text raises onValueChanged again with text that passes
				// this check, so returning here lets that second call update the button; typing
				// "ab" re-enters with "AB".
				if (text != upperText)
				{
					inputField.text = upperText;
					return;
				}
				// Enter is usable only with a code of 12 or more characters and a password of 4 or
				// more, so an 11-character code keeps it disabled. Gray scale is 0 when enabled
				// and 1 otherwise.
				m_EnterButton.interactable = (m_CodeInput.m_InputText.text.Length >= 12 && m_PassInput.m_InputText.text.Length >= 4);
				int isgray = m_EnterButton.interactable ? 0 : 1;
				Scaler.ValidAction(delegate (UIGrayScaleController scaler)
				{
					scaler.grayScale = isgray;
				});
			});
		};
		m_CodeInput.m_InputText.ValidAction(action);
		m_PassInput.m_InputText.ValidAction(action);
	}

	private void Start()
	{
		// Disabled and gray until a value change in either field re-evaluates the length check.
		m_EnterButton.interactable = false;
		Scaler.ValidAction(delegate (UIGrayScaleController scaler)
		{
			scaler.grayScale = 1f;
		});
		m_UICmnMsgWin.IsVisible = false;
	}

	private void InputEnter()
	{
		// Locks input so the request cannot be resent or edited while pending; the error handlers
		// in SendPBMigration unlock it.
		m_CodeInput.m_InputText.interactable = false;
		m_PassInput.m_InputText.interactable = false;
		m_EnterButton.interactable = false;
		SendPBMigration();
	}

	private void SendPBMigration()
	{
		PBMigration pBMigration = new PBMigration();
		pBMigration.MigrationCode = m_CodeInput.m_InputText.text;
		pBMigration.Password = m_PassInput.m_InputText.text;
		pBMigration.Uiid = CMonoSingleton<CWebRequestManager>.Instance.GetUIID();
		CMonoSingleton<CWebRequestManager>.Instance.Send(pBMigration, this, delegate (EWebSockResult i_Result, object i_pbRespObj)
		{
			// A transport failure keeps the entered text; OK re-enables both fields and Enter so
			// the same values can be sent again.
			if (i_Result != EWebSockResult.Success)
			{
				m_UICmnMsgWin.IsVisible = true;
				m_UICmnMsgWin.TitleText = "通信エラー";
				m_UICmnMsgWin.SetMessageText(0, "通信エラーが発生しました\n通信状態の良い場所で再度お試しください");
				m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
				m_UICmnMsgWin.OnButtonClickCallback = delegate
				{
					m_UICmnMsgWin.Close(delegate
					{
						m_CodeInput.m_InputText.interactable = true;
						m_PassInput.m_InputText.interactable = true;
						m_EnterButton.interactable = true;
						m_UICmnMsgWin.IsVisible = false;
					});
				};
				m_UICmnMsgWin.Open(null);
			}
			else
			{
				PBMigrationResp pBMigrationResp = i_pbRespObj as PBMigrationResp;
				if (pBMigrationResp.IsValid())
				{
					switch (pBMigrationResp.status)
					{
					case PBMigrationResp.Status.SUCCESS:
						AGameInfo.Current.ForceGotoTitle(AGameInfo.EGotoTitleReason.DataConvert, true);
						break;
					// These statuses share one message. OK clears both fields, which raises
					// onValueChanged and leaves Enter disabled and gray until new input meets the
					// minimums, so Enter is not re-enabled here.
					case PBMigrationResp.Status.ERROR_PASSWORD_OR_MIGRATION_CODE:
					case PBMigrationResp.Status.ERROR_EQUAL_USER:
					case PBMigrationResp.Status.FAILURE:
						m_UICmnMsgWin.IsVisible = true;
						m_UICmnMsgWin.TitleText = "引き継ぎエラー";
						m_UICmnMsgWin.SetMessageText(0, "この引き継ぎIDとパスワードはご利用できません。");
						m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
						m_UICmnMsgWin.OnButtonClickCallback = delegate
						{
							m_UICmnMsgWin.Close(delegate
							{
								m_CodeInput.m_InputText.text = string.Empty;
								m_PassInput.m_InputText.text = string.Empty;
								m_CodeInput.m_InputText.interactable = true;
								m_PassInput.m_InputText.interactable = true;
								m_UICmnMsgWin.IsVisible = false;
							});
						};
						m_UICmnMsgWin.Open(null);
						break;
					}
				}
			}
		}, EWebSockSelect.Request, true);
	}

	private void OnWSReqResp_GameStart(EWebSockResult i_Result, object i_pbRespObj)
	{
		if (i_Result == EWebSockResult.Success)
		{
			SendPBMigration();
		}
	}
}
