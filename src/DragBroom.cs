/*
 * Lets the player drag this object with the pointer across a horizontal plane at height 2.18,
 * hiding the sweeper hint on each press.
 */
using PRIDALIN;
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class DragBroom : MonoBehaviour
{
	private Vector3 screenPoint;

	private Vector3 offset;

	public TheHandler mainScript;

	private void OnEnable()
	{
	}

	private void OnMouseDown()
	{
		this.mainScript.Sweeper_indication.SetActive(false);
		this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
		// The offset between the object and the pointer's world point, taken at the object's
		// screen depth, keeps the grab point under the pointer instead of snapping the object's
		// centre to it.
		this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(InputX.mousePosition.x, InputX.mousePosition.y, this.screenPoint.z));
	}

	private void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(InputX.mousePosition.x, InputX.mousePosition.y, this.screenPoint.z);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + this.offset;
		// Height is pinned to 2.18, so the drag only changes x and z.
		base.transform.position = new Vector3(curPosition.x, 2.18f, curPosition.z);
	}
}
