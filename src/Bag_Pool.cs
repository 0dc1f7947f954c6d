/*
 * Pools the luggage objects on the conveyor belt. Start builds screen rectangles for the two drop
 * zones and creates 18 inactive bags from randomly chosen prefabs, all placed in FreeList.
 * BagMovingStart then takes the head of FreeList every two seconds, moves it to InuseList and
 * starts its belt motion. Belt_Bags hands bags back through Remove_From_Pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bag_Pool : MonoBehaviour {
	//---------------------
	//Members..
	//---------------------
	public GameObject[] BagPrefb;
	public GameObject[] Bags;
	public List<GameObject> FreeList;
	public List<GameObject> InuseList;
	public GameObject G , F;
	public AnimationCurve ACX,ACZ;
	
	//-------------------
	//Singleton Pattern..
	//------------------
	public static Bag_Pool Instance;
	public static Rect DragRect1;
	public static Rect DragRect2;
	public Camera Cam2D;
	public Transform RectTrans1 , RectTrans2;
	Bag_Pool()
	{
		Instance = this;
	}
	//--------------------
	//Start....
	//-------------------
	void Start () 
	{
		// Screen-space rectangles built from the two quads; Belt_Bags checks the mouse position
		// against them on release.
		DragRect1 = PRIDALIN.ScreenX.FindRectFromQuad(RectTrans1, Cam2D);
		DragRect2 = PRIDALIN.ScreenX.FindRectFromQuad(RectTrans2,Cam2D);
		FreeList = new List<GameObject>();
		InuseList = new List<GameObject>();
		int[] m = Boardinggate.RandomNumbers(18);
		// Twenty slots, of which the loop fills only the first 18.
		Bags = new GameObject[20];
		for(int i =0 ; i < 18 ; i ++)
		{
			
			int n = m [i]; 
			GameObject TempObj = Instantiate(BagPrefb[n],BagPrefb[n].transform.position, BagPrefb[n].transform.rotation) as GameObject;
			TempObj.name = "Bag" + i;
			TempObj.transform.parent = this.transform;
			TempObj.SetActive(false);
			Bags[i] = TempObj;
			FreeList.Add(Bags[i]);
		}
		StartCoroutine(BagMovingStart());
	}
	
	
	/// <summary>
	/// Sends a bag from the pool onto the belt every two seconds.
	/// </summary>
	/// <returns>The moving start.</returns>
	IEnumerator BagMovingStart()
	{
		while(true)
		{
			
		
			G = FreeList[0];
			FreeList.RemoveAt(0);
			InuseList.Add(G);
			G.SetActive(true);
			G.GetComponent<BoxCollider>().enabled=true;
			
			// The pool's curves are copied onto each bag before launch so every bag follows the
			// same belt path.
			G.GetComponent<Belt_Bags>().ACX = ACX;
			G.GetComponent<Belt_Bags>().ACZ = ACZ;
		
			G.GetComponent<Belt_Bags>().Move_From_Pool();
			yield return new WaitForSeconds(2f);
		}
	}
	public void Remove_From_Pool(GameObject obj)
	{
		
		
		// A bag goes back to FreeList only if it was in use, so repeated calls for the same bag
		// add it only once.
		if(InuseList.Remove(obj))
			FreeList.Add(obj);
	}
}
