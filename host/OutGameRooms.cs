// The upgrade room's other buttons and the windows they open (repair, decompose, character upgrade), with the rows and
// buttons that their prefabs wire in the inspector. A row's button is a persistent call (Call): copied with its row,
// it passes the row to the handler of the window above it, as a prefab's serialized onClick does.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	// a Button's persistent call, as a scene or prefab serializes it: the handler's name and its argument (the row it is
	// on), kept when the row is copied; the target is the nearest object above that has the handler, unless set
	public sealed class Call : MonoBehaviour
	{
		public string m_Method;
		public Object m_Argument;
		public Object m_Target;

		void Awake() => GetComponent<Button>().onClick.AddListener(Invoke);

		void Invoke()
		{
			for (var t = transform; t != null; t = t.parent)
				foreach (var c in m_Target != null ? new[] { (Component)m_Target } : t.GetComponents<MonoBehaviour>())
				{
					var m = c.GetType().GetMethod(m_Method, BindingFlags.Instance | BindingFlags.Public);
					if (m == null) continue;
					var ps = m.GetParameters();
					m.Invoke(c, ps.Length == 1 && m_Argument != null ? new object[] { m_Argument } : ps.Select(p => p.HasDefaultValue ? p.DefaultValue : null).ToArray());
					return;
				}
			Debug.LogError("Call: no " + m_Method + " above " + name);
		}

		// a button at path under parent calling method (with the argument)
		public static Button Add(GameObject parent, string path, string method, Object argument = null, Object target = null)
		{
			var b = Blanks.Add<Button>(parent, path);
			var call = b.gameObject.AddComponent<Call>();
			call.m_Method = method;
			call.m_Argument = argument;
			call.m_Target = target;
			return b;
		}
	}

	public static partial class SceneTable
	{
		[Entries]
		static void OutGameRooms()
		{
			// the room's menu buttons
			Scene("UpgradeRoom", null, roots =>
			{
				foreach (var (name, method) in new[] { ("CharacterUpgrade", "OnClickCharacterUpGrade"), ("WeaponBreakUp", "OnClickWeaponBreakUp"), ("WeaponRepair", "OnClickWeaponRepair"), ("ChipCreate", "OnClickChipCreate") })
					Call.Add(roots[1], name, method);
			});
			// a weapon list: its scroll and a row template whose button passes the row to the window's OnClickWeaponList
			Blanks.Shape<SelectWeaponList>(l =>
			{
				if (Blanks.Field(typeof(SelectWeaponList), "dataListController").GetValue(l) != null) return;
				var list = Blanks.Add<SelectWeaponListController>(ScrollView(l.gameObject, "List"), "Content");
				Blanks.Set(l, "dataListController", list);
				var row = Blanks.Add<SelectWeaponListNode>(list.gameObject, "Item");
				Call.Add(row.gameObject, "Button", "OnClickWeaponList", row);
				Blanks.Fill(row.gameObject);
				list.GetComponent<InfiniteScroll>().itemBase = (RectTransform)row.transform;
			});
			// the repair status panel's buttons, one set a repair state (ERepairState's order): repair for Medal or at once
			// for Gold; speed up; receive
			Blanks.Shape<WeaponRepairStatusPanel>(p =>
			{
				var states = new[] { "None", "Repairing", "Repaired" }.Select(s => Blanks.Child(p.gameObject, s).gameObject).ToArray();
				Blanks.Set(p, "SwitchButtonBase", states);
				var repair = Blanks.Add<TemplateButtonController>(states[0], "RepairButton");
				repair.gameObject.AddComponent<Call>().m_Method = "OnClickRepairButton";
				Blanks.Set(p, "RepairButton", repair);
				Call.Add(states[0], "ImmediateCompletionButton", "OnClickImmediateCompletionButton");
				Call.Add(states[1], "SpeedRepairButton", "OnClickSpeedRepairButton");
				Call.Add(states[2], "FinishRepairButton", "OnClickFinishRepairButton");
			});
		}
	}
}
