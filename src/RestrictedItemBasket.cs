using UnityEngine;
using System.Collections.Generic;

// The tray beside the security scanner: when every restricted item is in it, the boy goes on.
public class RestrictedItemBasket : MonoBehaviour
{
	public static int SecurityCharcter;

	List<Transform> ItemsInTray = new List<Transform>();

	void OnTriggerEnter(Collider other)
	{
		Transform items = SecurityChekupStart.Instance.RestrictedItems.transform;
		if (other.transform.parent == items && !ItemsInTray.Contains(other.transform))
		{
			ItemsInTray.Add(other.transform);
			if (ItemsInTray.Count == items.childCount)
			{
				SecurityChekupStart.Instance.StopIndication(2);
				SecurityChekupStart.Instance.CameraOnPos();
				SecurityChekupStart.Instance.CharcterGoAfterSecurity(SecurityCharcter);
				// the next passenger once the camera's 3 s path back from the cabin is over
				Invoke("NextCharcterAnimation", 3f);
			}
		}
	}

	void NextCharcterAnimation()
	{
		SecurityChekupStart.Instance.StartCoroutine("CharcterAnimation", SecurityChekupStart.Instance.nextCharcter());
	}
}
