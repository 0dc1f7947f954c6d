// Stand-in for DOTween (DG.Tweening), the tween engine the scripts use: a small working replacement
// with the tweens they start, each changing its value frame by frame over the given time. Not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
	public enum LogBehaviour { Default, Verbose, ErrorsOnly }
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

	public static class DOTween
	{
		/// <summary>
		/// Does nothing here; DOTween's Init applies these settings.
		/// </summary>
		public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) { }
	}

	public class Tween
	{
		internal Object target;
		internal float duration, elapsed;
		internal Action<float> apply;
	}
	public class Tweener : Tween { }

	// The component DOTween keeps alive across scenes to run its tweens each frame.
	public class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent runner;
		static readonly List<Tween> tweens = new List<Tween>();

		internal static Tweener Add(Object target, float duration, Action<float> apply)
		{
			if (runner == null)
			{
				tweens.Clear();
				runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
				DontDestroyOnLoad(runner.gameObject);
			}
			// Every tween here runs linearly, while DOTween's default ease is OutQuad.
			Tweener t = new Tweener { target = target, duration = duration, apply = apply };
			tweens.Add(t);
			return t;
		}

		void Update()
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (t.target == null) { tweens.Remove(t); continue; }
				t.elapsed += Time.deltaTime;
				float k = t.duration <= 0 ? 1 : Mathf.Clamp01(t.elapsed / t.duration);
				t.apply(k);
				if (k >= 1) tweens.Remove(t);
			}
		}
	}

	public static class ShortcutExtensions
	{
		static float Angle(float from, float to, float k)
		{
			float d = ((to - from) % 360f + 540f) % 360f - 180f;
			return from + d * k;
		}
		static Vector3 Angles(Vector3 from, Vector3 to, float k)
		{
			return new Vector3(Angle(from.x, to.x, k), Angle(from.y, to.y, k), Angle(from.z, to.z, k));
		}

		public static Tweener DOMove(this Transform t, Vector3 to, float duration, bool snapping = false)
		{
			Vector3 from = t.position;
			return DOTweenComponent.Add(t, duration, k => t.position = Vector3.Lerp(from, to, k));
		}
		public static Tweener DOMoveX(this Transform t, float to, float duration, bool snapping = false)
		{
			float from = t.position.x;
			return DOTweenComponent.Add(t, duration, k => { Vector3 p = t.position; p.x = from + (to - from) * k; t.position = p; });
		}
		public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration, bool snapping = false)
		{
			Vector3 from = t.localPosition;
			return DOTweenComponent.Add(t, duration, k => t.localPosition = Vector3.Lerp(from, to, k));
		}
		/// <summary>
		/// The mode and snapping arguments are ignored here: each axis always takes its shortest
		/// turn.
		/// </summary>
		public static Tweener DORotate(this Transform t, Vector3 to, float duration, RotateMode mode = RotateMode.Fast)
		{
			Vector3 from = t.eulerAngles;
			return DOTweenComponent.Add(t, duration, k => t.eulerAngles = Angles(from, to, k));
		}
		public static Tweener DOLocalRotate(this Transform t, Vector3 to, float duration, RotateMode mode = RotateMode.Fast)
		{
			Vector3 from = t.localEulerAngles;
			return DOTweenComponent.Add(t, duration, k => t.localEulerAngles = Angles(from, to, k));
		}
		// Shakes around where it stands, less and less, and ends where it began.
		public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false)
		{
			// Vibrato and randomness are ignored here, and the offset is drawn anew each frame;
			// DOTween uses them to shape the shake.
			Vector3 from = t.position;
			return DOTweenComponent.Add(t, duration, k => t.position = k >= 1 ? from : from + Vector3.Scale(strength,
				new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) * (1 - k));
		}
		public static Tweener DOFade(this Material m, float to, float duration)
		{
			float from = m.color.a;
			return DOTweenComponent.Add(m, duration, k => { Color c = m.color; c.a = from + (to - from) * k; m.color = c; });
		}
	}
}
