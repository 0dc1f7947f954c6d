/*
 * Draws editor-only spheres at the assigned destination transforms: a small red one for the coin,
 * blue for the general walker, red for each family member and yellow near the door. Every field
 * must be assigned, because each one is read for its position whenever gizmos are drawn.
 */
using UnityEngine;

public class Gizzz : MonoBehaviour {
    public Transform coinDestination, FatherWalkingDestination, MotherWalkingDestination,
                     BoyWalkingDestination, GirlWalkingDestination, GrandFatherWalkingDestination,
                     GrandMotherWalkingDestination, GeneralWalkingDestination,InitalPositionNearDoor;
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(coinDestination.position, 0.01f);
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(GeneralWalkingDestination.position, 0.05f);
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(FatherWalkingDestination.position, 0.05f);
        Gizmos.DrawSphere(MotherWalkingDestination.position, 0.05f);
        Gizmos.DrawSphere(BoyWalkingDestination.position, 0.05f);
        Gizmos.DrawSphere(GirlWalkingDestination.position, 0.05f);
        Gizmos.DrawSphere(GrandFatherWalkingDestination.position, 0.05f);
        Gizmos.DrawSphere(GrandMotherWalkingDestination.position, 0.05f);
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(InitalPositionNearDoor.position, 0.05f);
    }
}
