// Stand-in for iTween: only its editor gizmo path drawing is used, and nothing is drawn here.
using UnityEngine;

public class iTween
{
	/// <summary>
	/// Draws nothing here; iTween draws the path as gizmos.
	/// </summary>
	public static void DrawPath(Transform[] path, Color color) { }
}
