// Stand-in for the maker's SDK (PRIDALIN): the working parts the scripts use, written from their calls:
// InputX (input that can be switched off), Animation2D (delayed, eased moves of a transform),
// ScreenX (a quad's screen rectangle) and CallBackDelay. Not the SDK's code.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN
{
	// Unity's input, answered only while enabled.
	public static class InputX
	{
		public static bool enabled = true;
		static InputX() { Engine.OnReset += () => enabled = true; }
		public static Vector3 mousePosition { get { return Input.mousePosition; } }
		public static bool GetMouseButton(int button) { return enabled && Input.GetMouseButton(button); }
		public static bool GetMouseButtonDown(int button) { return enabled && Input.GetMouseButtonDown(button); }
		public static bool GetMouseButtonUp(int button) { return enabled && Input.GetMouseButtonUp(button); }
		public static bool GetKeyDown(KeyCode key) { return enabled && Input.GetKeyDown(key); }
		public static bool GetKeyUp(KeyCode key) { return enabled && Input.GetKeyUp(key); }
	}

	// The easing of an Animation2D move: linear unless a curve is set.
	[Serializable]
	public class PRIDALINAnimationCurve
	{
		public AnimationCurve curve;
		public float Evaluate(float t) { return curve == null || curve.keys == null || curve.keys.Length == 0 ? t : curve.Evaluate(t); }
	}

	public static class Animation2D
	{
		public enum AnimationMode { Position, LocalPosition, LocalScale, EulerAngles, LocalEulerAngles }

		internal class Move
		{
			public Transform t;
			public AnimationMode mode;
			public Vector3 from, to, axes;
			public bool loop, begun;
			public float start, duration;
			public PRIDALINAnimationCurve curve;
		}

		// Moves t's value in mode to `to` after `delay`, over `duration`, eased by the curve; only the axes
		// whose component in `axes` is not 0 change; with `loop` it starts over each time it arrives.
		public static void DoAnimate(this Transform t, Vector3 to, AnimationMode mode, bool loop, float delay, PRIDALINAnimationCurve curve, float duration, Vector3 axes)
		{
			Animation2DRunner.Get().moves.Add(new Move { t = t, to = to, mode = mode, loop = loop, start = Time.time + delay, curve = curve ?? new PRIDALINAnimationCurve(), duration = duration, axes = axes });
		}

		public static void StopAndRemoveAllAnimations(Transform t)
		{
			Animation2DRunner.Get().moves.RemoveAll(m => m.t == t);
		}

		// Sizes the SDK's pool of animations: nothing to do here.
		public static void CacheAnimation2D(int count) { }

		internal static Vector3 Read(Transform t, AnimationMode mode)
		{
			switch (mode)
			{
				case AnimationMode.Position: return t.position;
				case AnimationMode.LocalPosition: return t.localPosition;
				case AnimationMode.LocalScale: return t.localScale;
				case AnimationMode.EulerAngles: return t.eulerAngles;
				default: return t.localEulerAngles;
			}
		}

		internal static void Write(Transform t, AnimationMode mode, Vector3 v)
		{
			switch (mode)
			{
				case AnimationMode.Position: t.position = v; break;
				case AnimationMode.LocalPosition: t.localPosition = v; break;
				case AnimationMode.LocalScale: t.localScale = v; break;
				case AnimationMode.EulerAngles: t.eulerAngles = v; break;
				default: t.localEulerAngles = v; break;
			}
		}
	}

	// Runs the Animation2D moves each frame, kept across scenes.
	public class Animation2DRunner : MonoBehaviour
	{
		static Animation2DRunner runner;
		internal readonly List<Animation2D.Move> moves = new List<Animation2D.Move>();

		internal static Animation2DRunner Get()
		{
			if (runner == null)
			{
				runner = new GameObject("[Animation2D]").AddComponent<Animation2DRunner>();
				DontDestroyOnLoad(runner.gameObject);
			}
			return runner;
		}

		void Update()
		{
			foreach (Animation2D.Move m in moves.ToArray())
			{
				if (m.t == null) { moves.Remove(m); continue; }
				if (Time.time < m.start - 1e-4f) continue;
				if (!m.begun) { m.begun = true; m.from = Animation2D.Read(m.t, m.mode); }
				float k = m.duration <= 0 ? 1 : Mathf.Clamp01((Time.time - m.start) / m.duration);
				Vector3 v = Animation2D.Read(m.t, m.mode), e = Vector3.Lerp(m.from, m.to, m.curve.Evaluate(k));
				for (int i = 0; i < 3; i++) if (m.axes[i] != 0) v[i] = k >= 1 ? m.to[i] : e[i];
				Animation2D.Write(m.t, m.mode, v);
				if (k < 1) continue;
				if (m.loop) m.start = Time.time; else moves.Remove(m);
			}
		}
	}

	public static class ScreenX
	{
		// The screen rectangle a quad (a unit square in its local XY plane) covers, seen through cam.
		public static Rect FindRectFromQuad(Transform quad, Camera cam)
		{
			Vector3 lo = new Vector3(float.MaxValue, float.MaxValue), hi = new Vector3(float.MinValue, float.MinValue);
			for (int i = 0; i < 4; i++)
			{
				Vector3 s = cam.WorldToScreenPoint(quad.TransformPoint(new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, 0)));
				lo = Vector3.Min(lo, s);
				hi = Vector3.Max(hi, s);
			}
			return new Rect(lo.x, lo.y, hi.x - lo.x, hi.y - lo.y);
		}
	}

	public class CallBackDelay : MonoBehaviour
	{
		static CallBackDelay instance;
		public static CallBackDelay Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameObject("[CallBackDelay]").AddComponent<CallBackDelay>();
					DontDestroyOnLoad(instance.gameObject);
				}
				return instance;
			}
		}

		public void WaitAndCall(float delay, Action action) { StartCoroutine(Wait(delay, action)); }

		IEnumerator Wait(float delay, Action action)
		{
			yield return new WaitForSeconds(delay);
			action();
		}
	}
}
