/*
 * Lets the player drag one passenger's bag with the mouse and drop it in place. A bag only
 * responds after SecurityChekupStart sets ISDraging to true, and that setter records where the bag
 * rests. On release, a ray cast to the right decides the outcome. On a hit, the bag tweens onto
 * targetRef, then slides to local z = 0, and FatherCheckup2 is started with this bag's passenger
 * number. On a miss, the bag tweens back to its recorded position.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider))]
public class SecurityBagDrag : MonoBehaviour
{

    /// <summary>
    /// Pose the bag snaps to when a drop succeeds; for the bag named "boy1" it is looked up at drop
    /// time instead.
    /// </summary>
    public Transform targetRef;
    public PRIDALINAnimationCurve Ac;
    Vector3 screenPoint;
    Vector3 offset;
    public GameObject Bag;
    GameObject obj;

    public Bounds bounds;

    public bool isdraging;
    /// <summary>
    /// Setting true stores the current position in Defaultpos, which a failed drop returns to;
    /// setting false leaves Defaultpos untouched.
    /// </summary>
    public bool ISDraging
    {
        get
        {
            return isdraging;
        }
        set
        {
            if (value == true)
            {
                Defaultpos = transform.position;
            }
            isdraging = value;
        }

    }
    public ParticleSystem Ps;
    public Rect DragRect;
    public Transform DragTrans;
    bool dragingStart = false;
    public float dragtime;
    public Vector3 Defaultpos;
    bool onetimesave;

    /// <summary>
    /// Waits one second so SecurityChekupStart.Start has already copied its drag-area bounds into
    /// Bs before they are read here.
    /// </summary>
    IEnumerator Start()
    {
       

        Ps = GameObject.Find("PickUp").GetComponent<ParticleSystem>();

        yield return new WaitForSeconds(1f);
        
            bounds = SecurityChekupStart.Instance.Bs;   
        
    }
    void OnMouseDown()
    {
        // Any tap on a bag while a prompt shows hides Indications[0] via StopIndication(0).
        if (SecurityChekupStart.IndicationOn)
        {
            SecurityChekupStart.Instance.StopIndication(0);
        }
        if (ISDraging)
        {

            SoundManager._Instance.PlayingFxSoundsWithoutForce(SecurityChekupStart.Instance.Tap1);
            // Running tweens are cancelled so they do not fight the drag for the transform.
            Animation2D.StopAndRemoveAllAnimations(transform);
            dragingStart = true;
            // The bag's screen depth is kept so the pointer can be mapped back to world space at
            // that same depth. The offset lets the bag move with the pointer without jumping its
            // pivot under the cursor.
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(InputX.mousePosition.x, InputX.mousePosition.y, screenPoint.z));
            transform.gameObject.layer = 12;
        }
    }

    void OnMouseDrag()
    {
        // dragingStart is only set by a press that happened while dragging was allowed, so a press
        // made before the bag unlocked does not move it.
        if (ISDraging && dragingStart == true)
        {
            dragtime += Time.deltaTime;
            Vector3 curScreenPoint = new Vector3(InputX.mousePosition.x, InputX.mousePosition.y, screenPoint.z);
            // Pointer position is projected at the depth captured on press, plus the grab offset,
            // so the bag stays in its original depth plane.
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            transform.position = curPosition;

    
           
        }
    }
    RaycastHit hitinfo;
    IEnumerator OnMouseUp()
    {
  
        // Ray goes along +x from the bag for up to 2048 units; a hit counts as a valid drop only
        // while the bag is still draggable.
        if (Physics.Raycast(transform.position, Vector3.right, out hitinfo, 2048) && ISDraging)
        {
            transform.parent = null;
            // Locks the bag at once so a second release cannot re-enter either branch.
            ISDraging = false;
            yield return new WaitForEndOfFrame();
            
                // The boy's bag is a runtime copy named "boy1", so it has no targetRef set
                // beforehand and finds its target by name.
                if (transform.name == "boy1")
                {
                    targetRef = GameObject.Find("boy2").transform;
                    Animation2D.DoAnimate(transform, targetRef.position, Animation2D.AnimationMode.Position, false, 0f, Ac, 0.5f, Vector3.one);
                    Animation2D.DoAnimate(transform, targetRef.localScale, Animation2D.AnimationMode.LocalScale, false, 0f, Ac, 0.5f, Vector3.one);
                    Animation2D.DoAnimate(transform, targetRef.eulerAngles, Animation2D.AnimationMode.EulerAngles, false, 0f, Ac, 0.5f, Vector3.one);                   

                    // Starts the slide 0.7 s after release, once the 0.5 s tweens to the target
                    // have finished.
                    Invoke("MoveToConvyeeBelt", 0.7f);

                   
                }
                else
                {
                    Animation2D.DoAnimate(transform, targetRef.position, Animation2D.AnimationMode.Position, false, 0f, Ac, 0.5f, Vector3.one);
                    Animation2D.DoAnimate(transform, targetRef.localScale, Animation2D.AnimationMode.LocalScale, false, 0f, Ac, 0.5f, Vector3.one);
                    Animation2D.DoAnimate(transform, targetRef.eulerAngles, Animation2D.AnimationMode.EulerAngles, false, 0f, Ac, 0.5f, Vector3.one);
                    Invoke("MoveToConvyeeBelt", 0.7f);
                }
           
           

            // Object names map to passenger numbers 1 to 5, matching the numbers CharcterAnimation
            // uses for Father, Girl, Boy, old_Father and Mother.
            if (transform.name == "Father_Bag")
            {
                SecurityChekupStart.Instance.StartCoroutine("FatherCheckup2", 1);

            }

            if (transform.name == "pasted__Girl_bag")
            {
                SecurityChekupStart.Instance.StartCoroutine("FatherCheckup2", 2);

            }

            if (transform.name == "boy1")
            {
                SecurityChekupStart.Instance.StartCoroutine("FatherCheckup2", 3);

            }

            if (transform.name == "Luggage4")
            {
                SecurityChekupStart.Instance.StartCoroutine("FatherCheckup2", 4);

            }

            if (transform.name == "Luggage:Mother")
            {
                SecurityChekupStart.Instance.StartCoroutine("FatherCheckup2", 5);

            }
            Invoke("PlayParticle", 0.5f);
        }
        else if (ISDraging == true)
        {
            // Missed drop: tweens back to the position stored when dragging was enabled, clears
            // dragtime and plays the retry vocal; the bag stays draggable.
            Animation2D.DoAnimate(transform, Defaultpos, Animation2D.AnimationMode.Position, false, 0f, Ac, 0.5f, Vector3.one)
                ; dragtime = 0;
            SoundManager._Instance.PlayVocalForceWithoutForce(SecurityChekupStart.Instance.tryagain);
        }

    }

   
    


    void PlayParticle()
    {
        Ps.Play();
        // Uses index 1 of ParticleSounds, so that array needs at least two clips.
        SoundManager._Instance.PlayingFxSoundsWithForce(SecurityChekupStart.Instance.ParticleSounds[1]);
    }
    void Late()
    {
        transform.position = targetRef.position;
        transform.eulerAngles = targetRef.eulerAngles;
    }

    /// <summary>
    /// Layer 0 is restored here after OnMouseDown set layer 12.
    /// </summary>
    void MoveToConvyeeBelt()
    {
        transform.gameObject.layer = 0;
        // Keeps local x and y and zeroes local z, tweening there over 5 s.
        Vector3 pos = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
        Animation2D.DoAnimate(transform, pos, Animation2D.AnimationMode.LocalPosition, false, 0f, Ac, 5f, Vector3.one);
        SoundManager._Instance.PlayExtraForceWithoutForce(SecurityChekupStart.Instance.BagOnMachine);
    }
}
