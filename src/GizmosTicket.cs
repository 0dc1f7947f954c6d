/*
 * Draws coloured spheres in the Scene view at the character, camera and walking marker transforms.
 * Red marks the character's end point and the pre-walk point, green the camera poses, grey the
 * three numbered positions, and magenta the two final-walk points.
 */
using UnityEngine;

public class GizmosTicket : MonoBehaviour {
	public Transform CharacterFinalPosition, CameraFinalPosition, CameraIntialPosition,Position_1,Position_2, Position_3,
                    FinalWalk, FinalWalk_part2, PreWalking;
	void OnDrawGizmos(){
		Gizmos.color = Color.red;
		Gizmos.DrawSphere (CharacterFinalPosition.position, 0.05f);
		Gizmos.color = Color.green;
		Gizmos.DrawSphere (CameraIntialPosition.position, 0.05f);
		Gizmos.DrawSphere (CameraFinalPosition.position, 0.05f);
		Gizmos.color = Color.grey;
		Gizmos.DrawSphere (Position_1.position, 0.075f);
		Gizmos.DrawSphere (Position_2.position, 0.075f);
		Gizmos.DrawSphere (Position_3.position, 0.075f);
		Gizmos.color = Color.magenta;
		Gizmos.DrawSphere (FinalWalk.position, 0.08f);
		Gizmos.DrawSphere (FinalWalk_part2.position, 0.08f);
		Gizmos.color = Color.red;
		Gizmos.DrawSphere (PreWalking.position, 0.08f);
	}
}
