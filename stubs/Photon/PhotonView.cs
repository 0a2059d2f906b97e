// Stand-in for Photon PUN classic: PhotonView, Photon.MonoBehaviour/PunBehaviour, [PunRPC], PhotonMessageInfo, PhotonStream.
// RPCs are dispatched by name to the [PunRPC] methods of the view's GameObject in this process.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPCAttribute : Attribute { }

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return PhotonView.Get(this); } }
	}

	/// <summary>
	/// PunBehaviour is empty in this stub, while PUN's implements its callback interface with
	/// overridable methods for every callback.
	/// </summary>
	public class PunBehaviour : MonoBehaviour { }
}

public struct PhotonMessageInfo
{
	readonly int m_TimeInt;
	public readonly PhotonPlayer sender;
	public readonly PhotonView photonView;
	public PhotonMessageInfo(PhotonPlayer player, int timestamp, PhotonView view) { sender = player; m_TimeInt = timestamp; photonView = view; }
	public double timestamp { get { return (uint)m_TimeInt / 1000.0; } }
	public override string ToString() { return string.Format("[PhotonMessageInfo: Sender='{1}' Senttime={0}]", timestamp, sender); }
}

public class PhotonStream
{
	readonly bool m_Write;
	readonly List<object> m_Data;
	int m_Pos;
	public bool isWriting { get { return m_Write; } }
	public void SendNext(object obj)
	{
		if (!m_Write) { Debug.LogError("Error: you cannot write/send to a stream that is in read mode"); return; }
		m_Data.Add(obj);
	}
	public object ReceiveNext()
	{
		if (m_Write) { Debug.LogError("Error: you cannot read this stream that you are writing!"); return null; }
		return m_Data[m_Pos++];
	}
}

public class PhotonView : Photon.MonoBehaviour
{
	// serialized as in PUN, so a copy carries them into its Awake
	[UnityEngine.SerializeField] int m_ViewID;
	[UnityEngine.SerializeField] internal int m_InstantiationId;
	object[] m_InstantiationData;
	bool m_DidAwake;
	/// <summary>
	/// Nothing here calls OnPhotonSerializeView on these components, unlike PUN, which streams
	/// observed components at its send rate.
	/// </summary>
	public List<Component> ObservedComponents = new List<Component>();

	public int viewID {
		get { return m_ViewID; }
		set { Unregister(); m_ViewID = value; if (m_DidAwake) { Register(); } }
	}
	public int ownerId { get { return m_ViewID / PhotonNetwork.MAX_VIEW_IDS; } }
	public bool isSceneView { get { return ownerId == 0; } }
	public bool isMine { get { return ownerId == PhotonNetwork.player.ID || PhotonNetwork.isMasterClient; } }
	public object[] instantiationData {
		get {
			if (!m_DidAwake && m_InstantiationId > 0) { PhotonNetwork.s_InstantiationData.TryGetValue(m_InstantiationId, out m_InstantiationData); }
			return m_InstantiationData;
		}
		set { m_InstantiationData = value; }
	}

	void Awake()
	{
		if (m_InstantiationId > 0) { PhotonNetwork.s_InstantiationData.TryGetValue(m_InstantiationId, out m_InstantiationData); }
		m_DidAwake = true;
		Register();
	}

	void OnDestroy() { Unregister(); }

	internal void SetIds(int i_ViewID, int i_InstantiationId) { m_ViewID = i_ViewID; m_InstantiationId = i_InstantiationId; }
	internal void Register() { if (m_ViewID != 0) { PhotonNetwork.s_Views[m_ViewID] = this; } }
	internal void Unregister()
	{
		PhotonView v;
		if (m_ViewID != 0 && PhotonNetwork.s_Views.TryGetValue(m_ViewID, out v) && ReferenceEquals(v, this)) { PhotonNetwork.s_Views.Remove(m_ViewID); }
	}

	public static PhotonView Get(Component component) { return component.GetComponent<PhotonView>(); }

	public static PhotonView Find(int viewID)
	{
		PhotonView v;
		if (PhotonNetwork.s_Views.TryGetValue(viewID, out v) && v != null) { return v; }
		foreach (var pv in FindObjectsOfType<PhotonView>()) {
			if (pv.viewID == viewID) { return pv; }
		}
		return null;
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters) { PhotonNetwork.RPC(this, methodName, target, null, parameters); }
	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters) { PhotonNetwork.RPC(this, methodName, PhotonTargets.Others, targetPlayer, parameters); }

	internal void ExecuteRpc(string i_Method, object[] i_Args, PhotonPlayer i_Sender)
	{
		int receivers = 0;
		// Every RPC gets send time 0, so info.timestamp reads 0, unlike PUN, where it carries the
		// server time of sending.
		var info = new PhotonMessageInfo(i_Sender, 0, this);
		foreach (var mb in GetComponents<UnityEngine.MonoBehaviour>()) {
			if (mb == null) { continue; }
			foreach (var m in RpcMethods.Of(mb.GetType(), typeof(PunRPCAttribute))) {
				if (m.Name != i_Method) { continue; }
				var call = RpcMethods.FitArgs(m.GetParameters(), i_Args, info);
				if (call == null) { continue; }
				receivers++;
				try { m.Invoke(mb, call); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
		}
		if (receivers == 0) {
			Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + i_Method + "\" marked with the [PunRPC](C#) or @PunRPC(JS) property! Args: " + string.Join(", ", i_Args.Select(a => a == null ? "null" : a.GetType().Name)));
		}
	}

	public override string ToString()
	{
		return "View (" + viewID + ") on " + (gameObject != null ? gameObject.name : "GO==null") + (isSceneView ? " (scene)" : "");
	}
}
