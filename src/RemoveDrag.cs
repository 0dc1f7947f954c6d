/*
 * Ends the drag on any Belt_Bags that enters this trigger while being dragged, and snaps it to
 * StartPos.
 */
using UnityEngine;

public class RemoveDrag : MonoBehaviour 
{
	public Transform StartPos;
	public Transform EndPos;
	public PRIDALIN.PRIDALINAnimationCurve AcPos;
	public PRIDALIN.PRIDALINAnimationCurve ACRot;

	public AnimationCurve ACX,ACZ;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.GetComponent<Belt_Bags>() != null)
		{
			if(other.gameObject.GetComponent<Belt_Bags>().isDrading)
			{
				
				other.gameObject.GetComponent<Belt_Bags>().isDrading = false;
				
				other.transform.position = StartPos.position;
			}
		}
	}
	
}
