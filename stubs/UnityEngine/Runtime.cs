// Stand-in for the Unity engine (UnityEngine): time, screen, input, log, gizmos, player prefs
// and scene loading, each as Unity documents it, fed by the host through Engine. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Engine.deltaTime; } }
		/// <summary>
		/// Unity averages frame time over recent frames; here it is the same raw value as
		/// deltaTime.
		/// </summary>
		public static float smoothDeltaTime { get { return Engine.deltaTime; } }
		public static float time { get { return Engine.time; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 and writable, while Unity reports the actual window size.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public enum KeyCode { None, Escape, Space, P, A, B }

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.MousePosition; } }
		/// <summary>
		/// Only the left button (0) can read as pressed; Unity also reports right (1) and middle
		/// (2).
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Engine.MouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		static void Send(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			if (Application.logMessageReceived != null) Application.logMessageReceived(text, "", type);
		}
		public static void Log(object message) { Send(message, LogType.Log); }
		public static void LogError(object message) { Send(message, LogType.Error); }
		public static void LogException(Exception e) { Send(e.ToString(), LogType.Exception); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	// Editor-only drawing: nothing is drawn here.
	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
		public static void Save() { }
	}

	// The scene loads in the background and waits at 0.9 while activation is not allowed; then it is switched in at a frame's end.
	public class AsyncOperation : YieldInstruction
	{
		internal int level;
		internal bool activated;
		public bool allowSceneActivation = true;
		public float progress { get { return activated ? 1f : 0.9f; } }
		public bool isDone { get { return activated; } }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static LogCallback logMessageReceived;

		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.SceneName(Engine.loadedLevel); } }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name)); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { level = Engine.SceneIndex(name) };
			Engine.loading.Add(op);
			return op;
		}
	}
}
