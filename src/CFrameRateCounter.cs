/*
 * Measures frame rate over fixed intervals and formats it together with a rolling average. Update
 * adds each frame's rate to m_Accumulate. Once m_UpdateInterval seconds of deltaTime have run
 * down, it turns the sum into FPS and milliseconds, stores them in a ten-slot ring, rebuilds
 * m_String and resets the counters. The string is drawn through CDebugManager on every frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// フレームレート表示アーティファクト
/// </summary>
public class CFrameRateCounter : CMonoBehaviour
{
	public Text   m_Text;				// デバッグ描画用のText UIコンポーネント
	public float  m_UpdateInterval = 1;	// 結果を更新する時間
	float m_Accumulate;
	float m_TimeUntilNextInterval;
	string m_String = string.Empty;

	int m_NumFrames;					// 累積合成フレーム
	
	const int AVG_COUNT = 10;	// 平均化する数
	float[] m_RecentFps = new float[AVG_COUNT];
	float[] m_RecentMs = new float[AVG_COUNT];
	int m_AvgIdx;
	
	void Start()
	{
		m_TimeUntilNextInterval = m_UpdateInterval;
	}

	void Update()
	{
		m_TimeUntilNextInterval -= Time.deltaTime;
		// Adds a rate, not a time: sixty frames of 1/60 s at timeScale 1 sum to 3600, and 3600 /
		// 60 gives 60 FPS, which becomes 16.67 ms.
		m_Accumulate += Time.timeScale / Time.deltaTime;
		++m_NumFrames;
		
		if (m_TimeUntilNextInterval <= 0)
		{
			float Fps = m_Accumulate / m_NumFrames;
			float Ms = 1 / Fps * 1000.0f;
			
			string FpsText = string.Format("FPS: {0:F2}", Fps);
			string MsText = string.Format("{0:F2}", Ms);
			
			m_RecentFps[m_AvgIdx] = Fps;
			m_RecentMs[m_AvgIdx++] = Ms;
			if (m_AvgIdx >= AVG_COUNT) m_AvgIdx = 0;
			
			// 平均化する
			float AvgFps = 0;
			float AvgMs = 0;
			for (int i = 0; i < AVG_COUNT; i++)
			{
				AvgFps += m_RecentFps[i];
				AvgMs += m_RecentMs[i];
			}
			// Divides by AVG_COUNT even while slots that have not been written yet still hold
			// zero.
			AvgFps /= AVG_COUNT;
			AvgMs /= AVG_COUNT;
			
			string AvgFpsText = string.Format("{0:F2}", AvgFps);
			string AvgMsText = string.Format("{0:F2}", AvgMs);
			
			m_String = FpsText + "(" + MsText + " ms) avg " + AvgFpsText + "(" + AvgMsText + " ms)";

			if (m_Text != null)
			{
				m_Text.text = m_String;
			}
			
			m_TimeUntilNextInterval = m_UpdateInterval;
			m_Accumulate = 0;
			m_NumFrames = 0;
		}

		CMonoSingleton<CDebugManager>.Instance.DrawText(m_String, -1f);
	}
}
