/*
 * Runs the telephone level from the family's entry until the number is dialled. Build puts
 * WalkingAnimation and Dailpad on one object and fills the fields of all six characters by
 * reflection from their names. It also lays out five coins and a ten-key pad close to the phone.
 * The test waits for everyone to arrive, selects the telephone and inserts coins until the level
 * hides the amount and shows the pad. It then taps one wrong key followed by the seven digits
 * shown on the paper. Coins are only inserted through DropCoin, which allows 1.5 s for each drop
 * to settle.
 */
using PRIDALIN;
using UnityEngine;
using Xunit;

public class TelephoneTests
{
	WalkingAnimation walk;
	/// <summary>
	/// Lives on the same Level object as walk, and walk.Dailpad points to it.
	/// </summary>
	Dailpad pad;

	void Build()
	{
		walk = World.Sounds(World.Add<WalkingAnimation>("Level", Vector3.zero));
		pad = World.Sounds(walk.gameObject.AddComponent<Dailpad>());
		walk.Dailpad = pad;
		walk.Door_cam = World.Camera("DoorCamera", new Vector3(0, 1, -4));
		walk.Telephone_cam = World.Camera("TelephoneCamera", new Vector3(1.08f, 0.8f, 2.8f));
		walk.Telephone_cam.SetActive(false);
		pad.fone_camera = walk.Telephone_cam.GetComponent<Camera>();
		walk.door_cam_quad = new Material("DoorQuad");
		walk.telephone_cam_quad = new Material("TelephoneQuad");
		walk.telephone_quad_obj = World.Make("TelephoneQuad", Vector3.zero);
		walk.Old_telephone = World.Make("OldTelephone", Vector3.zero);
		walk.fone_pose = World.Make("Phone", Vector3.zero);
		walk.fone_pose.SetActive(false);
		walk.door_left = World.Make("DoorLeft", new Vector3(-0.5f, 0, 0)).transform;
		walk.door_right = World.Make("DoorRight", new Vector3(0.5f, 0, 0)).transform;
		string[] names = { "Father", "Mother", "Girl", "GrandFather", "GrandMother", "Boy" };
		for (int i = 0; i < 6; i++)
		{
			NavMeshAgent a = World.Walker(names[i], new Vector3(i * 0.3f, 0, -2));
			// Fields follow the patterns NameController, NameNavMeshAgent, lower-case name +
			// "_transform" and NameWalkingDestination, so GrandFather fills grandfather_transform.
			typeof(WalkingAnimation).GetField(names[i] + "Controller").SetValue(walk, a.GetComponent<Animator>());
			typeof(WalkingAnimation).GetField(names[i] + "NavMeshAgent").SetValue(walk, a);
			typeof(WalkingAnimation).GetField(names[i].ToLower() + "_transform").SetValue(walk, a.transform);
			// Destinations run along x from -1 to 1 in steps of 0.4, at z 2.
			typeof(WalkingAnimation).GetField(names[i] + "WalkingDestination").SetValue(walk, World.Make(names[i] + "Place", new Vector3(i * 0.4f - 1, 0, 2)).transform);
		}
		walk.InitialPositionNearDoor = World.Make("NearDoor", new Vector3(0, 0, 0)).transform;
		walk.GeneralWalkingDestination = World.Make("General", new Vector3(0, 0, 1)).transform;
		walk.ButtonForTelephoneSelection = World.Add<BoxCollider>("TelephoneSelected", new Vector3(0, 1, 0)).gameObject;
		walk.ButtonForTelephoneSelection.AddComponent<BTN>().Button_Reference = walk.gameObject;
		walk.ButtonForTelephoneSelection.SetActive(false);
		walk.Star_Particle = World.Add<ParticleSystem>("Star", Vector3.zero);

		// Seven slots: the digits the level fills in, and the text meshes that show typed digits,
		// all hidden at first.
		pad.random_number_int_array = new int[7];
		pad.random_number_textmesh = new TextMesh[7];
		for (int i = 0; i < 7; i++)
		{
			pad.random_number_textmesh[i] = World.Add<TextMesh>("Digit" + i, Vector3.zero);
			pad.random_number_textmesh[i].gameObject.SetActive(false);
		}
		pad.CoinCollector = World.Add<BoxCollider>("CoinSlot", new Vector3(1.08f, 0.9f, 3.2f)).transform;
		// The slot collider is tiny, so only a drop right on CoinCollector counts.
		pad.CoinCollector.GetComponent<BoxCollider>().size = new Vector3(0.05f, 0.05f, 0.1f);
		pad.CoinDestination = World.Make("CoinBox", new Vector3(1.08f, 0.7f, 3.2f)).transform;
		pad.PaperWithNumber = World.Make("Paper", new Vector3(1.08f, 0.5f, 3.14f)).transform;
		pad.AmountDigit = World.Add<TextMesh>("Amount", Vector3.zero);
		pad.PaperTextmesh = World.Add<TextMesh>("PaperText", Vector3.zero);
		pad.coinIndicator = World.Make("CoinIndicator", Vector3.zero);
		pad.ScreenParticle = World.Add<ParticleSystem>("FullScreen", Vector3.zero);
		pad.coin_Particle = World.Add<ParticleSystem>("CoinParticle", Vector3.zero);
		// 50 + 10 + 10 + 10 + 20 cents total 100, and the test inserts all five coins.
		string[] coins = { "fifty_cent", "Ten_Cent_1", "Ten_Cent_2", "Ten_Cent_3", "Twenty_cent" };
		pad.Coins_colliders = new Collider[5];
		for (int i = 0; i < 5; i++)
		{
			DragCoins coin = World.Add<DragCoins>(coins[i], new Vector3(0.9f + i * 0.09f, 0.7f, 3.1f));
			coin.GetComponent<BoxCollider>().size = new Vector3(0.03f, 0.03f, 0.01f);
			coin.dailpad = pad;
			pad.Coins_colliders[i] = coin.GetComponent<Collider>();
		}
		pad.numbers = World.Make("NumberPad", Vector3.zero);
		string[] keys = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" };
		for (int i = 0; i < 10; i++)
		{
			GameObject key = HomeScenes.Button(keys[i], pad.numbers.transform, Vector3.zero, walk.gameObject);
			// Two rows of five keys: i%5 picks the column, 0.025 apart, and i/5 the row, 0.03
			// apart, so Five sits directly above Zero.
			key.transform.position = new Vector3(1.03f + i % 5 * 0.025f, 0.78f + i / 5 * 0.03f, 3.15f);
			key.GetComponent<BoxCollider>().size = new Vector3(0.02f, 0.02f, 0.01f);
		}
	}

	/// <summary>
	/// Drops the named coin at the screen point 0.05 below the given point, then waits 1.5 s.
	/// </summary>
	void DropCoin(string name, Vector3 at)
	{
		World.Drag(GameObject.Find(name), Camera.main.WorldToScreenPoint(at - new Vector3(0, 0.05f, 0)));
		World.Run(1.5f);
	}

	[Fact]
	public void TheFamilyComesInAndTheBoyPaysAndDialsTheNumber()
	{
		World.Start(("Telephone", Build));
		World.EnterLevel(1);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelNumber"));
		Assert.False(pad.numbers.activeSelf);
		World.Run(3.5f);
		// By 3.5 s the left door has moved to this local position; the next 25 s let all six
		// characters reach their places.
		Assert.Equal(new Vector3(-0.0125f, 0.00895f, 0.0318f), walk.door_left.localPosition);
		World.Run(25f);
		Assert.Equal(walk.BoyWalkingDestination.position, walk.boy_transform.position);
		Assert.Equal(walk.GrandMotherWalkingDestination.position, walk.grandmother_transform.position);
		Assert.True(walk.ButtonForTelephoneSelection.activeSelf && walk.Star_Particle.isPlaying);

		World.Tap("TelephoneSelected");
		World.Run(3f);
		// Selecting the phone must make the telephone camera the main camera.
		Assert.Equal(walk.Telephone_cam, Camera.main.gameObject);
		Assert.True(pad.coinIndicator.activeSelf);
		Assert.Equal(walk.vocal_InsertTheCoinForCalling, SoundManager._Instance.Vocal_AudioSource.clip);

		Vector3 home = GameObject.Find("Ten_Cent_1").transform.position;
		// A drop away from the slot must return the coin to its starting position.
		DropCoin("Ten_Cent_1", new Vector3(0.95f, 0.95f, 3.1f));
		Assert.Equal(home, GameObject.Find("Ten_Cent_1").transform.position);
		DropCoin("fifty_cent", pad.CoinCollector.position);
		// The amount text shows the running total: 50, then 60 after a ten.
		Assert.Equal("50 ¢", pad.AmountDigit.text);
		DropCoin("Ten_Cent_1", pad.CoinCollector.position);
		Assert.Equal("60 ¢", pad.AmountDigit.text);
		DropCoin("Twenty_cent", pad.CoinCollector.position);
		DropCoin("Ten_Cent_2", pad.CoinCollector.position);
		Assert.True(pad.AmountDigit.gameObject.activeSelf);
		// The last ten brings the total to 100 cents; 2.5 s later the amount is hidden and the pad
		// is shown.
		DropCoin("Ten_Cent_3", pad.CoinCollector.position);
		World.Run(2.5f);
		Assert.False(pad.AmountDigit.gameObject.activeSelf);
		Assert.True(pad.numbers.activeSelf);
		// The paper must show the random digits joined together, so digits 3, 0 and 5 would read
		// "305".
		string number = string.Join("", System.Array.ConvertAll(pad.random_number_int_array, d => d.ToString()));
		Assert.Equal(number, pad.PaperTextmesh.text);
		Assert.Equal(pad.vocal_DailTheNumber, SoundManager._Instance.Vocal_AudioSource.clip);

		string[] keys = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" };
		// Taps the key one above the first digit, with 9 wrapping to Zero, so the tap is always
		// wrong and global_dailpad must stay 0.
		World.Tap(keys[(pad.random_number_int_array[0] + 1) % 10]);
		Assert.Equal(0, pad.global_dailpad);
		foreach (int digit in pad.random_number_int_array) World.Tap(keys[digit]);
		// After the seventh correct key, the seventh digit display is visible.
		Assert.True(pad.random_number_textmesh[6].gameObject.activeSelf);
		World.Run(2.1f);
		Assert.True(pad.ScreenParticle.isPlaying);
		World.Run(6f);
		World.BackOnScreen(2);
	}
}
