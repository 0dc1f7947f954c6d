/*
 * Plays the conveyor-belt luggage level built by hand in Build: a BagRequest with two doors, two
 * walking paths, six passengers with carried bags, drop places and request textures, a Bag_Pool of
 * eighteen belt bags with two drop areas under a 2D camera, and a RemoveDrag trigger that sends
 * dragged bags back to the belt start. The test waits for each request row, drags a matching belt
 * bag onto that row's drop rectangle and checks the hand-over, after first checking a wrong bag
 * and a removed bag. A standalone Door checks its delayed and fast closing.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LuggageTests
{
	/// <summary>
	/// Set by Build and read by the test and OnBelt.
	/// </summary>
	BagRequest request;
	Bag_Pool pool;
	Transform area1, area2;

	void Build()
	{
		World.Camera("Main Camera", new Vector3(0, 3, -8));
		request = World.Sounds(World.Add<BagRequest>("Level", Vector3.zero));
		request.AC = new PRIDALIN.PRIDALINAnimationCurve();
		request.EffectCam = World.Camera("EffectCamera", new Vector3(0, 10, -20), false);
		CamTest move = request.EffectCam.AddComponent<CamTest>();
		move.Target = World.Make("EffectCameraEnd", new Vector3(0, 6, -12)).transform;
		move.MoveTime = 7;
		request.EffectCam.SetActive(false);
		Door[] doors = new Door[2];
		// The two doors open in opposite directions, 90 and -90 degrees about y, after a 0.5
		// second delay.
		for (int i = 0; i < 2; i++)
		{
			doors[i] = World.Add<Door>("Door" + i, new Vector3(i * 4 - 2, 0, 12));
			doors[i].MyDoor = doors[i].transform;
			doors[i].AngleToRotateOpen = new Vector3(0, i == 0 ? 90 : -90, 0);
			doors[i].Dealy = 0.5f;
		}
		request.D1 = doors[0]; request.D2 = doors[1];
		Vector3[] row1 = { new Vector3(-6, 0, 4), new Vector3(-4, 0, 3), new Vector3(-3, 0, 3), new Vector3(-2, 0, 3), new Vector3(-2, 0, 8), new Vector3(-6, 0, 8), new Vector3(-10, 0, 8) };
		Vector3[] row2 = { new Vector3(6, 0, 4), new Vector3(4, 0, 3), new Vector3(2, 0, 3), new Vector3(2, 0, 8), new Vector3(8, 0, 8) };
		request.way1 = Array.ConvertAll(row1, p => World.Make("Way1", p).transform);
		request.way2 = Array.ConvertAll(row2, p => World.Make("Way2", p).transform);
		// Passenger arrays have seven slots with index 0 unused, so a bag id from 1 to 6 indexes
		// its passenger directly.
		request.Charcters = new GameObject[7];
		request.CharBags = new GameObject[7];
		request.CharBagsDefpos = new GameObject[7];
		request.CharBagsDefpos2 = new GameObject[7];
		request.BagTex = new Texture2D[7];
		for (int id = 1; id <= 6; id++)
		{
			request.Charcters[id] = World.Walker("Passenger" + id, new Vector3(0, 0, 10 + id), false).gameObject;
			request.CharBags[id] = World.Make("PassengerBag" + id, Vector3.zero, request.Charcters[id].transform);
			request.CharBags[id].SetActive(false);
			request.CharBagsDefpos[id] = World.Make("BagPlace1", new Vector3(-2.3f, 0.5f, 3));
			request.CharBagsDefpos2[id] = World.Make("BagPlace2", new Vector3(1.7f, 0.5f, 3));
			request.BagTex[id] = new Texture2D(64, 64) { name = "Bag" + id };
		}
		request.Baginfo1 = World.Add<MeshRenderer>("Request1", new Vector3(-2, 3, 3)).gameObject;
		request.Baginfo2 = World.Add<MeshRenderer>("Request2", new Vector3(2, 3, 3)).gameObject;
		request.Indication = World.Make("Indication", Vector3.zero);
		request.Indication.SetActive(false);
		request.PS1 = World.Add<ParticleSystem>("PS1", Vector3.zero);
		request.PS2 = World.Add<ParticleSystem>("PS2", Vector3.zero);
		World.Add<ParticleSystem>("FullScreenParticle", Vector3.zero);

		pool = World.Add<Bag_Pool>("Pool", Vector3.zero);
		pool.ACX = new AnimationCurve(new Keyframe(0, -4), new Keyframe(1, 4));
		pool.ACZ = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
		pool.Cam2D = World.Camera("Camera2D", new Vector3(100, 0, -10), false).GetComponent<Camera>();
		area1 = pool.RectTrans1 = World.Make("DropArea1", new Vector3(97, -2, 0)).transform;
		area2 = pool.RectTrans2 = World.Make("DropArea2", new Vector3(103, -2, 0)).transform;
		area1.localScale = area2.localScale = new Vector3(3, 2, 1);
		// Nineteen slots with index 0 unused; prefabs fill 1 to 18.
		pool.BagPrefb = new GameObject[19];
		for (int k = 1; k <= 18; k++)
		{
			Belt_Bags bag = World.Add<Belt_Bags>("BagPrefab" + k, new Vector3(0, -100, 0));
			// Bag ids cycle through 1 to 6: k 1 gives 1, k 6 gives 6, k 7 gives 1 again, k 18
			// gives 6, so the pool holds three bags of each id.
			bag.BagId = (k - 1) % 6 + 1;
			bag.FixY = 1;
			bag.AC = new PRIDALIN.PRIDALINAnimationCurve();
			bag.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.6f);
			World.Make("Handle", Vector3.zero, bag.transform);
			bag.gameObject.SetActive(false);
			pool.BagPrefb[k] = bag.gameObject;
		}
		// Placed at (4, 4, 0), the world point the test drags a bag onto to return it to BeltStart
		// at (-4, 1, 0).
		RemoveDrag remove = World.Add<RemoveDrag>("RemoveDrag", new Vector3(4, 4, 0));
		remove.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		remove.StartPos = World.Make("BeltStart", new Vector3(-4, 1, 0)).transform;
	}

	/// <summary>
	/// Returns the first active pooled bag that is not being dragged, lies on the belt plane at z
	/// 0, has time strictly between 0.2 and 0.55 and passes the filter; null when none does yet.
	/// </summary>
	Belt_Bags OnBelt(Func<Belt_Bags, bool> which)
	{
		return pool.Bags.Where(b => b != null && b.activeSelf).Select(b => b.GetComponent<Belt_Bags>())
			.FirstOrDefault(b => !b.isDrading && b.transform.position.z == 0 && b.time > 0.2f && b.time < 0.55f && which(b));
	}

	/// <summary>
	/// Centre of a rect as a screen point with z 0; Rect(10, 20, 30, 40) gives (25, 40, 0).
	/// </summary>
	static Vector3 Centre(Rect r) { return new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0); }

	[Fact]
	public void SixPassengersGetTheBagsTheyAskForFromTheBelt()
	{
		World.Start(("new conver belt", Build));
		World.EnterLevel(1);
		SoundManager sound = SoundManager._Instance;
		Assert.Equal(request.Ambiance, sound.Airport_AmbientSounds.clip);
		Assert.True(request.EffectCam.activeSelf);
		World.Run(3f);
		// By 3 seconds the first door has opened, all eighteen bags are split between the free and
		// in-use lists, the first passenger in RandomArray is visible and the effect camera has
		// moved off its start.
		Assert.Equal(new Vector3(0, 90, 0), request.D1.MyDoor.localEulerAngles);
		Assert.Equal(18, pool.FreeList.Count + pool.InuseList.Count);
		Assert.True(request.Charcters[request.RandomArray[0]].activeSelf);
		Assert.NotEqual(new Vector3(0, 10, -20), request.EffectCam.transform.position);
		World.Run(5.6f);
		Assert.False(request.EffectCam.activeSelf);
		// Once the intro camera ends, the level has stored 11 as LevelNumber.
		Assert.Equal(11, PlayerPrefs.GetInt("LevelNumber"));
		for (int n = 0; n < 6; n++)
		{
			Assert.True(World.RunUntil(() => !BagRequest.row1ideal || !BagRequest.row2ideal, 30f));
			// row1ideal true means row 1 is idle, so the open request is on row 2, and the id
			// comes from that row's current request.
			int row = BagRequest.row1ideal ? 2 : 1, id = row == 1 ? BagRequest.CurrentRequest1 : BagRequest.CurrentRequest2;
			Rect area = row == 1 ? Bag_Pool.DragRect1 : Bag_Pool.DragRect2;
			Assert.Equal(request.BagTex[id], (row == 1 ? request.Baginfo1 : request.Baginfo2).GetComponent<Renderer>().material.mainTexture);
			Belt_Bags bag = null;
			if (n == 0)
			{
				// First round only: a wrong bag plays a wrong clip, is parked at local (2, 0.5,
				// -1), and dragged again it returns once to the free list; a bag dropped on
				// RemoveDrag jumps to the belt start.
				Assert.True(World.RunUntil(() => (bag = OnBelt(b => b.BagId != id)) != null, 30f));
				World.Drag(bag.gameObject, Centre(area));
				Assert.Contains(sound.Extra_AudioSource.clip, request.WrongAppriciation);
				World.Run(0.6f);
				Assert.Equal(new Vector3(2, 0.5f, -1), bag.transform.localPosition);
				World.Drag(bag.gameObject, Centre(area));
				Assert.Single(pool.FreeList, b => b == bag.gameObject);
				Assert.True(World.RunUntil(() => (bag = OnBelt(b => true)) != null, 30f));
				World.Drag(bag.gameObject, Camera.main.WorldToScreenPoint(new Vector3(4, 4, 0)));
				Assert.Equal(new Vector3(-4, 1, 0), bag.transform.position);
				World.Run(1f);
				sound.Extra_AudioSource.Stop();
			}
			// A right bag plays a right clip, moves to the row's bag place within 1.6 seconds,
			// hides, shows the passenger's own bag and shrinks the request bubble to zero.
			Assert.True(World.RunUntil(() => (bag = OnBelt(b => b.BagId == id)) != null, 40f));
			World.Drag(bag.gameObject, Centre(area));
			Assert.Contains(sound.Extra_AudioSource.clip, request.RightAppriciation);
			World.Run(1.6f);
			Assert.Equal((row == 1 ? request.CharBagsDefpos : request.CharBagsDefpos2)[id].transform.position, bag.transform.position);
			Assert.False(bag.gameObject.activeSelf);
			Assert.True(request.CharBags[id].activeSelf);
			Assert.Equal(Vector3.zero, (row == 1 ? request.Baginfo1 : request.Baginfo2).transform.localScale);
			sound.Extra_AudioSource.Stop();
		}
		Assert.False(AirportUI.Instance.SettingParent.activeSelf);
		World.Run(4.1f);
		Assert.True(GameObject.Find("FullScreenParticle").GetComponent<ParticleSystem>().isPlaying);
		World.Run(8.1f);
		World.BackOnScreen(11);

		// CloseDoor waits Dealy before turning: at 0.4 seconds the angle is still zero, by 1.1 it
		// is at AngleToRotateClose, while CloseDoorFast sets it at once.
		Door door = new GameObject("Door").AddComponent<Door>();
		door.MyDoor = door.transform;
		door.AngleToRotateClose = new Vector3(0, 10, 0);
		door.Dealy = 0.5f;
		door.CloseDoor();
		World.Run(0.4f);
		Assert.Equal(Vector3.zero, door.transform.localEulerAngles);
		World.Run(0.7f);
		Assert.Equal(new Vector3(0, 10, 0), door.transform.localEulerAngles);
		door.transform.localEulerAngles = Vector3.zero;
		door.CloseDoorFast();
		Assert.Equal(new Vector3(0, 10, 0), door.transform.localEulerAngles);
	}
}
