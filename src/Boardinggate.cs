/*
 * Runs the boarding-gate scene as a queue of six passengers, brought up one at a time and sent
 * through a boarding pass check when tapped. Start builds a random visiting order in indexarray,
 * and RequestForNext activates the next character and walks it to MainPoint through StartUp. A tap
 * reaches StartXYZ through CharacterClick's SendMessage, and StartXYZ starts the coroutine for
 * that identity. Each coroutine walks the passenger to its check spot, plays the check and the
 * boarding pass slide, then calls RequestForNext so the next passenger approaches while this one
 * walks to Destination2 and is tweened to StairsEnd. FatherX alone ends the level, by placing the
 * other characters at the gate and running AfterEndAnimation.
 */
using PRIDALIN;
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
public class Boardinggate : MonoBehaviour
{
	public GameObject Father;

	public GameObject Boy;

	public GameObject Mother;

	public GameObject Girl;

	public GameObject OldMother;

	public GameObject OldFather;

	[HideInInspector]
	public Animator FatherAnimator;

	[HideInInspector]
	public Animator BoyAnimator;

	[HideInInspector]
	public Animator MotherAnimator;

	[HideInInspector]
	public Animator GirlAnimator;

	[HideInInspector]
	public Animator OldMotherAnimator;

	[HideInInspector]
	public Animator OldFatherAnimator;

	/// <summary>
	/// Plays the "adults" or "kids" check clip depending on the passenger, and each passenger
	/// coroutine clears its checkad flag after the check.
	/// </summary>
	public Animator Policeman;

	/// <summary>
	/// Father's check spot; Mother uses DestinationMother, Boy, Girl and GrandMother share
	/// DestinationKids, and GrandFather uses DestinationGrandfather.
	/// </summary>
	public Transform Destination;

	public Transform Destination2;

	public Transform DestinationMother;

	public Transform DestinationKids;

	public Transform DestinationGrandfather;

	[HideInInspector]
	public NavMeshAgent FatherNavMeshAgent;

	[HideInInspector]
	public NavMeshAgent BoyNavMeshAgent2;

	[HideInInspector]
	public NavMeshAgent MotherNavMeshAgent2;

	[HideInInspector]
	public NavMeshAgent GirlNavMeshAgent2;

	[HideInInspector]
	public NavMeshAgent OldMotherNavMeshAgent;

	[HideInInspector]
	public NavMeshAgent OldFatherNavMeshAgent;

	/// <summary>
	/// Every passenger is tweened here over 10 seconds after reaching Destination2, with its
	/// NavMeshAgent switched off.
	/// </summary>
	public Transform StairsEnd;

	public MyIdentity ID;

	/// <summary>
	/// Waiting spot where StartUp parks each newly activated passenger until it is tapped.
	/// </summary>
	public Transform MainPoint;

	public static bool Isideal = false;

	/// <summary>
	/// Indexed by the values in indexarray, so only entries 1 to 6 are read as passengers;
	/// CharcterGateOn also reads entries 1 to 5.
	/// </summary>
	public GameObject[] Charcters;

	/// <summary>
	/// Visiting order: positions 0 to 4 hold a random permutation of 1 to 5 and position 5 is set
	/// to 6, for example {3,1,5,2,4,6}.
	/// </summary>
	public int[] indexarray;

	/// <summary>
	/// Position in indexarray of the next passenger to bring up; RequestForNext stops once it
	/// reaches 6.
	/// </summary>
	private int charindex;

	/// <summary>
	/// Waypoints Father walks through after the stairs; FatherX reads the first four.
	/// </summary>
	public Transform[] DSt;

	public GameObject Wall;

	public GameObject AnimationCamera;

	/// <summary>
	/// Gate poses for Charcters[1] to Charcters[5], stored at indices 0 to 4.
	/// </summary>
	public Transform[] CharcterGatePos;

	/// <summary>
	/// Its children are the per-passenger pass images, picked as child currentchar - 1, so
	/// currentchar 1 to 6 maps to children 0 to 5.
	/// </summary>
	public GameObject BoardingPass;

	public GameObject Indication;

	/// <summary>
	/// The Charcters index of the passenger now at the front; BoardingPassAnimation reads it to
	/// pick the pass image.
	/// </summary>
	private int currentchar;

	public PRIDALINAnimationCurve ac;

	/// <summary>
	/// Only swaps the clips on the shared music and ambience sources; nothing here starts playback.
	/// </summary>
	private void Awake()
	{
		SoundManager._Instance.BG_AudioSource.clip = DSound.Instance.BGClip;
		SoundManager._Instance.Airport_AmbientSounds.clip = DSound.Instance.Ambiance;
	}

	private void Start()
	{
		// RandomNumbers(5) returns six slots with the last one left at 0, which the next line
		// overwrites so the sixth passenger is always Charcters[6].
		this.indexarray = Boardinggate.RandomNumbers(5);
		this.indexarray[5] = 6;
		// Brings up the first passenger at once; every later one is requested from inside a
		// passenger coroutine.
		this.RequestForNext();
		SoundManager._Instance.PlayVocalForceWithoutForce(DSound.Instance.StartVocalNewBardinggate);
		// Raises the saved LevelNumber to at least 7 and keeps anything higher: a stored 3 becomes
		// 7, a stored 9 stays 9, and a missing key becomes 7.
		if (PlayerPrefs.HasKey("LevelNumber"))
		{
			int temp = PlayerPrefs.GetInt("LevelNumber");
			if (temp <= 7)
			{
				PlayerPrefs.SetInt("LevelNumber", 7);
				PlayerPrefs.Save();
			}
			else
			{
				PlayerPrefs.SetInt("LevelNumber", temp);
				PlayerPrefs.Save();
			}
		}
		else
		{
			PlayerPrefs.SetInt("LevelNumber", 7);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Activates the next character from indexarray and starts StartUp with the animator, object
	/// and agent fields that match its CharacterClick identity. Each call advances charindex by
	/// one, so the sixth call brings up the last passenger and every later call returns at once. An
	/// identity that matches none of the six branches still activates the character and advances
	/// charindex, but nothing walks it in.
	/// </summary>
	private void RequestForNext()
	{
		if (this.charindex >= 6)
		{
			return;
		}
		this.currentchar = this.indexarray[this.charindex];
		this.Charcters[this.currentchar].SetActive(true);
		// The identity comes from the character's own CharacterClick, while the branches below use
		// the dedicated Father, Boy and other fields rather than the Charcters entry.
		this.ID = this.Charcters[this.currentchar].GetComponent<CharacterClick>().ID;
		if (this.ID == MyIdentity.Father)
		{
			base.StartCoroutine(this.StartUp(this.FatherAnimator, this.Father, this.FatherNavMeshAgent));
		}
		else if (this.ID == MyIdentity.Boy)
		{
			base.StartCoroutine(this.StartUp(this.BoyAnimator, this.Boy, this.BoyNavMeshAgent2));
		}
		else if (this.ID == MyIdentity.Mother)
		{
			base.StartCoroutine(this.StartUp(this.MotherAnimator, this.Mother, this.MotherNavMeshAgent2));
		}
		else if (this.ID == MyIdentity.Girl)
		{
			base.StartCoroutine(this.StartUp(this.GirlAnimator, this.Girl, this.GirlNavMeshAgent2));
		}
		else if (this.ID == MyIdentity.GrandMother)
		{
			base.StartCoroutine(this.StartUp(this.OldMotherAnimator, this.OldMother, this.OldMotherNavMeshAgent));
		}
		else if (this.ID == MyIdentity.GrandFather)
		{
			base.StartCoroutine(this.StartUp(this.OldFatherAnimator, this.OldFather, this.OldFatherNavMeshAgent));
		}
		this.charindex++;
	}

	/// <summary>
	/// Reached by name through SendMessage from CharacterClick, so renaming it breaks the tap.
	/// Hides the tap hint and starts the check coroutine for the tapped identity.
	/// </summary>
	private void StartXYZ(MyIdentity ID)
	{
		if (this.Indication.activeSelf)
		{
			this.Indication.SetActive(false);
		}
		if (ID == MyIdentity.Father)
		{
			base.StartCoroutine(this.FatherX());
		}
		else if (ID == MyIdentity.Boy)
		{
			base.StartCoroutine(this.BoyX());
		}
		else if (ID == MyIdentity.Mother)
		{
			base.StartCoroutine(this.MotherX());
		}
		else if (ID == MyIdentity.Girl)
		{
			base.StartCoroutine(this.GirlX());
		}
		else if (ID == MyIdentity.GrandMother)
		{
			base.StartCoroutine(this.OldMotherX());
		}
		else if (ID == MyIdentity.GrandFather)
		{
			base.StartCoroutine(this.OldFatherX());
		}
	}

	/// <summary>
	/// Walks a passenger to MainPoint and waits on an estimated travel time instead of polling the
	/// agent: 6 units at speed 2 gives 3 seconds, plus 0.1 seconds of margin. Only then is the
	/// BoxCollider enabled, so the passenger cannot be tapped while still walking in.
	/// </summary>
	private IEnumerator StartUp(Animator Anim, GameObject G, NavMeshAgent Nag)
	{
		Anim.SetBool("iswalking", true);
		yield return new WaitForSeconds(1f);
		float time = Vector3.Distance(G.transform.position, this.MainPoint.position) / Nag.speed;
		Nag.SetDestination(this.MainPoint.position);
		yield return new WaitForSeconds(time);
		yield return new WaitForSeconds(0.1f);
		Anim.SetBool("iswalking", false);
		G.GetComponent<BoxCollider>().enabled = true;
		this.Indication.SetActive(true);
		SoundManager._Instance.PlayVocalForceWithoutForce(DSound.Instance.Tap_On_Passanger);
		yield break;
	}

	/// <summary>
	/// Runs Father's full gate sequence and, unlike the other passenger coroutines, goes on after
	/// the stairs to end the level. The check lasts a fixed 7.1 seconds after the clips start, then
	/// 2 seconds pass before walking on and 1 more before RequestForNext, so the next passenger
	/// starts approaching while Father heads to Destination2.
	/// </summary>
	private IEnumerator FatherX()
	{
		this.FatherAnimator.SetBool("iswalking", true);
		yield return new WaitForSeconds(1.5f);
		// Arrival is timed as distance over agent speed, the same estimate StartUp uses.
		float time = Vector3.Distance(this.Father.transform.position, this.Destination.position) / this.FatherNavMeshAgent.speed;
		this.FatherNavMeshAgent.SetDestination(this.Destination.position);
		yield return new WaitForSeconds(time);
		this.FatherAnimator.SetBool("iswalking", false);
		SoundManager._Instance.PlayVocalForceWithoutForce(DSound.Instance.ShowYourBoardingPass);
		yield return new WaitForSeconds(1f);
		this.Policeman.Play("adults");
		this.FatherAnimator.Play("idcheck");
		// Runs alongside this coroutine; its 7 seconds (5.5 plus 1.5) end before the 10.1 seconds
		// until RequestForNext changes currentchar, so it hides the same pass image it showed.
		base.StartCoroutine(this.BoardingPassAnimation());
		yield return new WaitForSeconds(7.1f);
		SoundManager._Instance.PlayVocalForceWithoutForce(DSound.Instance.EnterTheGate);
		this.Policeman.SetBool("checkad", false);
		this.FatherAnimator.SetBool("Showid", false);
		yield return new WaitForSeconds(2f);
		// Switches on Father's camera child for the walk beyond the gate.
		this.Father.transform.FindChild("Camera 2").gameObject.SetActive(true);
		this.FatherAnimator.SetBool("iswalking", true);
		yield return new WaitForSeconds(1f);
		this.RequestForNext();
		time = Vector3.Distance(this.Father.transform.position, this.Destination2.position) / this.FatherNavMeshAgent.speed;
		this.FatherNavMeshAgent.SetDestination(this.Destination2.position);
		yield return new WaitForSeconds(time);
		yield return new WaitForSeconds(1f);
		this.Father.transform.DORotate(new Vector3(0f, 180f, 0f), 0.5f, RotateMode.Fast);
		this.FatherAnimator.SetBool("iswalking", false);
		// The agent is turned off so it does not keep steering the transform while DOMove carries
		// Father to StairsEnd during the 10-second wait.
		this.FatherNavMeshAgent.enabled = false;
		this.Father.transform.DOMove(this.StairsEnd.position, 10f, false);
		yield return new WaitForSeconds(10f);
		this.FatherNavMeshAgent.enabled = true;
		this.FatherAnimator.SetBool("iswalking", true);
		// The doubled speed stays on the agent and also shortens the estimated waits for the four
		// DSt legs.
		this.FatherNavMeshAgent.speed *= 2f;
		// Puts Charcters[1] to Charcters[5] at their gate poses for the closing shot.
		this.CharcterGateOn();
		// Each leg waits distance over speed before heading for the next waypoint, so DSt needs at
		// least four entries.
		for (int i = 0; i < 4; i++)
		{
			time = Vector3.Distance(this.Father.transform.position, this.DSt[i].position) / this.FatherNavMeshAgent.speed;
			this.FatherNavMeshAgent.SetDestination(this.DSt[i].position);
			yield return new WaitForSeconds(time);
		}
		this.FatherAnimator.SetBool("iswalking", false);
		// AfterEndAnimation is started from FatherX only, so the level ends when Father's route
		// finishes.
		base.StartCoroutine(this.AfterEndAnimation());
		yield break;
	}

	/// <summary>
	/// Same check sequence as FatherX, but the boy stops at DestinationKids with the "kids" police
	/// clip and is deactivated after the 10-second stairs tween instead of going on.
	/// </summary>
	private IEnumerator BoyX()
	{
		this.BoyAnimator.SetBool("iswalking", true);
		yield return new WaitForSeconds(1f);
		float time = Vector3.Distance(this.Boy.transform.position, this.DestinationKids.position) / this.BoyNavMeshAgent2.speed;
		this.BoyNavMeshAgent2.SetDestination(this.DestinationKids.position);
		yield return new WaitForSeconds(time);
		this.BoyAnimator.SetBool("iswalking", false);
		SoundManager._Instance.PlayVocalForceWithoutForce(DSound.Instance.ShowYourBoardingPass);
		yield return new WaitForSeconds(1f);
		this.Policeman.Play("kids");
		this.BoyAnimator.Play("idcheck");
		base.StartCoroutine(this.BoardingPassAnimation());
		yield return new WaitForSeconds(7.1f);
		SoundManager._Instance.PlayVocalForceWithoutForce(DSound.Instance.EnterTheGate);
		this.Policeman.SetBool("checkad", false);
		this.BoyAnimator.SetBool("Showid", false);
		yield return new WaitForSeconds(2f);
		this.BoyAnimator.SetBool("iswalking", true);
		yield return new WaitForSeconds(1f);
		this.RequestForNext();
		time = Vector3.Distance(this.Boy.transform.position, this.Destination2.position) / this.BoyNavMeshAgent2.speed;
		this.BoyNavMeshAgent2.SetDestination(this.Destination2.position);
		yield return new WaitForSeconds(time);
		yield return new WaitForSeconds(1f);
		this.Boy.transform.DORotate(new Vector3(0f, 180f, 0f), 0.5f, RotateMode.Fast);
		this.BoyAnimator.SetBool("iswalking", false);
		this.BoyNavMeshAgent2.enabled = false;
		this.Boy.transform.DOMove(this.StairsEnd.position, 10f, false);
		yield return new WaitForSeconds(10f);
		this.Boy.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Same sequence with DestinationMother and the "adults" clip; the mother is deactivated at the
	/// end.
	/// </summary>
	private IEnumerator MotherX()
	{
		this.MotherAnimator.SetBool("iswalking", true);
		yield return new WaitForSeconds(1f);
		float time = Vector3.Distance(this.Mother.transform.position, this.DestinationMother.position) / this.MotherNavMeshAgent2.speed;
		this.MotherNavMeshAgent2.SetDestination(this.DestinationMother.position);
		yield return new WaitForSeconds(time);
		this.MotherAnimator.SetBool("iswalking", false);
		SoundManager._Instance.PlayVocalForceWithoutForce(DSound.Instance.ShowYourBoardingPass);
		yield return new WaitForSeconds(1f);
		this.Policeman.Play("adults");
		this.MotherAnimator.Play("idcheck");
		base.StartCoroutine(this.BoardingPassAnimation());
		yield return new WaitForSeconds(7.1f);
		SoundManager._Instance.PlayVocalForceWithoutForce(DSound.Instance.EnterTheGate);
		this.Policeman.SetBool("checkad", false);
		this.MotherAnimator.SetBool("Showid", false);
		yield return new WaitForSeconds(2f);
		this.MotherAnimator.SetBool("iswalking", true);
		yield return new WaitForSeconds(1f);
		this.RequestForNext();
		time = Vector3.Distance(this.Mother.transform.position, this.Destination2.position) / this.MotherNavMeshAgent2.speed;
		this.MotherNavMeshAgent2.SetDestination(this.Destination2.position);
		yield return new WaitForSeconds(time);
		yield return new WaitForSeconds(1f);
		this.Mother.transform.DORotate(new Vector3(0f, 180f, 0f), 0.5f, RotateMode.Fast);
		this.MotherAnimator.SetBool("iswalking", false);
		this.MotherNavMeshAgent2.enabled = false;
		this.Mother.transform.DOMove(this.StairsEnd.position, 10f, false);
		yield return new WaitForSeconds(10f);
		this.Mother.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Holds Father's Showid and the policeman's checkad flags on for 19 seconds after a 1-second
	/// delay, then clears both.
	/// </summary>
	private IEnumerator TicketAnimation()
	{
		yield return new WaitForSeconds(1f);
		this.FatherAnimator.SetBool("Showid", true);
		this.Policeman.SetBool("checkad", true);
		yield return new WaitForSeconds(19f);
		this.Policeman.SetBool("checkad", false);
		this.FatherAnimator.SetBool("Showid", false);
		yield break;
	}

	/// <summary>
	/// Girl's version of the sequence; here RequestForNext runs right after the 2-second pause, one
	/// second earlier than in FatherX, which still leaves the 7-second pass slide finished before
	/// currentchar changes.
	/// </summary>
	private IEnumerator GirlX()
	{
		this.GirlAnimator.SetBool("iswalking", true);
		yield return new WaitForSeconds(1f);
		float time = Vector3.Distance(this.Girl.transform.position, this.DestinationKids.position) / this.GirlNavMeshAgent2.speed;
		this.GirlNavMeshAgent2.SetDestination(this.DestinationKids.position);
		yield return new WaitForSeconds(time);
		this.GirlAnimator.SetBool("iswalking", false);
		SoundManager._Instance.PlayVocalForceWithoutForce(DSound.Instance.ShowYourBoardingPass);
		yield return new WaitForSeconds(1f);
		this.Policeman.Play("kids");
		this.GirlAnimator.Play("idcheck");
		base.StartCoroutine(this.BoardingPassAnimation());
		yield return new WaitForSeconds(7.1f);
		SoundManager._Instance.PlayVocalForceWithoutForce(DSound.Instance.EnterTheGate);
		this.Policeman.SetBool("checkad", false);
		this.GirlAnimator.SetBool("Showid", false);
		yield return new WaitForSeconds(2f);
		this.GirlAnimator.SetBool("iswalking", true);
		this.RequestForNext();
		yield return new WaitForSeconds(1f);
		time = Vector3.Distance(this.Girl.transform.position, this.Destination2.position) / this.GirlNavMeshAgent2.speed;
		this.GirlNavMeshAgent2.SetDestination(this.Destination2.position);
		yield return new WaitForSeconds(time);
		yield return new WaitForSeconds(1f);
		this.Girl.transform.DORotate(new Vector3(0f, 180f, 0f), 0.5f, RotateMode.Fast);
		this.GirlAnimator.SetBool("iswalking", false);
		this.GirlNavMeshAgent2.enabled = false;
		this.Girl.transform.DOMove(this.StairsEnd.position, 10f, false);
		yield return new WaitForSeconds(10f);
		this.Girl.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Grandmother's sequence: she shares DestinationKids with the children, but the policeman
	/// plays the "adults" clip.
	/// </summary>
	private IEnumerator OldMotherX()
	{
		this.OldMotherAnimator.SetBool("iswalking", true);
		yield return new WaitForSeconds(1f);
		float time = Vector3.Distance(this.OldMother.transform.position, this.DestinationKids.position) / this.OldMotherNavMeshAgent.speed;
		this.OldMotherNavMeshAgent.SetDestination(this.DestinationKids.position);
		yield return new WaitForSeconds(time);
		this.OldMotherAnimator.SetBool("iswalking", false);
		SoundManager._Instance.PlayVocalForceWithoutForce(DSound.Instance.ShowYourBoardingPass);
		yield return new WaitForSeconds(1f);
		this.Policeman.Play("adults");
		this.OldMotherAnimator.Play("idcheck");
		base.StartCoroutine(this.BoardingPassAnimation());
		yield return new WaitForSeconds(7.1f);
		SoundManager._Instance.PlayVocalForceWithoutForce(DSound.Instance.EnterTheGate);
		this.Policeman.SetBool("checkad", false);
		this.OldMotherAnimator.SetBool("Showid", false);
		yield return new WaitForSeconds(2f);
		this.OldMotherAnimator.SetBool("iswalking", true);
		yield return new WaitForSeconds(1f);
		this.RequestForNext();
		time = Vector3.Distance(this.OldMother.transform.position, this.Destination2.position) / this.OldMotherNavMeshAgent.speed;
		this.OldMotherNavMeshAgent.SetDestination(this.Destination2.position);
		yield return new WaitForSeconds(time);
		yield return new WaitForSeconds(1f);
		this.OldMother.transform.DORotate(new Vector3(0f, 180f, 0f), 0.5f, RotateMode.Fast);
		this.OldMotherAnimator.SetBool("iswalking", false);
		this.OldMotherNavMeshAgent.enabled = false;
		this.OldMother.transform.DOMove(this.StairsEnd.position, 10f, false);
		yield return new WaitForSeconds(10f);
		this.OldMother.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Grandfather's sequence waits an extra second on arrival at DestinationGrandfather before the
	/// check, and calls RequestForNext right after the 2-second pause, as GirlX does.
	/// </summary>
	private IEnumerator OldFatherX()
	{
		this.OldFatherAnimator.SetBool("iswalking", true);
		yield return new WaitForSeconds(1f);
		float time = Vector3.Distance(this.OldFather.transform.position, this.DestinationGrandfather.position) / this.OldFatherNavMeshAgent.speed;
		this.OldFatherNavMeshAgent.SetDestination(this.DestinationGrandfather.position);
		yield return new WaitForSeconds(time);
		yield return new WaitForSeconds(1f);
		this.OldFatherAnimator.SetBool("iswalking", false);
		SoundManager._Instance.PlayVocalForceWithoutForce(DSound.Instance.ShowYourBoardingPass);
		yield return new WaitForSeconds(1f);
		this.Policeman.Play("adults");
		this.OldFatherAnimator.Play("idcheck");
		base.StartCoroutine(this.BoardingPassAnimation());
		yield return new WaitForSeconds(7.1f);
		SoundManager._Instance.PlayVocalForceWithoutForce(DSound.Instance.EnterTheGate);
		this.Policeman.SetBool("checkad", false);
		this.OldFatherAnimator.SetBool("Showid", false);
		yield return new WaitForSeconds(2f);
		this.OldFatherAnimator.SetBool("iswalking", true);
		this.RequestForNext();
		yield return new WaitForSeconds(1f);
		time = Vector3.Distance(this.OldFather.transform.position, this.Destination2.position) / this.OldFatherNavMeshAgent.speed;
		this.OldFatherNavMeshAgent.SetDestination(this.Destination2.position);
		yield return new WaitForSeconds(time);
		yield return new WaitForSeconds(1f);
		this.OldFather.transform.DORotate(new Vector3(0f, 180f, 0f), 0.5f, RotateMode.Fast);
		this.OldFatherAnimator.SetBool("iswalking", false);
		this.OldFatherNavMeshAgent.enabled = false;
		this.OldFather.transform.DOMove(this.StairsEnd.position, 10f, false);
		yield return new WaitForSeconds(10f);
		this.OldFather.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Returns a random ordering of 1 to max by drawing repeatedly and keeping only unseen values
	/// until max distinct ones are collected, so max must be at least 1 for the loop to end. The
	/// array has one extra slot after the shuffled values, left at 0 for the caller to fill;
	/// RandomNumbers(3) might give {2,3,1,0}.
	/// </summary>
	public static int[] RandomNumbers(int max)
	{
		ArrayList lstNumbers = new ArrayList();
		System.Random RNum = new System.Random();
		int num = RNum.Next(1, max + 1);
		lstNumbers.Add(num);
		while (true)
		{
			num = RNum.Next(1, max + 1);
			if (!lstNumbers.Contains(num))
			{
				lstNumbers.Add(num);
			}
			if (lstNumbers.Count == max)
			{
				break;
			}
		}
		int[] numbers = new int[lstNumbers.Count + 1];
		lstNumbers.CopyTo(numbers);
		return numbers;
	}

	/// <summary>
	/// Shows the pass image for currentchar, slides the pass panel to local x 0 and holds it,
	/// slides it to x -5, then hides the image and puts the panel at x 5, ready for the next slide
	/// in.
	/// </summary>
	private IEnumerator BoardingPassAnimation()
	{
		this.BoardingPass.transform.GetChild(this.currentchar - 1).gameObject.SetActive(true);
		Vector3 localPosition = this.BoardingPass.transform.localPosition;
		localPosition.x = 0f;
		Animation2D.DoAnimate(this.BoardingPass.transform, localPosition, Animation2D.AnimationMode.LocalPosition, false, 2f, this.ac, 0.5f, Vector3.one);
		yield return new WaitForSeconds(5.5f);
		localPosition.x = -5f;
		Animation2D.DoAnimate(this.BoardingPass.transform, localPosition, Animation2D.AnimationMode.LocalPosition, false, 0f, this.ac, 0.5f, Vector3.one);
		yield return new WaitForSeconds(1.5f);
		this.BoardingPass.transform.GetChild(this.currentchar - 1).gameObject.SetActive(false);
		localPosition.x = 5f;
		// The reset is a direct assignment, not an animation, so the panel jumps to the right side
		// while its image is hidden.
		this.BoardingPass.transform.localPosition = localPosition;
		yield break;
	}

	/// <summary>
	/// Expects at least 6 entries in Charcters and 5 in CharcterGatePos; the agents are disabled so
	/// navigation does not move the placed transforms.
	/// </summary>
	private void CharcterGateOn()
	{
		for (int i = 1; i < 6; i++)
		{
			this.Charcters[i].SetActive(true);
			this.Charcters[i].GetComponent<NavMeshAgent>().enabled = false;
			this.Charcters[i].transform.position = this.CharcterGatePos[i - 1].position;
			this.Charcters[i].transform.eulerAngles = this.CharcterGatePos[i - 1].eulerAngles;
		}
	}

	/// <summary>
	/// Closing sequence: hides the wall and switches to the animation camera, restores the wall 3
	/// seconds later, shows the completion particle at 5 seconds and loads the "screen" level 6
	/// seconds after that.
	/// </summary>
	private IEnumerator AfterEndAnimation()
	{
		this.Wall.SetActive(false);
		this.AnimationCamera.SetActive(true);
		this.OldFather.transform.FindChild("Camera 1").gameObject.SetActive(false);
		CamTest.Instance.MoveCame();
		base.StartCoroutine(this.ActiveDeative(this.Wall, 3f, true));
		AirportUI.Instance.SettingParent.SetActive(false);
		yield return new WaitForSeconds(5f);
		GameObject.Find("Task_Completion").GetComponent<ParticleSystem>().Play();
		// LevelButtonMaterialNumber is raised to LevelNumberManager when the stored value is not
		// higher, and set to 7 when the key is missing; a stored value above LevelNumberManager is
		// left as it is.
		if (PlayerPrefs.HasKey("LevelButtonMaterialNumber"))
		{
			int temp = PlayerPrefs.GetInt("LevelButtonMaterialNumber");
			if (temp <= AirportUI.Instance.LevelNumberManager)
			{
				PlayerPrefs.SetInt("LevelButtonMaterialNumber", AirportUI.Instance.LevelNumberManager);
				PlayerPrefs.Save();
			}
		}
		else
		{
			PlayerPrefs.SetInt("LevelButtonMaterialNumber", 7);
			PlayerPrefs.Save();
		}
		SoundManager._Instance.PlayVocalForceWithoutForce(DSound.Instance.LevelCompelateParticle);
		yield return new WaitForSeconds(6f);
		base.StartCoroutine(AirportUI.Instance.Load_Level("screen"));
		Debug.Log("Scene Complate Of BoardingRoom");
		yield break;
	}

	/// <summary>
	/// Sets G active or inactive after Waittime seconds; here it brings the wall back while the end
	/// camera moves.
	/// </summary>
	private IEnumerator ActiveDeative(GameObject G, float Waittime, bool b)
	{
		yield return new WaitForSeconds(Waittime);
		G.SetActive(b);
		yield break;
	}

	private void PlayDoorParticle()
	{
	}
}
