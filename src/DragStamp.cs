/*
 * Drags a stamp over the table at a fixed height with the mouse. It records the stamp on the
 * shared TicketCheck when a drag starts, and returns the stamp to its start position on release
 * unless TicketCheck reports that its one-time animation has begun.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragStamp : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;
    public TicketCheck TicketCheckScript;
    Vector3 InitialPosition;
    public float adder;
    void Start()
    {

        InitialPosition = this.transform.position;
    }

    void OnMouseDown()
    {
        TicketCheckScript.Stamp_Indicator.SetActive(false);
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

        // The offset between the stamp and the cursor's world point at the stamp's screen depth
        // keeps the grab point under the cursor, so the stamp does not jump to centre on it.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(PRIDALIN.InputX.mousePosition.x, PRIDALIN.InputX.mousePosition.y, screenPoint.z));

        TicketCheckScript.Stamp_general = this.transform;
        TicketCheckScript.StampReturnPosition = this.transform.localPosition;
    }

    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(PRIDALIN.InputX.mousePosition.x, PRIDALIN.InputX.mousePosition.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        // Only x and z follow the mouse. y is pinned to a constant height so the stamp slides
        // level over the table.
        this.transform.position = new Vector3(curPosition.x,0.20574f,curPosition.z) ;
    }

    void OnMouseUp()
    {
        // When the one-time animation has started, the stamp is left where it is so the stamping
        // sequence can move it.
        if (!TicketCheckScript.OneTimeAnimationBool)
        {
            this.transform.position = InitialPosition;
        }
    }

}
