/*
 * Polls Escape every frame and, unless disabled, runs the newest action in BackHistoryManager; the
 * flag starts enabled and stays as last set.
 */
using UnityEngine;

// 端末の戻るキー(Escape)を監視し、有効な間は戻る履歴の最後の処理を実行する
public class BackKeyContoroller : CMonoSingleton<BackKeyContoroller>
{
	private bool m_bEnable = true;

	// 通信中などに戻るキーを止める
	public void DisableBackKey() { m_bEnable = false; }
	public void EnableBackKey() { m_bEnable = true; }

	void Update()
	{
		if(m_bEnable && Input.GetKeyDown(KeyCode.Escape)) {
			BackHistoryManager.Instance.InvokeAction();
		}
	}
}
