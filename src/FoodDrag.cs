/*
 * Drags the object with the mouse through Cam. The offset taken on press keeps the grab point
 * under the cursor, and the object keeps the depth at which it was grabbed.
 */
using PRIDALIN;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class FoodDrag : MonoBehaviour
{
	void OnMouseDown()
	{
		screenPoint = Cam.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Cam.ScreenToWorldPoint(new Vector3(InputX.mousePosition.x, InputX.mousePosition.y, screenPoint.z));
	}

	void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(InputX.mousePosition.x, InputX.mousePosition.y, screenPoint.z);
		Vector3 curPosition = Cam.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;

	}

	private Vector3 
		screenPoint, 
		offset;
    public Camera Cam;


}
