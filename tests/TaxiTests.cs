/*
 * Plays the taxi arrival level on a hand-built scene and checks a timed sequence of events. Build
 * gives CarAnimation the taxi with its doors and tyres, two walking agents with luggage, the
 * police animator and three destination points. It also adds to the father a character_movement
 * that holds the three ID objects. After the first door tap, the at helper times each check from
 * that tap, so earlier waits do not shift later checks. The ID hand-overs are triggered by sending
 * animation-event names with SendMessage.
 */
using PRIDALIN;
using UnityEngine;
using Xunit;

public class TaxiTests
{
	CarAnimation car;
	/// <summary>
	/// Kept so the test can read animator parameters and states.
	/// </summary>
	Animator father, mother, police;
	GameObject fatherId, policeId, motherId;

	void Build()
	{
		World.Camera("Main Camera", new Vector3(0, 1, -3));
		car = World.Sounds(World.Add<CarAnimation>("Level", Vector3.zero));
		car.MainCam = Camera.main;
		car.CameraDestination = World.Make("CameraDestination", new Vector3(-0.5f, 0.2f, 0.4f)).transform;
		car.Taxi = World.Make("Taxi", new Vector3(2, 0, 0.7f)).transform;
		car.taxi_back_left_door = World.Make("LeftDoor", new Vector3(2, 0.5f, 0.5f), car.Taxi).transform;
		car.taxi_back_right_door = World.Make("RightDoor", new Vector3(2, 0.5f, 0.9f), car.Taxi).transform;
		car.tyre_front = World.Make("TyreFront", Vector3.zero, car.Taxi).transform;
		car.tyre_back = World.Make("TyreBack", Vector3.zero, car.Taxi).transform;
		NavMeshAgent f = World.Walker("Father", new Vector3(0, 0, 0.5f), false), m = World.Walker("Mother", new Vector3(0, 0, 0.9f), false);
		car.char_father = f.gameObject; car._charFatherNavmesh = f; car.father_controller = father = f.GetComponent<Animator>();
		car.char_mother = m.gameObject; car._charMotherNavmesh = m; car.mother_controller = mother = m.GetComponent<Animator>();
		car.FatherBagParent = World.Make("FatherHand", new Vector3(0.1f, 0.5f, 0.5f), f.transform).transform;
		car.Father_luggage = World.Make("FatherLuggage", new Vector3(0.1f, 0.3f, 0.5f), car.FatherBagParent);
		car.Mother_luggage = World.Make("MotherLuggage", new Vector3(0.1f, 0.3f, 0.9f), m.transform);
		// Luggage starts hidden; the test expects both pieces visible by 4.6 s after the tap.
		car.Father_luggage.SetActive(false);
		car.Mother_luggage.SetActive(false);
		car.IDFather = World.Make("FatherHandID", Vector3.zero, f.transform);
		car.police_controller = police = World.Add<Animator>("Police", new Vector3(-2, 0, 3));
		car.DestinationPoint_1 = World.Make("Point1", new Vector3(-2, 0, 2)).transform;
		car.DestinationPoint_2 = World.Make("Point2", new Vector3(-3, 0, 4)).transform;
		car.DestinationPoint_3 = World.Make("Point3", new Vector3(-1, 0, 1)).transform;
		car.DoorTapParticle = World.Add<ParticleSystem>("DoorTap", Vector3.zero);
		car.IndicatorHand = World.Make("Hand", Vector3.zero);
		car.FullScreen_Particle = World.Add<ParticleSystem>("FullScreen", Vector3.zero);
		car.FullScreen_ParticleObj = car.FullScreen_Particle.gameObject;
		// DoorOpen is a tappable collider whose BTN points at the level object; the test taps it
		// twice.
		World.Add<BoxCollider>("DoorOpen", new Vector3(0, 1, 0)).gameObject.AddComponent<BTN>().Button_Reference = car.gameObject;
		character_movement ids = World.Sounds(f.gameObject.AddComponent<character_movement>());
		ids.father_ID = fatherId = World.Make("FatherID", Vector3.zero, f.transform);
		ids.mother_ID = motherId = World.Make("MotherID", Vector3.zero, m.transform);
		ids.policeman_ID = policeId = World.Make("PoliceID", Vector3.zero, police.transform);
	}

	[Fact]
	public void TheFamilyArrivesByTaxiAndShowsTheirIDs()
	{
		World.Start(("Taxi", Build));
		// The preset 5 must still be stored after entering, so this level must not overwrite the
		// stored number.
		PlayerPrefs.SetInt("LevelNumber", 5);
		World.EnterLevel(1);
		Assert.Equal(5, PlayerPrefs.GetInt("LevelNumber"));
		// Input stays off until the taxi has stopped and the hand indicator is shown.
		Assert.False(InputX.enabled);
		SoundManager sound = SoundManager._Instance;
		World.Run(0.5f);
		Assert.Equal(car.Car_Stop, sound.Fx_AudioSource.clip);
		World.Run(2.1f);
		Assert.Equal(new Vector3(-0.02f, 0, 0.726f), car.Taxi.localPosition);
		Assert.Equal(car.vocal_openTheDoor, sound.Vocal_AudioSource.clip);
		Assert.True(car.IndicatorHand.activeSelf && InputX.enabled);

		World.Tap("DoorOpen");
		float tap = Time.time;
		// Runs until t seconds after the tap, so each check happens at a fixed time from that
		// moment.
		System.Action<float> at = t => World.Run(tap + t - Time.time);
		Assert.True(car.DoorTapParticle.isPlaying);
		Assert.False(car.IndicatorHand.activeSelf);
		at(2.6f);
		Assert.True(car.char_father.activeSelf && car.char_mother.activeSelf);
		World.Tap("DoorOpen");
		at(4.6f);
		Assert.True(car.Father_luggage.activeSelf && car.Mother_luggage.activeSelf);
		Assert.Equal(1, father.GetInteger("IdleLuggage"));
		at(6.6f);
		Assert.Equal(new Vector3(-0.744f, 0, 0.73f), car.Taxi.localPosition);
		at(10f);
		Assert.Equal(car.DestinationPoint_1.position, car.char_father.transform.position);
		at(12.5f);
		Assert.True(father.GetCurrentAnimatorStateInfo(0).IsName("GiveIDToPolice"));
		Assert.True(police.GetCurrentAnimatorStateInfo(0).IsName("Police_TicketCheck"));
		Assert.True(car.IDFather.activeSelf);
		// While the ID is shown, the father's luggage has no parent; by 19.6 s it is back under
		// FatherBagParent.
		Assert.Null(car.Father_luggage.transform.parent);

		// Sends the animation-event names directly: IDExchange shows the police ID, hides the
		// father's and plays GiveID. IDExchangeBack swaps the IDs back, and moveABit moves the
		// father 0.04 in z within about a second.
		car.char_father.SendMessage("IDExchange");
		Assert.True(policeId.activeSelf);
		Assert.False(fatherId.activeSelf);
		Assert.Equal(car.char_father.GetComponent<character_movement>().GiveID, sound.Fx_AudioSource.clip);
		car.char_father.SendMessage("IDExchangeBack");
		Assert.True(fatherId.activeSelf && !policeId.activeSelf);
		float z = car.char_father.transform.position.z;
		car.char_father.SendMessage("moveABit");
		World.Run(1.1f);
		Assert.Equal(z + 0.04f, car.char_father.transform.position.z, 3);
		at(19.6f);
		Assert.Equal(car.FatherBagParent, car.Father_luggage.transform.parent);
		at(24f);
		// By 24 s the father is on Point2 and the mother waits on Point3; by 26.8 s she has
		// stepped to Point1 for her own ID check.
		Assert.Equal(car.DestinationPoint_2.position, car.char_father.transform.position);
		Assert.Equal(car.DestinationPoint_3.position, car.char_mother.transform.position);
		at(26.8f);
		Assert.Equal(car.DestinationPoint_1.position, car.char_mother.transform.position);
		Assert.True(mother.GetCurrentAnimatorStateInfo(0).IsName("GiveIDToPolice"));
		car.char_father.SendMessage("IDExchangeMother");
		Assert.False(motherId.activeSelf);
		at(33.8f);
		Assert.True(car.FullScreen_Particle.isPlaying);
		// At the end the settings panel is hidden and the full-screen particle plays.
		Assert.False(AirportUI.Instance.SettingParent.activeSelf);
		at(38.9f);
		World.BackOnScreen(1);
	}
}
