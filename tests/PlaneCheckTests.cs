/*
 * Plays the plane check level built in Build: TheHandler with four camera stops, four tool buttons
 * under the main camera, a broom over an oil spill, a pumping character with a flat tyre, four
 * bolts on the tyre with a power driver, a petrol pump and a fuel gauge. The main test uses the
 * tools in order, each moving the camera, running its interaction and ending with a greyed tool
 * button, then the level finishes. A second test turns the gauge directly.
 */
using PRIDALIN;
using UnityEngine;
using Xunit;

public class PlaneCheckTests
{
	TheHandler handler;
	Transform[] bolts = new Transform[4];

	void Build()
	{
		GameObject cam = World.Camera("Main Camera", new Vector3(0, 3, -10));
		handler = World.Sounds(World.Add<TheHandler>("Level", Vector3.zero));
		handler.MainCam = cam.GetComponent<Camera>();
		handler.camSidePosition = World.Make("CamSide", new Vector3(0, 3, -8)).transform;
		handler.camAirPumpPosition = World.Make("CamAirPump", new Vector3(10, 2, -5)).transform;
		handler.camTyrePosition = World.Make("CamTyre", new Vector3(20, 1, -3)).transform;
		handler.camPetrolPosition = World.Make("CamPetrol", new Vector3(30, 2, -5)).transform;
		handler.TransitionQuadMat = new Material("Transition");
		handler.Oil_Mat = new Material("Oil");
		string[] tools = { "OilSpiller", "AirPump", "BoltDriver", "PetrolPump" };
		// Fields are found by name as the tool name plus Button, such as OilSpillerButton, so
		// these names must match TheHandler's fields or GetField returns null and SetValue throws.
		for (int i = 0; i < 4; i++)
			typeof(TheHandler).GetField(tools[i] + "Button").SetValue(handler, HomeScenes.Button(tools[i], cam.transform, new Vector3(i - 1.5f, -1.2f, 3), handler.gameObject));

		handler.BroomStick = World.Make("Broom", new Vector3(1, 2.18f, 0));
		handler.BroomDragging = handler.BroomStick.AddComponent<DragBroom>();
		handler.BroomDragging.mainScript = handler;
		handler.BroomStick.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		handler.OilSpillRemover = World.Sounds(handler.BroomStick.AddComponent<OilSpillRemover>());
		handler.OilSpillRemover.SpilledOil = World.Make("SpilledOil", new Vector3(0, 1, 0)).transform;
		handler.OilSpillRemover.OilMat = handler.Oil_Mat;
		handler.OilSpillRemover.mainScript = handler;
		handler.OilSpillRemover.broomdragging = handler.BroomDragging;
		// Broom scripts start disabled.
		handler.BroomDragging.enabled = handler.OilSpillRemover.enabled = false;

		handler.CharacterAirPump = HomeScenes.Button("Pumper", null, new Vector3(10, 1, 0), handler.gameObject);
		handler.Pumper = handler.CharacterAirPump.GetComponent<Collider>();
		handler.Pumper.enabled = false;
		handler.CharacterAnimator = handler.CharacterAirPump.AddComponent<Animator>();
		handler.InFlatableTyre = World.Add<SkinnedMeshRenderer>("Tyre", new Vector3(20, 1, 0));
		// Blend weight 100 is the flat starting shape; ten pumps must bring it to 0.
		handler.InFlatableTyre.SetBlendShapeWeight(0, 100);
		Tyremesh tyre = handler.CharacterAirPump.AddComponent<Tyremesh>();
		tyre._MeshOfTyre = handler.InFlatableTyre;
		handler.PumpAnimator = World.Add<Animator>("AirPumpMachine", new Vector3(11, 0.5f, 0));
		handler.AirPump = handler.PumpAnimator.gameObject;
		handler.CharacterAirPump.SetActive(false);
		handler.AirPump.SetActive(false);
		handler.TapParticle = World.Add<ParticleSystem>("TapParticle", Vector3.zero);
		handler.TapParticleObj = handler.TapParticle.gameObject;
		handler.AirPump_Indicator = World.Make("AirPumpIndicator", Vector3.zero);

		for (int i = 0; i < 4; i++)
		{
			// i % 2 and i / 2 spread the bolts 0.2 either side of the tyre centre: bolt 0 at
			// (19.8, 0.8), bolt 3 at (20.2, 1.2).
			bolts[i] = World.Add<BoxCollider>("bolt", new Vector3(20 + (i % 2 - 0.5f) * 0.4f, 1 + (i / 2 - 0.5f) * 0.4f, 0), handler.InFlatableTyre.transform).transform;
			bolts[i].gameObject.layer = 9;
			bolts[i].GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
		}
		handler.PowerDriverObj = World.Make("PowerDriver", new Vector3(21, 0.5f, -1));
		handler.PowerDriverDragging = World.Sounds(handler.PowerDriverObj.AddComponent<DragPowerDriver>());
		handler.PowerDriverDragging.MainScript = handler;
		handler.PowerDriverObj.GetComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		handler.PowerDriver = World.Sounds(handler.PowerDriverObj.AddComponent<PowerDriver>());
		handler.PowerDriver.Handler = handler;
		handler.PowerDriver.PowerDriverDragging = handler.PowerDriverDragging;
		handler.PowerDriver._PowerDriver = handler.PowerDriverObj.transform;
		handler.PowerDriver._RaycastPowerDriver = World.Make("DriverTip", new Vector3(21, 0.5f, -0.7f), handler.PowerDriverObj.transform).transform;
		handler.PowerDriver.camSidePosition = handler.camSidePosition;
		handler.PowerDriver.enabled = handler.PowerDriverDragging.enabled = false;
		handler.PowerDriverObj.SetActive(false);
		handler.PowerDriveIndicator = World.Make("PowerDriverIndicator", Vector3.zero);

		handler.PetrolPumpBtn = HomeScenes.Button("PetrolAnimation", null, new Vector3(30, 2, 0), handler.gameObject).GetComponent<Collider>();
		handler.PertolPumpAnimator = World.Add<Animator>("PetrolPump", new Vector3(31, 0, 0));
		handler.PertolPumpAnimator.enabled = false;
		handler.PetrolSplash = World.Add<ParticleSystem>("PetrolSplash", Vector3.zero);
		handler.Sweeper_indication = World.Make("SweeperIndication", Vector3.zero);
		handler.ToolCompletionParticle = World.Add<ParticleSystem>("ToolParticle", Vector3.zero);
		handler.FullScreenParticle = World.Add<ParticleSystem>("FullScreen", Vector3.zero);
		World.Add<PetrolTankRotator>("FuelGauge", Vector3.zero).speed = 5;
	}

	/// <summary>
	/// Half-transparent white, the tint a tool button has once its job is done.
	/// </summary>
	static Color Grey = new Color(1, 1, 1, 0.5f);

	[Fact]
	public void TheFourToolsCheckThePlane()
	{
		World.Start(("cleaning Area", Build));
		World.EnterLevel(1);
		Assert.Equal(1f, handler.Oil_Mat.color.a);
		Assert.Equal(0f, handler.TransitionQuadMat.color.a);
		// By 6.2 seconds the intro vocal has played, the camera sits at the side stop and 6 is
		// stored as LevelNumber.
		World.Run(6.2f);
		Assert.Equal(handler.Vocal_BeforTakeOFFCheckThePlane, SoundManager._Instance.Vocal_AudioSource.clip);
		Assert.Equal(handler.camSidePosition.position, Camera.main.transform.position);
		Assert.Equal(6, PlayerPrefs.GetInt("LevelNumber"));

		World.Tap("OilSpiller");
		World.Run(3f);
		GameObject broom = handler.BroomStick;
		Engine.MousePosition = World.ScreenPoint(broom);
		Engine.MouseHeld = true;
		Engine.Step();
		Vector3 left = Camera.main.WorldToScreenPoint(new Vector3(-0.5f, 2.18f, 0)), right = Camera.main.WorldToScreenPoint(new Vector3(1, 2.18f, 0));
		float alpha = 1;
		// The mouse swings between the spill's left edge and the broom start in 30-frame cycles (f
		// 0 is right, f 15 left); oil alpha must never rise, and the loop stops after 30 frames at
		// zero alpha or 400 frames.
		for (int f = 0, swept = 0; swept < 30 && f < 400; f++)
		{
			Engine.MousePosition = Vector3.Lerp(left, right, Mathf.Abs(f % 30 - 15) / 15f);
			Engine.Step();
			Assert.True(handler.Oil_Mat.color.a <= alpha);
			alpha = handler.Oil_Mat.color.a;
			if (alpha <= 0) swept++;
		}
		Engine.MouseHeld = false;
		Assert.True(World.RunUntil(() => handler.ToolCompletionParticle.isPlaying, 2f));
		// The particle is stopped so the next assert proves it is not started again.
		handler.ToolCompletionParticle.Stop();
		World.Run(2.6f);
		Assert.True(handler.SweepingComplete && !handler.ToolCompletionParticle.isPlaying);
		Assert.Equal(new Vector3(1, 2.18f, 0), broom.transform.position);
		Assert.Equal(Grey, handler.OilSpillerButton.GetComponent<Renderer>().material.color);

		World.Tap("AirPump");
		World.Run(4.2f);
		Assert.Equal(handler.camAirPumpPosition.position, Camera.main.transform.position);
		Assert.True(handler.AirPump_Indicator.activeSelf);
		for (int pump = 0; pump < 10; pump++)
		{
			// Two taps put the character into the Air Fill state; sizeAddition is then sent
			// directly, and ten rounds empty the blend shape.
			World.Tap(handler.CharacterAirPump);
			World.Tap(handler.CharacterAirPump);
			World.Run(0.3f);
			Assert.True(handler.CharacterAnimator.GetCurrentAnimatorStateInfo(0).IsName("Air Fill"));
			handler.CharacterAirPump.SendMessage("sizeAddition");
			World.Run(0.5f);
		}
		Assert.Equal(0f, handler.InFlatableTyre.GetBlendShapeWeight(0));
		World.Run(7.2f);
		Assert.True(handler.AirPumpComplete);
		Assert.Equal(handler.camSidePosition.position, Camera.main.transform.position);
		Assert.Equal(Grey, handler.AirPumpButton.GetComponent<Renderer>().material.color);

		World.Tap("BoltDriver");
		World.Run(2.6f);
		Assert.True(handler.PowerDriverObj.activeSelf);
		foreach (Transform bolt in bolts)
		{
			// The driver is dragged to a point 1 unit in front of each bolt; the nut-fit sound is
			// set by 1.5 seconds and the bolt collider disabled by 4.
			World.Drag(handler.PowerDriverObj, Camera.main.WorldToScreenPoint(new Vector3(bolt.position.x, bolt.position.y, -1)));
			World.Run(1.5f);
			Assert.Equal(SoundManager._Instance.Fx_AudioSource.clip, handler.PowerDriver.Fx_NutFit);
			World.Run(2.5f);
			Assert.False(bolt.GetComponent<Collider>().enabled);
		}
		World.Run(2.2f);
		Assert.True(handler.NutJobComplete);
		Assert.False(handler.PowerDriverObj.activeSelf);
		Assert.Equal(Grey, handler.BoltDriverButton.GetComponent<Renderer>().material.color);

		World.Tap("PetrolPump");
		World.Run(4.2f);
		Assert.Equal(handler.camPetrolPosition.position, Camera.main.transform.position);
		// Tapping the pump enables its animator; 11 seconds later splash and completion particles
		// play and the button is grey.
		World.Tap("PetrolAnimation");
		Assert.True(handler.PertolPumpAnimator.enabled);
		World.Run(11f);
		Assert.True(handler.PetrolSplash.isPlaying && handler.ToolCompletionParticle.isPlaying);
		Assert.Equal(Grey, handler.PetrolPumpButton.GetComponent<Renderer>().material.color);
		World.Run(7.2f);
		Assert.True(handler.FullScreenParticle.isPlaying);
		Assert.False(AirportUI.Instance.SettingParent.activeSelf);
		World.Run(5.2f);
		World.BackOnScreen(6);
	}

	[Fact]
	public void TheFuelGaugeTurnsWhileTheTankIsFull()
	{
		World.Start(("cleaning Area", Build));
		World.EnterLevel(1);
		PetrolTankRotator gauge = World.Find<PetrolTankRotator>("FuelGauge");
		World.Run(0.5f);
		Assert.Equal(0f, gauge.transform.localEulerAngles.z);
		// The gauge stays still until the tank is full; one Step then turns it by 5 degrees, its
		// speed.
		gauge.PetrolTankFull = true;
		Engine.Step();
		Assert.Equal(5f, gauge.transform.localEulerAngles.z, 2);
	}
}
