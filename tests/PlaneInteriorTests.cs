/*
 * Plays the plane interior level built in Build: CharacterWalking with six walking passengers,
 * their seats, seat buttons, ticket numbers and particle marks, a ticket and a trolley with seven
 * food buttons. Passenger fields are set by reflection from parallel name arrays. The first test
 * seats each passenger as its button lights and serves one food; the second disables
 * CharacterWalking to time TicketAnimation alone and checks FoodDrag.
 */
using System;
using UnityEngine;
using Xunit;

public class PlaneInteriorTests
{
	CharacterWalking walk;
	Transform[] people = new Transform[6];
	/// <summary>
	/// Each name is a trolley button and, with Food appended, a food object; its field is the name
	/// plus Obj, except Milkshake's OBj.
	/// </summary>
	static readonly string[] Foods = { "Bread", "Burger", "Chocolate", "Lollipop", "Milkshake", "Pastry", "Coke" };

	void Build()
	{
		World.Camera("Main Camera", new Vector3(0, 3, -6));
		walk = World.Sounds(World.Add<CharacterWalking>("Level", Vector3.zero));
		walk.array_compare = new int[6];
		walk.PitStopDoor = World.Make("Door", new Vector3(-3, 0, -2)).transform;
		walk.PitStopLine1 = World.Make("Line1", new Vector3(0, 0, -2)).transform;
		walk.PitStopLine2 = World.Make("Line2", new Vector3(0, 0, -1)).transform;
		// Entries at the same index describe one passenger; each string must match a
		// CharacterWalking or AircraftInteriorGizmos field, or GetField returns null and SetValue
		// throws.
		string[] who = { "GrandMother", "Father", "Kid", "Girl", "GrandFather", "Mother" };
		string[] character = { "GrandMother", "Father", "Boy", "Girl", "GrandFather", "Mother" };
		string[] agent = { "GrandMotherNavMeshAgent", "FatherNavmeshAgent", "KidNavmeshAgent", "GirlNavMeshAgent", "GrandFatherNavMeshAgent", "MotherNavmeshAgent" };
		string[] seat = { "GrandMotherDestination", "Destination", "KidDestination", "GirlDestination", "GrandFatherDestination", "MotherDestination" };
		walk.SeatSelectionButton = new Collider[6];
		walk.TicketNumber = new GameObject[6];
		walk.PositionOfParticle = new Transform[6];
		walk._gizmos = World.Add<AircraftInteriorGizmos>("Gizmos", Vector3.zero);
		string[] sitting = { "SittingParticlePosGrandMother", "SittingParticlPosFather", "SittingParticlePosKid_Boy", "SittingParticlePosKid_Girl", "SittingParticlePosGrandFather", "SittingParticlePosMother" };
		for (int i = 0; i < 6; i++)
		{
			NavMeshAgent a = World.Walker(character[i], new Vector3(-6, 0, -2 - i));
			people[i] = a.transform;
			typeof(CharacterWalking).GetField("Character_" + character[i]).SetValue(walk, a.transform);
			typeof(CharacterWalking).GetField(agent[i]).SetValue(walk, a);
			typeof(CharacterWalking).GetField("Animator" + who[i]).SetValue(walk, a.GetComponent<Animator>());
			// Seats run along x from -2.5 to 2.5; each button sits 1 above and 0.3 behind its
			// seat.
			Vector3 place = new Vector3(i - 2.5f, 0, 2);
			typeof(CharacterWalking).GetField(seat[i]).SetValue(walk, World.Make(seat[i], place).transform);
			walk.SeatSelectionButton[i] = HomeScenes.Button("seat" + (i + 1), null, place + new Vector3(0, 1, 0.3f), walk.gameObject).GetComponent<Collider>();
			walk.SeatSelectionButton[i].GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.1f);
			walk.TicketNumber[i] = World.Make("TicketNumber" + (i + 1), Vector3.zero);
			walk.TicketNumber[i].SetActive(false);
			walk.PositionOfParticle[i] = World.Make("SeatMark", place + new Vector3(0, 2, 0)).transform;
			typeof(AircraftInteriorGizmos).GetField(sitting[i]).SetValue(walk._gizmos, World.Make(sitting[i], place + Vector3.up).transform);
		}
		walk.Ticket = World.Make("Ticket", new Vector3(-110, 3.7f, 6)).transform;
		walk.SeatParticle = World.Add<ParticleSystem>("SeatParticle", Vector3.zero);
		walk.SeatParticleOBJ = walk.SeatParticle.gameObject;
		walk.CharacterSittingParticle = World.Add<ParticleSystem>("SittingParticle", Vector3.zero);
		walk.CharacterSittingParticleObj = walk.CharacterSittingParticle.gameObject;
		walk.CharacterSittingParticleObj.SetActive(false);
		walk.FoodParticle = World.Add<ParticleSystem>("FoodParticle", Vector3.zero);
		walk.AirHostess = World.Make("AirHostess", Vector3.zero);
		walk.Trolley = World.Make("Trolley", new Vector3(0, 1, 0));
		for (int i = 0; i < Foods.Length; i++)
		{
			HomeScenes.Button(Foods[i], walk.Trolley.transform, new Vector3(i - 3, 1.5f, 0), walk.gameObject).GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.1f);
			GameObject food = World.Make(Foods[i] + "Food", Vector3.zero);
			typeof(CharacterWalking).GetField(Foods[i] + (Foods[i] == "Milkshake" ? "OBj" : "Obj")).SetValue(walk, food);
			food.SetActive(false);
		}
		walk.AirHostess.SetActive(false);
		walk.Trolley.SetActive(false);
		World.Add<ParticleSystem>("Task_Completion", Vector3.zero);
	}

	[Fact]
	public void SixPassengersFindTheirSeatsAndAFoodIsServed()
	{
		World.Start(("plane interior", Build));
		World.EnterLevel(1);
		Assert.Equal(9, PlayerPrefs.GetInt("LevelNumber"));
		Assert.All(walk.SeatSelectionButton, b => Assert.False(b.enabled));
		for (int k = 0; k < 6; k++)
		{
			// Each round waits up to 20 seconds for exactly one seat button to enable, with its
			// ticket number, seat particle, waiting passenger at Line1 and tap vocal.
			Assert.True(World.RunUntil(() => Array.Exists(walk.SeatSelectionButton, b => b.enabled), 20f));
			int i = Array.FindIndex(walk.SeatSelectionButton, b => b.enabled);
			Assert.Single(walk.SeatSelectionButton, b => b.enabled);
			Assert.True(walk.TicketNumber[i].activeSelf && walk.SeatParticle.isPlaying);
			Assert.Equal(walk.PitStopLine1.position, people[i].position);
			Assert.Equal(walk.PositionOfParticle[i].position, walk.SeatParticleOBJ.transform.position);
			Assert.Equal(walk.vocal_TapOnTheSit, SoundManager._Instance.Vocal_AudioSource.clip);
			World.Run(2.1f);
			Assert.Equal(-100f, walk.Ticket.position.x, 2);
			// Tapping the seat hides its particle; within 12 seconds the passenger sits at its
			// agent's destination with the sitting particle 1 unit above, and the ticket has moved
			// to x -90.
			World.Tap("seat" + (i + 1));
			Assert.False(walk.SeatParticleOBJ.activeSelf);
			Assert.True(World.RunUntil(() => walk.CharacterSittingParticleObj.activeSelf, 12f));
			Assert.True(people[i].GetComponent<Animator>().GetBool("IsSitting"));
			Assert.Equal(((NavMeshAgent)people[i].GetComponent<NavMeshAgent>()).destination, people[i].position);
			Assert.Equal(people[i].position + Vector3.up, walk.CharacterSittingParticleObj.transform.position);
			Assert.Equal(-90f, walk.Ticket.position.x, 2);
		}
		Assert.True(World.RunUntil(() => walk.Trolley.activeSelf, 4f));
		Assert.True(walk.AirHostess.activeSelf);
		// Only the first food is served: Burger shows with its particle, the Coke tap after it
		// shows nothing.
		World.Tap("Burger");
		World.Tap("Coke");
		Assert.True(walk.BurgerObj.activeSelf && walk.FoodParticle.isPlaying);
		Assert.False(walk.CokeObj.activeSelf);
		World.Run(7.1f);
		Assert.True(GameObject.Find("Task_Completion").GetComponent<ParticleSystem>().isPlaying);
		World.Run(6.1f);
		World.BackOnScreen(9);
	}

	[Fact]
	public void TheTicketShowsEachNumberInTurnAndFoodFollowsTheFinger()
	{
		// CharacterWalking is disabled so only TicketAnimation moves the ticket.
		World.Start(("plane interior", () => { Build(); walk.enabled = false; }));
		World.EnterLevel(1);
		TicketAnimation ticket = walk.Ticket.gameObject.AddComponent<TicketAnimation>();
		ticket.TicketNumber = walk.TicketNumber;
		// Each number takes a 7 second cycle: at 2.2 seconds the ticket is at x -100 with number n
		// shown, at 5.2 at -90, at 7.0 back at its start.
		for (int n = 0; n < 6; n++)
		{
			World.Run(2.2f);
			Assert.Equal(-100f, walk.Ticket.position.x, 2);
			Assert.True(walk.TicketNumber[n].activeSelf);
			World.Run(3f);
			Assert.Equal(-90f, walk.Ticket.position.x, 2);
			World.Run(1.8f);
			Assert.Equal(new Vector3(-110, 3.7f, 6), walk.Ticket.position);
		}
		FoodDrag food = walk.ChocolateObj.AddComponent<FoodDrag>();
		food.Cam = Camera.main;
		walk.ChocolateObj.SetActive(true);
		// Dragging the chocolate to the screen point of (1, 1, 0) leaves it exactly there.
		World.Drag(walk.ChocolateObj, Camera.main.WorldToScreenPoint(new Vector3(1, 1, 0)));
		Assert.Equal(new Vector3(1, 1, 0), walk.ChocolateObj.transform.position);
	}
}
