// The tests' helper: a fresh world with the start-up scene and "screen" listed, as the example lists
// them, plus the child's taps and drags through the main camera.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
	/// <summary>
	/// Every error and exception logged during a run, cleared by New.
	/// </summary>
	public static readonly List<string> Errors = new List<string>();

	/// <summary>
	/// The static constructor runs once, so the log handler is added only once.
	/// </summary>
	static World()
	{
		Application.logMessageReceived += (text, trace, type) =>
		{
			if (type == LogType.Error || type == LogType.Exception) Errors.Add(text);
		};
	}

	// A new run of the game: nothing alive, no stored choices, the game's statics back to their defaults.
	// levels are the scenes after "screen", each with what it holds; the level buttons start them in order.
	public static void Start(params (string name, Action build)[] levels)
	{
		New();
		string[] names = Array.ConvertAll(levels, l => l.name);
		Engine.AddScene("StartUp", HomeScenes.StartUp);
		// "screen" gets the level names so it can make one button per level.
		Engine.AddScene("screen", () => HomeScenes.Screen(names));
		foreach (var l in levels) Engine.AddScene(l.name, l.build);
		// Scene 0 is StartUp. The 1.2 s run lets it move on to "screen".
		Engine.LoadScene(0);
		Engine.Run(1.2f);
	}

	// The world and the game's statics as a new run finds them, with no scene listed.
	public static void New()
	{
		Engine.Reset();
		Errors.Clear();
		// Static fields of global-namespace types in the game's assembly go back to zero or null.
		// Const and readonly fields are left alone.
		foreach (Type t in typeof(AirportUI).Assembly.GetTypes())
			if (t.Namespace == null && !t.IsEnum)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
	}

	// From the home screen, through Play and the level button, into the level.
	public static void EnterLevel(int number)
	{
		Tap("Play");
		Engine.Run(4.5f);
		Tap("Level" + number);
		Engine.Run(0.1f);
	}

	public static void Run(float seconds) { Engine.Run(seconds); }

	// Steps frames until the condition holds; false if it did not within the time.
	public static bool RunUntil(Func<bool> condition, float seconds)
	{
		// The condition is checked before each frame, so one that already holds costs no frame.
		for (float end = Time.time + seconds; !condition(); Engine.Step())
			if (Time.time > end) return false;
		return true;
	}

	public static Vector3 ScreenPoint(GameObject g)
	{
		Collider c = g.GetComponent<Collider>();
		return UnityEngine.Camera.main.WorldToScreenPoint(c != null ? c.bounds.center : g.transform.position);
	}

	public static void Tap(string name) { Tap(GameObject.Find(name)); }
	public static void Tap(GameObject g) { TapAt(ScreenPoint(g)); }
	/// <summary>
	/// Press for one frame, then release on the next. Both frames see the same point.
	/// </summary>
	public static void TapAt(Vector3 screen)
	{
		Engine.MousePosition = screen;
		Engine.MouseHeld = true;
		Engine.Step();
		Engine.MouseHeld = false;
		Engine.Step();
	}

	// Press on g, move the finger to the screen point in steps, and let go there.
	public static void Drag(GameObject g, Vector3 to, int steps = 10)
	{
		Vector3 from = ScreenPoint(g);
		Engine.MousePosition = from;
		Engine.MouseHeld = true;
		Engine.Step();
		// The finger reaches the target exactly on the last step. With steps = 0 it is released
		// where it was pressed.
		for (int i = 1; i <= steps; i++)
		{
			Engine.MousePosition = Vector3.Lerp(from, to, (float)i / steps);
			Engine.Step();
		}
		Engine.MouseHeld = false;
		Engine.Step();
	}

	public static void Key(KeyCode key)
	{
		Engine.KeysHeld.Add(key);
		Engine.Step();
		Engine.KeysHeld.Remove(key);
		Engine.Step();
	}

	// The end of a level: its button's number is stored, "screen" is back and nothing went wrong.
	public static void BackOnScreen(int level)
	{
		Assert.Equal(level, PlayerPrefs.GetInt("LevelButtonMaterialNumber"));
		Assert.Equal("screen", Application.loadedLevelName);
		Assert.Empty(Errors);
	}

	/// <summary>
	/// Throws if no object has that name.
	/// </summary>
	public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	public static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent, false);
		// The position is set after parenting, so it is in world space even under a parent.
		g.transform.position = position;
		return g;
	}

	public static T Add<T>(string name, Vector3 position, Transform parent = null) where T : Component
	{
		return Make(name, position, parent).AddComponent<T>();
	}

	// A walking character: an Animator and a NavMeshAgent at 1 unit a second.
	public static NavMeshAgent Walker(string name, Vector3 position, bool active = true)
	{
		GameObject g = Make(name, position);
		g.AddComponent<Animator>();
		NavMeshAgent agent = g.AddComponent<NavMeshAgent>();
		agent.speed = 1f;
		g.SetActive(active);
		return agent;
	}

	public static GameObject Camera(string name, Vector3 position, bool main = true)
	{
		GameObject g = Make(name, position);
		// Both level cameras carry this tag, and Camera.main picks an active one. The tests choose
		// the view by activating or deactivating cameras.
		if (main) g.tag = "MainCamera";
		g.AddComponent<UnityEngine.Camera>();
		return g;
	}

	// The sounds a scene gives a script: each empty clip field, and each empty clip list (five clips), get clips named after them.
	public static T Sounds<T>(T script)
	{
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// Clips already set are kept. Only public instance fields are filled.
			if (f.FieldType == typeof(AudioClip) && f.GetValue(script) == null) f.SetValue(script, HomeScenes.Clip(f.Name));
			if (f.FieldType == typeof(AudioClip[]) && f.GetValue(script) == null)
				f.SetValue(script, Array.ConvertAll(new int[5], i => HomeScenes.Clip(f.Name)));
		}
		return script;
	}
}
