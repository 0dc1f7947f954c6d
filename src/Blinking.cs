/*
 * Blinks eyes by tweening the local x of the helper transform Tx from 0 to 100 and back, and
 * copying that x into blend shape weights every LateUpdate. Start schedules Animate every 14
 * seconds, and each call starts a coroutine that resets Tx, animates it out, waits, then animates
 * it back.
 */
using UnityEngine;

using System.Collections;

using PRIDALIN;

public class Blinking : MonoBehaviour
{
	private int BlendShapeCount;

	public SkinnedMeshRenderer SkinMeshRendere;

	public SkinnedMeshRenderer LeftEyemesh;

	public SkinnedMeshRenderer RightEyemesh;

	public int EyeIndex;

	public Transform Tx;

	public PRIDALINAnimationCurve ac;

	public float speed;

	private void OnEnable()
	{
		Animation2D.CacheAnimation2D(5);
	}

	private void Start()
	{
		// Overrides any inspector value, so the wait between the two tween legs is 2 seconds and
		// the repeat interval is 2 × 7 = 14 seconds.
		speed = 2f;
		Tx.localPosition = new Vector3(0f, 0f, 0f);
		InvokeRepeating("Animate", 0f, speed * 7f);
	}

	private void Animate()
	{
		StartCoroutine(AniamtionOfEye());
	}

	private IEnumerator AniamtionOfEye()
	{
		Animation2D.StopAndRemoveAllAnimations(Tx);
		Tx.localPosition = new Vector3(0f, 0f, 0f);
		Animation2D.DoAnimate(Tx, new Vector3(100f, 0f, 0f), Animation2D.AnimationMode.LocalPosition, true, 0f, ac, speed, Vector3.one);
		yield return new WaitForSeconds(speed);
		Animation2D.StopAndRemoveAllAnimations(Tx);
		// Unlike the outward leg, the return leg is passed 0.1 rather than speed.
		Animation2D.DoAnimate(Tx, new Vector3(0f, 0f, 0f), Animation2D.AnimationMode.LocalPosition, false, 0f, ac, 0.1f, Vector3.one);
	}

	/// <summary>
	/// The two eye meshes are optional and always take blend shape 0; the face mesh takes EyeIndex.
	/// </summary>
	private void LateUpdate()
	{
		SkinMeshRendere.SetBlendShapeWeight(EyeIndex, Tx.localPosition.x);
		if (LeftEyemesh != null)
		{
			LeftEyemesh.SetBlendShapeWeight(0, Tx.localPosition.x);
		}
		if (RightEyemesh != null)
		{
			RightEyemesh.SetBlendShapeWeight(0, Tx.localPosition.x);
		}
	}
}
