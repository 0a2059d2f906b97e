// Stand-in for DOTween (DG.Tweening): real tweens advanced each frame on the engine clock by a hidden driver object
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	public enum Ease
	{
		Unset,
		Linear,
		OutQuad,
		InExpo,
	}

	public abstract class Tween
	{
		internal object m_Target;
		internal float m_Duration;
		internal float m_Elapsed;
		internal Ease m_Ease = Ease.OutQuad;
		internal TweenCallback m_OnComplete;
		internal bool m_Started;
		internal bool m_Killed;
		// Reads the start value when the tween starts and returns the setter for an eased 0..1
		internal Func<Action<float>> m_Startup;
		Action<float> m_Apply;

		internal void Kill(bool complete)
		{
			if (complete)
				Step(0f, true);
			m_Killed = true;
		}

		// Advances the tween; returns false once it is done
		internal bool Step(float dt, bool toEnd = false)
		{
			if (m_Killed)
				return false;
			if (m_Target is UnityEngine.Object o && o == null)
			{
				m_Killed = true;
				return false;
			}
			try
			{
				if (!m_Started)
				{
					m_Started = true;
					m_Apply = m_Startup();
				}
				else
					m_Elapsed += dt;
				if (toEnd)
					m_Elapsed = m_Duration;
				float t = m_Duration <= 0f ? 1f : Math.Min(m_Elapsed / m_Duration, 1f);
				m_Apply(Evaluate(m_Ease, t));
				if (t < 1f)
					return true;
			}
			catch (Exception e)
			{
				// A target gone bad stops its tween, as the safe mode does
				Debug.LogWarning("DOTween: " + e.Message);
				m_Killed = true;
				return false;
			}
			m_Killed = true;
			if (m_OnComplete != null)
				m_OnComplete();
			return false;
		}

		static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InExpo: return t == 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
				default: return -t * (t - 2f);
			}
		}
	}

	public class Tweener : Tween { }

	public static class DOTween
	{
		static readonly List<Tween> s_Tweens = new List<Tween>();
		static DOTweenComponent s_Driver;

		internal static Tweener Add(object target, float duration, Func<Action<float>> startup)
		{
			if (s_Driver == null)
			{
				// First use, or the engine was reset and the old driver destroyed
				s_Tweens.Clear();
				var go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				s_Driver = go.AddComponent<DOTweenComponent>();
			}
			var tween = new Tweener { m_Target = target, m_Duration = duration, m_Startup = startup };
			s_Tweens.Add(tween);
			return tween;
		}

		internal static void Update(float dt)
		{
			// Tweens added by callbacks during this step start next frame
			var list = s_Tweens.ToArray();
			foreach (var tween in list)
			{
				if (!tween.Step(dt))
					s_Tweens.Remove(tween);
			}
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Add(null, duration, () =>
			{
				float from = getter();
				return t => setter(from + (endValue - from) * t);
			});
		}

		public static int Kill(object targetOrId, bool complete = false)
		{
			int count = 0;
			foreach (var tween in s_Tweens.ToArray())
			{
				// Only the target is compared in this stub, where DOTween.Kill also kills tweens
				// whose id matches.
				if (tween.m_Killed || !Equals(tween.m_Target, targetOrId))
					continue;
				tween.Kill(complete);
				count++;
			}
			s_Tweens.RemoveAll(tw => tw.m_Killed);
			return count;
		}
	}

	internal class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			DOTween.Update(Time.deltaTime);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.m_Ease = ease == Ease.Unset ? Ease.OutQuad : ease;
			return t;
		}

		public static T SetTarget<T>(this T t, object target) where T : Tween
		{
			t.m_Target = target;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.m_OnComplete = action;
			return t;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Add(target, duration, () =>
			{
				Vector3 from = target.localScale;
				return t => target.localScale = from + (endValue - from) * t;
			});
		}
	}

	public static class DOTweenModuleUI
	{
		public static Tweener DOColor(this Image target, Color endValue, float duration)
		{
			return DOTween.Add(target, duration, () =>
			{
				Color from = target.color;
				return t => target.color = Color.Lerp(from, endValue, t);
			});
		}
	}
}
