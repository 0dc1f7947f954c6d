/*
 * Animates blend shape weights through the local x of Tx. Starting at once and repeating every 14
 * seconds, a coroutine drives x to 100 with the curve ac and, after speed seconds, back toward 0.
 * LateUpdate copies x to the main mesh at EyeIndex and to shape 0 of each assigned eye mesh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PRIDALIN;

public class JustEyeBlink : MonoBehaviour
{
    private int 
                BlendShapeCount;

    public SkinnedMeshRenderer SkinMeshRendere,LeftEyemesh,RightEyemesh;
    public int EyeIndex;
    public Transform Tx;

    public PRIDALINAnimationCurve ac;
    public float speed;

    void OnEnable()
    {
        // Calls Animation2D.CacheAnimation2D(500) each time the component is enabled, before Start
        // schedules any animation.
        Animation2D.CacheAnimation2D(500);
    }
    // Use this for initialization
    void Start()
    {
        // Any inspector value of speed is replaced, so the interval is 2 × 7 = 14 seconds.
        speed = 2;
        Tx.localPosition = new Vector3(0, 0, 0);
        InvokeRepeating("Animate", 0, speed * 7);
    }

    void Animate()
    {
        StartCoroutine(AniamtionOfEye());
    }
    
    IEnumerator AniamtionOfEye()
    {
        // Stopping first and resetting x to 0 makes every cycle start from zero weight.
        Animation2D.StopAndRemoveAllAnimations(Tx);
        Tx.localPosition = new Vector3(0, 0, 0);
        Animation2D.DoAnimate(Tx,new Vector3(100,0,0), Animation2D.AnimationMode.LocalPosition, false, 0, ac, speed, Vector3.one);
        yield return new WaitForSeconds(speed);
        Animation2D.StopAndRemoveAllAnimations(Tx);
        Animation2D.DoAnimate(Tx,new Vector3(0,0,0), Animation2D.AnimationMode.LocalPosition, false, 0, ac, speed, Vector3.one);
    }
    // Update is called once per frame
    void LateUpdate()
    {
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
