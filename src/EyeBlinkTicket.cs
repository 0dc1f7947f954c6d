/*
 * Makes eyes blink by tweening a helper transform's local x from 0 to 100 and back on a repeating
 * timer. Every LateUpdate copies that x into the blend shape weights, so the animation system
 * drives the shape indirectly.
 */
using UnityEngine;
using System.Collections;

public class EyeBlinkTicket : MonoBehaviour {
    int BlendShapeCount;
	public SkinnedMeshRenderer SkinMeshRendere, LeftEyemesh, RightEyemesh;
    public int EyeIndex;
    public Transform Tx;
	public PRIDALIN.PRIDALINAnimationCurve ac;
	public float speed;

    void Awake() {
        PRIDALIN.Animation2D.CacheAnimation2D(10);
    }

	// Use this for initialization
	void Start () {
		speed = 2f;
        Tx.localPosition = new Vector3(0, 0, 0);
        // Start overwrites speed with 2, so the first blink runs at once and later blinks repeat
        // every 2 × 7 = 14 s. Changing speed afterwards does not change this interval.
        InvokeRepeating("Animate",0f,speed*7f);
	}

    void Animate()
    {
        StartCoroutine(AniamtionOfEye());
    
    }
	
    IEnumerator AniamtionOfEye()
    {
        PRIDALIN.Animation2D.StopAndRemoveAllAnimations(Tx);
        Tx.localPosition = new Vector3(0, 0, 0);
        // Clearing earlier animations and zeroing the position first means each blink starts from
        // open, even if the previous one was cut off.
        PRIDALIN.Animation2D.DoAnimate(Tx, new Vector3(100, 0, 0), PRIDALIN.Animation2D.AnimationMode.LocalPosition,false, 0, ac, speed,Vector3.one);
        yield return new WaitForSeconds(speed);
        PRIDALIN.Animation2D.StopAndRemoveAllAnimations(Tx);
        PRIDALIN.Animation2D.DoAnimate(Tx, new Vector3(0, 0, 0), PRIDALIN.Animation2D.AnimationMode.LocalPosition,false, 0, ac, speed,Vector3.one);
    }

	void LateUpdate () {
		// Local x is used directly as the weight, so the 0 to 100 tween maps onto Unity's usual 0
		// to 100 blend shape range. The extra eye meshes are optional and always use blend shape
		// 0.
		SkinMeshRendere.SetBlendShapeWeight(EyeIndex, Tx.localPosition.x);

        if (LeftEyemesh != null)
        {
            LeftEyemesh.SetBlendShapeWeight(0, Tx.localPosition.x);
        }
        if (RightEyemesh != null)
        {
            RightEyemesh.SetBlendShapeWeight(0, Tx.localPosition.x);
        }

	}

}
