/*
 * Swaps which copies of a character's passport and ticket are visible, the ones the character
 * holds or the ones on the checker's table. It also keeps a bounds box that follows the object.
 */
using UnityEngine;

public class FatherControllerEvents : MonoBehaviour {

    public GameObject FatherPassport, FatherTicket, CheckerTablePassport, CheckerTableTicket;
    public Bounds ObjectBounds;
    void Start()
    {
        ObjectBounds = GetComponent<Collider>().bounds;
    }

    void Update()
    {
        // Bounds is a struct copied from the collider in Start. Its size stays as captured then,
        // and only its centre is moved onto the transform each frame.
        ObjectBounds.center = transform.position;
    }
    void MakingThemFalse()
    {
        FatherPassport.SetActive(false);
        FatherTicket.SetActive(false);
        CheckerTablePassport.SetActive(true);
        CheckerTableTicket.SetActive(true);
    }
    void MakingThemTrue()
    {
        FatherPassport.SetActive(true);
        FatherTicket.SetActive(true);
        CheckerTablePassport.SetActive(false);
        CheckerTableTicket.SetActive(false);
    }
}
