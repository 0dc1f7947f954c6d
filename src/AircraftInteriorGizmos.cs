/*
 * Six public Transform fields, set from outside; the class has no methods or behaviour.
 */
using UnityEngine;

public class AircraftInteriorGizmos : MonoBehaviour
{
	public Transform SittingParticlePosGrandMother;

	public Transform SittingParticlPosFather;

	public Transform SittingParticlePosKid_Boy;

	public Transform SittingParticlePosMother;

	public Transform SittingParticlePosGrandFather;

	public Transform SittingParticlePosKid_Girl;
}
