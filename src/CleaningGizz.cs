/*
 * Draws magenta spheres of radius 0.5 in the Scene view at five camera positions so they can be
 * seen while editing; all five Transforms are read on every gizmo pass.
 */
using UnityEngine;
public class CleaningGizz : MonoBehaviour
{
	public Transform CameraFrontPosition;

	public Transform CameraSidePosition;

	public Transform CameraTyrePosition;

	public Transform CameraPetrolPosition;

	public Transform CameraAirPumpPosition;

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.magenta;
		Gizmos.DrawSphere(this.CameraFrontPosition.position, 0.5f);
		Gizmos.DrawSphere(this.CameraSidePosition.position, 0.5f);
		Gizmos.DrawSphere(this.CameraTyrePosition.position, 0.5f);
		Gizmos.DrawSphere(this.CameraPetrolPosition.position, 0.5f);
		Gizmos.DrawSphere(this.CameraAirPumpPosition.position, 0.5f);
	}
}
