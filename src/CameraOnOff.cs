/*
 * Moves a camera between two preset poses the first two times anything enters this trigger,
 * playing this object's audio on the first entry and stopping it on the second. The entry count is
 * static, so all instances share it and each Start resets it to 0; entries after the second do
 * nothing.
 */
using PRIDALIN;
using UnityEngine;
public class CameraOnOff : MonoBehaviour
{
	public Transform Cam;

	public Transform Pos1;

	public Transform Pos2;

	public PRIDALINAnimationCurve Ac;

	public static int cnt;

	private void Start()
	{
		CameraOnOff.cnt = 0;
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		CameraOnOff.cnt++;
		if (CameraOnOff.cnt == 1)
		{
			Animation2D.DoAnimate(this.Cam, this.Pos1.localEulerAngles, Animation2D.AnimationMode.LocalEulerAngles, false, 0f, this.Ac, 0.5f, Vector3.one);
			Animation2D.DoAnimate(this.Cam, this.Pos1.localPosition, Animation2D.AnimationMode.LocalPosition, false, 0f, this.Ac, 0.5f, Vector3.one);
			base.GetComponent<AudioSource>().Play();
		}
		if (CameraOnOff.cnt == 2)
		{
			Animation2D.DoAnimate(this.Cam, this.Pos2.localEulerAngles, Animation2D.AnimationMode.LocalEulerAngles, false, 0f, this.Ac, 0.5f, Vector3.one);
			Animation2D.DoAnimate(this.Cam, this.Pos2.localPosition, Animation2D.AnimationMode.LocalPosition, false, 0f, this.Ac, 0.5f, Vector3.one);
			base.GetComponent<AudioSource>().Stop();
		}
	}
}
