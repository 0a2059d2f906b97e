/*
 * Base list item that hooks its serialized Button to OnClick in Start. OnClick passes the item
 * itself to the callback that the owning list assigns, and nothing happens when either the button
 * or the callback is missing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public abstract class AUIListItem : MonoBehaviour
{
	#region [[ (Unity X ނƂ͊FȂϐ( ]]
	[SerializeField]
	private Button		m_Button;
	#endregion
	private Action<AUIListItem>		m_OnClickCallback;

	public Action<AUIListItem> OnClickCallback { set { m_OnClickCallback = value; } }

	protected virtual void OnClick()
	{
		if(m_OnClickCallback != null)
			m_OnClickCallback(this);
	}

	protected virtual void Start()
	{
		if(m_Button != null)
			m_Button.onClick.AddListener(OnClick);
	}
}
