/*
 * Drags this object with the pointer in full 3D, at the screen depth it had when pressed, after
 * playing a tap sound and hiding the power driver hint.
 */
using PRIDALIN;
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class DragPowerDriver : MonoBehaviour
{
	private Vector3 screenPoint;

	private Vector3 offset;

	public TheHandler MainScript;

	public AudioClip Fx_TapSound;

	private void OnEnable()
	{
	}

	private void OnMouseDown()
	{
		SoundManager._Instance.PlayExtraForceWithoutForce(this.Fx_TapSound);
		this.MainScript.PowerDriveIndicator.SetActive(false);
		this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
		this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(InputX.mousePosition.x, InputX.mousePosition.y, this.screenPoint.z));
	}

	private void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(InputX.mousePosition.x, InputX.mousePosition.y, this.screenPoint.z);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + this.offset;
		// Unlike DragBroom, no axis is pinned, so the object follows the pointer's world point at
		// the depth recorded on press.
		base.transform.position = curPosition;
	}
}
