/*
 * Swaps ID card objects between the parents and the policeman, and nudges this object along z.
 * None of its private methods is called within this class.
 */
using UnityEngine;

using DG.Tweening;

using PRIDALIN;

public class character_movement : MonoBehaviour
{
	public GameObject father_ID;

	public GameObject policeman_ID;

	public GameObject mother_ID;

	public AudioClip GiveID;

	public AudioClip TakeID;

	private void Start()
	{
		// Each parent starts holding an ID, and the policeman holds none.
		father_ID.SetActive(true);
		mother_ID.SetActive(true);
		policeman_ID.SetActive(false);
	}

	private void moveABit()
	{
		// Targets this object's position plus 0.04 in z; moveABitMother uses minus 0.04.
		Animation2D.DoAnimate(base.transform, new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z + 0.04f), Animation2D.AnimationMode.LocalPosition, false, 0f, new PRIDALINAnimationCurve(), 1f, Vector3.one);
	}

	private void IDExchange()
	{
		policeman_ID.SetActive(true);
		father_ID.SetActive(false);
		SoundManager._Instance.Fx_AudioSource.clip = GiveID;
		SoundManager._Instance.Fx_AudioSource.Play();
	}

	private void IDExchangeBack()
	{
		policeman_ID.SetActive(false);
		father_ID.SetActive(true);
		// Taking the ID back plays on the Extra source, and giving it plays on the Fx source.
		SoundManager._Instance.Extra_AudioSource.clip = TakeID;
		SoundManager._Instance.Extra_AudioSource.Play();
	}

	private void IDExchangeMother()
	{
		// The mother's swap plays no sound.
		policeman_ID.SetActive(true);
		mother_ID.SetActive(false);
	}


	private void moveABitMother()
	{
		Animation2D.DoAnimate(base.transform, new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z - 0.04f), Animation2D.AnimationMode.LocalPosition, false, 0f, new PRIDALINAnimationCurve(), 1f, Vector3.one);
	}
}
