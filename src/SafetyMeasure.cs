/*
 * Runs a scene with two demos, one for the oxygen mask and one for the life jacket, each started
 * by its Action_Demo method, after which the player drags the mask or the jacket. Start moves the
 * camera, hides the indicators, makes Transition_Mat transparent and raises the saved LevelNumber
 * to at least 10. Each frame Update measures the dragged mask and jacket against their targets and
 * starts the matching wear coroutine once. Each coroutine ends by setting its completed flag; when
 * both are set, Update plays the full-screen effect, updates LevelButtonMaterialNumber and returns
 * to the "screen" scene through AirportUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;


public class SafetyMeasure : MonoBehaviour {

	public DragOxygenMask Dragging;
	public Camera MainCam;

	public Transform Initial_CamPos, Final_CamPos;

	public Transform DestinationPositionAirHostess; 
	public Vector3 InitialAirHostessPosition;
	public Transform AirHostessCharacter;
	public  NavMeshAgent AirhostessNavMeshAgent;
	public Animator AirhostessAnimator;
	public Transform FatherCharacterOBJ;
	public Animator FatherAnimator;


	//Variables for the animation of Oxygen Mask
	public GameObject maskedTarget;
	public Animator OxygenMaskAnimator;


	//Variables for the animation of LifeJacket
	public GameObject LifeJacket;
	public Animator LifeJacketAnimator;

	//For Father
	public GameObject fathermaskedTarget;
	public Animator FatherOxygenMaskAnimator;

	public GameObject CharacterLifeJacket_Unwrap;
	public GameObject WearableJacketFather;
	public Animator WearableJacketAnimator;
	
	public GameObject DragParentFatherMask;
	public Transform mustache;
	public Transform Belt;
	public Transform childRotate;
	public GameObject O2_maskIndicator;
	public GameObject LifeJacket_indicator;
	public Material Transition_Mat;


	public GameObject MaskButton;
	public GameObject JacketButton;

	/// <summary>
	/// Each is set at the end of its wear coroutine; Update acts once both are true.
	/// </summary>
	bool MaskMissionCompleted;
	bool JacketMissionCompleted;

	public ParticleSystem FullScreenParticle;
	public ParticleSystem MissionEndParticle;

	/// <summary>
	/// Guards so each wear coroutine starts only once; they also stop the distance updates for that
	/// item.
	/// </summary>
	bool Once_anime;
	bool Once_Anime_jacket;

	float dist;
	float dist_jacket;


	/// <summary>
	/// Recorded before the father's mask first moves; Action_DemoOfTheOxygenMask restores them when
	/// the demo is replayed. Public, so values set in the Inspector also count.
	/// </summary>
	public Vector3 initialRotationFatherMask;
	public Vector3 initialPositionFatherMask;


	public AudioClip Fx_OxygenMask;
	public AudioClip Fx_LifeJacket;

	public AudioClip vocal_WearTheLifeJacket;
	public AudioClip vocal_WearTheOxygenMask;
	public AudioClip vocal_FollowTheInstructions;
	public AudioClip vocal_NowAirHostessTeachYouHowToWearALifeJacket;

	public AudioClip Fx_FullScreenParticleSound;
	public AudioClip[] Fx_SmallScreenParticleSound;



	




		// Use this for initialization
		IEnumerator Start ()
		{
			// The father's mask cannot be dragged until DemoOfMaskRoutine enables it.
			DragParentFatherMask.SetActive (false);
			FatherOxygenMaskAnimator.enabled = true;
			yield return new WaitForSeconds (1f);
			//DOTweening the Camera
			MainCam.transform.DOMove (Final_CamPos.position, 1.75f); 

			//Initial position of the AirHostess
			InitialAirHostessPosition = AirHostessCharacter.position;

			O2_maskIndicator.SetActive (false);
			LifeJacket_indicator.SetActive (false);
			// Fully transparent black; the demo routines fade it to opaque and back to cover the
			// walk.
			Transition_Mat.color = new Color (0f, 0f, 0f, 0f);


			MaskButton.SetActive (true);
			JacketButton.SetActive (true);

			// Raises the stored LevelNumber to at least 10: a missing key or 7 becomes 10, while
			// 12 is written back as 12.
			if (PlayerPrefs.HasKey ("LevelNumber")) {
				int temp = PlayerPrefs.GetInt ("LevelNumber");
				if (temp <= 10) {
					PlayerPrefs.SetInt ("LevelNumber", 10);
					PlayerPrefs.Save ();
				} else {
					PlayerPrefs.SetInt ("LevelNumber", temp);
					PlayerPrefs.Save ();

				}
			} else {
				PlayerPrefs.SetInt ("LevelNumber", 10);
				PlayerPrefs.Save ();
			}
	}

	void Update(){
		// The mask distance updates only while the drag parent is active. dist starts at 0, so the
		// > 5.75 test below cannot fire before the first measurement.
		if (!Once_anime) {
			if (DragParentFatherMask.activeInHierarchy)
				dist = Vector3.Distance (DragParentFatherMask.transform.position, mustache.position);
		}

		if (!Once_Anime_jacket) {
			dist_jacket = Vector3.Distance (CharacterLifeJacket_Unwrap.transform.position, Belt.position);
		}

		// The mask is worn when its drag parent is more than 5.75 units from the mustache; the
		// jacket when it is within 0.72 of the belt.
		if (dist > 5.75f && !Once_anime) {
			if (DragParentFatherMask.activeInHierarchy) {
				Once_anime = true;
				StartCoroutine (animatingOxygenMask ());
			}
		}

		if (dist_jacket < 0.72f && !Once_Anime_jacket) {
			Once_Anime_jacket = true;
			StartCoroutine (animatingTheFatherJacket ());
		}

		// Clearing JacketMissionCompleted makes this block run once, even though
		// MaskMissionCompleted stays true.
		if (MaskMissionCompleted && JacketMissionCompleted) {
			JacketMissionCompleted = false;
			FullScreenParticle.Play ();
			SoundManager._Instance.PlayingFxSoundsWithoutForce (Fx_FullScreenParticleSound);

			//Check if button material should be changed
			if (PlayerPrefs.HasKey ("LevelButtonMaterialNumber")) {
				int Tempstoreval = PlayerPrefs.GetInt ("LevelButtonMaterialNumber");
				if (Tempstoreval <= AirportUI.Instance.LevelNumberManager) {
					PlayerPrefs.SetInt ("LevelButtonMaterialNumber", AirportUI.Instance.LevelNumberManager);
					PlayerPrefs.Save ();
				}
			} else {
				PlayerPrefs.SetInt ("LevelButtonMaterialNumber", 10);
				PlayerPrefs.Save ();
			}
			StartCoroutine (BackToLevelSelection ());
		}
	}

	/// <summary>
	/// Gives the full-screen particles 4 s, then stops them and starts AirportUI's load coroutine
	/// on this component.
	/// </summary>
	IEnumerator BackToLevelSelection(){
		yield return new WaitForSeconds (4f);
		FullScreenParticle.Stop();
		StartCoroutine (AirportUI.Instance.Load_Level ("screen"));
	}

	/// <summary>
	/// Detaches the mask from the drag parent and switches its animator off so the tweens are not
	/// overridden, then moves and rotates it to a fixed pose. Input returns after about 5.5 s, and
	/// the mission counts as done 7 s later.
	/// </summary>
	IEnumerator animatingOxygenMask(){

		//Stops Drag until the animation is complete.
		PRIDALIN.InputX.enabled = false;
		O2_maskIndicator.SetActive (false);
		yield return new WaitForEndOfFrame();
		DragParentFatherMask.GetComponent<Collider> ().enabled = false;
		Dragging.enabled = false;
		yield return new WaitForSeconds (0.5f);
		fathermaskedTarget.transform.parent = null;
		FatherOxygenMaskAnimator.enabled = false;
		fathermaskedTarget.transform.DOMove (new Vector3 (-3.6f, 0.32f, -17.2f), 1f);
		// Saved before the tween so a replayed demo can restore the rotation.
		initialRotationFatherMask = childRotate.localEulerAngles;
		childRotate.DOLocalRotate (new Vector3 (0f, 284.5399f, 270f), 1f);
	
		yield return new WaitForSeconds (1f);
		SoundManager._Instance.PlayingFxSoundsWithoutForce (Fx_OxygenMask);
		yield return new WaitForSeconds (4f);
		AirhostessAnimator.SetBool ("Wear mask", false);
		PRIDALIN.InputX.enabled = true;
		yield return new WaitForSeconds (3f);

		MissionEndParticle.Play ();
		// Random.Range with ints excludes the upper bound, so only entries 0 and 1 are used and
		// the array needs at least two.
		SoundManager._Instance.PlayingFxSoundsWithoutForce (Fx_SmallScreenParticleSound[UnityEngine.Random.Range (0, 2)]);
		yield return new WaitForSeconds (4f);
		MaskMissionCompleted = true;
		if (!JacketMissionCompleted) {
			JacketButton.SetActive (true);
		}
	}

	/// <summary>
	/// Hides the dragged jacket and shows the wearable one at the father's position with its
	/// animation. Input returns after 3.5 s, and the mission counts as done 7 s after that.
	/// </summary>
	IEnumerator animatingTheFatherJacket(){

		//Stops Drag until the animation is complete.
		PRIDALIN.InputX.enabled = false;

		LifeJacket_indicator.SetActive (false);
		yield return new WaitForEndOfFrame();
		CharacterLifeJacket_Unwrap.SetActive (false);
		WearableJacketFather.transform.position = FatherCharacterOBJ.transform.position;
		FatherAnimator.SetBool ("Wear jacket", true);
		yield return new  WaitForSeconds(0.5f);
		WearableJacketFather.SetActive (true);
		WearableJacketAnimator.Play ("WearingofJacket");
		SoundManager._Instance.PlayingFxSoundsWithoutForce (Fx_LifeJacket);
		yield return new WaitForSeconds (3f);
		FatherAnimator.SetBool ("Wear jacket", false);
		PRIDALIN.InputX.enabled = true;
		yield return new WaitForSeconds (3f);

		MissionEndParticle.Play ();
		SoundManager._Instance.PlayingFxSoundsWithoutForce (Fx_SmallScreenParticleSound[UnityEngine.Random.Range (0, 2)]);
		yield return new WaitForSeconds (4f);
		JacketMissionCompleted = true;
		if (!MaskMissionCompleted) {
			MaskButton.SetActive (true);
		}
		MaskButton.GetComponent<Collider> ().enabled = true;



	}


	/// <summary>
	/// Hides both buttons and, if the jacket demo has run, hides its pieces and puts the hostess
	/// back at her start, idle.
	/// </summary>
	void Action_DemoOfTheOxygenMask(){
		MaskButton.SetActive (false);
		JacketButton.SetActive (false);

		// if Demo of lifejacket already played
		if (WearableJacketFather.activeInHierarchy) {
			WearableJacketFather.SetActive (false);
			LifeJacket.SetActive (false);
			AirHostessCharacter.position = InitialAirHostessPosition;
			AirhostessAnimator.Play ("Idle");			
		}

		// initialPositionFatherMask stays zero until DemoOfMaskRoutine records it, so the pose
		// reset runs only when a recorded or Inspector x is positive.
		if (initialPositionFatherMask.x > 0) {
			fathermaskedTarget.transform.position = initialPositionFatherMask;
			childRotate.localEulerAngles = initialRotationFatherMask;
		}

		FatherOxygenMaskAnimator.enabled = true;
		StartCoroutine (DemoOfMaskRoutine ());
	}

	void Action_DemoOfTheLifeJacket(){
		JacketButton.SetActive (false);
		MaskButton.SetActive (false);
		// The mask drag parent is hidden and its collider disabled, so the mask cannot be worn
		// during the jacket demo.
		DragParentFatherMask.SetActive (false);
		DragParentFatherMask.GetComponent<Collider> ().enabled = false;

		// if Demo of MaskOxygen already played
		if(maskedTarget.activeInHierarchy){
			maskedTarget.SetActive (false);
			fathermaskedTarget.SetActive (false);
			AirHostessCharacter.position = InitialAirHostessPosition;
			AirhostessAnimator.Play ("Idle");
		}

		StartCoroutine (DemoOfLifeJacketRoutine ());
	}

	/// <summary>
	/// _time is the walk time at the agent's speed. Walking stops 3 + 1 + (_time - 4) = _time
	/// seconds after SetDestination. For example, 10 units at speed 2 gives 5 s, so the last wait
	/// is 1 s. With _time under 4 that wait is not positive and walking stops right after the fade.
	/// </summary>
	IEnumerator DemoOfMaskRoutine(){
		PRIDALIN.InputX.enabled = false;
		AirhostessAnimator.SetBool ("IsWalking", true);
		yield return new WaitForSeconds (0.5f);
		float _time =  Vector3.Distance (AirHostessCharacter.position, DestinationPositionAirHostess.position) / AirhostessNavMeshAgent.speed;

		AirhostessNavMeshAgent.SetDestination (DestinationPositionAirHostess.position);

		// Covers the screen for about 3 s while the hostess walks, then uncovers it over 1 s.
		Transition_Mat.DOFade (1f, 1f);
		yield return new WaitForSeconds (3f);
		Transition_Mat.DOFade (0f, 1f);
		yield return new WaitForSeconds (1f);
		SoundManager._Instance.PlayVocalForceWithoutForce (vocal_FollowTheInstructions);
		yield return new WaitForSeconds (_time-4f);
		AirhostessAnimator.SetBool ("IsWalking", false);
		yield return new WaitForSeconds (0.25f);
		AirhostessAnimator.SetBool ("Wear mask", true);
		yield return new WaitForSeconds (1.75f);
		maskedTarget.SetActive (true);
		OxygenMaskAnimator.Play ("oxygenmask_Airhostess");
		yield return new WaitForSeconds (5f);
		// Captures the mask position before its animation moves it, for Action_DemoOfTheOxygenMask
		// to restore.
		initialPositionFatherMask = fathermaskedTarget.transform.position;
		fathermaskedTarget.SetActive (true);
		FatherOxygenMaskAnimator.Play ("FatherOxygen_mask");
		yield return new WaitForSeconds (1.25f);
		// Parenting to the drag parent and stopping the animator lets the drag move the mask,
		// which Update then measures.
		fathermaskedTarget.transform.parent = DragParentFatherMask.transform;
		FatherOxygenMaskAnimator.enabled = false;
		O2_maskIndicator.SetActive (true);
		SoundManager._Instance.PlayVocalForceWithoutForce (vocal_WearTheOxygenMask);
		PRIDALIN.InputX.enabled = true;
		DragParentFatherMask.GetComponent<Collider> ().enabled = true;
		DragParentFatherMask.SetActive (true);
	
	}

	/// <summary>
	/// Same walk and fade timing as DemoOfMaskRoutine, but input stays on. The hostess then puts on
	/// LifeJacket, and the draggable jacket is moved into place with its indicator shown.
	/// </summary>
	IEnumerator DemoOfLifeJacketRoutine(){
		yield return new WaitForEndOfFrame();
		AirhostessAnimator.SetBool ("IsWalking", true);
		yield return new WaitForSeconds (.5f);
		float _time =  Vector3.Distance (AirHostessCharacter.position, DestinationPositionAirHostess.position) / AirhostessNavMeshAgent.speed;

		AirhostessNavMeshAgent.SetDestination (DestinationPositionAirHostess.position);

		Transition_Mat.DOFade (1f, 1f);
		yield return new WaitForSeconds (3f);
		Transition_Mat.DOFade (0f, 1f);
		yield return new WaitForSeconds (1f);
		SoundManager._Instance.PlayVocalForceWithoutForce (vocal_NowAirHostessTeachYouHowToWearALifeJacket);


		yield return new WaitForSeconds (_time-4f);
		AirhostessAnimator.SetBool ("IsWalking", false);
		yield return new WaitForSeconds (0.25f);
		LifeJacket.transform.DOMove (new Vector3 (1.65f, 0.42f, -4.63f), 1f);
		yield return new WaitForSeconds (2f);
		AirhostessAnimator.SetBool ("Wear Jacket", true);
		yield return new WaitForSeconds (1.075f);
		// Snaps the jacket onto the hostess just before its wearing animation plays.
		LifeJacket.transform.position = AirHostessCharacter.position;
		LifeJacketAnimator.Play ("Wearing the jacket");
		yield return new WaitForSeconds (5f);
		CharacterLifeJacket_Unwrap.transform.DOMove (new Vector3 (-0.913873f, 3.202267f, -18.46734f), 1f);


		yield return new WaitForSeconds (1f);
		LifeJacket_indicator.SetActive (true);
		SoundManager._Instance.PlayVocalForceWithoutForce (vocal_WearTheLifeJacket);
		

	}




}
