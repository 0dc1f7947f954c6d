/*
 * Runs the security-check level. Passengers 1 to 5 arrive in random order, each bag drop hands
 * control back here, and a final code of 10 ends the level. Start fills CharcterArray and launches
 * CharcterAnimation, which walks the chosen passenger in, moves the camera and unlocks their bag.
 * SecurityBagDrag then calls FatherCheckup2 with the same number, which walks that passenger
 * through the checkpoint and, for every number except 3, starts the next one. Passenger 3 instead
 * gets a red light, a camera move and the Chkbt button whose press path leads to
 * SecurityButtonPress. Instance and IndicationOn are shared with the bag script.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PRIDALIN;

public class SecurityChekupStart : MonoBehaviour
{


    public GameObject Father;
    public GameObject Girl;
    public GameObject Boy;
    public GameObject old_Father;
    public GameObject Mother;



    public Animator Father_Animator;
    public Animator Girl_Animator;
    public Animator Boy_Animator;
    public Animator old_Father_Animator;
    public Animator Mother_Animator;

    public SkinnedMeshRenderer boySkin;
    public Transform Pos1;
    public Transform Pos2;
    public Transform Pos3;
    public PRIDALINAnimationCurve Ac;


    public bool fatherdragcomplate;
    public Camera Maincam;
    public Camera SecFrontCam;


    /// <summary>
    /// Read by SecurityBagDrag for sounds, Bs, StopIndication and FatherCheckup2.
    /// </summary>
    public static SecurityChekupStart Instance;




    public GameObject RedLight;
    public GameObject GreenLight;


    public Color Green1;
    public Color Green2;

    public Color Red1;
    public Color Red2;

    public GameObject Bag;
    GameObject obj;
    public GameObject BoyBag;
    public GameObject ScannerRay;
    public GameObject TranspentCabin;
    public GameObject RestrictedItems;

    public Transform MainCamDefpos;

    public Bounds Bs;
    public GameObject DragRect;
    public BoxCollider Chkbt;

    /// <summary>
    /// Six entries: positions 0 to 4 hold 1 to 5 shuffled, and position 5 holds 10, the
    /// level-complete code.
    /// </summary>
    int[] CharcterArray;
    /// <summary>
    /// Read index into CharcterArray; each nextCharcter call advances it by one.
    /// </summary>
    int charcount;
    public int currentchar;

    public Transform CameraAnimationPos;

    public GameObject[] Indications;

    public ParticleSystem RestrictedParticle;

    public AudioClip Ambiance;
    public AudioClip BagOnMachine;

    public AudioClip LightOn;
    public AudioClip Tap1;
    public AudioClip Tap2;
    public AudioClip ScanMachine;
    public AudioClip ScanMachineAlert;
    public AudioClip StartVocal;
    public AudioClip TapOnBag;
    public AudioClip NeedtoCheck;
    public AudioClip YouNotAllowdtakeItem;
    public AudioClip ClickOnButton;
    public AudioClip dragitemtotray;
    public AudioClip tryagain;

    public AudioClip[] ParticleSounds;
    public AudioClip[] Appriciation;
    
    bool OneTime;

    public Transform FocusPointMain;
    public Transform FocusPoint1;
    public Transform FocusPoint2;

    /// <summary>
    /// Instance is assigned during construction, so it is already set when any Start method runs.
    /// </summary>
    SecurityChekupStart()
    {
        Instance = this;

    }


    /// <summary>
    /// Returns the entry at charcount and then advances it; six calls walk the whole array, for
    /// example 3, 1, 5, 2, 4, then 10.
    /// </summary>
    public int nextCharcter()
    {
        currentchar = CharcterArray[charcount];
        ++charcount;
        return currentchar;
    }



    IEnumerator Start()
    {

        SoundManager._Instance.Airport_AmbientSounds.clip = Ambiance;
        SoundManager._Instance.Airport_AmbientSounds.Play();
        CharcterArray = new int[6];

  
        // RandomNumbers(5) gives the five passenger numbers in shuffled order.
        ArrayList lstNumbers = RandomNumbers(5);

        for (int i = 0; i < lstNumbers.Count; i++)
        {
            CharcterArray[i] = (int)lstNumbers[i];
        }
        CharcterArray[5] = 10;
        // The bounds are read before DragRect is deactivated, because a collider on an inactive
        // object reports empty bounds.
        Bs = DragRect.GetComponent<BoxCollider>().bounds;
        DragRect.SetActive(false);

        StartCoroutine(CharcterAnimation(nextCharcter()));
        StartCoroutine(IndicationShow(1));
        yield return new WaitForSeconds(1f);
        SoundManager._Instance.PlayVocalForceWithForce(StartVocal);

        // Stores max(saved value, 4): a saved 2 becomes 4, a saved 7 stays 7, and a missing key
        // becomes 4.
        if (PlayerPrefs.HasKey("LevelNumber"))
        {
            int temp = PlayerPrefs.GetInt("LevelNumber");
            if (temp <= 4)
            {
                PlayerPrefs.SetInt("LevelNumber", 4);
                PlayerPrefs.Save();
            }
            else
            {
                PlayerPrefs.SetInt("LevelNumber", temp);
                PlayerPrefs.Save();
            }
        }
        else
        {
            PlayerPrefs.SetInt("LevelNumber", 4);
            PlayerPrefs.Save();
        }
    }

    IEnumerator LevelComplate()
    {
        AirportUI.Instance.SettingParent.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        GameObject.Find("FullScreenParticle").GetComponent<ParticleSystem>().Play();
        // Raises the saved value to LevelNumberManager only when it is not already higher; for
        // example, saved 3 with manager 5 becomes 5. A missing key is set to 4.
        if (PlayerPrefs.HasKey("LevelButtonMaterialNumber"))
        {
            int temp = PlayerPrefs.GetInt("LevelButtonMaterialNumber");
            if (temp <= AirportUI.Instance.LevelNumberManager)
            {
                PlayerPrefs.SetInt("LevelButtonMaterialNumber", AirportUI.Instance.LevelNumberManager);
                PlayerPrefs.Save();
            }
        }
        else
        {
            PlayerPrefs.SetInt("LevelButtonMaterialNumber", 4);
            PlayerPrefs.Save();
        }
        SoundManager._Instance.PlayingFxSoundsWithForce(ParticleSounds[0]);
        yield return new WaitForSeconds(5f);
        // Level switch happens 6.5 s after entry: 1.5 s before the effect plus 5 s after it.
        StartCoroutine(AirportUI.Instance.Load_Level("screen"));

    }



    /// <summary>
    /// Codes 1 to 5 each bring in one passenger, and 10 finishes the level. Each passenger walks to
    /// Pos1 over 3 s; after 0.5 s the camera moves to CameraAnimationPos, after 2.4 s more they
    /// stand, after 1.5 s the camera returns, and after 2.5 s their bag becomes draggable, 6.9 s in
    /// total.
    /// </summary>
    IEnumerator CharcterAnimation(int a)
    {

        if (a == 10)
        {

            StartCoroutine(LevelComplate());
            yield break;
        }

            if (a == 1)
        {
            
            Father.SetActive(true);
            Animation2D.DoAnimate(Father.transform, Pos1.position, Animation2D.AnimationMode.Position, false, 0f, Ac, 3f, Vector3.one);
            Father_Animator.CrossFade("Walk Luggage", 1f);
            yield return new WaitForSeconds(0.5f);
            CameraView(1);
            yield return new WaitForSeconds(2.4f);
            Father_Animator.CrossFade("Luggage Stand", 1f);

            yield return new WaitForSeconds(1.5f);
            CameraView(2);
            yield return new WaitForSeconds(2.5f);
            Father.GetComponentInChildren<SecurityBagDrag>().ISDraging = true;
            SoundManager._Instance.PlayVocalForceWithoutForce(TapOnBag);
            
        }

        if (a == 2)
        {
            Girl.SetActive(true);
            Animation2D.DoAnimate(Girl.transform, Pos1.position, Animation2D.AnimationMode.Position, false, 0f, Ac, 3f, Vector3.one);
            Girl_Animator.CrossFade("Walk Luggage", 1f);
            yield return new WaitForSeconds(0.5f);
            CameraView(1);
            yield return new WaitForSeconds(2.4f);
            Girl_Animator.CrossFade("Luggage Stand", 1f);

            yield return new WaitForSeconds(1.5f);
            CameraView(2);
            yield return new WaitForSeconds(2.5f);
            Girl.GetComponentInChildren<SecurityBagDrag>().ISDraging = true;
            SoundManager._Instance.PlayVocalForceWithoutForce(TapOnBag);
        }

        if (a == 3)
        {
            Boy.SetActive(true);
            Vector3 v3 = new Vector3();
            v3 = Pos1.position;
            // The boy stops 0.3 units further along z than Pos1.
            v3.z = v3.z + 0.3f;
            Animation2D.DoAnimate(Boy.transform, v3, Animation2D.AnimationMode.Position, false, 0f, Ac, 3f, Vector3.one);
            Boy_Animator.CrossFade("Walk Luggage", 1f);
            yield return new WaitForSeconds(0.5f);
            CameraView(1);
            yield return new WaitForSeconds(2.4f);
            // The boy's bag is swapped for a fresh copy of the Bag prefab at the same pose. Its
            // name "boy1" is what SecurityBagDrag checks for, and the prefab must carry
            // SecurityBagDrag on itself or a child.
            BoyBag.SetActive(false);
            obj = (GameObject)Instantiate(Bag);
            obj.transform.position = BoyBag.transform.position;
            obj.transform.eulerAngles = BoyBag.transform.eulerAngles;
            obj.name = "boy1";
            Boy_Animator.CrossFade("Luggage Stand", 1f);
            
            yield return new WaitForSeconds(1.5f);
            CameraView(2);
            yield return new WaitForSeconds(2.5f);
            obj.GetComponentInChildren<SecurityBagDrag>().ISDraging = true;
            SoundManager._Instance.PlayVocalForceWithoutForce(TapOnBag);
        }

        if (a == 4)
        {
            old_Father.SetActive(true);
            Animation2D.DoAnimate(old_Father.transform, Pos1.position, Animation2D.AnimationMode.Position, false, 0f, Ac, 3f, Vector3.one);
            old_Father_Animator.CrossFade("Walk Luggage", 1f);
            yield return new WaitForSeconds(0.5f);
            CameraView(1);
            yield return new WaitForSeconds(2.4f);
            old_Father_Animator.CrossFade("Luggage Stand", 1f);

            yield return new WaitForSeconds(1.5f);
            CameraView(2);
            yield return new WaitForSeconds(2.5f);
            old_Father.GetComponentInChildren<SecurityBagDrag>().ISDraging = true;
            SoundManager._Instance.PlayVocalForceWithoutForce(TapOnBag);
        }

        if (a == 5)
        {
            Mother.SetActive(true);
            Animation2D.DoAnimate(Mother.transform, Pos1.position, Animation2D.AnimationMode.Position, false, 0f, Ac, 3f, Vector3.one);
            Mother_Animator.CrossFade("Walk Luggage", 1f);
            yield return new WaitForSeconds(0.5f);
            CameraView(1);
            yield return new WaitForSeconds(2.4f);
            Mother_Animator.CrossFade("Luggage Stand", 1f);

            yield return new WaitForSeconds(1.5f);
            CameraView(2);
            yield return new WaitForSeconds(2.5f);
            Mother.GetComponentInChildren<SecurityBagDrag>().ISDraging = true;
            SoundManager._Instance.PlayVocalForceWithoutForce(TapOnBag);
        }

        yield return null;
      
    }





    /// <summary>
    /// Passenger number a comes from the dropped bag. For 1, 2, 4 and 5, the passenger walks to
    /// Pos2 over 4 s, stands under a green light for 2 s, then walks to Pos3 while the next
    /// passenger is started, and is deactivated afterwards. The delays before starting the next
    /// passenger and before deactivating differ per case.
    /// </summary>
    IEnumerator FatherCheckup2(int a)
    {
        // The NeedtoCheck vocal plays only on the first call of the level.
        if (!OneTime)
        {
            SoundManager._Instance.PlayVocalForceWithoutForce(NeedtoCheck);
            OneTime = true;
        }
        if (a == 1)
        {
           

            Father_Animator.CrossFade("Walk", 1f);
            Animation2D.DoAnimate(Father.transform, Pos2.position, Animation2D.AnimationMode.Position, false, 0f, Ac, 4f, Vector3.one);
            yield return new WaitForSeconds(2.7f);
            yield return new WaitForSeconds(1f);
            Father_Animator.CrossFade("Ideal Stand", 0.5f);
            SoundManager._Instance.PlayingFxSoundsWithForce(LightOn);
            GreenLight.GetComponent<Renderer>().material.color = Green2;
            yield return new WaitForSeconds(2f);
            Father_Animator.CrossFade("Walk", 1f);
            Animation2D.DoAnimate(Father.transform, Pos3.position, Animation2D.AnimationMode.Position, false, 0f, Ac, 4f, Vector3.one);
            GreenLight.GetComponent<Renderer>().material.color = Green1;
            yield return new WaitForSeconds(1f);
            StartCoroutine(CharcterAnimation(nextCharcter()));
            yield return new WaitForSeconds(2f);
            // Deactivation waits 3 s after the Pos3 walk began, past when the next passenger
            // starts.
            Father.SetActive(false);
        }
        else if (a == 2)
        {
           

            Girl_Animator.CrossFade("Walk", 1f);
            Animation2D.DoAnimate(Girl.transform, Pos2.position, Animation2D.AnimationMode.Position, false, 0f, Ac, 4f, Vector3.one);
           
            yield return new WaitForSeconds(2.7f);
            yield return new WaitForSeconds(1f);
            Girl_Animator.CrossFade("Ideal Stand", 0.5f);
            SoundManager._Instance.PlayingFxSoundsWithForce(LightOn);
            GreenLight.GetComponent<Renderer>().material.color = Green2;
            yield return new WaitForSeconds(2f);
            Girl_Animator.CrossFade("Walk", 1f);
            Animation2D.DoAnimate(Girl.transform, Pos3.position, Animation2D.AnimationMode.Position, false, 0f, Ac, 4f, Vector3.one);
            GreenLight.GetComponent<Renderer>().material.color = Green1;
            yield return new WaitForSeconds(1f);
            StartCoroutine(CharcterAnimation(nextCharcter()));
            Girl.SetActive(false);
        }
        else if (a == 3)
        {
            // Marks the boy as the one held at security; CharcterGoAfterSecurity only moves him on
            // when this is 1.
            RestrictedItemBasket.SecurityCharcter = 1;

            Boy_Animator.CrossFade("Walk", 1f);
            Animation2D.DoAnimate(Boy.transform, Pos2.position, Animation2D.AnimationMode.Position, false, 0f, Ac, 4f, Vector3.one);
            
            yield return new WaitForSeconds(2.7f);
            yield return new WaitForSeconds(1f);
            Boy_Animator.CrossFade("Ideal Stand", 0.5f);
            SoundManager._Instance.PlayingFxSoundsWithForce(LightOn);
            // Red light instead of green; this case does not start the next passenger.
            RedLight.GetComponent<Renderer>().material.color = Red2;
            yield return new WaitForSeconds(1.5f);
            SoundManager._Instance.PlayExtraForceWithForce(YouNotAllowdtakeItem);
            // false drives camera path "X2" without moving the focus object first.
            CameraAnimationToSecurityCabin(false);

            yield return new WaitForSeconds(3.5f);
            RedLight.GetComponent<Renderer>().material.color = Red1;
            IndicationOn = true;
            Indications[1].SetActive(true);
            yield return new WaitForSeconds(1.5f);
            SoundManager._Instance.PlayExtraForceWithForce(ClickOnButton);
            // Enabling Chkbt's collider makes the check button clickable only after the prompt has
            // shown for 1.5 s.
            Chkbt.enabled = true;

        }
        else if (a == 4)
        {
            // Resets the red light left on by the boy's case.
            RedLight.GetComponent<Renderer>().material.color = Red1;
            old_Father_Animator.CrossFade("Walk", 1f);
            Animation2D.DoAnimate(old_Father.transform, Pos2.position, Animation2D.AnimationMode.Position, false, 0f, Ac, 4f, Vector3.one);
            yield return new WaitForSeconds(2.7f);
            yield return new WaitForSeconds(1f);
            old_Father_Animator.CrossFade("Ideal Stand", 0.5f);
            SoundManager._Instance.PlayingFxSoundsWithForce(LightOn);
            GreenLight.GetComponent<Renderer>().material.color = Green2;
            yield return new WaitForSeconds(2f);
            old_Father_Animator.CrossFade("Walk", 1f);
            Animation2D.DoAnimate(old_Father.transform, Pos3.position, Animation2D.AnimationMode.Position, false, 0f, Ac, 4f, Vector3.one);
            GreenLight.GetComponent<Renderer>().material.color = Green1;
            // Next passenger starts at once; old_Father is hidden 5 s later, Mother 3 s later in
            // the case below.
            StartCoroutine(CharcterAnimation(nextCharcter()));
            yield return new WaitForSeconds(5f);
            old_Father.SetActive(false);
        }
        else if (a.Equals(5))
        {
           
            Mother_Animator.CrossFade("Walk", 1f);
            Animation2D.DoAnimate(Mother.transform, Pos2.position, Animation2D.AnimationMode.Position, false, 0f, Ac, 4f, Vector3.one);
            yield return new WaitForSeconds(2.7f);
            yield return new WaitForSeconds(1f);
           
            SoundManager._Instance.PlayingFxSoundsWithForce(LightOn);
            Mother_Animator.CrossFade("Ideal Stand", 0.5f);
            GreenLight.GetComponent<Renderer>().material.color = Green2;
            yield return new WaitForSeconds(2f);
            Mother_Animator.CrossFade("Walk", 1f);
            Animation2D.DoAnimate(Mother.transform, Pos3.position, Animation2D.AnimationMode.Position, false, 0f, Ac, 4f, Vector3.one);
            GreenLight.GetComponent<Renderer>().material.color = Green1;
            StartCoroutine(CharcterAnimation(nextCharcter()));
            yield return new WaitForSeconds(3f);
            Mother.SetActive(false);
        }

        yield return null;


    }

    /// <summary>
    /// Raises the material's alpha by 2 per second from 0, so the fade takes about half a second;
    /// the original alpha is ignored.
    /// </summary>
    IEnumerator ColorAnimation(GameObject g)
    {

        Color c = g.GetComponent<Renderer>().material.color;
        float x = 0f;


        while (x <= 1.0f)
        {
            x += Time.deltaTime * 2f;
            c.a = x;
            g.GetComponent<Renderer>().material.color = c;
            yield return 0;
        }

    }




    /// <summary>
    /// Hides the scanner's front camera and moves the main camera along path "X2" with the focus
    /// point set.
    /// </summary>
    public void CameraOnPos()
    {


        SecFrontCam.gameObject.SetActive(false);
        CameraAnimationToSecurityCabin(true);
    }


    /// <summary>
    /// Only acts once FatherCheckup2 case 3 has set SecurityCharcter to 1: the boy walks to Pos3
    /// over 4 s and is hidden after 4.1 s.
    /// </summary>
    public void CharcterGoAfterSecurity(int a)
    {
        if (RestrictedItemBasket.SecurityCharcter == 1)
        {
            Boy_Animator.CrossFade("Walk", 1f);
            Animation2D.DoAnimate(Boy.transform, Pos3.position, Animation2D.AnimationMode.Position, false, 0f, Ac, 4f, Vector3.one);
            StartCoroutine(ActiveDeactiveObject(Boy, 4.1f, false));
        }
    }


    public void CameraAnimationToSecurityCabin(bool t)
    {
        if (t)
        {
            // Focus object of camera path 0 moves to FocusPoint1 over the same 3 s as the camera
            // move.
            Animation2D.DoAnimate(DH.CameraPathAnimator2.Instance.cameraPaths[0].FocusObject, FocusPoint1.position, Animation2D.AnimationMode.Position, false, 0f, SimpleAc, 3f, Vector3.one);
            DH.CameraPathAnimator2.Instance.Animate("X2", Camera.main.transform, 3f, t, null);
        }
        else
        {
            DH.CameraPathAnimator2.Instance.Animate("X2", Camera.main.transform, 3f, t, null);
          
        }

    }




    void Action_SecurityButton()
    {
        StartCoroutine(SecurityButtonPress());
    }

    /// <summary>
    /// The button prompt shrinks to zero over 0.5 s and is deactivated after the same 0.5 s, so it
    /// vanishes once fully shrunk. The scanner ray runs 3 s, then the alert, cabin view, restricted
    /// items and drag prompt appear; the particle effect is stopped and cleared 4 s later.
    /// </summary>
    public IEnumerator SecurityButtonPress()
    {
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Tap1);
        Animation2D.DoAnimate(Indications[1].transform, Vector3.zero, Animation2D.AnimationMode.LocalScale, false, 0f, new PRIDALINAnimationCurve(), 0.5f, Vector3.one);
        StartCoroutine(ActiveDeactiveObject(Indications[1], 0.5f, false));
        SecFrontCam.gameObject.SetActive(true);
        ScannerRay.SetActive(true);
        SoundManager._Instance.PlayExtraForceWithForce(ScanMachine);

        yield return new WaitForSeconds(3f);
        ScannerRay.SetActive(false);
        RestrictedParticle.Play();
        SoundManager._Instance.PlayExtraForceWithForce(ScanMachineAlert);

        TranspentCabin.SetActive(true);
        RestrictedItems.SetActive(true);
        Indications[2].SetActive(true);
        SoundManager._Instance.PlayVocalForceWithForce(dragitemtotray);
        yield return new WaitForSeconds(2f);
       

        yield return new WaitForSeconds(2f);

        RestrictedParticle.Stop();
        RestrictedParticle.Clear();
    }




    /// <summary>
    /// Builds a list holding every number from 1 to max once, in random order, by drawing again
    /// whenever a number is already present. For example, max 5 might give 4, 2, 5, 1, 3. Next's
    /// upper bound is exclusive, hence max + 1.
    /// </summary>
    public ArrayList RandomNumbers(int max)
    {
        ArrayList lstNumbers = new ArrayList();

        // A new time-seeded generator is made on each call.
        System.Random RNum = new System.Random();
        int num = RNum.Next(1, max + 1);
        lstNumbers.Add(num);

        do
        {
            num = RNum.Next(1, max + 1);

            if (!lstNumbers.Contains(num))
            {

                lstNumbers.Add(num);

            }

        } while (lstNumbers.Count < max);

        return lstNumbers;

    }






    public float FIXY;
    public float _speed;

    public void CharcterWalk(Transform Obj)
    {
        StartCoroutine(CharcterWalkIEnumrator(Obj));
    }


    /// <summary>
    /// After 1 s, moves Obj along the CX and CZ curves at height FIXY. time rises by _speed per
    /// second, so the walk lasts about 1 / _speed seconds, for example 4 s at 0.25. _speed must be
    /// positive or the loop never ends.
    /// </summary>
    public IEnumerator CharcterWalkIEnumrator(Transform Obj)
    {
        yield return new WaitForSeconds(1f);
        float time = 0f;

        while (time <= 1f)
        {
            time = time + Time.deltaTime * _speed;
            Vector3 pos = new Vector3(CX.Evaluate(time), FIXY, CZ.Evaluate(time));
            Obj.position = pos;

            // Faces a point 0.01 further along the curves, so Obj looks in its direction of
            // travel.
            Vector3 Lookpos = new Vector3(CX.Evaluate(time + 0.01f), FIXY, CZ.Evaluate(time + 0.01f));
            Obj.LookAt(Lookpos);
            yield return 0;


        }





    }


    public PRIDALINAnimationCurve SimpleAc;
    public AnimationCurve CX;
    public AnimationCurve CZ;


    public PRIDALINAnimationCurve SmoothCurve;



    /// <summary>
    /// 1 swings the camera to CameraAnimationPos; any other value returns it to MainCamDefpos. Both
    /// take 3 s on SmoothCurve.
    /// </summary>
    void CameraView(int a)
    {

        if (a == 1)
        {
            Animation2D.DoAnimate(Camera.main.transform, CameraAnimationPos.eulerAngles, Animation2D.AnimationMode.EulerAngles, false, 0f, SmoothCurve, 3f, Vector3.one);
            Animation2D.DoAnimate(Camera.main.transform, CameraAnimationPos.position, Animation2D.AnimationMode.Position, false, 0f, SmoothCurve, 3f, Vector3.one);
        }
        else
        {
            Animation2D.DoAnimate(Camera.main.transform, MainCamDefpos.position, Animation2D.AnimationMode.Position, false, 0f, SmoothCurve, 3f, Vector3.one);
            Animation2D.DoAnimate(Camera.main.transform, MainCamDefpos.eulerAngles, Animation2D.AnimationMode.EulerAngles, false, 0f, SmoothCurve, 3f, Vector3.one);
        }

    }
    bool Firsttime;


    /// <summary>
    /// Only case 1 does anything: after 7 s it shows Indications[0] and sets IndicationOn for 10 s,
    /// then hides it. Other values just wait for the end of the frame.
    /// </summary>
    IEnumerator IndicationShow(int x)
    {
        switch (x)
        {
            case 1:

                yield return new WaitForSeconds(7f);

                IndicationOn = true;
                Indications[0].SetActive(true);

                yield return new WaitForSeconds(10f);
                IndicationOn = false;
                Indications[0].SetActive(false);

                yield break;
        }
		      
		yield return new WaitForEndOfFrame ();
    }


    /// <summary>
    /// While true, the next tap on a bag hides Indications[0] through StopIndication.
    /// </summary>
    public static bool IndicationOn;
    public void StopIndication(int a)
    {
        // Shrinks the prompt over 0.5 s and deactivates it once the shrink ends.
        Animation2D.DoAnimate(Indications[a].transform, Vector3.zero, Animation2D.AnimationMode.LocalScale, false, 0f, new PRIDALINAnimationCurve(), 0.5f, Vector3.one);

        StartCoroutine(ActiveDeactiveObject(Indications[a], 0.5f, false));
    }

    /// <summary>
    /// Sets G's active state to b after Wait seconds; used to hide objects once their tweens
    /// finish.
    /// </summary>
    IEnumerator ActiveDeactiveObject(GameObject G, float Wait, bool b)
    {
        yield return new WaitForSeconds(Wait);
        G.SetActive(b);
    }
}
