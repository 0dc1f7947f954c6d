/*
 * Runs the stamping sequence once a dragged stamp comes close enough to the stamp area. Update
 * watches the distance. The coroutine then locks input, presses the stamp, shows the matching
 * mark, and returns the stamp. BackToQueue then fades back to the ticket camera and hands control
 * to TicketCheck, disabling this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class Script4Stamps : MonoBehaviour {
	public TicketCheck TicketCheckScript;

	public Transform Stamp_general, StampArea;
	public GameObject traingle_img, square_img, hexagone_img, star_img;
	public Vector3 StampReturnPosition;
	public DragStamp[] stampSript;
	float distance;
	bool OneTimeAnimationBool;

    private static Dictionary<string, int> rd;
	// Use this for initialization
	void Start () {
	    }
	
	// Update is called once per frame
	void Update () {
		if (Stamp_general != null) {
			distance = Vector3.Distance (Stamp_general.position, StampArea.position);
			// The private flag is only ever set to true, so the 0.04-unit threshold can start the
			// sequence at most once for this instance.
			if (distance < 0.04f && OneTimeAnimationBool == false) {
				OneTimeAnimationBool = true;
				StartCoroutine (StampingThePassport (Stamp_general));
			}
		}
	}

    IEnumerator StampingThePassport(Transform T)
     {
		yield return new WaitForEndOfFrame ();
        // Input and every DragStamp are turned off so the player cannot grab a stamp during the
        // press tween. They are turned back on after the return tween starts.
        PRIDALIN.InputX.enabled = false;
		for (int i = 0; i < stampSript.Length; i++) {
			stampSript [i].enabled = false;
		}
		T.DOLocalMove (new Vector3 (0.044943f, 0.00677f, -0.006035f), 0.75f);
		yield return new WaitForSeconds (0.75f);
		// The mark is chosen by the stamp's object name. A name outside these four cases shows no
		// mark.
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



        yield return new WaitForSeconds(0.5f);
        // The 1 s return tween is not awaited, so input comes back and BackToQueue starts while
        // the stamp is still moving.
        T.DOLocalMove(StampReturnPosition, 1f);
        PRIDALIN.InputX.enabled = true;
        for (int i = 0; i < stampSript.Length; i++)
        {
            stampSript[i].enabled = true;
        }

        StartCoroutine(BackToQueue());
        }

	IEnumerator BackToQueue(){
		TicketCheckScript.Tansition_quad_passport.DOFade (1, 2f);
        // Waiting 2.1 s, just past the 2 s fade, hides the camera reset behind a fully faded quad.
        yield return new WaitForSeconds(2.1f);
        TicketCheckScript.ticketCam.transform.localPosition = TicketCheckScript.InitialCameraPosition.localPosition;
        TicketCheckScript.ticketCam.transform.localEulerAngles = TicketCheckScript.InitialCameraPosition.localEulerAngles;
        TicketCheckScript.ticketCamOBJ.SetActive(true);
		TicketCheckScript.passportCamOBJ.SetActive (false);
		
		yield return new WaitForSeconds (0.5f);
		TicketCheckScript.Transition_quad_ticket.DOFade (0, 2f);
		
		TicketCheckScript.enabled = true;
		this.enabled = false;
	}
}
