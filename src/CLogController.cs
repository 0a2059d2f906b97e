/*
 * Keeps the speaker names and texts for a communication log panel. Add only stores an entry.
 * Opening the panel creates rows just for entries not yet shown, so rows persist across closing
 * and reopening and each entry is instantiated once.
 */
using UnityEngine;
using System.Collections.Generic; 
using UnityEngine.UI;

public class CLogController : MonoBehaviour {
	

	//ログ一行の情報(名前、ログ内容)
	private class CLogData {
		public string m_Name;
		public string m_Text;

		public CLogData( string name, string text ) {
			m_Name = name;
			m_Text = text;
		}
	}

	[System.Serializable]
	private class CScrollParts {

		public Scrollbar m_Bar;

		public Transform m_Content;

		public GameObject m_ItemOrigin;
	}

	[SerializeField] private GameObject m_CommunicationLog;
	[SerializeField] private CScrollParts m_Scroll;

	[SerializeField] private Button m_Btn_Close;

	private List<CLogData> m_LogList = new List<CLogData>();

	private int mLogCount;

	public bool IsLog{
		get {
			return m_CommunicationLog.GetActive();
		}
	}

	void Awake( ) {
		m_Btn_Close.onClick.AddListener( PressCloseButton );

		// The template row stays hidden, and each clone is activated separately.
		m_Scroll.m_ItemOrigin.SetActive(false);

		m_CommunicationLog.SetActive(false);
	}

	void Start () {
		// Entries added before Start runs are dropped here.
		m_LogList.Clear();
		mLogCount = 0;
	}

	void Update () {
	}

	//ログ情報を追加
	public void Add( string name, string text ) {

		m_LogList.Add( new CLogData( name, text ) );
	}

	/// <summary>
	/// 通信ログを開く
	/// </summary>
	public void LogActives(){

		m_CommunicationLog.SetActive( true );

		while( mLogCount < m_LogList.Count ) {

			GameObject go_ = ( GameObject )GameObject.Instantiate( m_Scroll.m_ItemOrigin );

			//表示
			go_.SetActive( true );
			// Row names are zero-padded to two digits: index 5 gives "Log05" and index 120 gives
			// "Log120".
			go_.name = "Log" + mLogCount.ToString( "D2" );
			go_.transform.SetParent( m_Scroll.m_Content, false );

			//ログの中身を設定
			CLogData logData = m_LogList[ mLogCount ];

			go_.FindInChildrenAndGetComponent<Text>( "txt_Log", true ).text = logData.m_Text;
			go_.FindInChildrenAndGetComponent<Text>( "txt_PersonName", true ).text = logData.m_Name;

			mLogCount++;
		}

		// 一番下までスクロールさせる
		m_Scroll.m_Bar.value = 0.01f;
	}

	private void PressCloseButton(){
		m_CommunicationLog.SetActive(false);
	}
}
