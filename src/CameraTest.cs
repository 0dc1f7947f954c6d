using UnityEngine;
public class CameraTest : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
