using UnityEngine;

/// <summary>
/// CRI source that remembers the last cue id it was asked to play.
/// </summary>
public class CAdxSourceWrapper : CriAtomSource
{
	[SerializeField]
	private int m_playCueId;
	private float m_PlayStartTime;
	public int playCueId {
		get
		{
			return m_playCueId;
		}
	}

	public void PlayId(int i_CueId, bool i_Use3dPositioning = true)
	{
		// Negative ids are rejected, so playCueId keeps the previous value.
		if (i_CueId < 0)
		{
			Debug.LogError("cueidが正しくありません。cueId==" + i_CueId);
			return;
		}
		m_playCueId = i_CueId;
		m_PlayStartTime = Time.time;
		use3dPositioning = i_Use3dPositioning;
		Play(i_CueId);
	}

	public bool isPlaying
	{
		get
		{
			// Prep is counted so a cue still preparing is not reported as stopped.
			if (status == CriAtomSource.Status.Playing || status == CriAtomSource.Status.Prep )
			{
				return true;
			}
			return false;
		}
	}

	// Seconds since the last PlayId; CAdxAudioController reuses the slot that has played longest.
	public float time { get { return Time.time - m_PlayStartTime; } }

	// The 3D position is read from the transform at each play; nothing is kept to refresh.
	public void RefreshPosition() { }
}
