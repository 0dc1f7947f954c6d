/*
 * Plays the taxi arrival scene. The taxi pulls in, the player taps the door, and then the father
 * and mother each walk to the guard and hand over their ID. The scene ends with a full-screen
 * particle burst, a saved progress value and a scene load. Start plays the intro and enables
 * input, and Action_DoorOpen starts both walking coroutines in the same frame. The coroutines are
 * timed by fixed waits plus travel times estimated from NavMesh speed.
 */
using System.Collections;

using UnityEngine;

using DG.Tweening;

using PRIDALIN;

public class CarAnimation : MonoBehaviour
{
	public Transform Taxi;

	public Transform taxi_back_left_door;

	public Transform taxi_back_right_door;

	public GameObject char_father;

	public GameObject char_mother;

	public GameObject Father_luggage;

	public GameObject Mother_luggage;

	public Animator father_controller;

	public Animator mother_controller;

	public Animator police_controller;

	public Transform DestinationPoint_1;

	public Transform DestinationPoint_2;

	public Transform DestinationPoint_3;

	public NavMeshAgent _charFatherNavmesh;

	public NavMeshAgent _charMotherNavmesh;

	public Transform FatherBagParent;

	public Vector3 _eulerBag;

	public Vector3 _positionBag;

	public Transform CameraDestination;

	public Camera MainCam;

	private bool shouldCameraLerp;

	public ParticleSystem DoorTapParticle;

	private Vector3 initial_pos_taxi;

	public GameObject IndicatorHand;

	public GameObject FullScreen_ParticleObj;

	public ParticleSystem FullScreen_Particle;

	public GameObject IDFather;

	private bool DOorOnce;

	public Transform tyre_front;

	public Transform tyre_back;

	private bool tyreMoving;

	public AudioClip Car_Stop;

	public AudioClip Car_Go;

	public AudioClip CarDoorOpen;

	public AudioClip CarDoorClose;

	public AudioClip DragBag;

	public AudioClip KeepBag;

	public AudioClip vocal_openTheDoor;

	public AudioClip vocal_ShowYourIDProofToSecurityGuard;

	public AudioClip vocal_ToEnterAirportWeNeedToCheckIN;

	public AudioClip[] small_particle;

	public AudioClip full_screenParticle;

	private void Awake()
	{
		DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
		
		// A missing LevelNumber or a stored value of 1 or less becomes 1, and a larger value is
		// written back unchanged.
		if (PlayerPrefs.HasKey("LevelNumber"))
		{
			int temp = PlayerPrefs.GetInt("LevelNumber");
			if (temp <= 1)
			{
				PlayerPrefs.SetInt("LevelNumber", 1);
				PlayerPrefs.Save();
			}
			else if (temp > 1)
			{
				PlayerPrefs.SetInt("LevelNumber", temp);
				PlayerPrefs.Save();
			}
		}
		else
		{
			PlayerPrefs.SetInt("LevelNumber", 1);
			PlayerPrefs.Save();
		}
	}

	private void Action_Home()
	{
	}

	private IEnumerator Start()
	{
		IndicatorHand.SetActive(false);
		FullScreen_ParticleObj.SetActive(false);
		PRIDALIN.InputX.enabled = false;
		initial_pos_taxi = Taxi.localPosition;
		// Saves the bag's local pose while it is still parented, so the father's coroutine can put
		// it back after unparenting it.
		_eulerBag = Father_luggage.transform.localEulerAngles;
		_positionBag = Father_luggage.transform.localPosition;
		
		yield return new WaitForSeconds(0.5f);
		SoundManager._Instance.Fx_AudioSource.clip = Car_Stop;
		SoundManager._Instance.Fx_AudioSource.Play();
		Animation2D.DoAnimate(Taxi, new Vector3(-0.02f, 0f, 0.726f), Animation2D.AnimationMode.LocalPosition, false, 0f, new PRIDALINAnimationCurve(), 2f, Vector3.one);
		yield return new WaitForSeconds(2f);
		SoundManager._Instance.Fx_AudioSource.Stop();
		SoundManager._Instance.PlayVocalForceWithoutForce(vocal_openTheDoor);
		IndicatorHand.SetActive(true);
		tyreMoving = true;
		PRIDALIN.InputX.enabled = true;
	}

	/// <summary>
	/// DOorOnce lets this run at most once. The integer Random.Range(0, 2) returns 0 or 1, so
	/// small_particle needs at least two clips.
	/// </summary>
	private void Action_DoorOpen()
	{
		if (!DOorOnce)
		{
			DOorOnce = true;
			DoorTapParticle.Play();
			SoundManager._Instance.PlayingFxSoundsWithoutForce(small_particle[Random.Range(0, 2)]);
			IndicatorHand.SetActive(false);
			// The mother's coroutine starts moving her about 15 seconds after the tap, while the
			// father starts moving at about 7.4 seconds.
			StartCoroutine(Father_walkingAnimation());
			StartCoroutine(Mother_walkingAnimation());
		}
	}

	private IEnumerator Father_walkingAnimation()
	{

		yield return new WaitForSeconds(2f);
		taxi_back_left_door.DOLocalRotate(new Vector3(0f, 90f, 0f), 1f);
		taxi_back_right_door.DOLocalRotate(new Vector3(0f, -90f, 0f), 1f);
		SoundManager._Instance.Fx_AudioSource.clip = CarDoorOpen;
		SoundManager._Instance.Fx_AudioSource.Play();
		yield return new WaitForSeconds(0.4f);
		char_father.SetActive(true);
		char_mother.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		// The doors were tweened open over 1 second; 1.9 seconds later they are snapped shut by
		// zeroing their angles.
		taxi_back_left_door.localEulerAngles = Vector3.zero;
		taxi_back_right_door.localEulerAngles = Vector3.zero;
		SoundManager._Instance.Fx_AudioSource.clip = CarDoorClose;
		SoundManager._Instance.Fx_AudioSource.Play();
		yield return new WaitForSeconds(0.5f);
		Father_luggage.SetActive(true);
		Mother_luggage.SetActive(true);
		father_controller.SetInteger("IdleLuggage", 1);
		mother_controller.SetInteger("IdleLuggage", 1);
		IDFather.SetActive(false);
		SoundManager._Instance.Fx_AudioSource.clip = DragBag;
		SoundManager._Instance.Fx_AudioSource.Play();
		tyreMoving = false;
		// Update spins the tyres only while tyreMoving is false, which covers this drive-off.
		Animation2D.DoAnimate(Taxi, new Vector3(-0.744f, 0f, 0.73f), Animation2D.AnimationMode.LocalPosition, false, 0f, new PRIDALINAnimationCurve(), 2f, Vector3.one);
		SoundManager._Instance.Fx_AudioSource.clip = Car_Go;
		SoundManager._Instance.Fx_AudioSource.Play();
		yield return new WaitForSeconds(1f);
		SoundManager._Instance.PlayVocalForceWithoutForce(vocal_ToEnterAirportWeNeedToCheckIN);
		tyreMoving = true;
		// Travel time is straight-line distance divided by agent speed. For example, 1.5 units at
		// speed 0.5 gives 3 seconds, so the wait below is 3.5 seconds. The distance is measured
		// before the agent has a destination.
		float time = Vector3.Distance(char_father.transform.position, DestinationPoint_1.position) / _charFatherNavmesh.speed;
		father_controller.SetBool("IsIdle", false);
		father_controller.SetBool("IsWalk", true);
		yield return new WaitForSeconds(2f);
		// The walk animation has already played for 2 seconds before the agent starts moving.
		_charFatherNavmesh.SetDestination(DestinationPoint_1.position);
		Animation2D.DoAnimate(MainCam.transform, CameraDestination.localPosition, Animation2D.AnimationMode.LocalPosition, false, 0f, new PRIDALINAnimationCurve(), 3f, Vector3.one);
		Animation2D.DoAnimate(MainCam.transform, CameraDestination.localEulerAngles, Animation2D.AnimationMode.LocalEulerAngles, false, 1f, new PRIDALINAnimationCurve(), 2f, Vector3.one);
		Animation2D.DoAnimate(MainCam.transform, new Vector3(-0.454f, 0.166f, 0.405f), Animation2D.AnimationMode.LocalPosition, false, 3.1f, new PRIDALINAnimationCurve(), 2f, Vector3.one);
		yield return new WaitForSeconds(time + 0.5f);
		shouldCameraLerp = true;
		Animation2D.DoAnimate(char_father.transform, new Vector3(0f, -180f, 0f), Animation2D.AnimationMode.LocalEulerAngles, false, 0f, new PRIDALINAnimationCurve(), 0.5f, Vector3.one);
		SoundManager._Instance.PlayVocalForceWithoutForce(vocal_ShowYourIDProofToSecurityGuard);
		yield return new WaitForSeconds(0.5f);
		father_controller.SetBool("IsWalk", false);
		father_controller.SetBool("IsIdle", true);
		yield return new WaitForSeconds(0.36f);
		// Once unparented, the bag stays where it is in the world, and zeroing its local angles
		// sets it level in world space.
		Father_luggage.transform.parent = null;
		Father_luggage.transform.localEulerAngles = Vector3.zero;
		IDFather.SetActive(true);
		SoundManager._Instance.Fx_AudioSource.clip = KeepBag;
		SoundManager._Instance.Fx_AudioSource.Play();
		yield return new WaitForSeconds(1f);
		father_controller.Play("GiveIDToPolice");
		police_controller.Play("Police_TicketCheck");
		yield return new WaitForSeconds(7.1f);
		float time1 = Vector3.Distance(char_father.transform.position, DestinationPoint_2.position) / _charFatherNavmesh.speed;
		// Restores the pose saved in Start under FatherBagParent for the second walk.
		Father_luggage.transform.parent = FatherBagParent;
		Father_luggage.transform.localEulerAngles = _eulerBag;
		Father_luggage.transform.localPosition = _positionBag;
		IDFather.SetActive(false);
		father_controller.SetBool("IsIdle", false);
		father_controller.SetBool("IsWalk", true);
		yield return new WaitForSeconds(2f);
		_charFatherNavmesh.SetDestination(DestinationPoint_2.position);
		yield return new WaitForSeconds(time1);
		father_controller.Play("Idle_with_luggage");
		father_controller.SetBool("IsWalk", false);
		father_controller.SetBool("IsIdle", true);
		yield return new WaitForSeconds(0.5f);
	}

	private IEnumerator Mother_walkingAnimation()
	{
		// Together with the 1-second and 2-second waits below, this delays her walk by 15 seconds.
		yield return new WaitForSeconds( 12f );
		float time1 = Vector3.Distance(char_mother.transform.position, DestinationPoint_3.position) / _charMotherNavmesh.speed;
		yield return new WaitForSeconds( 1f );
		mother_controller.SetBool("IsIdle", false);
		mother_controller.SetBool("IsWalk", true);
		yield return new WaitForSeconds( 2f );
		_charMotherNavmesh.SetDestination( DestinationPoint_3.position );
		yield return new WaitForSeconds( time1);
		Animation2D.DoAnimate(char_mother.transform, new Vector3(0f, -180f, 0f), Animation2D.AnimationMode.LocalEulerAngles, false, 0f, new PRIDALINAnimationCurve(), 0.5f, Vector3.one);
		mother_controller.SetBool("IsWalk", false);
		mother_controller.SetBool("IsIdle", true);
		yield return new WaitForSeconds( 7f );
		float time2 = Vector3.Distance(char_mother.transform.position, DestinationPoint_1.position) / _charMotherNavmesh.speed;
		mother_controller.SetBool("IsWalk", true);
		mother_controller.SetBool("IsIdle", false);
		yield return new WaitForSeconds( 1.4f );
		// DestinationPoint_1 is where the father stood for his check. The police animator is put
		// back to idle so its ticket check can play again 0.75 seconds after her estimated
		// arrival.
		_charMotherNavmesh.SetDestination( DestinationPoint_1.position );
		police_controller.Play("Police_Idle");
		yield return new WaitForSeconds( time2 + 0.75f);
		police_controller.Play("Police_TicketCheck");
		mother_controller.Play("GiveIDToPolice");
		yield return new WaitForSeconds( 7.1f );
		mother_controller.SetBool("IsIdle", true);
		mother_controller.SetBool("IsWalk", false);
		FullScreen_ParticleObj.SetActive(true);
		AirportUI.Instance.SettingParent.SetActive(false);
		FullScreen_Particle.Play();
		SoundManager._Instance.PlayExtraForceWithoutForce(SoundManager._Instance.FullScreenParticleSound);
		yield return new WaitForSeconds( 4f );
		// The stored value only rises: 2 with LevelNumberManager 3 becomes 3, and 5 stays 5. A
		// missing key is set to 1.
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
			PlayerPrefs.SetInt("LevelButtonMaterialNumber", 1);
			PlayerPrefs.Save();
		}
		StartCoroutine(AirportUI.Instance.Load_Level("screen"));
	}

	/// <summary>
	/// Moves t along a path made of two curves, x and z against normalised time, while keeping its
	/// height. Time grows by deltaTime × _speed, so _speed 0.5 gives about 2 seconds. LookAt runs
	/// before the move so t faces its next point.
	/// </summary>
	private IEnumerator CharacterMove(Transform t, AnimationCurve ACX, AnimationCurve ACZ, float _speed)
	{
		
		float time = 0f;
		while (time <= 1f)
		{
			time += Time.deltaTime * _speed;
			Vector3 pos = new Vector3(ACX.Evaluate(time), t.position.y, ACZ.Evaluate(time));
			t.LookAt(pos);
			t.position = pos;
			yield return 0;
		}
	}

	private void Update()
	{
		// The spin is 20 degrees per frame, so its speed depends on the frame rate.
		if (!tyreMoving)
		{
			tyre_back.Rotate(20f, 0f, 0f);
			tyre_front.Rotate(20f, 0f, 0f);
		}
	}
}
