/*
 * Drives the floor-cleaning task. While this object is dragged within 2.5 units of SpilledOil and
 * has moved since the last pass, the oil material's alpha drops in small steps. When the alpha
 * reaches 0, the broom drag and this collider are disabled, the camera pitch returns to 0 and the
 * object slides back to its start. Completion effects then play and TheHandler.SweepingComplete is
 * set for TheHandler.Update to see.
 */
using System;
using PRIDALIN;
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class OilSpillRemover : MonoBehaviour
{
	public Transform SpilledOil;
	public Material OilMat;
	private Vector3 initialPosition;
	public TheHandler mainScript;
	public AudioClip Fx_OilRemover;
	public static OilSpillRemover _inst;
	float _Distance;
	Vector3 current;
	Vector3 last;
	public DragBroom broomdragging;

	void Awake ()
	{
		if (_inst == null) {
			_inst = this;
		}
	}

	void Start ()
	{
		initialPosition = this.transform.position;
		// The material is reset to opaque on start because alpha changes are made to the material
		// itself.
		OilMat.color = new Color (1, 1, 1, 1);	
		GetComponent<Collider> ().enabled = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnMouseDrag ()
	{
		_Distance = Vector3.Distance (SpilledOil.position, this.transform.position);
		current = this.transform.position;
		// Each AlphaReduction pass removes 0.005 alpha, so going from 1 to 0 takes 200 passes.
		if (_Distance < 2.5f && last != current && OilMat.color.a > 0.0f) {
			StartCoroutine (AlphaReduction ());
		}
	}

	IEnumerator AlphaReduction ()
	{
		float _alpha = OilMat.color.a;
		_alpha -= 0.005f;
		OilMat.color = new Color (1, 1, 1, _alpha);
		yield return new WaitForSeconds (0.33f);
		SoundManager._Instance.PlayingFxSoundsWithoutForce (Fx_OilRemover);
		last = current;
		if (OilMat.color.a <= 0.0f) {
			// Stopping all coroutines ends any other pending AlphaReduction passes before the
			// switch-off sequence begins.
			StopAllCoroutines ();
			StartCoroutine (SwitchItOff ());
		}
	}

	IEnumerator SwitchItOff ()
	{
		broomdragging.enabled = false;
		GetComponent<Collider> ().enabled = false;
		yield return new WaitForEndOfFrame ();
		mainScript.MainCam.transform.DORotate (new Vector3 (0, mainScript.camSidePosition.localEulerAngles.y, mainScript.camSidePosition.localEulerAngles.z), 0.5f, RotateMode.Fast);
		transform.DOMove (initialPosition, 2f, false);
		yield return new WaitForSeconds (2.1f);
		mainScript.ToolCompletionParticle.Play ();
		SoundManager._Instance.PlayingFxSoundsWithoutForce (mainScript.vocal_veryGood);
		SoundManager._Instance.PlayExtraForceWithoutForce (mainScript.Fx_smallParticle [UnityEngine.Random.Range (0, 2)]);
		mainScript.OilSpillerButton.GetComponent<Renderer> ().material.color = new Color (1, 1, 1, 0.5f);
		mainScript.SweepingComplete = true;
		enabled = false;
	}
}
