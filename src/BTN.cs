//----------------------------------------------
//        This Is For Button Animation  
//----------------------------------------------
using UnityEngine;

/// <summary>
/// Sends "Action_" plus this object's name to Button_Reference, then briefly squashes the button's
/// x and y scale as click feedback.
/// </summary>
public class BTN : MonoBehaviour
{
	public GameObject Button_Reference;
	Vector3 Button_Default_scale;
	public Vector3 Button_Scale;
	private string btn_name;
	
	void OnMouseUpAsButton ()
	{
		if (Button_Reference == null) {
			Debug.LogError ("Error..! : Please check that you have assigned button Reference and the button reference is active in heirarchy");
			return;
		}
		Button_Default_scale = gameObject.transform.localScale;
		//For this we should need to attach scripts on button which you want to use
		btn_name = gameObject.name;
		//Here First(Action_) To Work This We Need to Add Action_In-Front of Method Name In The Script Which We Want To Implement
		Button_Reference.SendMessage ("Action_" + btn_name.ToString ());
		transform.localScale = new Vector3 (Button_Scale.x, Button_Scale.y, transform.localScale.z);
		// Restores the scale captured before the squash, 0.05 seconds later.
		Invoke ("Button_Effect", 0.05f);
	}
	
	void Button_Effect ()
	{
		transform.localScale = Button_Default_scale;
	}





}
