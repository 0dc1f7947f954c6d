using UnityEngine;
using System.Collections;

public class Loader : MonoBehaviour
{
	private GameObject LoadingChild;
	
	public static Loader Instance;
	
	
	
	
	void Awake ()
	{
		
		// Only the first Loader survives scene loads; later copies destroy themselves, so
		// LoadingChild is set only on the kept one.
		if (Instance == null) {
			
			Instance = this;
			
			// Needs at least one child, and the first child is the loading overlay.
			LoadingChild = transform.GetChild (0).gameObject;
			
			//Set This Object As Dont Destroy
			DontDestroyOnLoad (gameObject);
		}
		//If Instance Already Exist
		else {
			
			Destroy (gameObject);
		}
	}
	
	
	//------------------------------------//
	//function called to load any scene
	//------------------------------------//
	
	
	public void LoadingScreen (string SceneName)
	{
		LoadingChild.SetActive (true);
		StartCoroutine (LoadingProcess (SceneName));
		
	}
	
	
	//-------------------------------------------//
	//Main Loading Process
	//-------------------------------------------//
	
	IEnumerator LoadingProcess (string _SceneName)
	{
		//Do not load until finish the current frame
		yield return new WaitForEndOfFrame ();
		
		//Start Async Loading Process ___________________
		AsyncOperation _Async = Application.LoadLevelAsync (_SceneName);
		
		//Block Activation Of Scene Untill its Allowed
		_Async.allowSceneActivation = false;
		
		//These is Important 
		while (!(_Async.isDone || _Async.progress >= 0.9f)) {
			
			// With activation blocked, progress stops at 0.9 and isDone stays false, so the 0.9
			// check is what ends this wait.
			yield return 0;
		}
		
		_Async.allowSceneActivation = true;	
		
		LoadingChild.SetActive (false);
	}
}
