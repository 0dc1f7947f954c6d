/*
 * Runs the two-row luggage pickup level. Start sets up the scene and sends the first character to
 * each row. CharcterWalk walks a character to its counter, publishes its wanted bag id in
 * CurrentRequest1 or CurrentRequest2, and clears the row's idle flag. Belt_Bags reads those
 * statics when a bag is dropped and, on a match, calls NextBagRequest and then ScaleDown.
 * ScaleDown frees the row and walks the served character out. After six characters have been
 * served, ViewComplated saves progress and loads the next scene.
 */
using UnityEngine;
using System.Collections;

public class BagRequest : MonoBehaviour
{
	//Static variables
	public static int CurrentRequest1;
	public static int CurrentRequest2;
	
	public GameObject Baginfo1;
	public GameObject Baginfo2;
	public Texture2D[] BagTex;
	public int[] RandomArray;
	/// <summary>
	/// Easing curve shared by the bag-info, camera and walk-back animations.
	/// </summary>
	public PRIDALIN.PRIDALINAnimationCurve AC;
	#region Singleton
	/// <summary>
	/// Set in the constructor, so it refers to the most recently constructed instance.
	/// </summary>
	public static BagRequest Instance;
	int txindex;
	int RegBagId;
	BagRequest ()
	{
		Instance = this;
	}
	#endregion
	//Members
	public GameObject[] Charcters;
	public Transform Destination;
	public Transform Destination1;
	public Transform Destination2;
	public Transform Backdest; 
	public Transform[] way1;
	public Transform[] way2;
	public static int freepoint;
	public int row1;
	public int row2;
	/// <summary>
	/// True while no character waits at the row; a drop is accepted only when this is false.
	/// </summary>
	public static bool row1ideal;
	public static bool row2ideal;

	public GameObject[] CharBags;
	public GameObject[] CharBagsDefpos;
	public GameObject[] CharBagsDefpos2;
	public Transform[] Path1;
	public Transform[] Path1Back;
	private bool a =false;
	private bool b = false;
	public Door D1,D2;
	public GameObject Indication;

	public GameObject EffectCam;
	
	public bool firsttime=false;
	public ParticleSystem PS1;
	public ParticleSystem PS2;

	public AudioClip Ambiance, StartVocal;
	public AudioClip TapBag;
	public AudioClip BagInHand,CollectLuggageFromMachine,ComplateParticle;

	public AudioClip[] WrongAppriciation;
	public AudioClip[] RightAppriciation;
	/// <summary>
	/// Draws both walk paths in the editor so the waypoint order can be checked.
	/// </summary>
	void OnDrawGizmos() 
	{
		 iTween.DrawPath(way1,Color.magenta);
		 iTween.DrawPath(way2,Color.cyan);
	}
	// Use this for initialization
	IEnumerator Start () 
	{
		SoundManager._Instance.Airport_AmbientSounds.clip=Ambiance;
		SoundManager._Instance.Airport_AmbientSounds.Play();
		EffectCam.SetActive(true);
		CamTest.Instance.MoveCame();
		D1.OpenDoor();
		D2.OpenDoor();
		row2ideal=row1ideal=true;
		// Six values from Boardinggate.RandomNumbers; NextBagRequest reads them in order to pick
		// which character comes next.
		RandomArray=Boardinggate.RandomNumbers(6);
	
		
		// Row 1 gets its first character right away; row 2 waits until the camera intro below has
		// finished, about 8.5 seconds later.
		NextBagRequest(1);
		yield return new WaitForSeconds(2f);
		yield return new WaitForSeconds(5f);
		CamTest.Instance.StopCameraAnimation2();

		Transform t=GameObject.Find("Main Camera").transform;
		// Moves the effect camera onto the main camera's pose over 1.5 seconds, with z rotation
		// negated, before it is switched off.
		PRIDALIN.Animation2D.DoAnimate(EffectCam.transform, t.position, PRIDALIN.Animation2D.AnimationMode.Position, false, 0f, AC,1.5f,Vector3.one);
		Vector3 rot=t.eulerAngles;
		rot.z=-rot.z;
		PRIDALIN.Animation2D.DoAnimate(EffectCam.transform,rot, PRIDALIN.Animation2D.AnimationMode.EulerAngles, false, 0f, AC,1.5f,new Vector3(1f,1f,1f));
		yield return new WaitForSeconds(1.5f);
		EffectCam.SetActive(false);
		SoundManager._Instance.PlayingFxSoundsWithoutForce(StartVocal);
		NextBagRequest(2);
		// Raises the saved LevelNumber to at least 11: a stored 7 becomes 11, a stored 14 is
		// written back as 14, and a missing key becomes 11.
		if(PlayerPrefs.HasKey("LevelNumber")==true)
		{
			int temp=PlayerPrefs.GetInt("LevelNumber");
			if(temp<=11)
			{
				PlayerPrefs.SetInt("LevelNumber",11);
				PlayerPrefs.Save();
			}
			else
			{
				PlayerPrefs.SetInt("LevelNumber",temp);
				PlayerPrefs.Save();

			}
		}
		else
		{
			PlayerPrefs.SetInt("LevelNumber",11);
			PlayerPrefs.Save();

		}

	}
	void Update()
	{
	}
	public void ScaleDown(int a)
	{
		// Both cases mark the row idle, shrink its bag-info panel to zero, reset its request to 0
		// and start the walk-out; any other value does nothing.
		switch(a)
		{
		case 1:
			row1ideal=true;
			PRIDALIN.Animation2D.DoAnimate(Baginfo1.transform, Vector3.zero, PRIDALIN.Animation2D.AnimationMode.LocalScale, false, 0f, AC,0.7f,Vector3.one);
			CurrentRequest1=0;
			StartCoroutine(CharcterWalkBack(a));
			break;
		case 2:
			row2ideal=true;
			StartCoroutine(CharcterWalkBack(a));
			PRIDALIN.Animation2D.DoAnimate(Baginfo2.transform, Vector3.zero, PRIDALIN.Animation2D.AnimationMode.LocalScale, false, 0f, AC,0.7f,Vector3.one);
			CurrentRequest2=0;
			break;
		}
	}
	IEnumerator CharcterWalkBack(int a)
	{
		// Hides the hint over 0.5 seconds, then deactivates it with ActiveDeactiveObject.
		PRIDALIN.Animation2D.DoAnimate(Indication.transform, Vector3.zero, PRIDALIN.Animation2D.AnimationMode.LocalScale, false, 0f, new PRIDALIN.PRIDALINAnimationCurve(),0.5f,Vector3.one);
		StartCoroutine(ActiveDeactiveObject(Indication,0.5f,false));
		if(a==1)
		{
			yield return new WaitForSeconds(1f);
			// row1 is copied here because NextBagRequest has already sent a new character who will
			// overwrite row1 on arrival.
			int temp=row1;
			//Character Animation
			NavMeshAgent nav=Charcters[row1].GetComponent<NavMeshAgent>();
			Animator anim=Charcters[row1].GetComponent<Animator>();
			SoundManager._Instance.Button_AudioSource.PlayOneShot(BagInHand);
			anim.CrossFade("Luggageideal",0.5f);
			yield return new WaitForSeconds(0.5f);
			//Bag Give Animation
			PS1.Emit(50);
			CharBags[row1].SetActive(true);
			yield return new WaitForSeconds(1f);
			
			anim.CrossFade("Walk Luggage",0.5f);
			// Arrival time is estimated as distance divided by agent speed rather than tracked;
			// for example, 6 units at speed 3 gives a 2-second wait before the next waypoint.
			float _time=Vector3.Distance(Charcters[temp].transform.position,way1[4].position)/nav.speed;
			nav.SetDestination(way1[4].position);
			yield return new WaitForSeconds(_time);
			_time=Vector3.Distance(Charcters[temp].transform.position,way1[5].position)/nav.speed;
			nav.SetDestination(way1[5].position);
			yield return new WaitForSeconds(_time);
			_time=Vector3.Distance(Charcters[temp].transform.position,way1[6].position)/nav.speed;
			nav.SetDestination(way1[6].position);
			yield return new WaitForSeconds(_time);
			// The character is deactivated once the last waypoint's estimated time has passed.
			Charcters[temp].SetActive(false);
		}
		else if(a==2)
		{
			yield return new WaitForSeconds(1f);
			int temp=row2;
			//Character Animation
			NavMeshAgent nav=Charcters[row2].GetComponent<NavMeshAgent>();
			Animator anim=Charcters[row2].GetComponent<Animator>();
			anim.CrossFade("Luggageideal",0.5f);
			yield return new WaitForSeconds(0.5f);
			//Bag Give Animation
			PS2.Emit(50);
			CharBags[row2].SetActive(true);
			yield return new WaitForSeconds(1f);
			
			anim.CrossFade("Walk Luggage",0.5f);
			float _time=Vector3.Distance(Charcters[temp].transform.position,way2[3].position)/nav.speed;
			nav.SetDestination(way2[3].position);
			yield return new WaitForSeconds(_time);
			_time=Vector3.Distance(Charcters[temp].transform.position,way2[4].position)/nav.speed;
			nav.SetDestination(way2[4].position);
			yield return new WaitForSeconds(_time);
			Charcters[temp].SetActive(false);
		}
	}
	
	int charcounter;
	public int cnt = 0;
	/// <summary>
	/// Only the first six calls send a character, each taken from RandomArray. Start makes two
	/// calls and each correct delivery makes one more, so the sixth delivery brings charcounter to
	/// 8 and starts ViewComplated.
	/// </summary>
	public void NextBagRequest(int a)
	{
		if(charcounter<6)
		{
			int c=RandomArray[charcounter];
			StartCoroutine(CharcterWalk(Charcters[c],Charcters[c].GetComponent<NavMeshAgent>(),a,c));
		}
		charcounter ++;
		if(charcounter==8)
			StartCoroutine("ViewComplated");
	}
	IEnumerator ViewComplated()
	{
		AirportUI.Instance.SettingParent.SetActive(false);
		yield return new WaitForSeconds(4f);
		GameObject.Find ("FullScreenParticle").GetComponent<ParticleSystem> ().Play ();

		// Raises LevelButtonMaterialNumber to AirportUI's LevelNumberManager only when the stored
		// value is not greater; a missing key is set to 11.
		if (PlayerPrefs.HasKey ("LevelButtonMaterialNumber") == true) {
			int temp = PlayerPrefs.GetInt ("LevelButtonMaterialNumber");
			if (temp <= AirportUI.Instance.LevelNumberManager) {
				PlayerPrefs.SetInt ("LevelButtonMaterialNumber", AirportUI.Instance.LevelNumberManager);
				PlayerPrefs.Save ();
			}
		} else {
			PlayerPrefs.SetInt ("LevelButtonMaterialNumber", 11);
			PlayerPrefs.Save ();
		}


		SoundManager._Instance.PlayingFxSoundsWithoutForce(ComplateParticle);

		// Leaves 7 seconds for the completion particles and sound before loading the "screen"
		// scene.
		yield return new WaitForSeconds (7f);
		StartCoroutine (AirportUI.Instance.Load_Level ("screen"));
	}
	/// <summary>
	/// Walks character g to row a and sets id as its request. Row 1 uses way1[0..3] and row 2 uses
	/// way2[0..2], with each leg timed as distance divided by speed.
	/// </summary>
	IEnumerator CharcterWalk(GameObject g,NavMeshAgent nav,int a,int id)
	{
		g.SetActive(true);
		
	
			Animator Anim=g.GetComponent<Animator>();
			Anim.CrossFade("Walk",1f);
	
			float _time;
			if(a==1)
			{
				 _time=Vector3.Distance(g.transform.position,way1[0].position)/nav.speed;
				nav.SetDestination(way1[0].position);
				yield return new WaitForSeconds(_time);
			}
			else
			{
				 _time=Vector3.Distance(g.transform.position,way2[0].position)/nav.speed;
				nav.SetDestination(way2[0].position);
				yield return new WaitForSeconds(_time);
			}
			
			if(a==1)
			{
				// The request is published on reaching the first waypoint, but drops stay blocked
				// until row1ideal is cleared at the end of this walk.
				cnt++;
					CurrentRequest1=id;
					row1=id;

					_time=Vector3.Distance(g.transform.position,way1[1].position)/nav.speed;
					nav.SetDestination(way1[1].position);
					yield return new WaitForSeconds(_time);
					_time=Vector3.Distance(g.transform.position,way1[2].position)/nav.speed;
					nav.SetDestination(way1[2].position);
					yield return new WaitForSeconds(_time);
					_time=Vector3.Distance(g.transform.position,way1[3].position)/nav.speed;
					nav.SetDestination(way1[3].position);
					yield return new WaitForSeconds(_time);
					Anim.CrossFade("Ideal Stand",0.5f);
					Baginfo1.GetComponentInChildren<Renderer>().material.mainTexture=BagTex[id];		
					// Row 1's panel scales in mirrored on x (-1); row 2's scales to Vector3.one.
					PRIDALIN.Animation2D.DoAnimate(Baginfo1.transform, new Vector3(-1f,1f,1f), PRIDALIN.Animation2D.AnimationMode.LocalScale, false, 0f, AC,0.5f,Vector3.one);
					yield return new WaitForSeconds(0.6f);
					// Cleared only after the panel animation has had 0.6 seconds, so a match
					// cannot be accepted before the request is visible.
					row1ideal=false;
				
			}
			else if(a==2)
			{
					row2=id;
					cnt++;
					CurrentRequest2=id;
					_time=Vector3.Distance(g.transform.position,way2[1].position)/nav.speed;
					nav.SetDestination(way2[1].position);
					yield return new WaitForSeconds(_time);
					_time=Vector3.Distance(g.transform.position,way2[2].position)/nav.speed;
					nav.SetDestination(way2[2].position);
					yield return new WaitForSeconds(_time);
					Anim.CrossFade("Ideal Stand",0.5f);
					Baginfo2.GetComponentInChildren<Renderer>().material.mainTexture=BagTex[id];		
					PRIDALIN.Animation2D.DoAnimate(Baginfo2.transform, Vector3.one, PRIDALIN.Animation2D.AnimationMode.LocalScale, false, 0f, AC,0.5f,Vector3.one);
					yield return new WaitForSeconds(0.6f);
					row2ideal=false;
				
			}
		SoundManager._Instance.PlayVocalForceWithoutForce(CollectLuggageFromMachine);
			// The hint object is shown only on the first arrival of the level.
			if(!firsttime)
			{
				Indication.SetActive(true);
				firsttime=true;
			}
			txindex++;
	}

	/// <summary>
	/// Sets G active or inactive after Wait seconds.
	/// </summary>
	IEnumerator ActiveDeactiveObject(GameObject G,float Wait,bool b)
	{
		yield return new WaitForSeconds(Wait);
		G.SetActive(b);
	}
}
