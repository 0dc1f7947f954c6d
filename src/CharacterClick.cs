/*
 * Forwards the first tap on a passenger to the scene script through SendMessage("StartXYZ", ID),
 * with a particle and sounds. CallCheck blocks repeat calls, and every passenger except Father
 * loses its collider after a tap.
 */
using UnityEngine;
public class CharacterClick : MonoBehaviour
{
	public GameObject Script;

	public MyIdentity ID;

	public bool CallCheck;

	private void OnMouseDown()
	{
		if (!this.CallCheck)
		{
			GameObject.Find("PickUp").GetComponent<ParticleSystem>().Play();
			this.Script.SendMessage("StartXYZ", this.ID);
			this.CallCheck = true;
			SoundManager._Instance.Fx_AudioSource.PlayOneShot(DSound.Instance.CharcterTap1);
			SoundManager._Instance.PlayExtraForceWithForce(DSound.Instance.Part2);
		}
		if (this.ID != MyIdentity.Father)
		{
			base.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
	}
}
