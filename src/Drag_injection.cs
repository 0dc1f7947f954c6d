/*
 * Lets an object be dragged with the mouse, or moved along the ACX/ACZ belt curves at a fixed
 * height of -1.2. Move_From_Pool starts the curve motion from time 0. Pressing the mouse stops the
 * motion and starts dragging. Touching the collider named "belt" ends the drag, and restarts the
 * motion only when the object was still near the start of the curve.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
public class Drag_injection : MonoBehaviour {


	private Vector3 screenPoint;
	private Vector3 offset;
	private bool IsStarted;
	public AnimationCurve ACX;
	public AnimationCurve ACZ;
	public Transform StartPos;
	public bool isDrading = true;
	public float time;
	public float _speed = 0.01f;
	void OnEnable()
	{
	
	}

	// Use this for initialization
	void Start () 
	{
		FixY=-1.2f;
	}
	void OnMouseDown()
	{
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(PRIDALIN.InputX.mousePosition.x, PRIDALIN.InputX.mousePosition.y, screenPoint.z));
		if(!isDrading)
		{
			StopCoroutine("Move_Bag");
			isDrading = true;
		}
		
	}
	void OnMouseUp()
	{

	}
	void OnMouseDrag()
	{
		if(isDrading)
		{
			Vector3 curScreenPoint = new Vector3(PRIDALIN.InputX.mousePosition.x, PRIDALIN.InputX.mousePosition.y, screenPoint.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
			transform.position = curPosition;
		}
		
	}
	////////////////////////////////
	/// Trigger Enter Event.
	/// 
	////////////////////////////////
	private float FixY;
	void OnTriggerEnter(Collider other)
	{
		
		
		if(other.name=="belt")
		{
			// Motion restarts from the current time only when time is below 0.1; otherwise the
			// object stays where it was dropped.
			if(time < 0.1f)
			{
				StartCoroutine("Move_Bag");
			}
			isDrading = false;
			
			
			
		}
	}
	/// <summary>
	/// Move From the pool
	/// </summary>
	public void Move_From_Pool()
	{
		time =0f;
		// At 0.1 per second the curve from 0 to 1 takes about 10 seconds.
		_speed = 0.1f;
		StartCoroutine("Move_Bag");
		isDrading = false;
	}

	/// <summary>
	/// The original moving of the object along the belt curves
	/// </summary>
	/// <returns>The bag.</returns>
	IEnumerator Move_Bag ()
	{
		while(time <=1f)
		{
			time = time+ (Time.deltaTime * _speed);
			Vector3 pos = new Vector3(ACX.Evaluate(time),FixY,ACZ.Evaluate(time));
			// The look-ahead point is a further deltaTime along the curve.
			Vector3 pos2 = new Vector3(ACX.Evaluate(time+Time.deltaTime),FixY,ACZ.Evaluate(time+Time.deltaTime));
			transform.position = pos;
			transform.LookAt(pos2);
			yield return 0;
		}
		StopCoroutine("Move_Bag");
	}
}
