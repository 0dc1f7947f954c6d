using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class WalkingAnimation : MonoBehaviour
{
    public Dailpad Dailpad;
    //Character Animators
    public Animator FatherController;
    public Animator MotherController;
    public Animator GirlController;
    public Animator GrandFatherController;
    public Animator GrandMotherController;
    public Animator BoyController;

    //Charatcter's NavMeshAgent
    public NavMeshAgent FatherNavMeshAgent;
    public NavMeshAgent MotherNavMeshAgent;
    public NavMeshAgent GirlNavMeshAgent;
    public NavMeshAgent GrandFatherNavMeshAgent;
    public NavMeshAgent GrandMotherNavMeshAgent;
    public NavMeshAgent BoyNavMeshAgent;

    //Door transforms for Opening Effect
    public Transform door_left;
    public Transform door_right;

    //Character's transform
    public Transform father_transform;
    public Transform mother_transform;
    public Transform girl_transform;
    public Transform grandfather_transform;
    public Transform grandmother_transform;
    public Transform boy_transform;

    //Walking Destination of chracter
    public Transform InitialPositionNearDoor;
    public Transform GeneralWalkingDestination;
    public Transform FatherWalkingDestination;
    public Transform MotherWalkingDestination;
    public Transform GirlWalkingDestination;
    public Transform GrandFatherWalkingDestination;
    public Transform GrandMotherWalkingDestination;
    public Transform BoyWalkingDestination;

    public Vector3 Initial_pos_door_left;
    public Vector3 Initial_pos_door_right;

    //Camera Game Objects
    public GameObject Door_cam;
    public GameObject Telephone_cam;

    public GameObject telephone_quad_obj;
    public GameObject Old_telephone;
    public GameObject fone_pose;

    //Material for Camera Transition Effect
    public Material door_cam_quad;
    public Material telephone_cam_quad;

    public GameObject ButtonForTelephoneSelection;
    public ParticleSystem Star_Particle;


    public AudioClip Fx_DoorOpen, vocal_LookSoManyPeopleAreEntering;
    public AudioClip vocal_TapOnTheTelephone;
    public AudioClip vocal_InsertTheCoinForCalling, Fx_PhoneTap;

    private void Awake()
    {
        //Setting initial alpha of the quad materials
        door_cam_quad.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        telephone_cam_quad.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(1.0f);
        // The closed door positions are read before the tweens move the doors, after a 1 s delay.
        Initial_pos_door_left = door_left.localPosition;
        Initial_pos_door_right = door_right.localPosition;
        yield return new WaitForEndOfFrame();
        //Opening the door
        door_left.DOLocalMove(new Vector3(-0.0125f, 0.00895f, 0.0318f), 2.0f);
        door_right.DOLocalMove(new Vector3(0.0112f, 0.00895f, 0.0318f), 2.0f);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_DoorOpen);
        yield return new WaitForSeconds(1.0f);
        telephone_quad_obj.SetActive(false);
        StartCoroutine(FatherWalkingAnimationRoutine());
    }

    IEnumerator FatherWalkingAnimationRoutine()
    {
        yield return new WaitForEndOfFrame();
        FatherController.SetBool("IsIdle", false);
        FatherController.SetBool("IsWalk", true);
        yield return new WaitForSeconds(1.0f);
        //Time calculation for going to target position
        float FatherWalkingTime = Vector3.Distance(father_transform.position, GeneralWalkingDestination.position) / FatherNavMeshAgent.speed;
        FatherNavMeshAgent.SetDestination(GeneralWalkingDestination.position);
        // Each routine starts the next character once it is itself heading for the general
        // destination. The order is father, mother, girl, grandfather, grandmother, boy, so the
        // family walks in one after another.
        StartCoroutine(MotherWalkingAnimationRoutine());
        // The father gets 3 s of slack on each leg, and the others get none.
        yield return new WaitForSeconds(FatherWalkingTime + 3.0f);
        float time2 = Vector3.Distance(father_transform.position, FatherWalkingDestination.position) / FatherNavMeshAgent.speed;
        FatherNavMeshAgent.SetDestination(FatherWalkingDestination.position);
        //Time calculation end for next animation wait time
        yield return new WaitForSeconds(time2 + 3.0f);
        FatherController.SetBool("IsWalk", false);
        FatherController.SetBool("IsIdle", true);
        FatherController.StopPlayback();
    }

    IEnumerator MotherWalkingAnimationRoutine()
    {
        yield return new WaitForEndOfFrame();
        MotherController.SetBool("IsIdle", false);
        MotherController.SetBool("IsWalk", true);
        // The walk animation starts 1.75 s before the agent moves, so each character is already
        // animating when it leaves.
        yield return new WaitForSeconds(1.75f);
        //Time calculation for going to target position
        float time1 = Vector3.Distance(mother_transform.position, InitialPositionNearDoor.position) / MotherNavMeshAgent.speed;
        MotherNavMeshAgent.SetDestination(InitialPositionNearDoor.position);
        //Time calculation end for next animation wait time
        yield return new WaitForSeconds(time1);

        //Time calculation for going to target position
        float MotherWalkingTime = Vector3.Distance(mother_transform.position, GeneralWalkingDestination.position) / MotherNavMeshAgent.speed;
        MotherNavMeshAgent.SetDestination(GeneralWalkingDestination.position);
        StartCoroutine(GirlWalkingAnimationRoutine());
        //Time calculation end for next animation wait time
        yield return new WaitForSeconds(MotherWalkingTime);
        float time2 = Vector3.Distance(mother_transform.position, MotherWalkingDestination.position) / MotherNavMeshAgent.speed;
        MotherNavMeshAgent.SetDestination(MotherWalkingDestination.position);

        //Time calculation end for next animation wait time
        yield return new WaitForSeconds(time2);
        MotherController.SetBool("IsIdle", true);
        MotherController.SetBool("IsWalk", false);
        MotherController.StopPlayback();
    }

    IEnumerator GirlWalkingAnimationRoutine()
    {
        yield return new WaitForEndOfFrame();
        GirlController.SetBool("IsIdle", false);
        GirlController.SetBool("IsWalk", true);
        yield return new WaitForSeconds(1.75f);
        //Time calculation for going to target position
        float time1 = Vector3.Distance(girl_transform.position, InitialPositionNearDoor.position) / GirlNavMeshAgent.speed;
        GirlNavMeshAgent.SetDestination(InitialPositionNearDoor.position);
        //Time calculation end for next animation wait time
        yield return new WaitForSeconds(time1);
        // The next character and the voice line start when the girl reaches the door point, not
        // when she reaches her own spot.
        StartCoroutine(GrandFatherWalkingAnimationRoutine());
        SoundManager._Instance.PlayVocalForceWithoutForce(vocal_LookSoManyPeopleAreEntering);
        //Time calculation for going to target position
        float GirlWalkingTime = Vector3.Distance(girl_transform.position, GeneralWalkingDestination.position) / GirlNavMeshAgent.speed;
        GirlNavMeshAgent.SetDestination(GeneralWalkingDestination.position);
        //Time calculation end for next animation wait timer
        yield return new WaitForSeconds(GirlWalkingTime);

        float time2 = Vector3.Distance(girl_transform.position, GirlWalkingDestination.position) / GirlNavMeshAgent.speed;
        GirlNavMeshAgent.SetDestination(GirlWalkingDestination.position);
        //Time calculation end for next animation wait time
        yield return new WaitForSeconds(time2);
        GirlController.SetBool("IsIdle", true);
        GirlController.SetBool("IsWalk", false);
        GirlController.StopPlayback();
    }

    IEnumerator GrandFatherWalkingAnimationRoutine()
    {
        yield return new WaitForEndOfFrame();
        GrandFatherController.SetBool("IsIdle", false);
        GrandFatherController.SetBool("IsWalk", true);
        yield return new WaitForSeconds(1.75f);
        //Time calculation for going to target position
        float time1 = Vector3.Distance(grandfather_transform.position, InitialPositionNearDoor.position) / GrandFatherNavMeshAgent.speed;
        GrandFatherNavMeshAgent.SetDestination(InitialPositionNearDoor.position);
        //Time calculation end for next animation wait time
        yield return new WaitForSeconds(time1);

        //Time calculation for going to target position
        float GrandFatherWalkingTime = Vector3.Distance(grandfather_transform.position, GeneralWalkingDestination.position) / GrandFatherNavMeshAgent.speed;
        GrandFatherNavMeshAgent.SetDestination(GeneralWalkingDestination.position);
        StartCoroutine(GrandMotherWalkingAnimationRoutine());
        //Time calculation end for next animation wait time
        yield return new WaitForSeconds(GrandFatherWalkingTime);

        float time2 = Vector3.Distance(grandfather_transform.position, GrandFatherWalkingDestination.position) / GrandFatherNavMeshAgent.speed;
        GrandFatherNavMeshAgent.SetDestination(GrandFatherWalkingDestination.position);

        //Time calculation end for next animation wait time
        yield return new WaitForSeconds(time2);
        GrandFatherController.SetBool("IsIdle", true);
        GrandFatherController.SetBool("IsWalk", false);
        GrandFatherController.StopPlayback();
    }

    IEnumerator GrandMotherWalkingAnimationRoutine()
    {
        yield return new WaitForEndOfFrame();
        GrandMotherController.SetBool("IsIdle", false);
        GrandMotherController.SetBool("IsWalk", true);
        yield return new WaitForSeconds(1.75f);
        //Time calculation for going to target position
        float time1 = Vector3.Distance(grandmother_transform.position, InitialPositionNearDoor.position) / GrandMotherNavMeshAgent.speed;
        GrandMotherNavMeshAgent.SetDestination(InitialPositionNearDoor.position);
        //Time calculation end for next animation wait time
        yield return new WaitForSeconds(time1);

        //Time calculation for going to target position
        float GrandMotherWalkingTime = Vector3.Distance(grandmother_transform.position, GeneralWalkingDestination.position) / GrandMotherNavMeshAgent.speed;
        GrandMotherNavMeshAgent.SetDestination(GeneralWalkingDestination.position);
        // The boy's routine starts no further routine, so the chain ends with him.
        StartCoroutine(BoyWalkingAnimationRoutine());
        //Time calculation end for next animation wait time
        yield return new WaitForSeconds(GrandMotherWalkingTime);

        //Time calculation for going to target position
        float time2 = Vector3.Distance(grandmother_transform.position, GrandMotherWalkingDestination.position) / GrandMotherNavMeshAgent.speed;
        GrandMotherNavMeshAgent.SetDestination(GrandMotherWalkingDestination.position);
        //Time calculation end for next animation wait time
        yield return new WaitForSeconds(time2);
        GrandMotherController.SetBool("IsIdle", true);
        GrandMotherController.SetBool("IsWalk", false);
        GrandMotherController.StopPlayback();
    }

    IEnumerator BoyWalkingAnimationRoutine()
    {
        yield return new WaitForEndOfFrame();
        BoyController.SetBool("IsIdle", false);
        BoyController.SetBool("IsWalk", true);
        yield return new WaitForSeconds(1.75f);
        //Time calculation for going to target position
        float time1 = Vector3.Distance(boy_transform.position, InitialPositionNearDoor.position) / BoyNavMeshAgent.speed;
        BoyNavMeshAgent.SetDestination(InitialPositionNearDoor.position);
        //Time calculation end for next animation wait time
        yield return new WaitForSeconds(time1);
        //Time calculation for going to target position
        float time2 = Vector3.Distance(boy_transform.position, GeneralWalkingDestination.position) / BoyNavMeshAgent.speed;
        BoyNavMeshAgent.SetDestination(GeneralWalkingDestination.position);
        //Time calculation end for next animation wait timer
        yield return new WaitForSeconds(time2);

        //Time calculation for going to target position
        float BoyWalkingTime = Vector3.Distance(boy_transform.position, BoyWalkingDestination.position) / BoyNavMeshAgent.speed;
        BoyNavMeshAgent.SetDestination(BoyWalkingDestination.position);
        //Time calculation end for next animation wait time
        ButtonForTelephoneSelection.SetActive(true);
        Star_Particle.Play();
        SoundManager._Instance.PlayVocalForceWithoutForce(vocal_TapOnTheTelephone);
        yield return new WaitForSeconds(BoyWalkingTime);
        BoyController.SetBool("IsIdle", true);
        BoyController.SetBool("IsWalk", false);
        BoyController.StopPlayback();
    }

    /// <summary>
    /// Hides the prompt and stars, then starts the camera switch.
    /// </summary>
    void Action_TelephoneSelected()
    {
        ButtonForTelephoneSelection.SetActive(false);
        Star_Particle.Stop();
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_PhoneTap);
        StartCoroutine(CamTransitionEffect());
    }

    IEnumerator CamTransitionEffect()
    {
        yield return new WaitForEndOfFrame();
        // The door camera is covered by fading its quad to opaque over 2 s.
        door_cam_quad.DOFade(1.0f, 2.0f);
        // The settings UI is hidden until the new view is showing.
        AirportUI.Instance.SettingParent.SetActive(false);
        // This wait is 0.1 s longer than the 2 s fade, so the cameras switch only once the quad is
        // fully opaque.
        yield return new WaitForSeconds(2.1f);
        Door_cam.SetActive(false);
        // The telephone quad is turned on still opaque from Awake, so the switch to the telephone
        // camera stays hidden.
        telephone_quad_obj.SetActive(true);
        Telephone_cam.SetActive(true);
        fone_pose.SetActive(true);
        Old_telephone.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        // Fading the telephone quad to clear over 2 s reveals the telephone view, while the coin
        // indicator and the voice prompt appear.
        telephone_cam_quad.DOFade(0.0f, 2.0f);
        Dailpad.coinIndicator.SetActive(true);
        AirportUI.Instance.SettingParent.SetActive(true);
        SoundManager._Instance.PlayVocalForceWithoutForce(vocal_InsertTheCoinForCalling);
    }
}
