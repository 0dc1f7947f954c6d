using UnityEngine;

// The level button of the level-selection view.
public class CallScene : MonoBehaviour
{
	public static bool Clicked;

	public int LevelNumber;

	public string SceneName;

	void OnMouseUpAsButton()
	{
		if (!Clicked)
		{
			Clicked = true;
			AirportUI.Instance.LevelNumberManager = LevelNumber;
			AirportUI.Instance.StartLevel(SceneName);
		}
	}
}
