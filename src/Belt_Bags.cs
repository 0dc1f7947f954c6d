/*
 * Handles a single bag on the belt. Move_From_Pool starts Move_Bag, which moves the bag along the
 * ACX/ACZ curves at height FixY and hands it back to the pool at the end. Pressing the mouse on a
 * bag stops that motion and lets OnMouseDrag move the bag under the pointer. OnMouseUp checks the
 * drop against BagRequest's current requests and drop rectangles. A correct drop animates the bag
 * into the character's hand and advances that row. A wrong drop plays a failure sound, moves the
 * bag to a set local position and returns it to the pool.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
public class Belt_Bags : MonoBehaviour {


	private Vector3 screenPoint;
	private Vector3 offset;
	private bool IsStarted;
	public AnimationCurve ACX , ACZ;
	public Transform StartPos;
	/// <summary>
	/// True while the pointer controls the bag; false while Move_Bag drives it.
	/// </summary>
	public bool isDrading = true;
	public float time;
	/// <summary>
	/// Curve parameter gained per second; Move_From_Pool sets it to 0.05, so a full pass over time
	/// 0 to 1 takes about 20 seconds.
	/// </summary>
	public float _speed = 0.01f;
	/// <summary>
	/// Compared with BagRequest.CurrentRequest1 and CurrentRequest2, and used as an index into
	/// CharBagsDefpos and CharBagsDefpos2.
	/// </summary>
	public int BagId;
	public float FixY;
	public Transform Animpos1,Animpos2;

	public PRIDALIN.PRIDALINAnimationCurve AC;

	#region Singleton
	public static Belt_Bags Instance;
	Belt_Bags()
	{
		Instance = this;
	}
	#endregion

	public Bounds DragRect;
	// Use this for initialization
	void Start () 
	{
		
	}
	void Update()
	{
		if(PRIDALIN.InputX.GetKeyDown(KeyCode.P))
		{
		}
	}
	void OnMouseDown()
	{
		// Keeps the bag's screen depth and pointer offset so dragging does not snap the bag's
		// centre to the cursor.
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(PRIDALIN.InputX.mousePosition.x, PRIDALIN.InputX.mousePosition.y, screenPoint.z));
		
		if(!isDrading)
		{
			// While held, the bag and its first child are put on layer 12; a correct drop sets
			// both back to layer 0.
			gameObject.layer = 12;
			transform.GetChild(0).gameObject.layer = 12;
			// Move_Bag is stopped by name, which works only because it was started with the string
			// overload.
			StopCoroutine("Move_Bag");
			isDrading = true;
		}
		SoundManager._Instance.PlayingFxSoundsWithoutForce(BagRequest.Instance.TapBag);
	}
	void OnMouseUp()
	{


		// A drop counts for row 1 only when the id matches, a character is waiting and the pointer
		// lies inside DragRect1; row 1 is checked first.
		if(BagRequest.CurrentRequest1==BagId && !BagRequest.row1ideal && Bag_Pool.DragRect1.Contains(PRIDALIN.InputX.mousePosition))
		{
			gameObject.layer = 0;
			transform.GetChild(0).gameObject.layer = 0;
			Vector3 Pos = BagRequest.Instance.CharBagsDefpos[BagId].transform.position;
			PRIDALIN.Animation2D.DoAnimate(this.transform,Pos, PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, AC,1f,Vector3.one);
			Vector3 Rot = BagRequest.Instance.CharBagsDefpos[BagId].transform.eulerAngles;
			PRIDALIN.Animation2D.DoAnimate(this.transform, Rot, PRIDALIN.Animation2D.AnimationMode.EulerAngles, false, 0f, AC,1f,Vector3.one);
			Vector3 Scale=BagRequest.Instance.CharBagsDefpos[BagId].transform.localScale;
			PRIDALIN.Animation2D.DoAnimate(this.transform,Scale, PRIDALIN.Animation2D.AnimationMode.LocalScale, false, 0f, AC,1f,Vector3.one);
			// The next character is requested before ScaleDown clears this row.
			BagRequest.Instance.NextBagRequest(1);
			BagRequest.Instance.ScaleDown(1);
			// The bag is deactivated 1.5 seconds later, after the 1-second placement animation
			// ends.
			ActiveDeactiveWait(this.gameObject,1.5f,false);
			gameObject.GetComponent<BoxCollider>().enabled=false;
			Bag_Pool.Instance.Remove_From_Pool(this.gameObject);

			// Random.Range with int bounds excludes the upper bound, so this picks index 0 to 3
			// and RightAppriciation needs at least four clips.
			int temp=Random.Range(0,4);
			SoundManager._Instance.PlayExtraForceWithoutForce(BagRequest.Instance.RightAppriciation[temp]);
		}
		else if(BagRequest.CurrentRequest2==BagId && !BagRequest.row2ideal && Bag_Pool.DragRect2.Contains(PRIDALIN.InputX.mousePosition))
		{
			gameObject.layer = 0;
			transform.GetChild(0).gameObject.layer = 0;
			Vector3 Pos = BagRequest.Instance.CharBagsDefpos2[BagId].transform.position;
			PRIDALIN.Animation2D.DoAnimate(this.transform,Pos, PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, AC,1f,Vector3.one);
			Vector3 Rot = BagRequest.Instance.CharBagsDefpos2[BagId].transform.eulerAngles;
			PRIDALIN.Animation2D.DoAnimate(this.transform, Rot, PRIDALIN.Animation2D.AnimationMode.EulerAngles, false, 0f, AC,1f,Vector3.one);
			Vector3 Scale=BagRequest.Instance.CharBagsDefpos2[BagId].transform.localScale;
			PRIDALIN.Animation2D.DoAnimate(this.transform,Scale, PRIDALIN.Animation2D.AnimationMode.LocalScale, false, 0f, AC,1f,Vector3.one);
			BagRequest.Instance.NextBagRequest(2);
			BagRequest.Instance.ScaleDown(2);
			ActiveDeactiveWait(this.gameObject,1.5f,false);
			gameObject.GetComponent<BoxCollider>().enabled=false;
			Bag_Pool.Instance.Remove_From_Pool(this.gameObject);

			int temp=Random.Range(0,4);
			SoundManager._Instance.PlayExtraForceWithoutForce(BagRequest.Instance.RightAppriciation[temp]);

		}
		else
		{
			// Picks index 0 to 2, so WrongAppriciation needs at least three clips.
			int temp=Random.Range(0,3);
			SoundManager._Instance.PlayExtraForceWithoutForce(BagRequest.Instance.WrongAppriciation[temp]);
			PRIDALIN.Animation2D.DoAnimate(this.transform, new Vector3(2f,0.5f,-1f), PRIDALIN.Animation2D.AnimationMode.LocalPosition, false, 0f, AC,0.5f,Vector3.one);
			Bag_Pool.Instance.Remove_From_Pool(this.gameObject);
		}
	}
	private void ActiveDeactiveWait(GameObject g , float wait,bool b)
	{
		StartCoroutine(ActiveDeactive(g,wait,b));
	}
	IEnumerator ActiveDeactive(GameObject g,float wait,bool b)
	{
		yield return new WaitForSeconds(wait);
		g.SetActive(b);
	}
	void OnMouseDrag()
	{
		if(isDrading)
		{
			Vector3 curScreenPoint = new Vector3(PRIDALIN.InputX.mousePosition.x, PRIDALIN.InputX.mousePosition.y, screenPoint.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
			transform.position = curPosition;
		}
	}
	////////////////////////////////
	/// Trigger Enter Event.
	/// 
	////////////////////////////////
	void OnTriggerEnter(Collider other)
	{
		
	}
	/// <summary>
	/// Move From the pool
	/// </summary>
	public void Move_From_Pool()
	{
		time =0f;
		_speed = 0.05f;
		StartCoroutine("Move_Bag");
		isDrading = false;
	}
	/// <summary>
	/// The original moving of the bag along the belt curves
	/// </summary>
	/// <returns>The bag.</returns>
	IEnumerator Move_Bag ()
	{
		
		transform.localScale = Vector3.one;
		// Each frame advances time by deltaTime times _speed and places the bag at the curve point
		// for that time.
		while(time <=1f)
		{
			time = time+ (Time.deltaTime * _speed);
			Vector3 pos = new Vector3(ACX.Evaluate(time),FixY,ACZ.Evaluate(time));
			// A point slightly further along the curve gives the facing direction for LookAt.
			Vector3 pos2 = new Vector3(ACX.Evaluate(time+Time.smoothDeltaTime),FixY,ACZ.Evaluate(time+Time.smoothDeltaTime));
			transform.position = pos ;
			transform.LookAt(pos2);
			yield return 0;
		}
	
		// The bag is returned to the pool only after reaching the end of the curve; a bag that is
		// picked up stops before this line.
		Bag_Pool.Instance.Remove_From_Pool(gameObject);
		StopCoroutine("Move_Bag");
	}
}
