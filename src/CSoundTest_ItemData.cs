/*
 * Plain record for one cue: its id, name, length and a play flag. The sound test lists build it
 * from cue sheet data, then show and sort it.
 */
using UnityEngine;

public class CSoundTest_ItemData
{
	public int		m_CueId;
	public string	m_CueName;
	public bool		m_PlayFlag;
	public long		m_Length;
	
	public CSoundTest_ItemData()
	{
	}
	
	public CSoundTest_ItemData( int i_CueId, string i_CueName, long i_Length )
	{
		this.m_CueId = i_CueId;
		this.m_CueName = i_CueName;
		this.m_PlayFlag = false;
		this.m_Length = i_Length;
	}

	public override string ToString()
	{
		return "{m_CueId:" + this.m_CueId + ", m_CueName:" + this.m_CueName + ", m_PlayFlag:" + this.m_PlayFlag + ", m_length:" + this.m_Length + "}";
	}
}
