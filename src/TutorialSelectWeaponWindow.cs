/*
 * Drives a two-step tutorial panel. GetInstance creates or reuses one shared instance from a
 * prefab and places it under a parent. Open shows the selection view and stores a callback, and
 * OnSelectWeapon passes the choice on once. OpenAfterSelectWindow then swaps to the follow-up view
 * and waits for its OK button. Each callback is cleared before it runs, so a second click cannot
 * fire it again.
 */
using System;
using UnityEngine;

/// <summary>
/// チュートリアルの武器選択: the player picks one weapon (CUITutorialSelectWeaponNode rows), then a
/// message after the choice; isOpen stays true until Close
/// </summary>
public class TutorialSelectWeaponWindow : MonoBehaviour
{
	[SerializeField] private GameObject m_SelectRoot = null;		// 選択画面
	[SerializeField] private GameObject m_AfterSelectRoot = null;	// 選択後
	[SerializeField] private UnityEngine.UI.Button m_AfterOkButton = null;

	private static TutorialSelectWeaponWindow m_Instance = null;
	private Action<int> m_OnSelect;
	private Action m_OnAfterOk;

	public bool isOpen { get; private set; }

	public static TutorialSelectWeaponWindow GetInstance( Transform i_Parent )
	{
		if( m_Instance == null )
		{
			// Loaded only while no instance exists. Unity's null check also treats a destroyed
			// object as null, so a destroyed window is rebuilt. A failed load returns null without
			// caching anything.
			GameObject item = Instantiate( CMonoSingleton<CResourceManager>.Instance.Load( @"Prefabs/UI/OutGame/TutorialSelectWeaponWindow" ) ) as GameObject;
			if( item == null ) return null;
			m_Instance = item.GetComponent<TutorialSelectWeaponWindow>();
		}
		// Passing false keeps local values relative to the new parent, and the position is then
		// zeroed on every call.
		if( i_Parent != null ) m_Instance.transform.SetParent( i_Parent, false );
		m_Instance.transform.localPosition = Vector3.zero;
		return m_Instance;
	}

	/// <summary>
	/// i_OnSelect gets the chosen weapon def id.
	/// </summary>
	public void Open( Action<int> i_OnSelect )
	{
		m_OnSelect = i_OnSelect;
		isOpen = true;
		gameObject.SetActive( true );
		if( m_SelectRoot != null ) m_SelectRoot.SetActive( true );
		if( m_AfterSelectRoot != null ) m_AfterSelectRoot.SetActive( false );
	}

	/// <summary>
	/// 武器が選ばれた (from a node's button)
	/// </summary>
	public void OnSelectWeapon( int i_WeaponId )
	{
		Action<int> callback = m_OnSelect;
		// Cleared before the call, so a repeated click does nothing and a callback that calls Open
		// again keeps its new callback.
		m_OnSelect = null;
		if( callback != null ) callback( i_WeaponId );
	}

	public void OpenAfterSelectWindow( Action i_OnOk )
	{
		m_OnAfterOk = i_OnOk;
		if( m_SelectRoot != null ) m_SelectRoot.SetActive( false );
		if( m_AfterSelectRoot != null ) m_AfterSelectRoot.SetActive( true );
		if( m_AfterOkButton != null )
		{
			// Cleared first so that opening this view again does not stack listeners.
			m_AfterOkButton.onClick.RemoveAllListeners();
			m_AfterOkButton.onClick.AddListener( OnClickAfterOk );
		}
		else
		{
			// Without a button, the step completes at once.
			OnClickAfterOk();
		}
	}

	private void OnClickAfterOk()
	{
		Action callback = m_OnAfterOk;
		m_OnAfterOk = null;
		if( callback != null ) callback();
	}

	public void Close()
	{
		isOpen = false;
		// The callbacks are left as they are; Open and OpenAfterSelectWindow replace them.
		gameObject.SetActive( false );
	}
}
