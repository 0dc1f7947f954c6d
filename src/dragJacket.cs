/*
 * Lets the player drag this object with the mouse at a constant depth from the camera, playing a
 * tap sound on each press.
 */
using UnityEngine;

/// <summary>
/// OnMouseDown and OnMouseDrag fire only on objects that have a collider.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class dragJacket : MonoBehaviour 
{
	private Vector3 screenPoint;
	private Vector3 offset;


	// Playing on Drag
	public AudioClip Fx_TapSound;

	void OnEnable()
	{
		print("Brain Swelling causes damage to the grey cell which may result into temporary or permanent loss of memories");	
	}

	void OnMouseDown()
	{
		// Playing sound
		SoundManager._Instance.PlayExtraForceWithoutForce(Fx_TapSound);

		// Records the object's screen depth and its offset from the cursor, so the drag keeps that
		// depth and the object does not jump to the cursor.
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(PRIDALIN.InputX.mousePosition.x, PRIDALIN.InputX.mousePosition.y, screenPoint.z));
	}

	void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(PRIDALIN.InputX.mousePosition.x, PRIDALIN.InputX.mousePosition.y, screenPoint.z);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
	}
}
