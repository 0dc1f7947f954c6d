/*
 * Runs the bolt-tightening task. While the mouse button is held and no sequence is running, Update
 * casts a ray forward from _RaycastPowerDriver. A hit on a collider named "bolt" starts
 * _RepairingTheTyre: input and the bolt's collider are turned off, and the driver moves to the
 * bolt, shakes with the nut sound, and returns. After the fourth bolt, SwithItOff moves the camera
 * to the side view, plays the completion effects, dims BoltDriverButton, sets
 * TheHandler.NutJobComplete and deactivates this object.
 */
using System;
using PRIDALIN;
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PowerDriver : MonoBehaviour
{
	public TheHandler Handler;
	public DragPowerDriver PowerDriverDragging;
	public Transform _PowerDriver;
	public Transform _RaycastPowerDriver;
	public Transform camSidePosition;
	public Transform _Bolt1;
	public Transform _Bolt2;
	public Transform _Bolt3;
	public Transform _Bolt4;
	public Camera MainCam;
	int layer;
	Vector3 InitialPosPowerDriver;
	public bool AnimateOnce;
	public int NumberOfBolts;
	public AudioClip Fx_NutFit;

	// Use this for initialization
	void Start ()
	{
		GetComponent<Collider> ().enabled = true;
		// 512 equals 1 << 9, so the raycast only hits colliders on layer 9.
		layer = 512;
		InitialPosPowerDriver = _PowerDriver.position;
	}
	
	//Update is called once per frame
	void Update ()
	{
		RaycastHit hit;
		if (PRIDALIN.InputX.GetMouseButton (0) && AnimateOnce == false) {
			if (Physics.Raycast (_RaycastPowerDriver.position, _RaycastPowerDriver.forward, out hit, float.PositiveInfinity, layer)) {
				Debug.DrawRay (_RaycastPowerDriver.position, _RaycastPowerDriver.forward, Color.red);
				if (hit.collider.name.Equals ("bolt")) {
					// AnimateOnce blocks further raycasts until the sequence clears it, so one
					// held press starts only one sequence.
					AnimateOnce = true;
					StartCoroutine (_RepairingTheTyre (hit.collider.transform));
				}
			}
		}
	}

	IEnumerator _RepairingTheTyre (Transform Bolt)
	{
		PRIDALIN.InputX.enabled = false;
		_PowerDriver.GetComponent<Collider> ().enabled = false;
		// With its collider disabled, a tightened bolt can no longer be hit by the ray, so each
		// counted bolt is a different one.
		Bolt.GetComponent<Collider> ().enabled = false;
		yield return new WaitForSeconds (0.01f);
		_PowerDriver.DOLocalMove (new Vector3 (Bolt.position.x + 0.25f, Bolt.position.y - 0.15f, Bolt.position.z), 1f, false);
		yield return new WaitForSeconds (1f);
		_PowerDriver.DOShakePosition (0.5f, new Vector3 (0.1f, 0.1f, 0.1f), 10, 15f, false);
		SoundManager._Instance.PlayingFxSoundsWithoutForce (Fx_NutFit);
		yield return new WaitForSeconds (1f);
		_PowerDriver.DOLocalMove (InitialPosPowerDriver, 1f, false);
		yield return new WaitForSeconds (1f);
		AnimateOnce = false;
		yield return new WaitForSeconds (0.5f);
		NumberOfBolts++;
		// With the fourth bolt done the task ends. Otherwise input and the driver's collider come
		// back for the next bolt.
		if (NumberOfBolts.Equals (4)) {
			StopCoroutine (_RepairingTheTyre (transform));
			StartCoroutine (SwithItOff ());
		} else {
			PRIDALIN.InputX.enabled = true;
			_PowerDriver.GetComponent<Collider> ().enabled = true;
		}
	}

	IEnumerator SwithItOff ()
	{
		_PowerDriver.GetComponent<Collider> ().enabled = false;
		PowerDriverDragging.enabled = false;
		yield return new WaitForEndOfFrame ();
		NumberOfBolts = 0;
		PRIDALIN.InputX.enabled = false;
		Handler.MainCam.transform.DOMove (camSidePosition.position, 2f, false);
		yield return new WaitForSeconds (2f);
		Handler.ToolCompletionParticle.Play ();
		SoundManager._Instance.PlayingFxSoundsWithoutForce (Handler.vocal_veryGood);
		SoundManager._Instance.PlayExtraForceWithoutForce (Handler.Fx_smallParticle [UnityEngine.Random.Range (0, 2)]);
		Handler.BoltDriverButton.GetComponent<Renderer> ().material.color = new Color (1, 1, 1, 0.5f);
		PRIDALIN.InputX.enabled = true;
		Handler.NutJobComplete = true;
		enabled = false;
		gameObject.SetActive (false);
	}
}
