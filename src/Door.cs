/*
 * Animates a door transform between two local Euler angles, using an optional start delay.
 * CloseDoor also schedules StopDoorAnimation to clear the door's animations 0.5 seconds after
 * closing should finish; with the default values this is 0 + 0.5 + 0.5 = 1 second. CloseDoorFast
 * clears the animations and sets the closed angle at once.
 */
using UnityEngine;

public class Door : MonoBehaviour {

	private bool MeOpen;
	public Transform MyDoor;
	public Vector3 AngleToRotateOpen;
	public Vector3 AngleToRotateClose;
	public float SpeedOpen=.5f, SpeedClose=.5f;
	public float Dealy;
	public PRIDALIN.PRIDALINAnimationCurve ac;
	
	public void OpenDoor()
	{
		PRIDALIN.Animation2D.DoAnimate(MyDoor, AngleToRotateOpen, PRIDALIN.Animation2D.AnimationMode.LocalEulerAngles, false, Dealy, ac,SpeedOpen,new Vector3(1f,1f,1f));
	}
	
	public void CloseDoor()
	{
		MeOpen=false;
		PRIDALIN.Animation2D.DoAnimate(MyDoor,AngleToRotateClose, PRIDALIN.Animation2D.AnimationMode.LocalEulerAngles, false, Dealy, ac,SpeedClose,new Vector3(0f,1f,0f));
		Invoke("StopDoorAnimation",Dealy+SpeedClose+.5f);
	}
	void StopDoorAnimation()
	{
		PRIDALIN.Animation2D.StopAndRemoveAllAnimations(MyDoor);
		PRIDALIN.Animation2D.StopAndRemoveAllAnimations(MyDoor);	
	}
	public void CloseDoorFast()
	{
		PRIDALIN.Animation2D.StopAndRemoveAllAnimations(MyDoor);	
		MyDoor.transform.localEulerAngles=AngleToRotateClose;
	}
	
}
