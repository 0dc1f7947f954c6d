// The start: Unity's part for the first scenes. Scene 0 starts the SDK and loads "screen"; a child
// taps Play, then the first level button; what changes is printed as it happens.
using System;
using PRIDALIN.Ads;
using UnityEngine;

public static class Program
{
	static void Tap(string name)
	{
		GameObject g = GameObject.Find(name);
		Console.WriteLine("tap " + name);
		// Aims the mouse at the centre of the collider's bounds, projected through the main
		// camera.
		Engine.MousePosition = Camera.main.WorldToScreenPoint(g.GetComponent<Collider>().bounds.center);
		// One frame held, then one frame released, gives a press and a release on the same
		// collider, which is what a button click needs.
		Engine.MouseHeld = true;
		Engine.Step();
		Engine.MouseHeld = false;
		Engine.Step();
	}

	static void Watch(float seconds)
	{
		string last = "";
		// Steps until game time has moved on by the given seconds; with 1/30 s frames, 2 s takes
		// about 60 steps.
		for (float end = Time.time + seconds; Time.time < end; )
		{
			Engine.Step();
			AirportUI ui = AirportUI.Instance;
			string now = ui == null ? "" : string.Format("home view {0}, level selection {1}, home button {2}, settings {3}, sound on {4}, scene \"{5}\"",
				ui.HomeScreenOpen, ui.OnLevelSelectionScreen, ui.HomeButton.activeSelf, ui.SettingParent.activeSelf,
				SoundManager._Instance != null && SoundManager._Instance.SoundON, Application.loadedLevelName);
			// Prints only when the state line differs from the one in the frame before.
			if (now != last) Console.WriteLine("{0,6:F2}s  {1}", Time.time, now);
			last = now;
		}
	}

	public static void Main()
	{
		Application.logMessageReceived += (text, trace, type) => Console.WriteLine("{0,6:F2}s  {1}: {2}", Time.time, type, text);
		// Reset empties the scene list, so the scenes are added after it; StartUp, added first, is
		// scene 0.
		Engine.Reset();
		Engine.AddScene("StartUp", HomeScenes.StartUp);
		Engine.AddScene("screen", () => HomeScenes.Screen("Taxi"));
		Engine.AddScene("Taxi", () => new GameObject("Taxi level"));
		Engine.LoadScene(0);
		Watch(2f);
		Tap("Play");
		Watch(4.5f);
		Tap("Level1");
		Watch(1f);
		Console.WriteLine("interstitials asked for: " + PRIDALINAdmanager.Instance.Interstitials + "; level number " + AirportUI.Instance.LevelNumberManager + "; scene \"" + Application.loadedLevelName + "\"");
	}
}
