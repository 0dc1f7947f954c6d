/*
 * Drives the ticket-check level end to end through the World helper. Build lays out the level's
 * objects and wires them into TicketCheck's public fields, BuildStamps adds the four draggable
 * stamps, and each test starts a fresh run with that builder as its only level. The first test
 * taps the three passengers into a queue and stamps each passport in turn, timing its waits to the
 * level's own pacing. The second runs Script4Stamps on its own with TicketCheck switched off. The
 * third calls the animation-event methods by name and checks which props show, and every test ends
 * by requiring no logged errors.
 */
using PRIDALIN;
using UnityEngine;
using Xunit;

public class TicketTests
{
	TicketCheck check;
	GameObject[] buttons = new GameObject[3];
	/// <summary>
	/// BuildStamps refills this array, so after a second call it holds only the newest four stamps.
	/// </summary>
	DragStamp[] stamps = new DragStamp[4];
	static readonly string[] Names = { "Father_lowpoly", "Mother_lowpoly", "Old_father_lowpoly" };

	void Build()
	{
		// Sounds gives each empty public clip field a clip named after the field, so the tests can
		// compare the playing vocal clip with the field itself.
		check = World.Sounds(World.Add<TicketCheck>("Level", Vector3.zero));
		// Both cameras are tagged MainCamera, and the passport camera starts inactive, so
		// Camera.main returns the ticket camera until the level switches; the tests read the
		// switch through Camera.main.
		check.ticketCamOBJ = World.Camera("TicketCamera", new Vector3(0, 1.5f, -3));
		check.ticketCam = check.ticketCamOBJ.GetComponent<Camera>();
		check.passportCamOBJ = World.Camera("PassportCamera", new Vector3(10, 1.2f, 0));
		// A 90-degree pitch points the passport camera straight down onto the stamps just below it
		// at y of about 0.2.
		check.passportCamOBJ.transform.eulerAngles = new Vector3(90, 0, 0);
		check.passportCamOBJ.SetActive(false);
		check.InitialCameraPosition = World.Make("CameraStart", check.ticketCamOBJ.transform.position).transform;
		check.FinalCameraPosition = World.Make("CameraCounter", new Vector3(0, 1.5f, 3)).transform;
		check.Transition_quad_ticket = new Material("TicketQuad");
		check.Tansition_quad_passport = new Material("PassportQuad");
		check.Characters = new GameObject[3];
		check.SortedCharacters = new GameObject[3];
		check.queue_pos = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			NavMeshAgent a = World.Walker(Names[i], new Vector3(i - 1, 0, 0));
			a.gameObject.layer = 8;
			// World.ScreenPoint aims taps at a collider's bounds centre, so this box makes each
			// tap land at body height, 0.9 above the feet.
			BoxCollider c = a.gameObject.AddComponent<BoxCollider>();
			c.center = new Vector3(0, 0.9f, 0);
			c.size = new Vector3(0.5f, 1.8f, 0.5f);
			check.Characters[i] = a.gameObject;
			// The queue spots sit at z = 2, 2.7 and 3.4. At 1 unit a second, the father's walk
			// from (-1,0,0) to the last spot is about 3.5 units, well inside the test's 8-second
			// wait.
			check.queue_pos[i] = World.Make("Queue" + i, new Vector3(0, 0, 2 + 0.7f * i)).transform;
			buttons[i] = HomeScenes.Button(Names[i], null, new Vector3(i - 1, 2.8f, 0), check.gameObject);
		}
		check.FatherNavmeshAgent = check.Characters[0].GetComponent<NavMeshAgent>();
		check.MotherNavmeshAgent = check.Characters[1].GetComponent<NavMeshAgent>();
		check.GrandFatherNavmeshAgent = check.Characters[2].GetComponent<NavMeshAgent>();
		check.FatherController = check.Characters[0].GetComponent<Animator>();
		check.MotherController = check.Characters[1].GetComponent<Animator>();
		check.GrandFatherController = check.Characters[2].GetComponent<Animator>();
		check.FatherObjectTransform = check.Characters[0].transform;
		check.MotherObjectTransform = check.Characters[1].transform;
		check.GrandFatherObjectTransform = check.Characters[2].transform;
		check.FatherBtn = buttons[0].GetComponent<Collider>();
		check.MotherBtn = buttons[1].GetComponent<Collider>();
		check.GrandFatherBtn = buttons[2].GetComponent<Collider>();
		// Make parents first and then sets the world position, so these hand and luggage points
		// follow the mother once she moves.
		check.lugaggeParent = World.Make("MotherHand", new Vector3(0.2f, 0.8f, 0), check.MotherObjectTransform).transform;
		check.motherLugagge = World.Make("MotherLuggage", new Vector3(0.2f, 0.5f, 0), check.lugaggeParent).transform;
		check.CheckerController = World.Add<Animator>("Checker", new Vector3(0, 0, 5.5f));
		check.PreWalking = World.Make("PreWalking", new Vector3(0, 0, 1)).transform;
		check.PassengerPosition = World.Make("Counter", new Vector3(0, 0, 4.5f)).transform;
		check.FinalWalkingPositinAFTERcheck = World.Make("FinalWalk", new Vector3(3, 0, 4.5f)).transform;
		check.FinalWalkingPositinAFTERcheck_part2 = World.Make("FinalWalk2", new Vector3(5, 0, 4.5f)).transform;
		check.Character_Indicator = World.Make("CharacterIndicator", Vector3.zero);
		check.Stamp_Indicator = World.Make("StampIndicator", Vector3.zero);
		check.FatherSelection_Hand = World.Make("FatherHand", Vector3.zero);
		check.MotherSelection_Hand = World.Make("MotherHand", Vector3.zero);
		check.GrandFatherSelection_Hand = World.Make("GrandFatherHand", Vector3.zero);
		check.Hand_renderer = new Renderer[] { check.FatherSelection_Hand.AddComponent<MeshRenderer>() };
		check.StampParticle = World.Add<ParticleSystem>("StampParticle", Vector3.zero);
		check.FullScreenParticle = World.Add<ParticleSystem>("FullScreen", Vector3.zero);
		// The same object is passed twice: once typed for the stamps' back-reference, and once as
		// the dynamic target of the stamp fields.
		BuildStamps(check, check);
	}

	// The four stamps on their holder, the stamp area and the stamp images on the passport.
	void BuildStamps(TicketCheck ticket, dynamic stamping)
	{
		Transform holder = World.Make("Stamps", new Vector3(10, 0.1f, -0.1f)).transform;
		string[] names = { "Stamp_Square", "Stamp_Star", "Stamp_Traingle", "Stamp_Hexagone" };
		for (int i = 0; i < 4; i++)
		{
			// The stamps sit at world x = 9.85, 9.95, 10.05 and 10.15; these are the return
			// positions the tests check, e.g. stamp 3 at 10.15.
			stamps[i] = World.Add<DragStamp>(names[i], new Vector3(9.85f + 0.1f * i, 0.20574f, -0.1f), holder);
			// A 0.03 hit box stays well inside the 0.1 spacing, so no two stamps' boxes overlap.
			stamps[i].GetComponent<BoxCollider>().size = new Vector3(0.03f, 0.03f, 0.03f);
			stamps[i].TicketCheckScript = ticket;
		}
		// dynamic resolves these field names at run time, so one body fills either TicketCheck or
		// Script4Stamps; a name the target lacks throws when reached.
		stamping.stampSript = stamps;
		stamping.StampArea = World.Make("StampArea", new Vector3(10, 0.20574f, 0.15f)).transform;
		stamping.square_img = World.Make("SquareImage", Vector3.zero);
		stamping.star_img = World.Make("StarImage", Vector3.zero);
		stamping.traingle_img = World.Make("TriangleImage", Vector3.zero);
		stamping.hexagone_img = World.Make("HexagonImage", Vector3.zero);
		// All images start hidden, so an active one shows which stamping happened.
		foreach (GameObject g in new GameObject[] { stamping.square_img, stamping.star_img, stamping.traingle_img, stamping.hexagone_img }) g.SetActive(false);
	}

	void Stamp(int i)
	{
		// The drag goes through Camera.main, so it lands on the stamp area only while the passport
		// camera is active.
		World.Drag(stamps[i].gameObject, Camera.main.WorldToScreenPoint(check.StampArea.position));
	}

	[Fact]
	public void PassengersQueueInTapOrderAndGetTheirPassportsStamped()
	{
		World.Start(("Ticket", Build));
		World.EnterLevel(1);
		World.Run(0.5f);
		Assert.Equal(3, PlayerPrefs.GetInt("LevelNumber"));
		Assert.True(check.FatherSelection_Hand.activeSelf);
		Assert.Equal(check.vocal_ThePassengerNeedsToBuyTheTickets, SoundManager._Instance.Vocal_AudioSource.clip);
		World.Run(3f);
		Assert.Equal(check.vocal_TapThePassenger, SoundManager._Instance.Vocal_AudioSource.clip);

		// The taps come in the order mother, grandfather, father, with 8 seconds after each for
		// the walk.
		foreach (int i in new[] { 1, 2, 0 })
		{
			World.Tap(check.Characters[i]);
			World.Run(8f);
		}
		Assert.Equal(check.queue_pos[0].position, check.Characters[1].transform.position);
		Assert.Equal(check.queue_pos[2].position, check.Characters[0].transform.position);
		// SortedCharacters follows tap order, not the order of Characters.
		Assert.Equal(new[] { check.Characters[1], check.Characters[2], check.Characters[0] }, check.SortedCharacters);
		Assert.True(check.Character_Indicator.activeSelf && check.MotherBtn.enabled && !check.FatherBtn.enabled);

		World.Tap(buttons[1]);
		// These are the waits before each stamping, covering the walk to the counter and the
		// checker's animations, after which the passport camera must be main.
		float[] stampAt = { 18f, 47f, 47f };
		for (int n = 0; n < 3; n++)
		{
			World.Run(stampAt[n]);
			Assert.Equal(check.passportCamOBJ, Camera.main.gameObject);
			Assert.True(check.Stamp_Indicator.activeSelf);
			if (n == 0)
			{
				// A drop at z 0.3, off the stamp area at z 0.15, must send the star back to its
				// place at x 9.95.
				World.Drag(stamps[1].gameObject, Camera.main.WorldToScreenPoint(new Vector3(10.2f, 0.2f, 0.3f)));
				Assert.Equal(new Vector3(9.95f, 0.20574f, -0.1f), stamps[1].transform.position);
			}
			Stamp(n);
			World.Run(1f);
			Assert.True(check.StampParticle.isPlaying);
			// The nth passenger in the queue gets the nth stamp: mother square, grandfather star,
			// father triangle.
			Assert.True(new[] { check.square_img, check.star_img, check.traingle_img }[n].activeSelf);
			World.Run(1.5f);
			// 2.5 seconds after the drop, the used stamp is back at its own start.
			Assert.Equal(new Vector3(9.85f + 0.1f * n, 0.20574f, -0.1f), stamps[n].transform.position);
			World.Run(3f);
			Assert.Equal(check.ticketCamOBJ, Camera.main.gameObject);
		}
		World.Run(26f);
		// The father, last in the queue, ends at the second final point (5,0,4.5).
		Assert.Equal(check.FinalWalkingPositinAFTERcheck_part2.position, check.Characters[0].transform.position);
		Assert.True(check.FullScreenParticle.isPlaying);
		World.Run(5.5f);
		World.BackOnScreen(3);
	}

	[Fact]
	public void Script4StampsStampsItsOwnStampAndHandsBackToTheTicketCamera()
	{
		Script4Stamps stamping = null;
		World.Start(("Ticket", () =>
		{
			Build();
			// TicketCheck is off and the passport camera is the only active main camera, so
			// Script4Stamps runs the stamping alone.
			check.enabled = false;
			check.ticketCamOBJ.SetActive(false);
			check.passportCamOBJ.SetActive(true);
			stamping = check.gameObject.AddComponent<Script4Stamps>();
			stamping.TicketCheckScript = check;
			// This second set replaces stamps; the new ones still point their TicketCheckScript at
			// check.
			BuildStamps(check, stamping);
			stamping.Stamp_general = stamps[3].transform;
			// The local position relative to the holder at (10,0.1,-0.1) is (0.15,0.10574,0), i.e.
			// the world x 10.15 that the test checks after the return.
			stamping.StampReturnPosition = stamps[3].transform.localPosition;
		}));
		World.EnterLevel(1);
		World.Drag(stamps[3].gameObject, Camera.main.WorldToScreenPoint(stamping.StampArea.position));
		World.Run(1f);
		Assert.True(stamping.hexagone_img.activeSelf);
		// Only Script4Stamps' own image turns on, not TicketCheck's.
		Assert.False(check.hexagone_img.activeSelf);
		World.Run(3f);
		Assert.Equal(new Vector3(10.15f, 0.20574f, -0.1f), stamps[3].transform.position);
		Assert.Equal(check.ticketCamOBJ, Camera.main.gameObject);
		// When it is done, Script4Stamps hands control back: TicketCheck is enabled and it
		// disables itself.
		Assert.True(check.enabled);
		Assert.False(stamping.enabled);
		Assert.Empty(World.Errors);
	}

	[Fact]
	public void ControllerEventsSwapTicketAndPassportBetweenHandsAndTable()
	{
		CheckerControllerEvents checker = null;
		World.Start(("Ticket", () =>
		{
			Build();
			checker = World.Sounds(check.CheckerController.gameObject.AddComponent<CheckerControllerEvents>());
			foreach (string f in new[] { "OnTableTicket", "OnTablePassport", "InHandTicket", "InHandPassport", "AnimeTicket", "AnimePassport" })
				typeof(CheckerControllerEvents).GetField(f).SetValue(checker, World.Make(f, Vector3.zero));
			checker.PassportController = World.Add<Animator>("Passport", Vector3.zero);
			// The animator starts off; the test expects it on 2.1 seconds after
			// PlacingTicketOnTable.
			checker.PassportController.enabled = false;
			foreach (GameObject c in check.Characters)
			{
				// The events script is chosen by the character's name; any name but father or
				// mother gets the grandfather's.
				MonoBehaviour events = (MonoBehaviour)c.AddComponent(c.name == "Father_lowpoly" ? typeof(FatherControllerEvents) : c.name == "Mother_lowpoly" ? typeof(MotherControllerEventsTicket) : typeof(GrandFatherControllerEventsTicket));
				foreach (System.Reflection.FieldInfo f in events.GetType().GetFields())
					if (f.FieldType == typeof(GameObject)) f.SetValue(events, World.Make(c.name + f.Name, Vector3.zero));
			}
		}));
		World.EnterLevel(1);
		foreach (GameObject c in check.Characters)
		{
			// The events script is taken to be the first MonoBehaviour on the character.
			MonoBehaviour events = (MonoBehaviour)c.GetComponents<MonoBehaviour>()[0];
			// item(i) reads the i-th public field in the order GetFields lists them.
			System.Func<int, GameObject> item = i => (GameObject)events.GetType().GetFields()[i].GetValue(events);
			c.SendMessage("MakingThemFalse");
			// MakingThemFalse hides the first two fields' objects and shows the next two;
			// MakingThemTrue does the reverse.
			Assert.True(!item(0).activeSelf && !item(1).activeSelf && item(2).activeSelf && item(3).activeSelf);
			c.SendMessage("MakingThemTrue");
			Assert.True(item(0).activeSelf && item(1).activeSelf && !item(2).activeSelf && !item(3).activeSelf);
		}
		// SendMessage calls the methods by name, the way animation events reach them.
		checker.SendMessage("TakeTheTicket");
		Assert.True(checker.InHandTicket.activeSelf && !checker.OnTableTicket.activeSelf);
		checker.SendMessage("PlacingTicketOnTable");
		Assert.True(checker.AnimePassport.activeSelf && !checker.InHandPassport.activeSelf);
		World.Run(2.1f);
		Assert.True(checker.PassportController.enabled);
		Assert.Equal(checker.vocal_LookHeIsCheckingTheDetails, SoundManager._Instance.Vocal_AudioSource.clip);
		checker.SendMessage("ClosingAndGivingBack");
		Assert.True(checker.PassportController.GetCurrentAnimatorStateInfo(0).IsName("Close"));
		World.Run(2.6f);
		Assert.False(checker.PassportController.enabled);
		// vocal_FinalSay holds the five clips from Sounds, and any one of them may be playing.
		Assert.Contains(SoundManager._Instance.Vocal_AudioSource.clip, checker.vocal_FinalSay);
		checker.SendMessage("TakeTicketBack");
		Assert.True(checker.InHandTicket.activeSelf && !checker.AnimeTicket.activeSelf);
		checker.SendMessage("OnTableReturnBack");
		Assert.True(checker.OnTablePassport.activeSelf && !checker.InHandPassport.activeSelf);
		Assert.Empty(World.Errors);
	}
}
