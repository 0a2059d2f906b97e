/*
 * Result dialog that shows the after-upgrade status, the before and after parameter changes and
 * the character icon, and hands the stored close callback to ValidAction on close before the base
 * close runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CUICharacterUpgradeResultWin : AUIMessageWin
{
	[SerializeField]
	CUICharacterStatusTexts m_StatusText;
	
	[SerializeField]
	Image m_CharacterImages; // 一応。
	
	Action callback;
	public void OpenwithData(CUICharacterUpgradeScrollData before, CUICharacterUpgradeScrollData after, Action closeCallback = null)
	{
		m_StatusText.SetCharaStatus(after.NowLevelParams, after.CharacterDef.Class);
		m_StatusText.SetUpgradeParams(before, after);
		callback = closeCallback;
		CResourceManager.Instance.SetSpriteAsync(before.CharacterDef.IconResPath, m_CharacterImages);
		Open(null, 0f, null);
	}                     
	
	protected override void OnClose()
	{
		callback.ValidAction(act => act.Invoke());
		base.OnClose();
	}
}
