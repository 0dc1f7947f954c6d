/*
 * Marks four points with 0.5-radius Scene view spheres: Cam_FinalPos in green, Cam_InitialPos in
 * red, AirhostessDestination in yellow, and _Object in magenta.
 */
using UnityEngine;

public class SafetyGizmos : MonoBehaviour
{
	public Transform Cam_InitialPos;

	public Transform Cam_FinalPos;

	public Transform AirhostessDestination;

	public Transform _Object;

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(Cam_FinalPos.position, 0.5f);
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(Cam_InitialPos.position, 0.5f);
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(AirhostessDestination.position, 0.5f);
		Gizmos.color = Color.magenta;
		Gizmos.DrawSphere(_Object.position, 0.5f);
	}
}
