/*
 * Swaps which of two pass objects is visible and plays a give or take sound at 0.35 volume;
 * IDExchange shows Pass2 and IDExchangeBack restores Pass.
 */
using UnityEngine;
public class CharacterPass : MonoBehaviour
{
	public GameObject Pass;

	public GameObject Pass2;

	public void IDExchange()
	{
		SoundManager._Instance.Fx_AudioSource.PlayOneShot(DSound.Instance.GiveId, 0.35f);
		this.Pass.SetActive(false);
		this.Pass2.SetActive(true);
	}

	public void IDExchangeBack()
	{
		SoundManager._Instance.Fx_AudioSource.PlayOneShot(DSound.Instance.TakeID, 0.35f);
		this.Pass.SetActive(true);
		this.Pass2.SetActive(false);
	}
}
