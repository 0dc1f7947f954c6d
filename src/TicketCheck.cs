/*
 * Runs a level where three tapped passengers queue at a counter and then have their passports
 * stamped one at a time. Update raycasts taps onto the characters, and each tap starts a walking
 * coroutine that moves that character into the next queue slot and records its slot in an ID
 * field. Once all three are queued, Update orders the characters by slot and enables the first
 * one's collider. Each passenger's sequence goes from its Action_ method to its animation routine,
 * CameraSwitching, a drag-stamp check in Update, StampingThePassport and its BackToQueue routine.
 * That last routine starts the next passenger by name through Invoke, or saves progress and loads
 * the "screen" scene after the third.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class TicketCheck : MonoBehaviour
{

	public CheckerControllerEvents CheckerControllerEvents;
	public Script4Stamps Script4Stamps;
	public NavMeshAgent FatherNavmeshAgent;
	public NavMeshAgent MotherNavmeshAgent;
	public NavMeshAgent GrandFatherNavmeshAgent;
	public Animator FatherController,CheckerController,MotherController,GrandFatherController;
	/// <summary>
	/// Queue slot transforms, indexed 0 to 2 both by queueNumb (walk target) and by
	/// Position_counter (final snap), so the array needs at least three entries.
	/// </summary>
	public Transform[] queue_pos;
	public GameObject[] Characters;
	/// <summary>
	/// Counts characters already snapped into the queue; CheckThePosition uses it as the slot
	/// index, and at 3 or above it does nothing.
	/// </summary>
	public int Position_counter;
	public Transform  FinalCameraPosition, InitialCameraPosition;
	/// <summary>
	/// Filled once in Update from Characters using the recorded IDs, so index n holds the character
	/// standing in queue slot n; its names are later turned into Action_ method names.
	/// </summary>
	public GameObject[] SortedCharacters;
	public Transform Stamp_general, StampArea;
	public GameObject traingle_img,square_img,hexagone_img,star_img;
	/// <summary>
	/// Local position the stamp tweens back to after stamping.
	/// </summary>
	public Vector3 StampReturnPosition;
	public DragStamp[] stampSript;
	public Transform FatherObjectTransform, MotherObjectTransform,GrandFatherObjectTransform;
	/// <summary>
	/// Number of passengers whose Action_ method has run; BackToQueue routines read it as the index
	/// of the next passenger in SortedCharacters and finish the level when it reaches 3.
	/// </summary>
	public int Genreral_INDEX;
	public Collider FatherBtn, MotherBtn, GrandFatherBtn;
	public Transform PreWalking;
	public GameObject Character_Indicator, Stamp_Indicator, GrandFatherSelection_Hand, FatherSelection_Hand, MotherSelection_Hand;
	public ParticleSystem StampParticle, FullScreenParticle;
	/// <summary>
	/// Renderers enabled while a character can be tapped and hidden while a tapped character is
	/// walking.
	/// </summary>
	public Renderer[] Hand_renderer;

	/// <summary>
	/// Kept as a field because the walking coroutines read its collider after their waits; it stays
	/// valid because no new raycast runs while raycaster is true.
	/// </summary>
	RaycastHit hit_char;
	/// <summary>
	/// Passed as the raycast layer mask, so only colliders on the layer whose bit is set here can
	/// be hit.
	/// </summary>
	int charlayer=256;
 float  distance;
	/// <summary>
	/// Set when a stamp reaches the stamp area so stamping starts only once per passenger; cleared
	/// near the end of each BackToQueue routine.
	/// </summary>
	public  bool OneTimeAnimationBool;
	/// <summary>
	/// True from a character tap until its walking routine ends, which blocks further tap raycasts
	/// meanwhile.
	/// </summary>
	bool raycaster;
	/// <summary>
	/// Next queue slot to walk to; reaching 3 triggers the sort in Update, which then sets it to 2
	/// so the sort runs once.
	/// </summary>
	int queueNumb;
	/// <summary>
	/// Queue slot (0 to 2) of each character, written by CheckThePosition.
	/// </summary>
	public int IDofFather, IDofMother, IDofGrandFather;
	public Transform PassengerPosition;
	/// <summary>
	/// Full-screen fade materials; the ticket one covers the ticket camera view and the passport
	/// one the passport view, and their alpha is crossfaded when the cameras swap.
	/// </summary>
	public Material Transition_quad_ticket, Tansition_quad_passport;
	public Camera  ticketCam; 
	public GameObject ticketCamOBJ, passportCamOBJ;

	/// <summary>
	/// Marks which passenger is being served; StampingThePassport checks them in father, mother,
	/// grandfather order to pick the return routine, and each flag is cleared before the next
	/// passenger starts.
	/// </summary>
	public bool ActiveFather, ActiveMother, ActiveGrandFather;
	public Transform FinalWalkingPositinAFTERcheck,FinalWalkingPositinAFTERcheck_part2;

	public Transform lugaggeParent,motherLugagge;
	/// <summary>
	/// Mother's luggage local pose, saved before it is unparented and restored when she takes back
	/// her passport.
	/// </summary>
	public Vector3 InitialPosLug,InitialEulerLug;

	public AudioClip FX_tapSound;
	public AudioClip vocal_ThePassengerNeedsToBuyTheTickets;
	public AudioClip vocal_HelpThem, vocal_ShowYourPassport, vocal_YouNeedToStampThePassport, vocal_TapThePassenger, vocal_YouNeedToBuyTheTicket;




	/// <summary>
	/// Waits one frame, then resets indicators, fades, agents and colliders so only tapping a
	/// character works at first.
	/// </summary>
	IEnumerator Start (){
		yield return new WaitForEndOfFrame ();
		for (int i = 0; i < Hand_renderer.Length; i++) {
			Hand_renderer [i].enabled = true;
		}
		Character_Indicator.SetActive (false);
		Stamp_Indicator.SetActive (false);

		// Materials are assets, so their colors are set explicitly here: the ticket view starts
		// clear and the passport view starts covered, ready for the first crossfade.
		Transition_quad_ticket.color = new Color (0, 0, 0, 0);
		Tansition_quad_passport.color = new Color (0, 0, 0, 1);

		FatherNavmeshAgent.enabled = true;
		MotherNavmeshAgent.enabled = true;
		GrandFatherNavmeshAgent.enabled = true;
		// These colliders make a queued passenger selectable; they stay off until all three are
		// queued.
		FatherBtn.enabled = false;
		MotherBtn.enabled = false;
		GrandFatherBtn.enabled = false;
		GrandFatherSelection_Hand.SetActive (true);
		FatherSelection_Hand.SetActive (true);
		MotherSelection_Hand.SetActive (true);

		// Stores LevelNumber as at least 3: a stored 2 becomes 3, a stored 5 stays 5, and a
		// missing key becomes 3.
		if (PlayerPrefs.HasKey ("LevelNumber")) {
			int temp = PlayerPrefs.GetInt ("LevelNumber");
			if (temp <= 3) {
				PlayerPrefs.SetInt ("LevelNumber", 3);
				PlayerPrefs.Save ();
			} else {
				PlayerPrefs.SetInt ("LevelNumber", temp);
				PlayerPrefs.Save ();
			}
		} else {
			PlayerPrefs.SetInt ("LevelNumber", 3);
			PlayerPrefs.Save ();
		}


		// Plays the second prompt 3 seconds after the first.
		SoundManager._Instance.PlayVocalForceWithoutForce (vocal_ThePassengerNeedsToBuyTheTickets);
		yield return new WaitForSeconds (3.0f);
		SoundManager._Instance.PlayVocalForceWithoutForce (vocal_TapThePassenger);
	}

	/// <summary>
	/// Handles three things each frame: tap selection of characters, the one-time queue sort, and
	/// detecting when the dragged stamp reaches the stamp area.
	/// </summary>
	void Update(){
		if (PRIDALIN.InputX.GetMouseButtonDown (0) && !raycaster) {
			Ray ray = ticketCam.ScreenPointToRay (PRIDALIN.InputX.mousePosition);
			// Ray of length 10 from the ticket camera; the character is identified only by its
			// collider's object name.
			if (Physics.Raycast (ray, out hit_char, 10, charlayer)) {

				if (hit_char.collider.name.Equals ("Father_lowpoly")) {
					raycaster = true;
					// Disabling the tapped collider means the same character cannot be tapped and
					// queued twice.
					hit_char.collider.enabled = false;
					FatherSelection_Hand.SetActive (false);
					for (int i = 0; i < Hand_renderer.Length; i++) {
						Hand_renderer [i].enabled = false;
					}
					SoundManager._Instance.PlayingFxSoundsWithoutForce (FX_tapSound);
					StartCoroutine (FatherCharacterWalkingRoutine ());

				} else if (hit_char.collider.name.Equals ("Mother_lowpoly")) {
					raycaster = true;
					hit_char.collider.enabled = false;
					MotherSelection_Hand.SetActive (false);
					for (int i = 0; i < Hand_renderer.Length; i++) {
						Hand_renderer [i].enabled = false;
					}
					SoundManager._Instance.PlayingFxSoundsWithoutForce (FX_tapSound);
					StartCoroutine (MotherCharacterWalkingRoutine ());

				} else if (hit_char.collider.name.Equals ("Old_father_lowpoly")) {
					raycaster = true;
					hit_char.collider.enabled = false;
					GrandFatherSelection_Hand.SetActive (false);
					for (int i = 0; i < Hand_renderer.Length; i++) {
						Hand_renderer [i].enabled = false;
					}
					SoundManager._Instance.PlayingFxSoundsWithoutForce (FX_tapSound);
					StartCoroutine (GrandFatherCharacterWalkingRoutine ());
				}
			}
		}

		// All three walking routines have finished, so every ID field has been written.
		if (queueNumb.Equals (3)) {
			queueNumb = 2;
			// Example: taps in the order mother, grandfather, father give IDofMother 0,
			// IDofGrandFather 1, IDofFather 2, so SortedCharacters becomes Characters[1],
			// Characters[2], Characters[0].
			SortedCharacters [IDofFather] = Characters [0];
			SortedCharacters [IDofMother] = Characters [1];
			SortedCharacters [IDofGrandFather] = Characters [2];




			Character_Indicator.SetActive (true);

			// Only the front passenger's collider is enabled; any name other than father or mother
			// falls to the grandfather.
			if (SortedCharacters[0].name.Equals ("Father_lowpoly")) {
				FatherBtn.enabled = true;
			} else if( SortedCharacters[0].name.Equals ("Mother_lowpoly")) {
				MotherBtn.enabled = true;
			}else{
				GrandFatherBtn.enabled = true;
			}

		}

		// Distance test between the dragged stamp and the stamp area; under 0.04 units counts as a
		// stamp.
		if (Stamp_general != null) {
			distance = Vector3.Distance (Stamp_general.position, StampArea.position);

			if (distance < 0.04f && !OneTimeAnimationBool) {
				OneTimeAnimationBool = true;

				StartCoroutine (StampingThePassport (Stamp_general));

				// Input and every drag stamp and its collider are turned off until stamping
				// finishes; StampingThePassport re-enables input and the BackToQueue routines
				// re-enable the stamps.
				PRIDALIN.InputX.enabled = false;
				for (int i = 0; i < stampSript.Length; i++) {
					stampSript [i].enabled = false;
					stampSript [i].gameObject.GetComponent<Collider> ().enabled = false;
				}
			}
		}

	}


	/// <summary>
	/// Walks the father through PreWalking to the next queue slot, then faces him at 180 degrees
	/// and hands back tap control.
	/// </summary>
	IEnumerator FatherCharacterWalkingRoutine(){
		PRIDALIN.InputX.enabled = false;
		FatherController.SetBool ("IsIdle", false);
		FatherController.SetBool ("IsWalk", true);



		yield return new WaitForSeconds (1.25f);

		// Wait time is straight-line distance over agent speed, for example 3 units at speed 1.5
		// gives 2 seconds; a longer navmesh path would not be finished yet.
		float time1 = Vector3.Distance (FatherObjectTransform.position, PreWalking.position) / FatherNavmeshAgent.speed;
		FatherNavmeshAgent.SetDestination (PreWalking.position);
		yield return new WaitForSeconds (time1);

		// queueNumb is read here, after the first waits, so it is the slot free when the walk to
		// it begins.
		float time = Vector3.Distance (FatherObjectTransform.position, queue_pos[queueNumb].position) / FatherNavmeshAgent.speed;
		FatherNavmeshAgent.SetDestination (queue_pos [queueNumb].position);
		yield return new WaitForSeconds (time+0.25f);

		FatherController.SetBool ("IsIdle", true);
		FatherController.SetBool ("IsWalk", false);
		// Raised only after arrival, which together with the raycaster lock keeps two characters
		// from targeting the same slot.
		queueNumb++;

		FatherObjectTransform.DORotate (new Vector3 (0, 180, 0), 1.0f, RotateMode.Fast);

		PRIDALIN.InputX.enabled = true;

		yield return new WaitForEndOfFrame ();
		// Snaps the tapped character exactly onto its slot and records its ID; hit_char still
		// refers to the tapped character because no raycast ran since.
		CheckThePosition (hit_char.collider.transform);

		// Reopens tapping and shows the tap hints again.
		raycaster = false;
		for (int i = 0; i < Hand_renderer.Length; i++) {
			Hand_renderer [i].enabled = true;
		}
	}


	/// <summary>
	/// Same sequence as the father routine with a 1.5 second start delay.
	/// </summary>
	IEnumerator MotherCharacterWalkingRoutine(){
		PRIDALIN.InputX.enabled = false;
		MotherController.SetBool ("IsIdle", false);
		MotherController.SetBool ("IsWalk", true);



		yield return new WaitForSeconds (1.5f);

		float time1 = Vector3.Distance (MotherObjectTransform.position, PreWalking.position) / MotherNavmeshAgent.speed;
		MotherNavmeshAgent.SetDestination (PreWalking.position);
		yield return new WaitForSeconds (time1);

		float time = Vector3.Distance (MotherObjectTransform.position, queue_pos[queueNumb].position) / MotherNavmeshAgent.speed;
		MotherNavmeshAgent.SetDestination (queue_pos [queueNumb].position);
		yield return new WaitForSeconds (time+0.25f);

		MotherController.SetBool ("IsIdle", true);
		MotherController.SetBool ("IsWalk", false);
		queueNumb++;

		MotherObjectTransform.DORotate (new Vector3 (0, 180, 0), 1.0f, RotateMode.Fast);

		PRIDALIN.InputX.enabled = true;

		yield return new WaitForEndOfFrame ();
		CheckThePosition (hit_char.collider.transform);

		raycaster = false;
		for (int i = 0; i < Hand_renderer.Length; i++) {
			Hand_renderer [i].enabled = true;
		}
	}
		

	/// <summary>
	/// Same sequence as the father routine with a 0.75 second start delay.
	/// </summary>
	IEnumerator GrandFatherCharacterWalkingRoutine(){
		PRIDALIN.InputX.enabled = false;
		GrandFatherController.SetBool ("IsIdle", false);
		GrandFatherController.SetBool ("IsWalk", true);



		yield return new WaitForSeconds (0.75f);

		float time1 = Vector3.Distance (GrandFatherObjectTransform.position, PreWalking.position) / GrandFatherNavmeshAgent.speed;
		GrandFatherNavmeshAgent.SetDestination (PreWalking.position);
		yield return new WaitForSeconds (time1);

		float time = Vector3.Distance (GrandFatherObjectTransform.position, queue_pos[queueNumb].position) / GrandFatherNavmeshAgent.speed;
		GrandFatherNavmeshAgent.SetDestination (queue_pos [queueNumb].position);
		yield return new WaitForSeconds (time+0.25f);

		GrandFatherController.SetBool ("IsIdle", true);
		GrandFatherController.SetBool ("IsWalk", false);
		queueNumb++;

		GrandFatherObjectTransform.DORotate (new Vector3 (0, 180, 0), 1.0f, RotateMode.Fast);

		PRIDALIN.InputX.enabled = true;

		yield return new WaitForEndOfFrame ();
		CheckThePosition (hit_char.collider.transform);

		raycaster = false;
		for (int i = 0; i < Hand_renderer.Length; i++) {
			Hand_renderer [i].enabled = true;
		}
	}


	/// <summary>
	/// Places T on queue_pos[Position_counter] and stores that slot in the matching ID by object
	/// name; any name other than father or mother is stored as the grandfather's.
	/// </summary>
	void CheckThePosition(Transform T){

		if (Position_counter.Equals(0)) {
			T.position = queue_pos [0].position;
			Position_counter++;


			if (T.name.Equals ("Father_lowpoly")) {
				IDofFather = 0;
			}
			else if (T.name.Equals ("Mother_lowpoly")) {
				IDofMother = 0;
			}else{
				IDofGrandFather = 0;
			}

		} else if (Position_counter.Equals(1)) {
			T.position = queue_pos [1].position;
			Position_counter++;


			if (T.name.Equals ("Father_lowpoly")) {
				IDofFather = 1;
			}
			else if (T.name.Equals ("Mother_lowpoly")) {
				IDofMother = 1;
			}else{
				IDofGrandFather = 1;
			}
		} else if (Position_counter.Equals(2)) {
			T.position = queue_pos [2].position;
			Position_counter++;


			if (T.name.Equals ("Father_lowpoly")) {
				IDofFather = 2;
			}
			else if (T.name.Equals ("Mother_lowpoly")) {
				IDofMother = 2;
			}else{
				IDofGrandFather = 2;
			}
		}
	}



	/// <summary>
	/// Crossfades from the ticket camera to the passport camera: fade the ticket view to black,
	/// swap cameras, then clear the passport view.
	/// </summary>
	IEnumerator CameraSwitching(){
		Transition_quad_ticket.DOFade (1.0f, 2.0f);

		AirportUI.Instance.SettingParent.SetActive(false);
		// Waits slightly longer than the 2 second fade so the swap happens while the screen is
		// fully covered.
		yield return new WaitForSeconds (2.1f);
		passportCamOBJ.SetActive (true);
		ticketCamOBJ.SetActive (false);
		Stamp_Indicator.SetActive (true);
		Tansition_quad_passport.DOFade (0.0f, 2.0f);

		yield return new WaitForSeconds (2.0f);
		AirportUI.Instance.SettingParent.SetActive(true);

		SoundManager._Instance.PlayVocalForceWithoutForce (vocal_YouNeedToStampThePassport);
	}
	/// <summary>
	/// Invoked by name as "Action_" plus the object name, so it must match the character's object
	/// name exactly.
	/// </summary>
	void Action_Father_lowpoly(){
		Character_Indicator.SetActive (false);
		ActiveFather = true;
		FatherNavmeshAgent.enabled = true;
		StartCoroutine (FatherAnimationRoutine ());
		// Counted here, so when the routine for passenger n ends, Genreral_INDEX already points at
		// passenger n+1.
		Genreral_INDEX++;
		FatherBtn.enabled = false;
		MotherBtn.enabled = false;
		GrandFatherBtn.enabled = false;

	}
	/// <summary>
	/// Walks the father to the counter while the camera moves in, plays the passport-on-table
	/// animations, then switches to the passport view.
	/// </summary>
	IEnumerator FatherAnimationRoutine(){
		FatherController.SetBool ("IsIdle", false);
		FatherController.SetBool ("IsWalk", true);


		yield return new WaitForSeconds (1.0f);

		SoundManager._Instance.PlayVocalForceWithoutForce (vocal_ShowYourPassport);

		float time = Vector3.Distance (FatherObjectTransform.position, PassengerPosition.position) / FatherNavmeshAgent.speed;
		FatherNavmeshAgent.SetDestination (PassengerPosition.position);

		// Camera moves over 3 seconds, independent of the walk time.
		ticketCam.transform.DOLocalMove (FinalCameraPosition.localPosition, 3f, false);
		ticketCam.transform.DOLocalRotate (FinalCameraPosition.localEulerAngles, 3.0f, RotateMode.Fast);
		yield return new WaitForSeconds (time);
		FatherController.SetBool ("IsIdle", true);
		FatherController.SetBool ("IsWalk", false);

		SoundManager._Instance.PlayVocalForceWithoutForce (vocal_YouNeedToBuyTheTicket);

		// Sets the table animation on the frame after the walk flags change.
		yield return new WaitForFixedUpdate ();
		FatherController.SetBool ("PlaceIDOnTable", true);

		yield return new WaitForSeconds (2.5f);
		CheckerController.SetBool("TicketONTable",true);

		yield return new WaitForSeconds (5.0f);

		// Starts about 7.5 seconds after arrival, once the checker's ticket animation has played.
		StartCoroutine (CameraSwitching ());
	}
	/// <summary>
	/// Stamps with T: locks its collider, presses it onto the passport, shows the matching stamp
	/// image, returns it, and then starts the return routine of the active passenger.
	/// </summary>
	IEnumerator StampingThePassport(Transform T){

		T.GetComponent<Collider> ().enabled = false;
		
		yield return new WaitForEndOfFrame ();

		// Fixed local press point; T is expected to share the parent that this position and
		// StampReturnPosition refer to.
		T.DOLocalMove (new Vector3(0.044982f,0.00677f,-0.006153f), 0.75f, false);
		yield return new WaitForSeconds (0.75f);

		// The image shown is chosen by the stamp's object name; any other name shows no image.
		switch (T.name) {
		case "Stamp_Square":
			square_img.SetActive (true);
			break;
		case "Stamp_Star":
			star_img.SetActive (true);
			break;
		case "Stamp_Traingle":
			traingle_img.SetActive (true);
			break;
		case "Stamp_Hexagone":
			hexagone_img.SetActive (true);
			break;

		}

		StampParticle.Play ();
		SoundManager._Instance.PlayExtraForceWithoutForce (SoundManager._Instance.Particle_Sound);
		yield return new WaitForSeconds (0.5f);
		T.DOLocalMove (StampReturnPosition, 1.0f, false);
			

		// Input comes back here, but the stamps stay disabled until the BackToQueue routine
		// finishes.
		PRIDALIN.InputX.enabled = true;

		yield return new WaitForSeconds (1.5f);
		// If no Active flag is set, nothing follows the stamp.
		if (ActiveFather) {
			StartCoroutine (BackToQueueFather ());

		} else if (ActiveMother) {
			StartCoroutine (BackToQueueMother ());
		} else if (ActiveGrandFather) {
			StartCoroutine (BackToQueueGrandFather ());
		}


	}

	/// <summary>
	/// Returns to the ticket view, plays the ticket return and passport pickup, walks the father
	/// away, resets shared state, then starts the next passenger or ends the level.
	/// </summary>
	IEnumerator BackToQueueFather(){
		Tansition_quad_passport.DOFade (1.0f, 2.0f);

		AirportUI.Instance.SettingParent.SetActive(false);
		// Cameras swap only after the passport view has faded fully to black.
		yield return new WaitForSeconds (2.1f);
		ticketCamOBJ.SetActive (true);
		passportCamOBJ.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		Transition_quad_ticket.DOFade (0.0f, 2.0f);

		yield return new WaitForSeconds (2.0f);
		AirportUI.Instance.SettingParent.SetActive(true);

		// The 4.5 second wait below leaves time for the checker's return animation before the
		// father reacts.
		CheckerController.SetBool ("ReturnTicket", true);
		yield return new WaitForSeconds (4.5f);

		FatherController.Play ("TakeBackPassport");
		yield return new WaitForSeconds (1.25f);
		FatherController.SetBool ("IsIdle", false);
		FatherController.SetBool ("IsWalk", true);

		yield return new WaitForSeconds (1.0f);
		// First leg is timed by distance over speed; the second leg below gets a fixed 6 seconds.
		float time = Vector3.Distance (FatherObjectTransform.position, FinalWalkingPositinAFTERcheck.position) / FatherNavmeshAgent.speed;
		FatherNavmeshAgent.SetDestination (FinalWalkingPositinAFTERcheck.position);
		yield return new WaitForSeconds (time);
		FatherNavmeshAgent.SetDestination (FinalWalkingPositinAFTERcheck_part2.position);
		yield return new WaitForSeconds (6.0f);
		FatherController.SetBool ("IsIdle", true);
		FatherController.SetBool ("IsWalk", false);

		FatherController.SetBool ("PlaceIDOnTable", false);

		// Camera goes back to its world-space starting pose, while the move in used local
		// coordinates.
		ticketCam.transform.DOMove (InitialCameraPosition.position, 2.0f, false);
		ticketCam.transform.DORotate (InitialCameraPosition.eulerAngles, 2.0f, RotateMode.Fast);

		// Cleared here so the next passenger's stamp can trigger Update's stamping check.
		OneTimeAnimationBool = false;


		star_img.SetActive (false);
		square_img.SetActive (false);
		traingle_img.SetActive (false);
		hexagone_img.SetActive (false);
		CheckerController.SetBool ("ReturnTicket", false);
		CheckerController.SetBool ("TicketONTable", false);
		CheckerController.Play ("Idle");

		// Cleared before the next passenger is invoked, so the next stamp resolves to that
		// passenger's return routine.
		ActiveFather = false;
		yield return new WaitForSeconds (2.5f);
		// Runs after a further 2.5 seconds so the stamps become draggable again only near the
		// start of the next passenger's sequence.
		for (int i = 0; i < stampSript.Length; i++) {
			stampSript [i].enabled = true;
			stampSript [i].gameObject.GetComponent<Collider> ().enabled = true;
		}

		// Values 1 and 2 select the next queued passenger; 3 means all three have been served.
		if (Genreral_INDEX < 3) {
			string s = (SortedCharacters [Genreral_INDEX].name);
			// Builds the method name from the object name, so SortedCharacters must hold the
			// objects whose names match an Action_ method.
			Invoke ("Action_" + s, 0.1f);
		}else{
			FullScreenParticle.Play ();
			SoundManager._Instance.PlayExtraForceWithoutForce(SoundManager._Instance.FullScreenParticleSound);
			// Raises the stored value to LevelNumberManager when it is not above it: stored 2 with
			// manager 3 gives 3, stored 4 stays 4; a missing key is set to 3.
			if (PlayerPrefs.HasKey ("LevelButtonMaterialNumber")) {
				int temp = PlayerPrefs.GetInt ("LevelButtonMaterialNumber");
				if (temp <= AirportUI.Instance.LevelNumberManager) {
					PlayerPrefs.SetInt ("LevelButtonMaterialNumber", AirportUI.Instance.LevelNumberManager);
					PlayerPrefs.Save ();
				}
			} else {
				PlayerPrefs.SetInt ("LevelButtonMaterialNumber", 3);
				PlayerPrefs.Save ();
			}

			yield return new WaitForSeconds (4.0f);

			// Scene load starts after the celebration particle has played for 4 seconds.
			StartCoroutine (AirportUI.Instance.Load_Level ("screen"));
		}


		// Runs in both branches, after the next passenger is invoked or after the scene load
		// starts.
		FatherNavmeshAgent.enabled = false;

	}




	/// <summary>
	/// Mother version of Action_Father_lowpoly, also invoked by name.
	/// </summary>
	void Action_Mother_lowpoly(){
		Character_Indicator.SetActive (false);
		ActiveMother = true;
		MotherNavmeshAgent.enabled = true;
		StartCoroutine (MotherAnimationRoutine ());
		Genreral_INDEX++;
		FatherBtn.enabled = false;
		MotherBtn.enabled = false;
		GrandFatherBtn.enabled = false;

	}
	/// <summary>
	/// Same as the father's counter routine, except the mother first detaches her luggage.
	/// </summary>
	IEnumerator MotherAnimationRoutine(){
		MotherController.SetBool ("IsIdle", false);
		MotherController.SetBool ("IsWalk", true);




		yield return new WaitForSeconds (1.0f);

		SoundManager._Instance.PlayVocalForceWithoutForce (vocal_ShowYourPassport);

		float time = Vector3.Distance (MotherObjectTransform.position, PassengerPosition.position) / MotherNavmeshAgent.speed;
		MotherNavmeshAgent.SetDestination (PassengerPosition.position);

		ticketCam.transform.DOLocalMove (FinalCameraPosition.localPosition, 3f, false);
		ticketCam.transform.DOLocalRotate (FinalCameraPosition.localEulerAngles, 3.0f, RotateMode.Fast);

		yield return new WaitForSeconds (time);
		MotherController.SetBool ("IsIdle", true);
		MotherController.SetBool ("IsWalk", false);

		SoundManager._Instance.PlayVocalForceWithoutForce (vocal_YouNeedToBuyTheTicket);

		yield return new WaitForSeconds (0.5f);
		// The pose is saved relative to the current parent so it can be restored when she is
		// reparented to lugaggeParent later.
		InitialPosLug = motherLugagge.localPosition;
		InitialEulerLug = motherLugagge.localEulerAngles;
		// Unparented so the luggage keeps its world position while her table animation plays.
		motherLugagge.parent = null;

		yield return new WaitForSeconds (1.0f);

		// The mother's animator parameter is spelled PlaceIDonTable here and when it is cleared in
		// BackToQueueMother.
		MotherController.SetBool ("PlaceIDonTable", true);

		yield return new WaitForSeconds (2.5f);
		CheckerController.SetBool("TicketONTable",true);

		yield return new WaitForSeconds (5.0f);

		StartCoroutine (CameraSwitching ());
	}
	/// <summary>
	/// Same as BackToQueueFather, with the mother's luggage put back onto lugaggeParent at its
	/// saved local pose after the passport pickup.
	/// </summary>
	IEnumerator BackToQueueMother(){
		
		Tansition_quad_passport.DOFade (1.0f, 2.0f);

		AirportUI.Instance.SettingParent.SetActive(false);
		yield return new WaitForSeconds (2.1f);
		ticketCamOBJ.SetActive (true);
		passportCamOBJ.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		Transition_quad_ticket.DOFade (0.0f, 2.0f);

		yield return new WaitForSeconds (2.0f);
		AirportUI.Instance.SettingParent.SetActive(true);

		CheckerController.SetBool ("ReturnTicket", true);
		yield return new WaitForSeconds (4.5f);

		MotherController.Play ("TakeBackPassport");
		yield return new WaitForSeconds (1.25f);
		// Reattached 1.25 seconds into the pickup animation, before she starts walking.
		motherLugagge.parent = lugaggeParent;
		motherLugagge.localPosition = InitialPosLug;
		motherLugagge.localEulerAngles = InitialEulerLug;
		yield return new WaitForSeconds (0.25f);

		MotherController.SetBool ("IsIdle", false);
		MotherController.SetBool ("IsWalk", true);

		yield return new WaitForSeconds (1.0f);
		float time = Vector3.Distance (MotherObjectTransform.position, FinalWalkingPositinAFTERcheck.position) / MotherNavmeshAgent.speed;
		MotherNavmeshAgent.SetDestination (FinalWalkingPositinAFTERcheck.position);
		yield return new WaitForSeconds (time);
		MotherNavmeshAgent.SetDestination (FinalWalkingPositinAFTERcheck_part2.position);
		yield return new WaitForSeconds (6.0f);


		MotherController.SetBool ("IsIdle", true);
		MotherController.SetBool ("IsWalk", false);

		MotherController.SetBool ("PlaceIDonTable", false);

		ticketCam.transform.DOMove (InitialCameraPosition.position, 2.0f, false);
		ticketCam.transform.DORotate (InitialCameraPosition.eulerAngles, 2.0f, RotateMode.Fast);

		OneTimeAnimationBool = false;


		star_img.SetActive (false);
		square_img.SetActive (false);
		traingle_img.SetActive (false);
		hexagone_img.SetActive (false);
		CheckerController.SetBool ("ReturnTicket", false);
		CheckerController.SetBool ("TicketONTable", false);
		CheckerController.Play ("Idle");

		ActiveMother = false;
		yield return new WaitForSeconds (2.5f);

		for (int i = 0; i < stampSript.Length; i++) {
			stampSript [i].enabled = true;
			stampSript [i].gameObject.GetComponent<Collider> ().enabled = true;
		}

		if (Genreral_INDEX < 3) {
			string s = (SortedCharacters [Genreral_INDEX].name);
			Invoke ("Action_" + s, 0.1f);
		}else{
			FullScreenParticle.Play ();
			SoundManager._Instance.PlayExtraForceWithoutForce(SoundManager._Instance.FullScreenParticleSound);
			if (PlayerPrefs.HasKey ("LevelButtonMaterialNumber")) {
				int temp = PlayerPrefs.GetInt ("LevelButtonMaterialNumber");
				if (temp <= AirportUI.Instance.LevelNumberManager) {
					PlayerPrefs.SetInt ("LevelButtonMaterialNumber", AirportUI.Instance.LevelNumberManager);
					PlayerPrefs.Save ();
				}
			} else {
				PlayerPrefs.SetInt ("LevelButtonMaterialNumber", 3);
				PlayerPrefs.Save ();
			}

			yield return new WaitForSeconds (4.0f);

			StartCoroutine (AirportUI.Instance.Load_Level ("screen"));
		}


		MotherNavmeshAgent.enabled = false;
	}
	/// <summary>
	/// Grandfather version of Action_Father_lowpoly, also invoked by name.
	/// </summary>
	void Action_Old_father_lowpoly(){
		Character_Indicator.SetActive (false);
		ActiveGrandFather = true;
		GrandFatherNavmeshAgent.enabled = true;
		StartCoroutine (GrandFatherAnimationRoutine ());
		Genreral_INDEX++;
		FatherBtn.enabled = false;
		MotherBtn.enabled = false;
		GrandFatherBtn.enabled = false;

	}
	/// <summary>
	/// Same sequence as FatherAnimationRoutine, using the grandfather's agent and animator.
	/// </summary>
	IEnumerator GrandFatherAnimationRoutine(){
		GrandFatherController.SetBool ("IsIdle", false);
		GrandFatherController.SetBool ("IsWalk", true);


		yield return new WaitForSeconds (1.0f);

		SoundManager._Instance.PlayVocalForceWithoutForce (vocal_ShowYourPassport);

		float time = Vector3.Distance (GrandFatherObjectTransform.position, PassengerPosition.position) / GrandFatherNavmeshAgent.speed;
		GrandFatherNavmeshAgent.SetDestination (PassengerPosition.position);

		ticketCam.transform.DOLocalMove (FinalCameraPosition.localPosition, 3f, false);
		ticketCam.transform.DOLocalRotate (FinalCameraPosition.localEulerAngles, 3.0f, RotateMode.Fast);
		yield return new WaitForSeconds (time);
		GrandFatherController.SetBool ("IsIdle", true);
		GrandFatherController.SetBool ("IsWalk", false);

		SoundManager._Instance.PlayVocalForceWithoutForce (vocal_YouNeedToBuyTheTicket);

		yield return new WaitForFixedUpdate ();
		GrandFatherController.SetBool ("PlaceIDOnTable", true);

		yield return new WaitForSeconds (2.5f);
		CheckerController.SetBool("TicketONTable",true);

		yield return new WaitForSeconds (5.0f);

		StartCoroutine (CameraSwitching ());
	}


	/// <summary>
	/// Same as BackToQueueFather for the grandfather.
	/// </summary>
	IEnumerator BackToQueueGrandFather(){
		Tansition_quad_passport.DOFade (1.0f, 2.0f);

		AirportUI.Instance.SettingParent.SetActive(false);
		yield return new WaitForSeconds (2.1f);
		ticketCamOBJ.SetActive (true);
		passportCamOBJ.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		Transition_quad_ticket.DOFade (0.0f, 2.0f);

		yield return new WaitForSeconds (2.0f);
		AirportUI.Instance.SettingParent.SetActive(true);

		CheckerController.SetBool ("ReturnTicket", true);
		// Waits 5 seconds here, longer than the 4.5 seconds used for the father and mother.
		yield return new WaitForSeconds (5.0f);

		GrandFatherController.Play ("TakeBackPassport");
		yield return new WaitForSeconds (1.25f);
		GrandFatherController.SetBool ("IsIdle", false);
		GrandFatherController.SetBool ("IsWalk", true);

		yield return new WaitForSeconds (1.0f);
		float time = Vector3.Distance (GrandFatherObjectTransform.position, FinalWalkingPositinAFTERcheck.position) / GrandFatherNavmeshAgent.speed;
		GrandFatherNavmeshAgent.SetDestination (FinalWalkingPositinAFTERcheck.position);
		yield return new WaitForSeconds (time);
		GrandFatherNavmeshAgent.SetDestination (FinalWalkingPositinAFTERcheck_part2.position);
		yield return new WaitForSeconds (6.0f);


		GrandFatherController.SetBool ("IsIdle", true);
		GrandFatherController.SetBool ("IsWalk", false);

		GrandFatherController.SetBool ("PlaceIDOnTable", false);

		ticketCam.transform.DOMove (InitialCameraPosition.position, 2.0f, false);
		ticketCam.transform.DORotate (InitialCameraPosition.eulerAngles, 2.0f, RotateMode.Fast);

		OneTimeAnimationBool = false;


		star_img.SetActive (false);
		square_img.SetActive (false);
		traingle_img.SetActive (false);
		hexagone_img.SetActive (false);
		CheckerController.SetBool ("ReturnTicket", false);
		CheckerController.SetBool ("TicketONTable", false);
		CheckerController.Play ("Idle");

		ActiveGrandFather = false;
		yield return new WaitForSeconds (2.5f);

		for (int i = 0; i < stampSript.Length; i++) {
			stampSript [i].enabled = true;
			stampSript [i].gameObject.GetComponent<Collider> ().enabled = true;
		}

		// Same next-passenger or finish branch as in BackToQueueFather.
		if (Genreral_INDEX < 3) {
			string s = (SortedCharacters [Genreral_INDEX].name);
			Invoke ("Action_" + s, 0.1f);
		}else{
			FullScreenParticle.Play ();
			SoundManager._Instance.PlayExtraForceWithoutForce(SoundManager._Instance.FullScreenParticleSound);
			if (PlayerPrefs.HasKey ("LevelButtonMaterialNumber")) {
				int temp = PlayerPrefs.GetInt ("LevelButtonMaterialNumber");
				if (temp <= AirportUI.Instance.LevelNumberManager) {
					PlayerPrefs.SetInt ("LevelButtonMaterialNumber", AirportUI.Instance.LevelNumberManager);
					PlayerPrefs.Save ();
				}
			} else {
				PlayerPrefs.SetInt ("LevelButtonMaterialNumber", 3);
				PlayerPrefs.Save ();
			}

			yield return new WaitForSeconds (4.0f);

			StartCoroutine (AirportUI.Instance.Load_Level ("screen"));
		}


		GrandFatherNavmeshAgent.enabled = false;
	}
		
}
