/*
 * Converts between Unity's NetworkViewID and a serializable struct of three ints by reflecting on
 * NetworkViewID's non-public instance fields "a", "b" and "c". The static constructor caches the
 * three FieldInfo objects once, and each conversion reads or writes them in index order 0, 1, 2 to
 * m_IntA, m_IntB and m_IntC. The struct's constructor and implicit operators route through the
 * utility, so the two types convert in both directions. ToInt and the single-int ToViewID handle
 * IDs carrying only the middle value.
 */
using System;
using System.Reflection;

using UnityEngine;

// NetworkViewIDのフィールドにアクセスするためのユーティリティ
public static class CNetworkSerializeUtility
{
	static CNetworkSerializeUtility()
	{
		Type type = typeof( NetworkViewID );
		// GetField returns null for a field it cannot find, so every conversion below relies on
		// these three names existing.
		m_NetworkViewIDFieldInfo = new FieldInfo[]{
			type.GetField("a", BindingFlags.NonPublic | BindingFlags.Instance),
			type.GetField("b", BindingFlags.NonPublic | BindingFlags.Instance),
			type.GetField("c", BindingFlags.NonPublic | BindingFlags.Instance),
		};
	}
	
	public static SSerializableNetworkViewID ToSerializableNetworkViewID( NetworkViewID i_ViewID )
	{
		object viewID = i_ViewID;
		return new SSerializableNetworkViewID( (int)m_NetworkViewIDFieldInfo[0].GetValue( viewID ), (int)m_NetworkViewIDFieldInfo[1].GetValue( viewID ), (int)m_NetworkViewIDFieldInfo[2].GetValue( viewID )  );
	}
	
	public static NetworkViewID ToViewID( SSerializableNetworkViewID i_VIewID )
	{
		// Boxing first is required, because SetValue on an unboxed struct would change only a
		// temporary copy and not the value returned.
		object viewID = new NetworkViewID();
		m_NetworkViewIDFieldInfo[0].SetValue( viewID, i_VIewID.m_IntA );
		m_NetworkViewIDFieldInfo[1].SetValue( viewID, i_VIewID.m_IntB );
		m_NetworkViewIDFieldInfo[2].SetValue( viewID, i_VIewID.m_IntC );
		return (NetworkViewID)viewID;
	}
	
	/// <summary>
	/// Sets only the middle field, so 42 becomes (0, 42, 0), the form that IsOneInt accepts and
	/// ToInt reverses.
	/// </summary>
	public static NetworkViewID ToViewID( int i_IntB )
	{
		object viewID = new NetworkViewID();
		m_NetworkViewIDFieldInfo[0].SetValue( viewID, 0 );
		m_NetworkViewIDFieldInfo[1].SetValue( viewID, i_IntB );
		m_NetworkViewIDFieldInfo[2].SetValue( viewID, 0 );
		return (NetworkViewID)viewID;
	}
	
	public static int ToInt( NetworkViewID i_ViewID )
	{
		object viewID = i_ViewID;
		SSerializableNetworkViewID id = new SSerializableNetworkViewID( (int)m_NetworkViewIDFieldInfo[0].GetValue( viewID ), (int)m_NetworkViewIDFieldInfo[1].GetValue( viewID ), (int)m_NetworkViewIDFieldInfo[2].GetValue( viewID )  );
		// Only the middle field is returned, so an ID like (1, 42, 3) yields 42.
		return id.m_IntB;		
	}
	
	private static FieldInfo[] m_NetworkViewIDFieldInfo;
}

// NetworkViewIDのシリアライズ
[Serializable]
public struct SSerializableNetworkViewID
{
	public SSerializableNetworkViewID( int i_IntA, int i_IntB, int i_IntC )
	{
		m_IntA = i_IntA;
		m_IntB = i_IntB;
		m_IntC = i_IntC;
	}
	
	public SSerializableNetworkViewID( NetworkViewID i_ViewID )
	{
		SSerializableNetworkViewID id = CNetworkSerializeUtility.ToSerializableNetworkViewID( i_ViewID );
		m_IntA = id.m_IntA;
		m_IntB = id.m_IntB;
		m_IntC = id.m_IntC;
	}
	
	public static implicit operator NetworkViewID( SSerializableNetworkViewID i_ViewID )
	{
		return CNetworkSerializeUtility.ToViewID( i_ViewID );
	}
	
	public static implicit operator SSerializableNetworkViewID( NetworkViewID i_ViewID )
	{
		return CNetworkSerializeUtility.ToSerializableNetworkViewID( i_ViewID );
	}
	
	/// <summary>
	/// True only when both outer fields are zero, so (0, 7, 0) passes and (1, 7, 0) does not.
	/// </summary>
	public bool IsOneInt()
	{
		if( m_IntA != 0 || m_IntC != 0 )
		{
			return false;
		}
		
		return true;
	}
	
	public void CheckOneInt()
	{
	}
	
	public int m_IntA;
	public int m_IntB;
	public int m_IntC;

}
