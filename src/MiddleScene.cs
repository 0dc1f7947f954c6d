/*
 * Loads NextLoadingLevelName one second after start, but only when it is set.
 */
using UnityEngine;

public class MiddleScene : MonoBehaviour
{
	public static string NextLoadingLevelName;

	private void Start()
	{
		if (NextLoadingLevelName != null)
		{
			Invoke("LoadNextLevel", 1f);
		}
	}

	private void LoadNextLevel()
	{
		Application.LoadLevel(NextLoadingLevelName);
	}
}
