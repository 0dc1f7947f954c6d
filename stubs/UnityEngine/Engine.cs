// Stand-in for the Unity engine (UnityEngine): the player loop, driven by the host. The host
// (a test, the example) lists the scenes and builds what each holds, sets the mouse and keys,
// and steps frames with Engine.Step; the engine sends the scripts Unity's messages in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<GameObject> keep = new HashSet<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly HashSet<(int, int)> touching = new HashSet<(int, int)>();
		static List<GameObject> deferred;
		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		static int pendingLoad = -1;
		static Collider mouseTarget;

		internal static float time;
		internal static int frame;
		internal static float deltaTime = 1f / 30f;
		internal static int loadedLevel = -1;

		// What the host sets: the mouse (pixels from the bottom left) and the keys held.
		public static Vector3 MousePosition;
		public static bool MouseHeld;
		public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();
		internal static bool mouseWas, mouseDown, mouseUp;
		internal static readonly HashSet<KeyCode> keysWere = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		public static event Action OnReset;

		internal sealed class Invocation
		{
			public readonly MonoBehaviour owner;
			public readonly string method;
			public float at;
			public readonly float rate;
			public Invocation(MonoBehaviour owner, string method, float at, float rate) { this.owner = owner; this.method = method; this.at = at; this.rate = rate; }
		}

		// Empties the world, as a new run of the player would find it.
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); keep.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); scenes.Clear(); loading.Clear(); touching.Clear();
			KeysHeld.Clear(); keysWere.Clear(); keysDown.Clear(); keysUp.Clear();
			deferred = null; pendingLoad = -1; mouseTarget = null; loadedLevel = -1;
			time = 0; frame = 0; deltaTime = 1f / 30f;
			MousePosition = Vector3.zero; MouseHeld = mouseWas = mouseDown = mouseUp = false;
			Screen.width = 1280; Screen.height = 720;
			AudioListener.volume = 1;
			PlayerPrefs.DeleteAll();
			if (OnReset != null) OnReset();
		}

		// The build settings: scene names in order, each with what it holds.
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }
		internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : ""; }
		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= scenes.Count) { Debug.LogError("Scene " + index + " couldn't be loaded: it is not in the build settings"); return; }
			pendingLoad = index;
		}

		// Loads the scene now, as the player does on start-up; OnLevelWasLoaded only after a scene before it.
		public static void LoadScene(int index)
		{
			pendingLoad = -1;
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !keep.Contains(g)) DestroyNow(g);
			bool first = loadedLevel < 0;
			loadedLevel = index;
			Build(scenes[index].Value);
			foreach (MonoBehaviour b in Behaviours(false))
				if (!first && b.gameObject.activeInHierarchy) Call(b, "OnLevelWasLoaded", index, true);
		}

		// Runs build with the objects' Awake and OnEnable held back until all it made is wired, as a scene loads.
		public static void Build(Action build)
		{
			bool outer = deferred == null;
			if (outer) deferred = new List<GameObject>();
			try { build(); }
			finally
			{
				if (outer)
				{
					List<GameObject> made = deferred;
					deferred = null;
					foreach (GameObject g in made) Refresh(g);
				}
			}
		}

		public static void Step() { Step(deltaTime); }
		public static void Step(float dt)
		{
			frame++;
			deltaTime = dt;
			time += dt;
			mouseDown = MouseHeld && !mouseWas;
			mouseUp = !MouseHeld && mouseWas;
			mouseWas = MouseHeld;
			keysDown.Clear(); keysUp.Clear();
			foreach (KeyCode k in KeysHeld) if (!keysWere.Contains(k)) keysDown.Add(k);
			foreach (KeyCode k in keysWere) if (!KeysHeld.Contains(k)) keysUp.Add(k);
			keysWere.Clear(); keysWere.UnionWith(KeysHeld);

			foreach (MonoBehaviour b in Behaviours(true))
				if (b.on && !b.started) { b.started = true; Call(b, "Start", null, true); }
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (!c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) c.EngineUpdate(dt);
			Triggers();
			MouseEvents();
			// Update and LateUpdate are sent, but FixedUpdate never is, unlike Unity, which calls
			// it on each physics step.
			foreach (MonoBehaviour b in Behaviours(true)) if (b.on && b.started) Call(b, "Update", null, false);
			RunCoroutines(false);
			foreach (Invocation i in invokes.Where(i => i.at <= time + 1e-4f).ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.rate < 0) invokes.Remove(i); else i.at += Math.Max(i.rate, 1e-4f);
				Call(i.owner, i.method, null, true);
			}
			foreach (MonoBehaviour b in Behaviours(true)) if (b.on && b.started) Call(b, "LateUpdate", null, false);
			RunCoroutines(true);
			foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= time + 1e-4f).ToArray())
			{
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			foreach (AsyncOperation op in loading.Where(op => op.allowSceneActivation).ToArray())
			{
				loading.Remove(op);
				op.activated = true;
				RequestLoad(op.level);
			}
			if (pendingLoad >= 0) LoadScene(pendingLoad);
		}

		// Steps frames of the given length until the given game time has passed.
		public static void Run(float seconds) { Run(seconds, deltaTime); }
		public static void Run(float seconds, float dt)
		{
			float end = time + seconds - dt * 0.5f;
			while (time < end) Step(dt);
		}

		// The editor's gizmo pass: OnDrawGizmos to every script.
		public static void DrawGizmos()
		{
			foreach (MonoBehaviour b in Behaviours(false)) Call(b, "OnDrawGizmos", null, false);
		}

		static IEnumerable<MonoBehaviour> Behaviours(bool activeOnly)
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && (!activeOnly || g.activeInHierarchy))
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
						if (!b.destroyed) yield return b;
		}

		internal static MethodInfo FindMethod(Type t, string name)
		{
			string key = t.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type s = t; s != null && m == null; s = s.BaseType)
				m = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methods[key] = m;
			return m;
		}

		// Calls a script's method by name, as Unity sends a message; an IEnumerator it returns runs as a coroutine.
		internal static bool Call(MonoBehaviour b, string name, object arg, bool coroutine)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null || b.destroyed) return m != null;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = null;
				if (ps.Length == 1)
					args = new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
				object r = m.Invoke(b, args);
				if (coroutine && r is IEnumerator) StartCoroutine(b, (IEnumerator)r, name);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		internal static Component Create(Type type, GameObject g)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (g.GetComponent(r.type) == null) Create(r.type, g);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(g);
			g.components.Add(c);
			return c;
		}

		// Awake, OnEnable and OnDisable for the scripts under g, as its and their active state now stands.
		internal static void Refresh(GameObject g)
		{
			if (deferred != null) { if (!deferred.Contains(g)) deferred.Add(g); return; }
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
			{
				bool act = g.activeInHierarchy && !b.destroyed;
				if (act && !b.awoken) { b.awoken = true; Call(b, "Awake", null, true); }
				bool should = g.activeInHierarchy && b.enabled && !b.destroyed;
				if (should && !b.on) { b.on = true; Call(b, "OnEnable", null, true); }
				else if (!should && b.on) { b.on = false; Call(b, "OnDisable", null, true); }
				if (!g.activeInHierarchy) StopCoroutines(b, c => true);
			}
			foreach (Transform c in g.transform.children.ToArray()) Refresh(c.gameObject);
		}

		internal static void ScheduleDestroy(Object o, float t) { destroys.Add(new KeyValuePair<Object, float>(o, time + t)); }

		/// <summary>
		/// Sends OnDisable but never OnDestroy, unlike Unity, which sends OnDestroy to each
		/// destroyed script.
		/// </summary>
		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g == null)
			{
				Component c = (Component)o;
				if (c is MonoBehaviour && ((MonoBehaviour)c).on) { ((MonoBehaviour)c).on = false; Call((MonoBehaviour)c, "OnDisable", null, false); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				Forget(c);
				return;
			}
			foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>())
				if (b.on) { b.on = false; Call(b, "OnDisable", null, false); }
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			g.destroyed = true;
			foreach (Component c in g.components) { c.destroyed = true; Forget(c); }
			objects.Remove(g);
			keep.Remove(g);
		}

		static void Forget(Component c)
		{
			coroutines.RemoveAll(r => r.owner == c);
			invokes.RemoveAll(i => i.owner == c);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, name = name };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == owner && which(c)).ToArray()) { c.done = true; coroutines.Remove(c); }
		}

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); more = false; c.stack.Clear(); }
				if (c.done) return;
				if (!more)
				{
					if (c.stack.Count > 0) c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); return; }
					continue;
				}
				object w = e.Current;
				if (w is IEnumerator) { c.stack.Push((IEnumerator)w); continue; }
				c.wait = w;
				c.frame = frame;
				if (w is WaitForSeconds) c.resumeAt = time + ((WaitForSeconds)w).seconds;
				return;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed || (c.wait is WaitForEndOfFrame) != endOfFrame) continue;
				bool ready;
				if (c.wait is WaitForEndOfFrame) ready = true;
				else if (c.wait is WaitForSeconds) ready = time >= c.resumeAt - 1e-4f && c.frame < frame;
				else if (c.wait is Coroutine) ready = ((Coroutine)c.wait).done;
				else if (c.wait is AsyncOperation) ready = ((AsyncOperation)c.wait).isDone;
				else ready = c.frame < frame;
				if (ready) Advance(c);
			}
		}

		/// <summary>
		/// Only OnMouseDown, OnMouseDrag, OnMouseUp and OnMouseUpAsButton are sent; OnMouseEnter,
		/// OnMouseOver and OnMouseExit never are, unlike Unity.
		/// </summary>
		static void MouseEvents()
		{
			Camera cam = Camera.main;
			Collider hover = null;
			RaycastHit hit;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(MousePosition), out hit, Mathf.Infinity, ~(1 << 2))) hover = hit.collider;
			if (mouseDown)
			{
				mouseTarget = hover;
				if (hover != null) hover.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
			}
			else if (MouseHeld && mouseTarget)
				mouseTarget.gameObject.SendMessage("OnMouseDrag", null, SendMessageOptions.DontRequireReceiver);
			if (mouseUp && mouseTarget)
			{
				Collider t = mouseTarget;
				mouseTarget = null;
				t.gameObject.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
				if (hover == t) t.gameObject.SendMessage("OnMouseUpAsButton", null, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// Any overlapping pair with a trigger counts, with no Rigidbody needed, unlike Unity,
		/// which needs one on either object; overlap is tested on bounds boxes, and OnTriggerStay
		/// and OnTriggerExit are never sent, since the pair is only forgotten once apart, so it can
		/// enter again.
		/// </summary>
		static void Triggers()
		{
			List<Collider> all = Physics.Colliders().ToList();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
					var key = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
					if (!a.bounds.Intersects(b.bounds)) { touching.Remove(key); continue; }
					if (!touching.Add(key)) continue;
					a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
					if (b) b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
				}
		}

		// A copy of the object's hierarchy and components with their field values; references
		// inside the copied hierarchy point at the copies, as Unity's Instantiate does.
		internal static Object Clone(Object original, Transform parent)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Build(() =>
			{
				copy = CloneTree(source, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> p in map.ToArray())
					if (p.Key is Component && !(p.Key is Transform)) CopyFields((Component)p.Key, (Component)p.Value, map);
			});
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject g, Dictionary<Object, Object> map)
		{
			GameObject c = new GameObject(g.name) { tag = g.tag, layer = g.layer };
			c.active = g.active;
			c.transform.localPosition = g.transform.localPosition;
			c.transform.localRotation = g.transform.localRotation;
			c.transform.localScale = g.transform.localScale;
			map[g] = c;
			map[g.transform] = c.transform;
			foreach (Component k in g.components)
				if (!(k is Transform)) map[k] = c.GetComponent(k.GetType()) ?? Create(k.GetType(), c);
			foreach (Transform child in g.transform.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.SetParent(c.transform, false);
			}
			return c;
		}

		/// <summary>
		/// Copies every instance field, private and unserialized ones included, unlike Unity's
		/// Instantiate, which copies serialized fields only; lists and arrays are shared with the
		/// original rather than copied, and the references inside them are not redirected to the
		/// copies.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from);
					Object o = v as Object;
					Object mapped;
					if (o != null && map.TryGetValue(o, out mapped)) v = mapped;
					f.SetValue(to, v);
				}
		}
	}
}
