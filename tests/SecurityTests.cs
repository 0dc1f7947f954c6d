/*
 * Runs the security-check level with five passengers and checks the bag scanner and the
 * restricted-item step. Build wires the SecurityChekupStart fields, partly by reflection from the
 * passenger names. It gives every bag except the boy's a SecurityBagDrag aimed at the belt spot
 * and leaves the scanner ray, cabin and restricted items hidden. The test loops once per passenger
 * and reads currentchar to learn whose bag is offered. Passenger 3 takes the red-light path, where
 * three items must be dragged to the tray; the others take the green-light path. After five passes
 * currentchar must be 10.
 */
using DH;
using UnityEngine;
using Xunit;

public class SecurityTests
{
	SecurityChekupStart level;
	/// <summary>
	/// Passengers in name order; the bag for currentchar c is found under index c-1.
	/// </summary>
	GameObject[] passengers;
	GameObject tray, button;

	void Build()
	{
		World.Camera("Main Camera", new Vector3(0, 1.5f, -8));
		level = World.Sounds(World.Add<SecurityChekupStart>("Level", Vector3.zero));
		level.Maincam = Camera.main;
		level.MainCamDefpos = World.Make("CameraHome", Camera.main.transform.position).transform;
		level.CameraAnimationPos = World.Make("CameraNear", new Vector3(-1, 1.5f, -6)).transform;
		level.SecFrontCam = World.Camera("ScannerCamera", new Vector3(2, 2, -1), false).GetComponent<Camera>();
		level.SecFrontCam.gameObject.SetActive(false);
		level.Pos1 = World.Make("Pos1", new Vector3(-1.2f, 0, -2)).transform;
		level.Pos2 = World.Make("Pos2", new Vector3(-1.2f, 0, 0.5f)).transform;
		level.Pos3 = World.Make("Pos3", new Vector3(-1.2f, 0, 3)).transform;
		Transform belt = World.Make("BeltSpot", new Vector3(0, 1, -2)).transform;
		World.Add<BoxCollider>("Scanner", new Vector3(2, 1, -1)).size = new Vector3(0.5f, 2, 4);
		World.Add<BoxCollider>("DragRect", Vector3.zero);
		level.DragRect = GameObject.Find("DragRect");
		string[] names = { "Father", "Girl", "Boy", "old Father", "Mother" }, bags = { "Father_Bag", "pasted__Girl_bag", "BoyBag", "Luggage4", "Luggage:Mother" };
		passengers = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			passengers[i] = World.Make(names[i], new Vector3(-4, 0, -2));
			Animator animator = passengers[i].AddComponent<Animator>();
			// Field names are the passenger names with spaces turned into underscores, so "old
			// Father" fills old_Father and old_Father_Animator. If a name does not match, GetField
			// returns null and SetValue throws.
			typeof(SecurityChekupStart).GetField(names[i].Replace(' ', '_')).SetValue(level, passengers[i]);
			typeof(SecurityChekupStart).GetField(names[i].Replace(' ', '_') + "_Animator").SetValue(level, animator);
			GameObject bag = World.Make(bags[i], new Vector3(-3.7f, 1, -2), passengers[i].transform);
			// The boy (index 2) gets no drag component, so the level must provide an object named
			// boy1, which the test looks up for him.
			if (i != 2) bag.AddComponent<SecurityBagDrag>().targetRef = belt;
			passengers[i].SetActive(false);
		}
		level.BoyBag = passengers[2].transform.GetChild(0).gameObject;
		// Bag is placed at y=-100, well below everything else in the scene.
		level.Bag = World.Make("Bag", new Vector3(0, -100, 0));
		level.Bag.AddComponent<SecurityBagDrag>().targetRef = belt;
		// boy2 marks where the boy's bag must end up; the test compares the bag's position with
		// it.
		World.Make("boy2", new Vector3(0, 1, -2.3f));
		level.RedLight = World.Add<MeshRenderer>("RedLight", Vector3.zero).gameObject;
		level.GreenLight = World.Add<MeshRenderer>("GreenLight", Vector3.zero).gameObject;
		// Grey is the unlit colour of both lights; after a scan the test expects Red2 or Green2.
		level.Green1 = Color.grey; level.Green2 = Color.green; level.Red1 = Color.grey; level.Red2 = Color.red;
		level.ScannerRay = World.Make("ScannerRay", Vector3.zero);
		level.TranspentCabin = World.Make("Cabin", Vector3.zero);
		level.RestrictedItems = World.Make("RestrictedItems", Vector3.zero);
		// Three restricted items at x 4.4, 4.7 and 5.0 under RestrictedItems; they are later
		// dragged to the tray at x 5.5.
		for (int i = 0; i < 3; i++)
			World.Add<Drag_injection>("Item" + i, new Vector3(4.4f + 0.3f * i, 1, 0), level.RestrictedItems.transform).GetComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		foreach (GameObject g in new[] { level.ScannerRay, level.TranspentCabin, level.RestrictedItems }) g.SetActive(false);
		tray = World.Add<RestrictedItemBasket>("Tray", new Vector3(5.5f, 1.5f, 0)).gameObject;
		BoxCollider t = tray.AddComponent<BoxCollider>();
		t.size = new Vector3(0.4f, 0.4f, 0.4f);
		t.isTrigger = true;
		button = HomeScenes.Button("SecurityButton", null, new Vector3(4.6f, 0.5f, 0), level.gameObject);
		level.Chkbt = button.GetComponent<BoxCollider>();
		// The security button's collider starts disabled; the test waits for the level to enable
		// it before tapping.
		level.Chkbt.enabled = false;
		level.Indications = new[] { World.Make("Indication0", Vector3.zero), World.Make("Indication1", Vector3.zero), World.Make("Indication2", Vector3.zero) };
		foreach (GameObject g in level.Indications) g.SetActive(false);
		level.RestrictedParticle = World.Add<ParticleSystem>("RestrictedParticle", Vector3.zero);
		World.Add<ParticleSystem>("PickUp", Vector3.zero);
		World.Add<ParticleSystem>("FullScreenParticle", Vector3.zero);
		level.FocusPoint1 = World.Make("FocusPoint1", new Vector3(0, 1, -2)).transform;
		// Path X2 starts at CabinView and ends at MainCamDefpos, the two camera positions the
		// boy's pass checks in that order.
		CameraPathAnimator2 paths = World.Add<CameraPathAnimator2>("CameraPaths", Vector3.zero);
		paths.cameraPaths = new[] { new CameraPath { name = "X2", FocusObject = World.Make("Focus", new Vector3(5, 1, 0)).transform,
			points = new[] { World.Make("CabinView", new Vector3(5, 1.5f, -3)).transform, World.Make("PathMiddle", new Vector3(3, 1.5f, -6)).transform, level.MainCamDefpos } } };
	}

	[Fact]
	public void FivePassengersPassTheScannerAndTheBoysItemsGoToTheTray()
	{
		World.Start(("Security", Build));
		World.EnterLevel(1);
		Assert.Equal(level.Ambiance, SoundManager._Instance.Airport_AmbientSounds.clip);
		for (int k = 0; k < 5; k++)
		{
			// Whose bag is offered; it is read before waiting so the pass can later wait for it to
			// change.
			int c = level.currentchar;
			World.Run(7.5f);
			Assert.Equal(4, PlayerPrefs.GetInt("LevelNumber"));
			// For currentchar 3 the bag is boy1; any other value uses passengers[c-1], so only
			// values 1 to 5 are valid here.
			GameObject bag = c == 3 ? GameObject.Find("boy1") : passengers[c - 1].GetComponentInChildren<SecurityBagDrag>().gameObject;
			Assert.True(bag.GetComponent<SecurityBagDrag>().ISDraging);
			Assert.Equal(level.TapOnBag, SoundManager._Instance.Vocal_AudioSource.clip);
			// First pass only: dropping above the belt spot (y 2.5 instead of 1) must send the bag
			// back to where it was and play the try-again clip.
			if (k == 0)
			{
				Vector3 home = bag.transform.position;
				World.Drag(bag, Camera.main.WorldToScreenPoint(new Vector3(0, 2.5f, -2)));
				World.Run(0.6f);
				Assert.Equal(home, bag.transform.position);
				Assert.Equal(level.tryagain, SoundManager._Instance.Vocal_AudioSource.clip);
			}
			// A drop at the belt spot (0,1,-2) must detach the bag from its owner and start the
			// PickUp particle.
			World.Drag(bag, Camera.main.WorldToScreenPoint(new Vector3(0, 1, -2)));
			World.Run(0.6f);
			Assert.Null(bag.transform.parent);
			Assert.True(GameObject.Find("PickUp").GetComponent<ParticleSystem>().isPlaying);
			if (c == 3)
			{
				Assert.Equal(GameObject.Find("boy2").transform.position, bag.transform.position);
				World.Run(4f);
				Assert.Equal(level.Red2, level.RedLight.GetComponent<Renderer>().material.color);
				// The boy's scan turns the red light on; within 6.5 s the button is enabled and
				// the camera sits at CabinView.
				Assert.True(World.RunUntil(() => level.Chkbt.enabled, 6.5f));
				Assert.Equal(GameObject.Find("CabinView").transform.position, Camera.main.transform.position);
				Assert.True(level.Indications[1].activeSelf);
				World.Tap(button);
				World.Run(3.5f);
				Assert.True(level.RestrictedItems.activeSelf && level.TranspentCabin.activeSelf && level.RestrictedParticle.isPlaying);
				Assert.Equal(level.dragitemtotray, SoundManager._Instance.Vocal_AudioSource.clip);
				// currentchar must not advance until every item is in the tray, so it is checked
				// before each drag.
				foreach (Transform item in level.RestrictedItems.transform)
				{
					Assert.Equal(c, level.currentchar);
					World.Drag(item.gameObject, Camera.main.WorldToScreenPoint(tray.transform.position));
				}
				World.Run(0.6f);
				Assert.False(level.Indications[2].activeSelf);
				Assert.True(World.RunUntil(() => level.currentchar != c, 3f));
				Assert.Equal(level.MainCamDefpos.position, Camera.main.transform.position);
				World.Run(1.2f);
				Assert.False(passengers[2].activeSelf);
				// After the last passenger currentchar is 10, and the return to CameraNear is then
				// not expected.
				if (level.currentchar != 10)
				{
					World.Run(2.4f);
					Assert.Equal(level.CameraAnimationPos.position, Camera.main.transform.position);
				}
			}
			else
			{
				World.Run(3.4f);
				Assert.Equal(level.Green2, level.GreenLight.GetComponent<Renderer>().material.color);
				// A cleared passenger walks past the scanner into positive z.
				Assert.True(passengers[c - 1].transform.position.z > 0);
				Assert.True(World.RunUntil(() => level.currentchar != c, 3f));
			}
		}
		// Five passes end with currentchar at 10, not 6.
		Assert.Equal(10, level.currentchar);
		Assert.False(AirportUI.Instance.SettingParent.activeSelf);
		World.Run(1.6f);
		Assert.True(GameObject.Find("FullScreenParticle").GetComponent<ParticleSystem>().isPlaying);
		World.Run(6f);
		World.BackOnScreen(4);
	}
}
