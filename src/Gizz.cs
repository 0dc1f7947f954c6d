/*
 * Draws red spheres of radius 0.01 at three points in the Scene view. All three fields must be
 * assigned.
 */
using UnityEngine;

public class Gizz : MonoBehaviour
{
	public Transform DestinationPoint_1;

	public Transform DestinationPoint_2;

	public Transform DestinationPoint_3;

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(DestinationPoint_1.position, 0.01f);
		Gizmos.DrawSphere(DestinationPoint_2.position, 0.01f);
		Gizmos.DrawSphere(DestinationPoint_3.position, 0.01f);
	}
}
