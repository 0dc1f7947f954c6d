/*
 * Moves its object to Target's position and rotation over MoveTime along curve Ac, as two
 * Animation2D animations started together; the constructor puts the instance in a static, and
 * StopCameraAnimation2 removes every animation on it.
 */
using UnityEngine;
using PRIDALIN;
public class CamTest : MonoBehaviour
{
	public static CamTest Instance;
	public Transform Target;
	public float MoveTime;
	public PRIDALINAnimationCurve Ac;

	CamTest()
	{
		Instance = this;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void MoveCame()
	{
		Animation2D.DoAnimate(transform, Target.position, Animation2D.AnimationMode.Position, false, 0f, Ac, MoveTime, Vector3.one);
		Animation2D.DoAnimate(transform, Target.eulerAngles, Animation2D.AnimationMode.EulerAngles, false, 0f, Ac, MoveTime, Vector3.one);
	}

	public void StopCameraAnimation2()
	{
		Animation2D.StopAndRemoveAllAnimations(transform);
	}
}
