using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Kill notices of the in-game HUD ("killer > killed"): each request is queued and the newest
/// few are shown, each for its display time.
/// </summary>
public class HudDownedNotice : CMonoSingleton<HudDownedNotice>
{
	[SerializeField] private Text m_NoticeText = null;
	[SerializeField] private float m_DisplayTime = 3.0f;
	[SerializeField] private int m_MaxLines = 3;

	private class CNotice
	{
		public string text;
		public float remain;
	}

	private readonly List<CNotice> m_Notices = new List<CNotice>();

	protected override bool IsResidentGameObject { get { return false; } }

	/// <summary>
	/// Queues the notice of i_Killed being killed by the instigator of i_Info.
	/// </summary>
	public void RequestKilledInformation(ITakeDamageObject i_Killed, ref SDamageInfo i_Info)
	{
		APawn killedPawn = i_Killed as APawn;
		string killedName = (killedPawn != null) ? killedPawn.DisplayName : string.Empty;
		string killerName = (i_Info.instigatorPawn != null) ? i_Info.instigatorPawn.DisplayName : string.Empty;
		string text = string.IsNullOrEmpty(killerName) ? killedName : (killerName + " > " + killedName);

		m_Notices.Add(new CNotice() { text = text, remain = m_DisplayTime });
		while (m_MaxLines < m_Notices.Count) {
			m_Notices.RemoveAt(0);
		}
		Refresh();
	}

	private void Update()
	{
		bool bChanged = false;
		for (int i = m_Notices.Count - 1; 0 <= i; --i) {
			m_Notices[i].remain -= Time.deltaTime;
			if (m_Notices[i].remain <= 0f) {
				m_Notices.RemoveAt(i);
				bChanged = true;
			}
		}
		if (bChanged) {
			Refresh();
		}
	}

	private void Refresh()
	{
		if (m_NoticeText == null) {
			return;
		}
		List<string> lines = new List<string>();
		foreach (CNotice notice in m_Notices) {
			lines.Add(notice.text);
		}
		m_NoticeText.text = string.Join("\n", lines);
	}
}
