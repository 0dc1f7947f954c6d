using PRIDALIN;
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class DragBroom : MonoBehaviour
{
	private Vector3 screenPoint;

	private Vector3 offset;

	public TheHandler mainScript;

	private void OnEnable()
	{
	}

	private void OnMouseDown()
	{
		this.mainScript.Sweeper_indication.SetActive(false);
		this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
		this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(InputX.mousePosition.x, InputX.mousePosition.y, this.screenPoint.z));
	}

	private void OnMouseDrag()
	{
		Vector3 position = new Vector3(InputX.mousePosition.x, InputX.mousePosition.y, this.screenPoint.z);
		Vector3 vector = Camera.main.ScreenToWorldPoint(position) + this.offset;
		base.transform.position = new Vector3(vector.x, 2.18f, vector.z);
	}
}
