/*
 * Keeps the item box screen alive until a back action fires. Start records the current stamina and
 * pushes a back action that only sets m_bReturnHome. MatchInProgressCoroutine waits on that flag,
 * and home is loaded after it ends. Update compares stamina each frame and calls the registered
 * action once per change.
 */
using System;
using System.Collections;
using System.Collections.Generic;

// アイテムボックス画面のゲーム情報。スタミナが変わったら画面に知らせ、戻る操作でホームへ戻る
public class CGameInfo_NewItemBox : AGameInfoOutGame
{
	private Action m_StaminaUpdateAction = null;
	private uint m_LastStamina = 0;
	private bool m_bReturnHome = false;

	// スタミナ更新時の処理を登録(nullで解除)
	public void SetStaminaUpdateAction(Action i_Action)
	{
		m_StaminaUpdateAction = i_Action;
	}

	protected override void Start()
	{
		base.Start();
		m_LastStamina = CSaveDataManager.Instance.UserData.Stamina;
		BackHistoryManager.Instance.AddAction(() => { m_bReturnHome = true; });
	}

	protected override void Update()
	{
		base.Update();
		uint stamina = CSaveDataManager.Instance.UserData.Stamina;
		if(stamina != m_LastStamina) {
			m_LastStamina = stamina;
			if(m_StaminaUpdateAction != null) { m_StaminaUpdateAction(); }
		}
	}

	override protected List<string> SetupNextLoadScene()
	{
		return new List<string>() { "home" };
	}

	override protected IEnumerator MatchInProgressCoroutine()
	{
		while(!m_bReturnHome) { yield return null; }
	}
}
