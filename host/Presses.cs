// The user's input: typed lines, read between frames, as the engine's presses on the screen's controls.
//   press NAME         taps the active click target (a Button, a Toggle, any pointer-click handler) whose object is NAME
//                      (or ends with the path NAME); for each verb, NAME#N picks the N-th where clones share a name
//   type NAME TEXT     fills an InputField and ends its edit (the answer tells what it held)
//   set NAME VALUE     moves a Slider, or picks a Dropdown entry (by its index or its text)
//   drag NAME DX DY    a touch that goes down at the click target NAME, moves by (DX, DY) screen points over a few frames,
//                      then lifts (the touch input alone: no pointer event, no click)
//   (empty line)       lists what can be pressed, typed or set now
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	public static class Presses
	{
		static readonly ConcurrentQueue<string> s_lines = new ConcurrentQueue<string>();

		// runs frames until Application.Quit or maxFrames, at the real pace (60 a second), taking the typed lines between frames
		public static int Run(int maxFrames)
		{
			new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null) s_lines.Enqueue(line);
			}) { IsBackground = true }.Start();
			var clock = System.Diagnostics.Stopwatch.StartNew();
			int n = 0;
			while (n < maxFrames && !EngineHost.QuitRequested)
			{
				while (s_lines.TryDequeue(out string line))
				{
					// an exception in a handler that a press calls is logged and the frame goes on, as in the engine
					try { Console.WriteLine(Handle(line)); } catch (Exception ex) { Debug.LogException(ex); }
				}
				EngineHost.Step();
				n++;
				// frames keep to real time, as the game's timeouts wait for the server in real time
				int wait = (int)(n * 1000 * EngineHost.FrameStep - clock.ElapsedMilliseconds);
				if (wait > 0) Thread.Sleep(wait);
			}
			return n;
		}

		// one typed line; the answer to show
		public static string Handle(string line)
		{
			line = line.Trim();
			if (line.Length == 0) return List();
			string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			string verb = parts[0], name = parts.Length > 1 ? parts[1] : null, value = parts.Length > 2 ? parts[2] : "";
			if (name == null) return "say: press NAME, type NAME TEXT, set NAME VALUE, drag NAME DX DY, or an empty line for the list";
			switch (verb)
			{
			case "press":
				return Find(name, Targets(true), TargetUsable, out var p, out string why) ? Press(p) : why;
			case "type":
				if (!Find(name, All<InputField>(true), Usable, out var field, out why)) return why;
				string was = field.text;
				field.text = value;
				field.onEndEdit.Invoke(field.text);
				return "typed " + Path(field.transform) + " (was " + was + ")";
			case "set":
				if (!Find(name, All<Selectable>(true).Where(s => s is Slider || s is Dropdown), Usable, out var c, out why)) return why;
				return c is Slider slider ? SetSlider(slider, value) : Pick((Dropdown)c, value);
			case "drag":
				return Find(name, Targets(true), TargetUsable, out var d, out why) ? Drag(d, value) : why;
			default:
				return "unknown command " + verb + ": say press, type, set or drag";
			}
		}

		// a tap, as it lasts a frame: the pointer goes down now, up with its click (one click) on the next frame; a touch too
		static string Press(MonoBehaviour target)
		{
			var e = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, clickCount = 1, pointerPress = target.gameObject };
			// the finger touches the screen at the target's middle, as the touch input sees it
			if (target.transform is RectTransform) Input.Tap(Middle(target));
			foreach (var h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(e);
			target.StartCoroutine(Release(target, e));
			var toggle = target.GetComponent<Toggle>();
			return "pressed " + Path(target.transform) + (toggle != null ? (toggle.isOn ? " (was on)" : " (was off)") : "");
		}

		static Vector2 Middle(MonoBehaviour target)
		{
			var rt = (RectTransform)target.transform;
			return RectTransformUtility.WorldToScreenPoint(target.GetComponentInParent<Canvas>()?.worldCamera, rt.TransformPoint(rt.rect.center));
		}

		// a finger down at the target's middle, moved by the offset over a third of a second, then up
		static string Drag(MonoBehaviour target, string offset)
		{
			string[] xy = offset.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (xy.Length != 2 || !Number(xy[0], out float dx) || !Number(xy[1], out float dy))
				return "say: drag NAME DX DY (screen points)";
			if (!(target.transform is RectTransform)) return target.name + " is not on the screen";
			Input.Drag(Middle(target), new Vector2(dx, dy), 20);
			return "dragged " + Path(target.transform) + " by " + offset;
		}

		static System.Collections.IEnumerator Release(MonoBehaviour target, PointerEventData e)
		{
			yield return null;
			foreach (var h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(e);
			foreach (var h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(e);
		}

		// the click targets: the first pointer handler of each object (a Selectable only when interactable)
		static List<MonoBehaviour> Targets(bool includeInactive) => All<MonoBehaviour>(includeInactive)
			.Where(b => b is IPointerClickHandler || b is IPointerDownHandler).GroupBy(b => b.gameObject).Select(g => g.First()).ToList();

		static bool TargetUsable(MonoBehaviour b)
		{
			var s = b.GetComponent<Selectable>();
			return s != null ? Usable(s) : b.isActiveAndEnabled && !Covered(b.transform);
		}

		// the usable control among all named name, or whose path ends with name (NAME#N: the N-th of those, counted from 1)
		static bool Find<T>(string name, IEnumerable<T> all, Func<T, bool> usable, out T found, out string why) where T : Component
		{
			found = null;
			int hash = name.LastIndexOf('#'), n = 0;
			if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
			var named = all.Where(c => Named(c.transform, name)).ToList();
			var ready = named.Where(usable).ToList();
			if (n > 0)
			{
				if (n <= ready.Count) { found = ready[n - 1]; why = null; return true; }
				why = name + " has " + ready.Count + " usable controls, no #" + n;
				return false;
			}
			if (ready.Count == 1) { found = ready[0]; why = null; return true; }
			if (ready.Count > 1) why = name + " names " + ready.Count + " controls; say one of: " + string.Join(", ", Labels(ready));
			else if (named.Count > 0) why = name + " can't be used now (hidden or not interactable)";
			else why = "unknown name " + name + "; an empty line lists what can be used";
			return false;
		}

		// each control by its name, by its path where names repeat, and path#N where paths repeat too
		static IEnumerable<string> Labels<T>(List<T> targets) where T : Component
		{
			foreach (var b in targets)
			{
				if (targets.Count(o => o.name == b.name) == 1) { yield return b.name; continue; }
				string path = Path(b.transform);
				var same = targets.Where(o => Path(o.transform) == path).ToList();
				yield return same.Count == 1 ? path : path + "#" + (same.IndexOf(b) + 1);
			}
		}

		static string SetSlider(Slider s, string value)
		{
			if (!Number(value, out float v)) return "not a number: " + value;
			s.value = v;
			return "set " + Path(s.transform) + " to " + s.value;
		}

		static bool Number(string text, out float value) => float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);

		static string Pick(Dropdown d, string value)
		{
			int i = d.options.FindIndex(o => o.text == value);
			if (i < 0 && !int.TryParse(value, out i)) return "no entry " + value + "; entries: " + string.Join(", ", d.options.Select(o => o.text));
			d.value = i;
			return "set " + Path(d.transform) + " to " + d.value;
		}

		static bool Usable(Selectable c) => c.isActiveAndEnabled && c.IsInteractable() && !Covered(c.transform);

		// the engine's raycast as far as the screens need it: a control is hidden under a showing graphic that
		// covers the whole of a canvas sorted above the control's own (a fade layer)
		static bool Covered(Transform control)
		{
			int order = Order(control);
			return All<Graphic>(false).Any(g => g.raycastTarget && Order(g.transform) > order && Covers(g.transform));
		}

		static int Order(Transform t)
		{
			var canvas = t.GetComponentInParent<Canvas>();
			return canvas != null ? canvas.sortingOrder : 0;
		}

		static bool Covers(Transform t)
		{
			for (; t != null && t.GetComponent<Canvas>() == null; t = t.parent)
			{
				var group = t.GetComponent<CanvasGroup>();
				if (group != null && group.enabled && !group.blocksRaycasts) return false;
				if (!(t is RectTransform r) || r.anchorMin != Vector2.zero || r.anchorMax != Vector2.one || r.sizeDelta != Vector2.zero) return false;
			}
			return t != null;
		}

		static IEnumerable<T> All<T>(bool includeInactive) where T : Component => UnityEngine.Object.FindObjectsOfType<T>(includeInactive);

		static bool Named(Transform t, string name)
		{
			string path = Path(t);
			return t.name == name || path == name || path.EndsWith("/" + name);
		}

		static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

		// what can be used now, each control as Labels gives it
		static string List()
		{
			var usable = All<Selectable>(false).Where(Usable).ToList();
			string Names<T>(IEnumerable<T> l) where T : Component => string.Join(", ", Labels(l.ToList()));
			return "press: " + Names(Targets(false).Where(TargetUsable)) + "\ntype: " + Names(usable.OfType<InputField>()) + "\nset: " + Names(usable.Where(c => c is Slider || c is Dropdown));
		}
	}
}
