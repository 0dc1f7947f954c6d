using UnityEngine;

public class PetrolTankRotator : MonoBehaviour
{
	public float speed;
	public bool PetrolTankFull;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (PetrolTankFull) {
			// Spins about local Z by speed degrees each frame while full.
			transform.Rotate (0, 0, speed);
		}
	}
}
