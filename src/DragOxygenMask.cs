/*
 * Lets the pointer drag this object at a fixed depth from the camera, but only while InputX is
 * enabled.
 */
using UnityEngine;


using PRIDALIN;

[RequireComponent(typeof(BoxCollider))]
public class DragOxygenMask : MonoBehaviour
{
	private Vector3 screenPoint;

	private Vector3 offset;

	public AudioClip Fx_TapSound;

	private void OnMouseDown()
	{
		if (InputX.enabled)
		{
			SoundManager._Instance.PlayExtraForceWithoutForce(Fx_TapSound);
			// Storing the depth and the pointer offset keeps the grab point under the pointer
			// instead of snapping the object's centre to it.
			screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(InputX.mousePosition.x, InputX.mousePosition.y, screenPoint.z));
		}
	}

	private void OnMouseDrag()
	{
		if (InputX.enabled)
		{
			Vector3 curScreenPoint = new Vector3(InputX.mousePosition.x, InputX.mousePosition.y, screenPoint.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
			base.transform.position = curPosition;
		}
	}
}
