using UnityEngine;

public class Tyremesh : MonoBehaviour
{
	public SkinnedMeshRenderer _MeshOfTyre;
	public GameObject Pumper;
	float value = 100;

	/// <summary>
	/// Each call lowers the weight by 10 from 100; the tenth call reaches 0, which ends the air
	/// pump task.
	/// </summary>
	void sizeAddition ()
	{
		value = value - 10;
		_MeshOfTyre.SetBlendShapeWeight (0, value);
	}
}
