/*
 * Checks small shared behaviours, each in its own "Demo" scene: the six eye-blink scripts,
 * footstep sound events, cube dragging on a plane, injection dragging onto a belt, and a gizmo
 * pass. Scene starts the world with the given build action and enters level 1. Each test therefore
 * does its wiring inside that lambda and afterwards reads back the objects the lambda captured.
 * The blink test is a single theory over six script types that must share the same public field
 * names, which it sets by reflection.
 */
using System;
using System.Collections.Generic;
using PRIDALIN;
using UnityEngine;
using Xunit;

public class SharedScriptTests
{
	/// <summary>
	/// Each test goes through this, so its build lambda must assign the captured locals before the
	/// test body uses them.
	/// </summary>
	static void Scene(Action build)
	{
		World.Start(("Demo", build));
		World.EnterLevel(1);
	}

	[Theory]
	[InlineData(typeof(Blinking))]
	[InlineData(typeof(EyeAnimation))]
	[InlineData(typeof(EyeBlinkTicket))]
	[InlineData(typeof(FatherEyeBlink))]
	[InlineData(typeof(JustEyeBlink))]
	[InlineData(typeof(MotherEyeBlink))]
	public void EyesBlinkAtOnceAndEveryFourteenSeconds(Type script)
	{
		SkinnedMeshRenderer face = null, left = null, right = null;
		Scene(() =>
		{
			face = World.Add<SkinnedMeshRenderer>("Face", Vector3.zero);
			left = World.Add<SkinnedMeshRenderer>("LeftEye", Vector3.zero);
			right = World.Add<SkinnedMeshRenderer>("RightEye", Vector3.zero);
			Component eyes = face.gameObject.AddComponent(script);
			// Every script must expose all five fields under these exact names; a missing one
			// makes GetField return null and the test throw. EyeIndex 3 selects the face blend
			// shape that the test reads.
			foreach (var field in new Dictionary<string, object> { { "SkinMeshRendere", face }, { "LeftEyemesh", left }, { "RightEyemesh", right }, { "EyeIndex", 3 }, { "Tx", World.Make("EyeControl", new Vector3(7, 0, 0)).transform } })
				script.GetField(field.Key).SetValue(eyes, field.Value);
		});
		float start = Time.time, top = 0;
		// Returns the face weight at shape 3 and asserts that both eye meshes show the same value
		// on their shape 0.
		Func<float> weight = () =>
		{
			Assert.Equal(face.GetBlendShapeWeight(3), left.GetBlendShapeWeight(0));
			Assert.Equal(face.GetBlendShapeWeight(3), right.GetBlendShapeWeight(0));
			return face.GetBlendShapeWeight(3);
		};
		// Timeline from start: half closed (40–60) at 1 s, a 99–100 peak before 3 s, fully open
		// (0) at 4.5 s, and mid-blink again at 15 s, fourteen seconds after the 1 s check.
		World.Run(1f);
		Assert.InRange(weight(), 40f, 60f);
		// Steps one frame at a time to catch the peak, which a single longer run could step past.
		while (Time.time < start + 3) { Engine.Step(); top = Math.Max(top, weight()); }
		Assert.InRange(top, 99f, 100f);
		World.Run(start + 4.5f - Time.time);
		Assert.Equal(0f, weight());
		World.Run(start + 15f - Time.time);
		Assert.InRange(weight(), 1f, 99f);
	}

	[Fact]
	public void FootstepEventsPlayTheirStepCuttingOffTheLast()
	{
		Scene(() => World.Add<FootStepScript>("Walker", Vector3.zero));
		GameObject walker = GameObject.Find("Walker");
		AudioSource steps = SoundManager._Instance.FootSteps_AudioSource;
		// events[i] pairs with clips[i]; each message must switch the shared footstep source to
		// its clip and play it, replacing the previous step.
		string[] events = { "Male_Left_FootStep_Sound", "Male_Right_FootStep_Sound", "Female_Left_FootStep_Sound", "Female_Right_FootStep_Sound" };
		AudioClip[] clips = { SoundManager._Instance.Male_L_FootStep, SoundManager._Instance.Male_R_FootStep, SoundManager._Instance.Female_L_FootStep, SoundManager._Instance.Female_R_FootStep };
		for (int i = 0; i < 4; i++)
		{
			walker.SendMessage(events[i]);
			Assert.Equal(clips[i], steps.clip);
			Assert.True(steps.isPlaying);
		}
	}

	[Fact]
	public void ACubeFollowsTheFingerOverThePlaneKeepingItsHeight()
	{
		DragInZ drag = null;
		Scene(() =>
		{
			// The camera looks down at 50 degrees, so finger positions map onto points on the
			// plane.
			World.Camera("Main Camera", new Vector3(0, 8, -6)).transform.eulerAngles = new Vector3(50, 0, 0);
			drag = World.Add<DragInZ>("Plane", Vector3.zero);
			// The thin plane collider is the surface the drag projects onto.
			drag.GetComponent<BoxCollider>().size = new Vector3(20, 0.01f, 20);
			drag.cubes = Array.ConvertAll(new[] { "Cube", "Cube 1", "Cube 3" }, n => World.Add<BoxCollider>(n, Vector3.zero).gameObject);
			for (int i = 0; i < 3; i++) drag.cubes[i].transform.position = new Vector3(i * 2 - 2, 0.5f, 0);
			drag.CubeBool = new bool[3];
		});
		GameObject cube = drag.cubes[1];
		Engine.MousePosition = World.ScreenPoint(cube);
		Engine.MouseHeld = true;
		Engine.Step();
		// While the cube is held, its collider is off.
		Assert.False(cube.GetComponent<Collider>().enabled);
		Engine.MousePosition = Camera.main.WorldToScreenPoint(new Vector3(3, 0, 2));
		World.Run(2f);
		Engine.MouseHeld = false;
		Engine.Step();
		// The released cube lands on the finger's plane point (3,0,2) but keeps its height of 0.5.
		// The other cubes stay put, all colliders come back on and no CubeBool flag stays set.
		Assert.True(Vector3.Distance(new Vector3(3, 0.5f, 2), cube.transform.position) < 0.05f);
		Assert.Equal(new Vector3(-2, 0.5f, 0), drag.cubes[0].transform.position);
		Assert.True(Array.TrueForAll(drag.cubes, c => c.GetComponent<Collider>().enabled));
		Assert.DoesNotContain(true, drag.CubeBool);
	}

	[Fact]
	public void AnInjectionDroppedOnTheBeltRidesItsCurves()
	{
		Drag_injection injection = null;
		Scene(() =>
		{
			World.Camera("Main Camera", new Vector3(0, 0, -10));
			World.Add<BoxCollider>("belt", new Vector3(3, 0, 0)).isTrigger = true;
			injection = World.Add<Drag_injection>("Injection", Vector3.zero);
			injection.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
			// ACX runs from -2 to 2 as time goes from 0 to 1; ACZ holds at 5.
			injection.ACX = new AnimationCurve(new Keyframe(0, -2), new Keyframe(1, 2));
			injection.ACZ = new AnimationCurve(new Keyframe(0, 5), new Keyframe(1, 5));
		});
		World.Drag(injection.gameObject, Camera.main.WorldToScreenPoint(new Vector3(3, 0, 0)));
		// The dragging flag is cleared as soon as the injection is released.
		Assert.False(injection.isDrading);
		World.Run(1f);
		Vector3 p = injection.transform.position;
		// After 1 s on the belt: y is fixed at -1.2, z follows ACZ at 5, and x is about -1.96.
		Assert.Equal(-1.2f, p.y);
		Assert.Equal(5f, p.z);
		Assert.Equal(-1.96f, p.x, 2);
		// Setting time to 0.5 and calling Move_From_Pool must leave x between -2 and -1.9 after
		// 0.1 s.
		injection.time = 0.5f;
		injection.Move_From_Pool();
		World.Run(0.1f);
		Assert.InRange(injection.transform.position.x, -2f, -1.9f);
	}

	[Fact]
	public void TheEditorsGizmoPassRestoresMeshesByNameAndSpellsOutText()
	{
		RestoreAllMeshes restore = null;
		TextMesh text = null;
		Scene(() =>
		{
			restore = World.Add<RestoreAllMeshes>("Restore", Vector3.zero);
			// Source and Destination have the same layout: Seat directly below each, Wing under a
			// child named Group. Matching is therefore by path, as the Find calls below check.
			restore.Source = World.Make("Source", Vector3.zero).transform;
			restore.Destination = World.Make("Destination", Vector3.zero).transform;
			Transform group = World.Make("Group", Vector3.zero, restore.Destination).transform;
			Transform sourceGroup = World.Make("Group", Vector3.zero, restore.Source).transform;
			foreach (string n in new[] { "Seat", "Wing" })
			{
				// Only the Source copies get meshes; the Destination copies start with none.
				World.Add<MeshFilter>(n, Vector3.zero, n == "Seat" ? restore.Source : sourceGroup).sharedMesh = new Mesh { name = n + " mesh" };
				World.Add<MeshFilter>(n, Vector3.zero, n == "Seat" ? restore.Destination : group).gameObject.AddComponent<MeshRenderer>();
			}
			text = World.Add<TextMesh>("Text", Vector3.zero);
			text.text = "Hi!";
			text.gameObject.AddComponent<TextMagic>().m_Text = text;
		});
		List<string> log = new List<string>();
		// Collects log messages so the TextMagic output can be checked.
		Application.logMessageReceived += (message, trace, type) => log.Add(message);
		restore.Execute = true;
		// One gizmo pass must restore the meshes, reset Execute so the restore is not repeated,
		// and log each character of "Hi!" with its code, each followed by a space.
		Engine.DrawGizmos();
		Assert.False(restore.Execute);
		Assert.Equal("Seat mesh", restore.Destination.Find("Seat").GetComponent<MeshFilter>().sharedMesh.name);
		Assert.Equal("Wing mesh", restore.Destination.Find("Group/Wing").GetComponent<MeshFilter>().sharedMesh.name);
		Assert.Contains("H(72) i(105) !(33) ", log);
	}
}
