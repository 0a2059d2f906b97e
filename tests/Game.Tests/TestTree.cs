using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pb;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// Helpers the test files share: serialized fields by reflection, small object trees, message windows, the screens' common prefabs
	public static class TestTree
	{
		// a serialized (also private, inherited) field
		public static FieldInfo Field(Type t, string name)
		{
			for (; t != null; t = t.BaseType)
				if (t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly) is FieldInfo f) return f;
			throw new MissingFieldException(name);
		}

		public static void Set(object o, string field, object v) => Field(o.GetType(), field).SetValue(o, v);
		public static T Get<T>(object o, string field) => (T)Field(o.GetType(), field).GetValue(o);

		public static GameObject Child(GameObject parent, string name) { var go = new GameObject(name); go.transform.SetParent(parent.transform); return go; }

		// a child object holding T, which wakes with its parent
		public static T Under<T>(GameObject parent, string name = null) where T : Component
		{
			var go = Child(parent, name ?? typeof(T).Name);
			return go.GetComponent<T>() ?? go.AddComponent<T>();
		}

		// a UI object holding T
		public static T Make<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name, typeof(RectTransform)).AddComponent<T>();

		public static void Click(Button b) => b.OnPointerClick(new PointerEventData(null) { button = PointerEventData.InputButton.Left });

		// a message window as the host's table makes one (its lines and button sets), on a screen a test builds
		public static T Window<T>(GameObject go, Action<T> more = null) where T : AUIMessageWin
		{
			bool active = go.activeSelf;
			go.SetActive(false);
			if (!go.GetComponent<RectTransform>()) go.AddComponent<RectTransform>();
			var w = go.AddComponent<T>();
			more?.Invoke(w);
			Host.Blanks.Fill(go);
			go.SetActive(active);
			return w;
		}

		public static CUICmnMessageWin Window(GameObject go) => Window<CUICmnMessageWin>(go);
		public static Button Ok(CUICmnMessageWin w) => Get<Button>(w, w.ButtonSet == CUICmnMessageWin.EButtonSet.Ok ? "m_ButtonSetA_OkButton" : "m_ButtonSetB_OkButton");
		public static string Message(AUIMessageWin w, int i = 0) => Get<Text[]>(w, "m_aMessageTexts")[i].text;

		// what the screens load: the host's table (scenes, prefabs) and Startup's managers
		public static void Screens()
		{
			Host.SceneTable.Register();
			Host.SceneTable.Managers();
		}

		// Photon keeps static state; a CNetworkManager made again by CNetworkView.OnDestroy inside EngineHost.Reset outlives it
		public static void LeaveNetwork()
		{
			PhotonNetwork.Disconnect();
			UnityEngine.Object.DestroyImmediate(CNetworkManager.Instance.gameObject);
		}

		public static void Kill(APawn p)
		{
			var info = new SDamageInfo { damage = 1000f, eDamageAttrs = EDamageAttr.Bullet };
			p.ServerDie(ref info);
		}

		public static IEnumerator Then(IEnumerator run, Action done) { yield return run; done(); }
		public static uint[] Commands(LocalGameServer s) => s.Requests.Select(LocalGameServer.CommandOf).ToArray();
		public static CUserData User => CSaveDataManager.Instance.UserData;

		// the request a posted form carries, checked to be of into's command
		public static T Sent<T>(System.Collections.Specialized.NameValueCollection form, T into) where T : PBBase
		{
			Assert.Equal(into.CmdNo, LocalGameServer.CommandOf(form));
			return (T)typeof(T).GetMethod("Deserialize", new[] { typeof(byte[]), typeof(T) }).Invoke(null, new object[] { Convert.FromHexString(form["send2"]), into });
		}
	}
}
