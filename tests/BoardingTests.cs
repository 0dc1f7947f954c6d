/*
 * Drives the boarding-gate level through the World test helpers. Build assembles the scene by
 * hand: a camera, DSound, the Boardinggate script with its points, six NavMeshAgent walkers wired
 * into the script by reflection, the boarding-pass cards and two particle systems. Build is handed
 * to World.Start with the scene name, and each test then enters level 1. The first test taps each
 * of the six passengers in turn, then checks the closing camera move. The second walks a body into
 * a camera trigger twice on each of two plays, leaving through Escape and restarting with the
 * Level1 button between plays.
 */
using System;
using UnityEngine;
using Xunit;

public class BoardingTests
{
	/// <summary>
	/// Build sets gate and sound. The tests read them only after World.Start and EnterLevel, so
	/// both stay null until the scene has been built.
	/// </summary>
	Boardinggate gate;
	DSound sound;

	void Build()
	{
		World.Camera("Main Camera", new Vector3(0, 1.5f, -7));
		sound = World.Sounds(World.Add<DSound>("DSound", Vector3.zero));
		gate = World.Add<Boardinggate>("Level", Vector3.zero);
		gate.ac = new PRIDALIN.PRIDALINAnimationCurve();
		gate.Policeman = World.Add<Animator>("Police", new Vector3(0, 0, 1));
		gate.MainPoint = World.Make("MainPoint", new Vector3(0, 0, -2)).transform;
		gate.Destination = World.Make("Destination", new Vector3(0, 0, 0)).transform;
		gate.DestinationKids = World.Make("DestinationKids", new Vector3(0.3f, 0, 0)).transform;
		gate.DestinationMother = World.Make("DestinationMother", new Vector3(-0.3f, 0, 0)).transform;
		gate.DestinationGrandfather = World.Make("DestinationGrandfather", new Vector3(0, 0, 0.2f)).transform;
		gate.Destination2 = World.Make("Destination2", new Vector3(2, 0, 1)).transform;
		gate.StairsEnd = World.Make("StairsEnd", new Vector3(2, -2, 5)).transform;
		// ConvertAll over a four-element int array makes four "DSt" objects, all placed at
		// (2,-2,6). The loop below moves them to x = 2, 3, 4, 5, so DSt[3] ends at (5,-2,6), which
		// is where the first test expects the father to stop.
		gate.DSt = Array.ConvertAll(new int[4], i => World.Make("DSt", new Vector3(2, -2, 6)).transform);
		for (int i = 0; i < 4; i++) gate.DSt[i].position = new Vector3(2 + i, -2, 6);
		gate.CharcterGatePos = Array.ConvertAll(new int[5], i => World.Make("GatePos", new Vector3(-1, 0, 1)).transform);
		gate.Wall = World.Make("Wall", Vector3.zero);
		gate.AnimationCamera = World.Make("AnimationCamera", new Vector3(0, 5, -5));
		// The animation camera carries a CamTest aimed at (0,3,2) over 3 s and starts inactive.
		// The first test waits 3.1 s after it turns on and expects it to be exactly on that
		// target.
		CamTest move = gate.AnimationCamera.AddComponent<CamTest>();
		move.Target = World.Make("AnimationCameraEnd", new Vector3(0, 3, 2)).transform;
		move.MoveTime = 3;
		gate.AnimationCamera.SetActive(false);
		gate.BoardingPass = World.Make("BoardingPass", new Vector3(5, 0, 0));
		// Six inactive children, Pass1 to Pass6, are made in order. Since Charcters[0] is left
		// empty, the passenger at Charcters[n] owns child n-1; for example, the boy at index 1
		// shows Pass1.
		for (int i = 0; i < 6; i++) World.Make("Pass" + (i + 1), Vector3.zero, gate.BoardingPass.transform).SetActive(false);
		gate.Indication = World.Make("Indication", Vector3.zero);
		gate.Indication.SetActive(false);
		World.Add<ParticleSystem>("PickUp", Vector3.zero);
		World.Add<ParticleSystem>("Task_Completion", Vector3.zero);
		string[] who = { "Boy", "Mother", "Girl", "OldMother", "OldFather", "Father" };
		MyIdentity[] ids = { MyIdentity.Boy, MyIdentity.Mother, MyIdentity.Girl, MyIdentity.GrandMother, MyIdentity.GrandFather, MyIdentity.Father };
		// The array has seven slots: slot 0 stays null and the six passengers fill slots 1 to 6.
		gate.Charcters = new GameObject[7];
		for (int i = 0; i < 6; i++)
		{
			NavMeshAgent agent = World.Walker(who[i], new Vector3(i - 2.5f, 0, -5));
			GameObject c = gate.Charcters[i + 1] = agent.gameObject;
			BoxCollider box = c.AddComponent<BoxCollider>();
			box.center = new Vector3(0, 0.9f, 0);
			box.size = new Vector3(0.5f, 1.8f, 0.5f);
			// Every collider starts off. The test later picks the passenger to tap as the active
			// one whose collider is enabled and whose CharacterClick.CallCheck is still false.
			box.enabled = false;
			CharacterClick click = c.AddComponent<CharacterClick>();
			click.ID = ids[i];
			click.Script = gate.gameObject;
			CharacterPass pass = c.AddComponent<CharacterPass>();
			pass.Pass = World.Make("Pass", Vector3.zero, c.transform);
			pass.Pass2 = World.Make("PoliceHeldPass", Vector3.zero, gate.Policeman.transform);
			pass.Pass2.SetActive(false);
			// Reflection wires each walker into the gate fields named after it. GetField gives
			// null for a missing name, so ?? falls back to the "NavMeshAgent2" field. If neither
			// field exists, SetValue on null throws and Build fails.
			typeof(Boardinggate).GetField(who[i]).SetValue(gate, c);
			typeof(Boardinggate).GetField(who[i] + "Animator").SetValue(gate, c.GetComponent<Animator>());
			(typeof(Boardinggate).GetField(who[i] + "NavMeshAgent") ?? typeof(Boardinggate).GetField(who[i] + "NavMeshAgent2")).SetValue(gate, agent);
			c.SetActive(false);
		}
		World.Make("Camera 2", Vector3.zero, gate.Father.transform).SetActive(false);
		World.Make("Camera 1", Vector3.zero, gate.OldFather.transform);
	}

	[Fact]
	public void SixPassengersShowTheirBoardingPassesAndTheFatherEndsTheLevel()
	{
		World.Start(("Boarding gate", Build));
		World.EnterLevel(1);
		Assert.Equal(sound.BGClip, SoundManager._Instance.BG_AudioSource.clip);
		Assert.Equal(sound.StartVocalNewBardinggate, SoundManager._Instance.Vocal_AudioSource.clip);
		Assert.Equal(7, PlayerPrefs.GetInt("LevelNumber"));
		for (int k = 0; k < 6; k++)
		{
			Assert.True(World.RunUntil(() => gate.Indication.activeSelf, 20f));
			// Slot 0 is null, and the implicit bool of the g && test skips it before any component
			// is read.
			GameObject c = Array.Find(gate.Charcters, g => g && g.activeSelf && g.GetComponent<Collider>().enabled && !g.GetComponent<CharacterClick>().CallCheck);
			// The father must come last, at k == 5, and never earlier.
			Assert.Equal(k == 5, c == gate.Father);
			Assert.Equal(gate.MainPoint.position, c.transform.position);
			Assert.Equal(sound.Tap_On_Passanger, SoundManager._Instance.Vocal_AudioSource.clip);
			World.Tap(c);
			Assert.True(GameObject.Find("PickUp").GetComponent<ParticleSystem>().isPlaying);
			Assert.Equal(sound.Part2, SoundManager._Instance.Extra_AudioSource.clip);
			Assert.False(gate.Indication.activeSelf);
			World.Tap(c);
			// The second tap should bring the policeman to "kids" for the boy and girl and to
			// "adults" for the others, within 6 s.
			Assert.True(World.RunUntil(() => gate.Policeman.GetCurrentAnimatorStateInfo(0).IsName(c == gate.Boy || c == gate.Girl ? "kids" : "adults"), 6f));
			Assert.Equal(sound.ShowYourBoardingPass, SoundManager._Instance.Vocal_AudioSource.clip);
			int index = Array.IndexOf(gate.Charcters, c);
			// After 2.6 s the passenger's own card (child index-1) is showing. BoardingPass, built
			// at x = 5 with no parent, has moved to local x 0.
			World.Run(2.6f);
			Assert.True(gate.BoardingPass.transform.GetChild(index - 1).gameObject.activeSelf);
			Assert.Equal(0f, gate.BoardingPass.transform.localPosition.x);
			// On the first passenger only, the pass swap is sent by hand. SendMessage here
			// requires a receiver, so a missing IDExchange method would log an error.
			if (k == 0)
			{
				c.SendMessage("IDExchange");
				Assert.True(c.GetComponent<CharacterPass>().Pass2.activeSelf && !c.GetComponent<CharacterPass>().Pass.activeSelf);
				c.SendMessage("IDExchangeBack");
				Assert.True(c.GetComponent<CharacterPass>().Pass.activeSelf);
			}
			World.Run(4.6f);
			Assert.Equal(sound.EnterTheGate, SoundManager._Instance.Vocal_AudioSource.clip);
			gate.Policeman.Play("");
		}
		// The gate gets up to 40 s to walk everyone through before the animation camera switches
		// on. At that point the father is on the last stair point, the boy is on the first gate
		// point, the wall is down and the settings panel is hidden.
		Assert.True(World.RunUntil(() => gate.AnimationCamera.activeSelf, 40f));
		Assert.Equal(gate.DSt[3].position, gate.Father.transform.position);
		Assert.Equal(gate.CharcterGatePos[0].position, gate.Boy.transform.position);
		Assert.False(gate.Wall.activeSelf);
		Assert.False(AirportUI.Instance.SettingParent.activeSelf);
		// 3.1 s is just past the camera's 3 s MoveTime, so it should sit on its target with the
		// wall back up.
		World.Run(3.1f);
		Assert.Equal(new Vector3(0, 3, 2), gate.AnimationCamera.transform.position);
		Assert.True(gate.Wall.activeSelf);
		World.Run(2f);
		Assert.True(GameObject.Find("Task_Completion").GetComponent<ParticleSystem>().isPlaying);
		World.Run(7.2f);
		World.BackOnScreen(7);
	}

	[Fact]
	public void TheCameraTriggerMovesTheCameraOnAndOffWithItsSoundOnEachPlay()
	{
		World.Start(("Boarding gate", Build));
		World.EnterLevel(1);
		for (int play = 0; play < 2; play++)
		{
			// A fresh trigger and fresh camera points are made on each play and placed at z = 20.
			CameraOnOff trigger = World.Add<CameraOnOff>("CameraTrigger", new Vector3(0, 0, 20));
			trigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			AudioSource music = trigger.gameObject.AddComponent<AudioSource>();
			music.clip = HomeScenes.Clip("music", 30);
			trigger.Cam = Camera.main.transform;
			trigger.Pos1 = World.Make("CamPos1", new Vector3(1, 2, 3)).transform;
			trigger.Pos2 = World.Make("CamPos2", new Vector3(4, 5, 6)).transform;
			// The walker is built at z = 18 and then moved into the trigger at z = 20. Leaving and
			// re-entering the trigger is expected to flip the camera from Pos1 to Pos2 and stop
			// the music.
			GameObject walker = World.Add<BoxCollider>("Walker", new Vector3(0, 0, 18)).gameObject;
			walker.transform.position = new Vector3(0, 0, 20);
			World.Run(0.6f);
			Assert.Equal(new Vector3(1, 2, 3), Camera.main.transform.localPosition);
			Assert.True(music.isPlaying);
			walker.transform.position = new Vector3(0, 0, 18);
			World.Run(0.1f);
			walker.transform.position = new Vector3(0, 0, 20);
			World.Run(0.6f);
			Assert.Equal(new Vector3(4, 5, 6), Camera.main.transform.localPosition);
			Assert.False(music.isPlaying);
			// Escape, a 3 s wait and a tap on Level1 start the level again for the second play.
			World.Key(KeyCode.Escape);
			World.Run(3f);
			World.Tap("Level1");
			World.Run(0.1f);
		}
	}
}
