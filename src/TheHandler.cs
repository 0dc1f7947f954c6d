/*
 * Coordinates a level made of four tasks: sweeping oil, pumping a tyre, tightening bolts and
 * filling fuel. The Action_ methods answer the "Action_" + object name messages that the button
 * scripts send. Each one turns off input and its button, then runs a coroutine that moves or fades
 * the camera and enables that task's objects. Completion is recorded in four public flags, set
 * here or by OilSpillRemover and PowerDriver. Update watches them and returns to the level
 * selection screen once all are true. PRIDALIN.InputX.enabled is the shared gate, off during each
 * transition and back on at its end.
 */
using System;
using UnityEngine;
using System.Collections;
using DG.Tweening;
using PRIDALIN;

public class TheHandler : MonoBehaviour
{
	public DragBroom BroomDragging;
	public DragPowerDriver PowerDriverDragging;
	public OilSpillRemover OilSpillRemover;
	public PowerDriver PowerDriver;
	public Material TransitionQuadMat;
	public Material Oil_Mat;
	public GameObject PowerDriverObj;
	public GameObject CharacterAirPump;
	public GameObject AirPump;
	public GameObject BroomStick;
	public Transform camSidePosition;
	public Transform camTyrePosition;
	public Transform camPetrolPosition;
	public Transform camAirPumpPosition;
	public Animator PertolPumpAnimator;
	public Animator CharacterAnimator;
	public Animator PumpAnimator;
	public SkinnedMeshRenderer InFlatableTyre;
	public bool AirPumpbool;
	public Camera MainCam;
	public GameObject Sweeper_indication;
	public ParticleSystem TapParticle;
	public GameObject TapParticleObj;
	public GameObject PowerDriveIndicator;
	public ParticleSystem PetrolSplash;
	public GameObject AirPump_Indicator;
	public ParticleSystem ToolCompletionParticle;
	public Collider PetrolPumpBtn;
	public ParticleSystem FullScreenParticle;
	public bool SweepingComplete;
	public bool AirPumpComplete;
	public bool PetrolFillingComplete;
	public bool NutJobComplete;
	public GameObject OilSpillerButton;
	public GameObject PetrolPumpButton;
	public GameObject BoltDriverButton;
	public GameObject AirPumpButton;
	public Collider Pumper;
	bool IsActive;
	public AudioClip Fx_airPump;
	public AudioClip Fx_PetrolFill;
	public AudioClip Vocal_BeforTakeOFFCheckThePlane;
	public AudioClip vocal_TightTheNutBoltsOfTire;
	public AudioClip vocal_CleanTheFloor;
	public AudioClip vocal_ItsTimeToFillTheFuel;
	public AudioClip vocal_TapOfTheCharacter;
	public AudioClip vocal_veryGood;
	public AudioClip Fx_FullScreenParticle;
	public AudioClip[] Fx_smallParticle;

	// Use this for initialization
	IEnumerator Start ()
	{
		// Both materials are changed at runtime during the level, so they are reset here: oil
		// fully opaque, the transition quad fully transparent black.
		Oil_Mat.color = new Color (1, 1, 1, 1);
		TransitionQuadMat.color = new Color (0, 0, 0, 0);
		Sweeper_indication.SetActive (false);
		PowerDriveIndicator.SetActive (false);
		PetrolPumpBtn.enabled = false;
		yield return new WaitForSeconds (1);
		SoundManager._Instance.PlayVocalForceWithoutForce (Vocal_BeforTakeOFFCheckThePlane);
		yield return new WaitForSeconds (2);
		MainCam.transform.DOMove (camSidePosition.position, 3, false);
		MainCam.transform.DORotate (camSidePosition.eulerAngles, 3, RotateMode.Fast);
		// LevelNumber is raised to at least 6 and never lowered. For example, a stored 3 becomes
		// 6, a stored 8 stays 8, and a missing key is written as 6.
		if (PlayerPrefs.HasKey ("LevelNumber")) {
			int temp = PlayerPrefs.GetInt ("LevelNumber");
			if (temp <= 6) {
				PlayerPrefs.SetInt ("LevelNumber", 6);
				PlayerPrefs.Save ();
			} else {
				PlayerPrefs.SetInt ("LevelNumber", temp);
				PlayerPrefs.Save ();
			}
		} else {
			PlayerPrefs.SetInt ("LevelNumber", 6);
			PlayerPrefs.Save ();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The tyre counts as pumped when its first blend-shape weight is exactly 0. AirPumpbool
		// makes this branch run only once.
		if (InFlatableTyre.GetBlendShapeWeight (0).Equals (0.0f) && !AirPumpbool) {
			AirPumpbool = true;
			CharacterAnimator.enabled = false;
			PumpAnimator.enabled = false;
			AirPumpButton.GetComponent<Renderer> ().material.color = new Color (1, 1, 1, 0.5f);
			StartCoroutine (CamRepositionAirPump ());
		}
		if ((AirPumpComplete && NutJobComplete && PetrolFillingComplete && SweepingComplete)) {
			// Clearing NutJobComplete stops the four-flag check from passing on the next frame, so
			// the return coroutine starts only once.
			NutJobComplete = false;
			StartCoroutine (BackToTheLevelSelectionScreen ());
		}
	}

	IEnumerator BackToTheLevelSelectionScreen ()
	{
		AirportUI.Instance.SettingParent.SetActive (false);
		FullScreenParticle.Play ();
		SoundManager._Instance.PlayExtraForceWithoutForce (Fx_FullScreenParticle);
		yield return new WaitForSeconds (4);
		// LevelButtonMaterialNumber is raised to AirportUI.Instance.LevelNumberManager when the
		// stored value is not larger, and a missing key is set to 6.
		if (PlayerPrefs.HasKey ("LevelButtonMaterialNumber")) {
			int temp = PlayerPrefs.GetInt ("LevelButtonMaterialNumber");
			if (temp <= AirportUI.Instance.LevelNumberManager) {
				PlayerPrefs.SetInt ("LevelButtonMaterialNumber", AirportUI.Instance.LevelNumberManager);
				PlayerPrefs.Save ();
			}
		} else {
			PlayerPrefs.SetInt ("LevelButtonMaterialNumber", 6);
			PlayerPrefs.Save ();
		}
		// Load_Level is AirportUI's coroutine, but it is started on this object, so it runs only
		// while this object is active.
		StartCoroutine (AirportUI.Instance.Load_Level ("screen"));
	}

	IEnumerator CamRepositionAirPump ()
	{
		PRIDALIN.InputX.enabled = false;
		ToolCompletionParticle.Play ();
		SoundManager._Instance.PlayingFxSoundsWithForce (vocal_veryGood);
		SoundManager._Instance.PlayExtraForceWithoutForce (Fx_smallParticle [UnityEngine.Random.Range (0, 2)]);
		yield return new WaitForSeconds (3);
		// The camera snaps to the side view and the pump character and pump are hidden while the
		// screen is fully black. AirPumpComplete is set only after the 2 s fade back in.
		TransitionQuadMat.DOFade (1, 2);
		AirportUI.Instance.SettingParent.SetActive (false);
		yield return new WaitForSeconds (2);
		MainCam.transform.position = camSidePosition.position;
		MainCam.transform.eulerAngles = camSidePosition.eulerAngles;
		CharacterAirPump.SetActive (false);
		AirPump.SetActive (false);
		TransitionQuadMat.DOFade (0, 2);
		yield return new WaitForSeconds (2);
		AirportUI.Instance.SettingParent.SetActive (true);
		PRIDALIN.InputX.enabled = true;
		AirPumpComplete = true;
		// Turning off Pumper's collider stops it receiving further clicks once the task is done.
		Pumper.enabled = false;
	}

	void Action_OilSpiller ()
	{
		PRIDALIN.InputX.enabled = false;
		SoundManager._Instance.Button_AudioSource.Play ();
		// The camera pitch is set to 10 degrees while yaw and roll match the side view.
		// OilSpillRemover rotates the pitch back to 0 when sweeping finishes.
		MainCam.transform.localEulerAngles = new Vector3 (10, camSidePosition.localEulerAngles.y, camSidePosition.localEulerAngles.z);
		OilSpillerButton.GetComponent<Collider> ().enabled = false;
		Sweeper_indication.SetActive (true);
		OilSpillRemover.enabled = true;
		BroomDragging.enabled = true;
		BroomStick.GetComponent<Collider> ().enabled = true;
		SoundManager._Instance.PlayVocalForceWithoutForce (vocal_CleanTheFloor);
		// Unlike the other tasks, input here comes back on a fixed 3 s timer rather than at the
		// end of a camera move.
		StartCoroutine (InputEnabled ());
	}

	IEnumerator InputEnabled ()
	{
		yield return new WaitForSeconds (3f);
		PRIDALIN.InputX.enabled = true;
	}

	void Action_AirPump ()
	{
		PRIDALIN.InputX.enabled = false;
		SoundManager._Instance.Button_AudioSource.Play ();
		AirPumpButton.GetComponent<Collider> ().enabled = false;
		Pumper.enabled = true;
		StartCoroutine (AirPumpRoutine ());
	}

	IEnumerator AirPumpRoutine ()
	{
		// Each camera jump is hidden by a 2 s fade of the quad to black, the jump itself, then a 2
		// s fade back. The settings UI is hidden for those 4 s.
		TransitionQuadMat.DOFade (1, 2);
		AirportUI.Instance.SettingParent.SetActive (false);
		yield return new WaitForSeconds (2);
		MainCam.transform.position = camAirPumpPosition.position;
		MainCam.transform.eulerAngles = camAirPumpPosition.eulerAngles;
		CharacterAirPump.SetActive (true);
		AirPump.SetActive (true);
		TransitionQuadMat.DOFade (0, 2);
		yield return new WaitForSeconds (2);
		AirportUI.Instance.SettingParent.SetActive (true);
		AirPump_Indicator.SetActive (true);
		// The shared tap-hint particle is placed at a fixed local position for this view.
		// PetrolRoutine moves the same object to another spot.
		TapParticleObj.transform.localPosition = new Vector3 (10f, 6.25f, -25.5f);
		TapParticleObj.SetActive (true);
		TapParticle.Play ();
		SoundManager._Instance.PlayVocalForceWithoutForce (vocal_TapOfTheCharacter);
	}

	void Action_Pumper ()
	{
		// IsActive ignores taps during the 0.75 s pump sequence (0.25 s wait plus 0.5 s), and
		// input stays off for the same time.
		if (IsActive == false) {
			PRIDALIN.InputX.enabled = false;
			IsActive = true;
			AirPump_Indicator.SetActive (false);
			TapParticle.Stop ();
			TapParticleObj.SetActive (false);
			StartCoroutine (PumperAnimation ());
		}
	}

	IEnumerator PumperAnimation ()
	{
		yield return new WaitForSeconds (0.25f);
		CharacterAnimator.CrossFade ("Air Fill", 0.2f);
		PumpAnimator.CrossFade ("AirPump_Anime", 0.2f);
		SoundManager._Instance.PlayingFxSoundsWithoutForce (Fx_airPump);
		yield return new WaitForSeconds (0.5f);
		IsActive = false;
		PRIDALIN.InputX.enabled = true;
	}

	void Action_BoltDriver ()
	{
		PRIDALIN.InputX.enabled = false;
		SoundManager._Instance.Button_AudioSource.Play ();
		BoltDriverButton.GetComponent<Collider> ().enabled = false;
		MainCam.transform.DOMove (camTyrePosition.position, 2, false);
		StartCoroutine (BoltRoutine ());
	}

	IEnumerator BoltRoutine ()
	{
		// Waits 2.5 s, half a second past the 2 s camera move, before showing the driver and
		// giving input back.
		yield return new WaitForSeconds (2.5f);
		PowerDriveIndicator.SetActive (true);
		PowerDriverObj.SetActive (true);
		PowerDriver.enabled = true;
		PowerDriverDragging.enabled = true;
		SoundManager._Instance.PlayVocalForceWithoutForce (vocal_TightTheNutBoltsOfTire);

		PRIDALIN.InputX.enabled = true;
	}

	void Action_PetrolPump ()
	{
		SoundManager._Instance.Button_AudioSource.Play ();
		PRIDALIN.InputX.enabled = false;
		PetrolPumpButton.GetComponent<Collider> ().enabled = false;
		StartCoroutine (PetrolRoutine ());
	}

	IEnumerator PetrolRoutine ()
	{
		PRIDALIN.InputX.enabled = false;
		AirportUI.Instance.SettingParent.SetActive (false);
		TransitionQuadMat.DOFade (1, 2);
		yield return new WaitForSeconds (2);
		MainCam.transform.position = camPetrolPosition.position;
		MainCam.transform.eulerAngles = camPetrolPosition.eulerAngles;
		TransitionQuadMat.DOFade (0, 2);
		TapParticleObj.transform.localPosition = new Vector3 (16.5f, 15, 60);
		TapParticleObj.SetActive (true);
		TapParticle.Play ();
		yield return new WaitForSeconds (2);
		AirportUI.Instance.SettingParent.SetActive (true);
		// PetrolPumpBtn was disabled in Start and stays off until the camera is at the petrol
		// view.
		PetrolPumpBtn.enabled = true;
		SoundManager._Instance.PlayVocalForceWithoutForce (vocal_ItsTimeToFillTheFuel);
		PRIDALIN.InputX.enabled = true;
	}

	void Action_PetrolAnimation ()
	{
		SoundManager._Instance.Button_AudioSource.Play ();
		PRIDALIN.InputX.enabled = false;
		PetrolPumpBtn.enabled = false;
		StartCoroutine (PetrolRoutineAfterAnimation ());
	}

	IEnumerator PetrolRoutineAfterAnimation ()
	{
		TapParticle.Stop ();
		TapParticleObj.SetActive (false);
		PRIDALIN.InputX.enabled = false;
		PertolPumpAnimator.enabled = true;
		yield return new WaitForSeconds (2);
		SoundManager._Instance.PlayingFxSoundsWithoutForce (Fx_PetrolFill);
		yield return new WaitForSeconds (4);
		// A speed of -1 replays the "fuel pipe" state in reverse.
		PertolPumpAnimator.speed = -1;
		PertolPumpAnimator.Play ("fuel pipe");
		yield return new WaitForSeconds (4.75f);
		PetrolSplash.Play ();
		ToolCompletionParticle.Play ();
		SoundManager._Instance.PlayingFxSoundsWithoutForce (vocal_veryGood);
		SoundManager._Instance.PlayExtraForceWithoutForce (Fx_smallParticle [UnityEngine.Random.Range (0, 2)]);
		PetrolPumpButton.GetComponent<Renderer> ().material.color = new Color (1, 1, 1, 0.5f);
		// From the tap to this point input is off for 10.75 s (2 + 4 + 4.75). The fade sequence
		// adds 7 s more before PetrolFillingComplete is set and input returns.
		yield return new WaitForSeconds (3f);
		TransitionQuadMat.DOFade (1, 2);
		AirportUI.Instance.SettingParent.SetActive (false);
		yield return new WaitForSeconds (2);
		MainCam.transform.position = camSidePosition.position;
		MainCam.transform.eulerAngles = camSidePosition.eulerAngles;
		TransitionQuadMat.DOFade (0, 2);
		yield return new WaitForSeconds (2);
		AirportUI.Instance.SettingParent.SetActive (true);
		PetrolSplash.Stop ();
		PetrolFillingComplete = true;
		PRIDALIN.InputX.enabled = true;
	}
}
