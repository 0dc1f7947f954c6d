using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Each pass slides the object to x -100 over 2 seconds, activates the next TicketNumber entry,
/// returns it to x -90, snaps it to (-110, 3.7, 6) and restarts while counter is below 6. From
/// counter 0 this gives six passes, so TicketNumber needs six entries.
/// </summary>
public class TicketAnimation : MonoBehaviour {

    public GameObject[] TicketNumber;
    public int counter;

    void OnEnable()
    {
        StartCoroutine(AnimationOfTheTicket());
    }

    IEnumerator AnimationOfTheTicket()
    {
        
        yield return new WaitForEndOfFrame();
        transform.DOMoveX(-100, 2);
        TicketNumber[counter].SetActive(true);
        counter++;
        yield return new WaitForSeconds(3);
        transform.DOMoveX(-90,2);
        yield return new WaitForSeconds(3);
        transform.position = new Vector3(-110,3.7f, 6);

        yield return new WaitForSeconds(1);
        if (counter < 6)
        {
            StartCoroutine(AnimationOfTheTicket());
        }
    }
}
