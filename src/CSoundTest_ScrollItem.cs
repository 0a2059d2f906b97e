/*
 * One list row's pair of labels. Each text setter stores the cue values in m_data and writes the
 * label in its own layout. The play flag setter shows a marker when true and clears the label when
 * false.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSoundTest_ScrollItem : MonoBehaviour
{
	[SerializeField] private Text m_Text_ID_CueName;
	[SerializeField] private Text m_Text_PlayFlag;
	public CSoundTest_ItemData m_data = new CSoundTest_ItemData();
	
	public void SetText_CueInfo_SortId( int cueId, string cueName, long length )
	{
		this.m_data.m_CueId = cueId;
		this.m_data.m_CueName = cueName;
		this.m_data.m_Length = length;
		// D5 pads the id to five digits, so id 42 named a with length 1500 reads [00042] a ,
		// 1500(msec).
		this.m_Text_ID_CueName.text = "[" + cueId.ToString("D5") + "] " + cueName + " , " + length + "(msec)";
	}

	public void SetText_CueInfo_SortLength( int cueId, string cueName, long length )
	{
		this.m_data.m_CueId = cueId;
		this.m_data.m_CueName = cueName;
		this.m_data.m_Length = length;
		this.m_Text_ID_CueName.text = "[" + cueId.ToString("D5") + "] " + length + "(msec), " + cueName;
	}

	public void SetText_CueInfo_Simple( int cueId, string cueName, long length )
	{
		this.m_data.m_CueId = cueId;
		this.m_data.m_CueName = cueName;
		this.m_data.m_Length = length;
		this.m_Text_ID_CueName.text = "[" + cueId.ToString("D5") + "] " + length + "(msec)";
	}

	public void SetText_PlayFlag( bool playFlag )
	{
		this.m_data.m_PlayFlag = playFlag;
		this.m_Text_PlayFlag.text = playFlag ? "●" : string.Empty;
	}
}
