/*
 * Creates one shared action stack on first use. Actions run newest first, and PopAction discards
 * the newest one without running it.
 */
using System.Collections.Generic;
using UnityEngine.Events;

// 戻る操作の履歴。画面を開く時にその画面を閉じる処理を積み、戻るボタンや戻るキーで最後のものを取り出して実行する
public class BackHistoryManager
{
	private static BackHistoryManager s_Instance = null;
	public static BackHistoryManager Instance {
		get {
			// The key watcher is created together with the stack, so Escape works as soon as any
			// screen pushes an action.
			if(s_Instance == null) {
				s_Instance = new BackHistoryManager();
				// 戻るキーの監視を始める
				var keyController = BackKeyContoroller.Instance;
			}
			return s_Instance;
		}
	}

	private readonly List<UnityAction> m_ActionStack = new List<UnityAction>();

	public void AddAction(UnityAction i_Action)
	{
		m_ActionStack.Add(i_Action);
	}

	// 最後の処理を取り除いてから実行する(実行中に積み直せるように)
	public void InvokeAction()
	{
		if(m_ActionStack.Count == 0) { return; }
		UnityAction action = m_ActionStack[m_ActionStack.Count - 1];
		m_ActionStack.RemoveAt(m_ActionStack.Count - 1);
		// A null entry is allowed; it simply uses up one back press.
		if(action != null) { action(); }
	}

	// 実行せずに取り除く
	public void PopAction()
	{
		if(m_ActionStack.Count == 0) { return; }
		m_ActionStack.RemoveAt(m_ActionStack.Count - 1);
	}

	public void StackReset()
	{
		m_ActionStack.Clear();
	}

	public int GetStackCount()
	{
		return m_ActionStack.Count;
	}
}
