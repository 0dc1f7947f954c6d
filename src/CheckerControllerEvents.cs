/*
 * Moves a ticket and passport between four sets of copies: on the table, in hand, animated, and
 * back. Each method switches a matched pair, so one copy of each item is visible at a time. The
 * visibility steps chain as table, hand, animated, hand, table. Two of the coroutines also start
 * or close the passport animator and queue a voice line on the shared SoundManager.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;

public class CheckerControllerEvents : MonoBehaviour{ 

    public GameObject OnTableTicket, OnTablePassport, InHandTicket, InHandPassport, AnimeTicket, AnimePassport;
    public Animator PassportController;
    public AudioClip vocal_LookHeIsCheckingTheDetails;
    public AudioClip[] vocal_FinalSay;

    void TakeTheTicket()
    {
        OnTablePassport.SetActive(false);
        OnTableTicket.SetActive(false);

        InHandTicket.SetActive(true);
        InHandPassport.SetActive(true);
    }

    IEnumerator PlacingTicketOnTable()
    {
        InHandTicket.SetActive(false);
        InHandPassport.SetActive(false);
        AnimeTicket.SetActive(true);
        AnimePassport.SetActive(true);
        // The half-second pause lets the animated copies appear before the animator starts. The
        // voice line follows 1.5 s later, 2 s after the swap, and is dropped if another vocal is
        // still playing.
        yield return new WaitForSeconds(0.5f);
        PassportController.enabled = true;
        yield return new WaitForSeconds(1.5f);
        SoundManager._Instance.PlayVocalForceWithoutForce(vocal_LookHeIsCheckingTheDetails);
    }

    IEnumerator ClosingAndGivingBack()
    {
        PassportController.Play("Close");
        yield return new WaitForSeconds(2.5f);
        PassportController.enabled = false;
        // Random.Range with int arguments excludes the upper bound, so only index 0 or 1 is
        // chosen, and vocal_FinalSay must hold at least two clips.
        SoundManager._Instance.PlayVocalForceWithoutForce(vocal_FinalSay[Random.Range(0, 2)]);
    }

    IEnumerator TakeTicketBack()
    {
        AnimeTicket.SetActive(false);
        AnimePassport.SetActive(false);
        InHandTicket.SetActive(true);
        InHandPassport.SetActive(true);
        yield return new WaitForEndOfFrame();
    }

    IEnumerator OnTableReturnBack()
    {
        InHandTicket.SetActive(false);
        InHandPassport.SetActive(false);
        OnTablePassport.SetActive(true);
        OnTableTicket.SetActive(true);
        yield return new WaitForEndOfFrame();
    }
}
