/*
 * Abstract clan panel that subclasses fill from a hashtable; it is shown and hidden by switching
 * its GameObject on and off.
 */
using System.Collections;
using UnityEngine;

public abstract class CClan_BaseFrame : CClan_ServerAccess
{
	public abstract void SetData(Hashtable data);

	public virtual void Open()
	{
		base.gameObject.SetActive(true);
	}

	public virtual void Close()
	{
		base.gameObject.SetActive(false);
	}
}
