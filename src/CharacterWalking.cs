/*
 * Seats six family characters one after another in a random order and ends the scene with a food
 * choice. Start draws the order into array_compare and starts the first character. Each
 * first-stage coroutine walks a character to the door and then to the queue point, shows its
 * ticket and enables one seat collider. The matching Action_seatN tap starts the second stage,
 * which walks the character to its seat, sits it, resets the shared ticket and starts the next
 * character from array_compare[counter]. After the sixth character is seated, Update shows the
 * hostess and trolley. The first food tap then starts BackToLevelSelection, which saves progress
 * and loads the "screen" level.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class CharacterWalking : MonoBehaviour
{
	#region variables
	/// <summary>
	/// Holds the per-character positions where the sitting particle is placed once that character
	/// has sat down.
	/// </summary>
	public AircraftInteriorGizmos _gizmos;
    public GameObject AirHostess,Trolley;
    public Transform PitStopDoor,PitStopLine1,PitStopLine2;
    public Transform Character_Father,Character_Boy ,Character_Mother, Character_GrandFather, Character_Girl ,Character_GrandMother;
    public Transform Destination,KidDestination, MotherDestination, GrandFatherDestination, GirlDestination ,GrandMotherDestination;
    public NavMeshAgent FatherNavmeshAgent,KidNavmeshAgent, MotherNavmeshAgent,GrandFatherNavMeshAgent, GirlNavMeshAgent ,GrandMotherNavMeshAgent;
    public Animator AnimatorFather , AnimatorKid ,AnimatorMother , AnimatorGrandFather , AnimatorGirl , AnimatorGrandMother;
    /// <summary>
    /// The value most recently drawn by Start; it ends up holding the last character in the order.
    /// </summary>
    public int CharacterNumber;
    /// <summary>
    /// The drawn boarding order, one character number (0 to 5) per entry. Start reads entries 0 to
    /// 4 while drawing, so the array needs at least five entries, and its length sets how many
    /// values Start writes.
    /// </summary>
    public int[] array_compare;
    /// <summary>
    /// The write index into array_compare during Start; each draw stores at this index and then
    /// advances it.
    /// </summary>
    public int temporary_number_for_stack;
    /// <summary>
    /// Counts the characters started so far. LetTheAnimationBegin increments it, and it doubles as
    /// the index of the next entry to read from array_compare.
    /// </summary>
    public int counter;
    /// <summary>
    /// Indexed by seat, not by character number: 0 grandmother, 1 father, 2 boy, 3 girl, 4
    /// grandfather, 5 mother. Character number 3 (mother) uses entry 5 and number 5 (girl) uses
    /// entry 3.
    /// </summary>
    public GameObject[] TicketNumber;
    public int Ticketcounter;
    /// <summary>
    /// The one ticket shared by all characters: it slides to x -100 when a ticket is shown and to x
    /// -90 on sitting, then jumps back to (-110, 3.7, 6) for the next character.
    /// </summary>
    public Transform Ticket;
    /// <summary>
    /// Uses the same seat indices as TicketNumber. Each collider is enabled only while its
    /// character waits for a seat tap.
    /// </summary>
    public Collider[] SeatSelectionButton;
    /// <summary>
    /// Only one of these is shown at a time, tracked through CurrentObj.
    /// </summary>
    public GameObject BreadObj,BurgerObj,ChocolateObj,LollipopObj,MilkshakeOBj,PastryObj,CokeObj;
    public ParticleSystem SeatParticle;
    public GameObject SeatParticleOBJ;
    /// <summary>
    /// The seat highlight positions, with the same indices as TicketNumber.
    /// </summary>
    public Transform[] PositionOfParticle;
    public GameObject CharacterSittingParticleObj;
    public ParticleSystem CharacterSittingParticle;
    public ParticleSystem FoodParticle;
    /// <summary>
    /// Set by the first food tap, so later food taps do nothing and BackToLevelSelection starts
    /// only once.
    /// </summary>
    public bool FooDSelected;
    /// <summary>
    /// Set by the final second-stage coroutine once counter has reached 6, and cleared by Update
    /// after it has shown the hostess and trolley.
    /// </summary>
    private bool canBeCalledOnce;
    #endregion
    
    #region sounds
    public AudioClip Fx_BoardingPassPopUp, Fx_FoodTap , Fx_TapSound;
    /// <summary>
    /// Needs at least five clips, because sitting picks an index with Random.Range(0, 5), which
    /// gives 0 to 4.
    /// </summary>
    public AudioClip[] Fx_Seating;
    public AudioClip vocal_ShowYourBoardingPass__ , vocal_TapOnTheSit;
    /// <summary>
    /// Needs at least two clips. Random.Range(0, 2) with int arguments gives only 0 or 1, so any
    /// later entries are never played.
    /// </summary>
    public AudioClip[] Fx_smallParticleSound;

    #endregion
    
    #region background functions

    /// <summary>
    /// Keeps the stored "LevelNumber" at 9 or above each time the component is enabled. A stored 4
    /// becomes 9, a stored 12 is written back as 12, and a missing key is created as 9.
    /// </summary>
    private void OnEnable()
    {
       
        if (PlayerPrefs.HasKey("LevelNumber"))
        {
            int tempLevelNumber = PlayerPrefs.GetInt("LevelNumber");
            if (tempLevelNumber <= 9)
            {
                PlayerPrefs.SetInt("LevelNumber", 9);
                PlayerPrefs.Save();
            }
            else
            {
                PlayerPrefs.SetInt("LevelNumber", tempLevelNumber);
                PlayerPrefs.Save();
            }
            
        }
        else
        {
            PlayerPrefs.SetInt("LevelNumber", 9);
            PlayerPrefs.Save();
        }
    }


    #endregion
    #region coroutines
    /// <summary>
    /// Runs as a coroutine, so it can wait for the end of the first frame before disabling every
    /// seat collider and drawing the order. It ends by starting the first character. The rest of
    /// the chain runs through the second-stage coroutines.
    /// </summary>
    IEnumerator Start()
    {
        
        yield return new WaitForEndOfFrame();
        
        for (int i = 0; i < SeatSelectionButton.Length; i++)
        {
            SeatSelectionButton[i].enabled = false;
        }

        // Writes one drawn character number per array entry, in order. For a six-entry array, the
        // sixth draw can only return the single number in 0 to 5 not already in entries 0 to 4.
        for (int i = 0; i < array_compare.Length; i++)
        {
            // Redraws while the value matches any of entries 0 to 4; entry 5 is never compared.
            // The generator is reseeded from the current tick count, cast to int, before every
            // draw.
            do
            {
                Random.seed = (int) System.DateTime.Now.Ticks;
                CharacterNumber = Random.Range(0,6);
            }
            while (CharacterNumber == array_compare[0] || CharacterNumber == array_compare[1] || CharacterNumber == array_compare[2] || CharacterNumber == array_compare[3] || CharacterNumber == array_compare[4]);
            array_compare[temporary_number_for_stack] = CharacterNumber;
            temporary_number_for_stack++;
        }
       
        // counter is 0 here on a fresh component, so this starts the character in
        // array_compare[0], and LetTheAnimationBegin raises counter to 1.
        if (counter < 6)
        {
            LetTheAnimationBegin(array_compare[counter]);
        }
    }
    /// <summary>
    /// Started by the first food tap. It waits 7 seconds, plays the "Task_Completion" particle with
    /// the full-screen sound, and waits 5 more seconds before saving and loading.
    /// </summary>
    IEnumerator BackToLevelSelection()
    {
        yield return new WaitForSeconds(7);
        GameObject.Find("Task_Completion").GetComponent<ParticleSystem>().Play();
        SoundManager._Instance.Extra_AudioSource.PlayOneShot(SoundManager._Instance.FullScreenParticleSound);
        yield return new WaitForSeconds(5);
       
        // Raises "LevelButtonMaterialNumber" to AirportUI's LevelNumberManager, but only when the
        // stored value is not already larger. For example, stored 8 with manager 10 becomes 10,
        // while stored 12 stays 12. A missing key is set to 9.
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
            PlayerPrefs.SetInt("LevelButtonMaterialNumber", 9);
            PlayerPrefs.Save();
        }
        
        // Loads the "screen" level through AirportUI's coroutine, started on this component.
        StartCoroutine(AirportUI.Instance.Load_Level("screen"));
    }

    /// <summary>
    /// Seat 0 belongs to the grandmother. A tap plays the tap sound every time but only continues
    /// while her ticket is showing. Disabling the collider and hiding the highlight stops a second
    /// tap from starting her walk again.
    /// </summary>
    void Action_seat1()
    {
        SoundManager._Instance.PlayExtraForceWithoutForce(Fx_TapSound);
        if (TicketNumber[0].activeInHierarchy)
        {
            StartCoroutine(GrandMotherWalkingAnimation_Part2());
            SeatSelectionButton[0].enabled = false;
            SeatParticle.Stop();
            SeatParticleOBJ.SetActive(false);
        }
    }
    /// <summary>
    /// Seat 1, the father; works like Action_seat1.
    /// </summary>
    void Action_seat2()
    {
        SoundManager._Instance.PlayExtraForceWithoutForce(Fx_TapSound);
        if (TicketNumber[1].activeInHierarchy)
        {
            StartCoroutine(FatherAnimationWalking_Part2());
            SeatSelectionButton[1].enabled = false;
            SeatParticle.Stop();
            SeatParticleOBJ.SetActive(false);
        }
    }
    /// <summary>
    /// Seat 2, the boy; works like Action_seat1.
    /// </summary>
    void Action_seat3()
    {
        SoundManager._Instance.PlayExtraForceWithoutForce(Fx_TapSound);
        if (TicketNumber[2].activeInHierarchy)
        {
            StartCoroutine(BoyKIDWalkingAnimation_Part2());
            SeatSelectionButton[2].enabled = false;
            SeatParticle.Stop();
            SeatParticleOBJ.SetActive(false);
        }
    }
    /// <summary>
    /// Seat 3, the girl; works like Action_seat1.
    /// </summary>
    void Action_seat4()
    {
        SoundManager._Instance.PlayExtraForceWithoutForce(Fx_TapSound);
        if (TicketNumber[3].activeInHierarchy)
        {
            StartCoroutine(GirlWalkingAnimation_Part2());
            SeatSelectionButton[3].enabled = false;
            SeatParticle.Stop();
            SeatParticleOBJ.SetActive(false);
        }
    }
    /// <summary>
    /// Seat 4, the grandfather; works like Action_seat1.
    /// </summary>
    void Action_seat5()
    {
        SoundManager._Instance.PlayExtraForceWithoutForce(Fx_TapSound);
        if (TicketNumber[4].activeInHierarchy)
        {
            StartCoroutine(GrandFatherWalkingAnimation_Part2());
            SeatSelectionButton[4].enabled = false;
            SeatParticle.Stop();
            SeatParticleOBJ.SetActive(false);
        }
    }
    /// <summary>
    /// Seat 5, the mother; works like Action_seat1.
    /// </summary>
    void Action_seat6()
    {
        SoundManager._Instance.PlayExtraForceWithoutForce(Fx_TapSound);
        if (TicketNumber[5].activeInHierarchy)
        {
            StartCoroutine(MotherWalkingAnimation_Part2());
            SeatSelectionButton[5].enabled = false;
            SeatParticle.Stop();
            SeatParticleOBJ.SetActive(false);
        }
    }

    /// <summary>
    /// The food object currently shown. Each food action hides it before showing its own object.
    /// </summary>
    GameObject CurrentObj;
    /// <summary>
    /// Shows the bread, plays the food particle and one of the first two small particle clips, then
    /// locks food selection and starts the return to level selection. Unlike the other food
    /// actions, it plays the clip through the extra channel rather than the vocal one.
    /// </summary>
    void Action_Bread()
    {
        if (!FooDSelected)
        {
            SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_FoodTap);
            if (CurrentObj != null)
            {
                CurrentObj.SetActive(false);
            }

            BreadObj.SetActive(true);
            CurrentObj = BreadObj;
            FoodParticle.Play();
            SoundManager._Instance.PlayExtraForceWithoutForce(Fx_smallParticleSound[Random.Range(0, 2)]);
            FooDSelected = true;
            StartCoroutine(BackToLevelSelection());
        }
    }
    /// <summary>
    /// Same steps as Action_Bread, with the particle clip on the vocal channel; the remaining food
    /// actions follow this pattern.
    /// </summary>
    void Action_Burger()
    {
        if (!FooDSelected)
        {
            SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_FoodTap);
            if (CurrentObj != null)
            {
                CurrentObj.SetActive(false);
            }

            BurgerObj.SetActive(true);
            CurrentObj = BurgerObj;
            FoodParticle.Play();
            SoundManager._Instance.PlayVocalForceWithoutForce(Fx_smallParticleSound[Random.Range(0, 2)]);
            FooDSelected = true;
            StartCoroutine(BackToLevelSelection());
        }
    }
    void Action_Chocolate()
    {
        if (!FooDSelected)
        {
            SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_FoodTap);
            if (CurrentObj != null)
            {
                CurrentObj.SetActive(false);
            }

            ChocolateObj.SetActive(true);
            CurrentObj = ChocolateObj;
            FoodParticle.Play();
            SoundManager._Instance.PlayVocalForceWithoutForce(Fx_smallParticleSound[Random.Range(0, 2)]);
            FooDSelected = true;
            StartCoroutine(BackToLevelSelection());
        }
    }
    void Action_Lollipop()
    {
        if (!FooDSelected)
        {
            SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_FoodTap);
            if (CurrentObj != null)
            {
                CurrentObj.SetActive(false);
            }

            LollipopObj.SetActive(true);
            CurrentObj = LollipopObj;
            FoodParticle.Play();
            SoundManager._Instance.PlayVocalForceWithoutForce(Fx_smallParticleSound[Random.Range(0, 2)]);
            FooDSelected = true;
            StartCoroutine(BackToLevelSelection());
        }
    }
    void Action_Milkshake()
    {
        if (!FooDSelected)
        {
            SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_FoodTap);
            if (CurrentObj != null)
            {
                CurrentObj.SetActive(false);
            }

            MilkshakeOBj.SetActive(true);
            CurrentObj = MilkshakeOBj;
            FoodParticle.Play();
            SoundManager._Instance.PlayVocalForceWithoutForce(Fx_smallParticleSound[Random.Range(0, 2)]);
            FooDSelected = true;
            StartCoroutine(BackToLevelSelection());
        }
    }
    void Action_Pastry()
    {
        if (!FooDSelected)
        {
            SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_FoodTap);
            if (CurrentObj != null)
            {
                CurrentObj.SetActive(false);
            }

            PastryObj.SetActive(true);
            CurrentObj = PastryObj;
            FoodParticle.Play();
            SoundManager._Instance.PlayVocalForceWithoutForce(Fx_smallParticleSound[Random.Range(0, 2)]);
            FooDSelected = true;
            StartCoroutine(BackToLevelSelection());
        }
    }
    void Action_Coke()
    {
        if (!FooDSelected)
        {
            SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_FoodTap);
            if (CurrentObj != null)
            {
                CurrentObj.SetActive(false);
            }

            CokeObj.SetActive(true);
            CurrentObj = CokeObj;
            FoodParticle.Play();
            SoundManager._Instance.PlayVocalForceWithoutForce(Fx_smallParticleSound[Random.Range(0, 2)]);
            FooDSelected = true;
            StartCoroutine(BackToLevelSelection());
        }
    }
    
    /// <summary>
    /// Waits for the last character to finish sitting and then shows the hostess and trolley.
    /// Clearing the flag first limits this to one run per flag set.
    /// </summary>
    void Update()
    {
        
        if (counter.Equals(6) && canBeCalledOnce)
        {
            canBeCalledOnce = false;
            AirHostess.SetActive(true);
            Trolley.SetActive(true);
            
        }
    }

    /// <summary>
    /// Maps a character number to its first-stage coroutine: 0 grandmother, 1 father, 2 boy, 3
    /// mother, 4 grandfather, 5 girl.
    /// </summary>
    void LetTheAnimationBegin(int number)
    {
        switch (number)
        {
            case 0:
                StartCoroutine(GrandMotherWalkingAnimation());
                
                break;
            case 1:
                StartCoroutine(FatherWalkingAnimation());
                
                break;
            case 2:
                StartCoroutine(BoyKIDWalkingAnimation());
                
                break;
            case 3:
                StartCoroutine(MotherWalkingAnimation());
                
                break;
            case 4:
                StartCoroutine(GrandFatherWalkingAnimation());
                
                break;
            case 5:
                StartCoroutine(GirlWalkingAnimation());
                
                break;
        }
        // Increments even when number is outside 0 to 5. In that case no coroutine starts, nothing
        // calls this method again, and the chain stops.
        counter++;
    }

    /// <summary>
    /// The first stage for the grandmother. It leaves after 0.5 seconds, walks to the door and then
    /// to the first queue point, and ends waiting on a tap at seat 0.
    /// </summary>
    IEnumerator GrandMotherWalkingAnimation()
    {
       
        yield return new WaitForSeconds(0.5f);
        AnimatorGrandMother.SetBool("IsWalking",true);
        // Each wait is the straight-line distance divided by agent speed. For example, 6 units at
        // speed 3 gives a 2-second wait. Because the path may be longer than the straight line,
        // the next leg may start before the agent arrives.
        float _Time1 = Vector3.Distance(Character_GrandMother.position, PitStopDoor.position) / GrandMotherNavMeshAgent.speed;
        GrandMotherNavMeshAgent.SetDestination(PitStopDoor.position);
        
        yield return new WaitForSeconds(_Time1);
        // Measured from wherever the character is after the first wait, not from the door itself.
        float _Time2 = Vector3.Distance(Character_GrandMother.position, PitStopLine1.position) / GrandMotherNavMeshAgent.speed;
        GrandMotherNavMeshAgent.SetDestination(PitStopLine1.position);
        
        // Random.Range(1, 11) gives 1 to 10, so five of the ten values are even and play the
        // boarding pass prompt, about half the time.
        int ran = Random.Range(1, 11);
        if (ran % 2 == 0)
        {
            SoundManager._Instance.PlayVocalForceWithoutForce(vocal_ShowYourBoardingPass__);
        }
        
        yield return new WaitForSeconds(_Time2);
        AnimatorGrandMother.SetBool("IsWalking",false);
        // The ticket, the seat highlight, the prompt and the collider all use index 0, so that
        // Action_seat1 accepts the tap.
        TicketNumber[0].SetActive(true);
        Ticket.DOMoveX(-100, 2);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_BoardingPassPopUp);
        // Moves the one shared seat highlight over this character's seat before turning it on.
        SeatParticleOBJ.transform.position = PositionOfParticle[0].position;
        SeatParticleOBJ.SetActive(true);
        SeatParticle.Play();
        SoundManager._Instance.PlayVocalForceWithoutForce(vocal_TapOnTheSit);
        SeatSelectionButton[0].enabled = true;
      
    }

    /// <summary>
    /// The second stage, started by the seat tap. It walks the grandmother to her seat, turns her
    /// to a zero rotation, sits her, shows the sitting particle, then resets the ticket and starts
    /// the next character.
    /// </summary>
    IEnumerator GrandMotherWalkingAnimation_Part2()
    {
        AnimatorGrandMother.SetBool("IsWalking",true);
        yield return new WaitForSeconds(2);
        
        // Measured after the 2-second pause, while the agent is not yet heading for the seat.
        float _Time = Vector3.Distance(Character_GrandMother.position, GrandMotherDestination.position) / GrandMotherNavMeshAgent.speed;
        GrandMotherNavMeshAgent.SetDestination(GrandMotherDestination.position);
        yield return new WaitForSeconds(_Time);
        AnimatorGrandMother.SetBool("IsWalking",false);
        yield return new WaitForSeconds(1);
        // Rotates to world Euler angles (0, 0, 0) over one second, so each seat destination is
        // expected to face that way.
        Character_GrandMother.DORotate(Vector3.zero, 1);
        yield return new WaitForSeconds(1);
        
        AnimatorGrandMother.SetBool("IsSitting",true);
        // Slides the shared ticket further, to x -90, while the character sits.
        Ticket.DOMoveX(-90, 2);
        
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_Seating[Random.Range(0,5)]);
        
        yield return new WaitForSeconds(2);
        // The sitting particle object is shared too; it is moved to this character's position from
        // _gizmos before being shown.
        CharacterSittingParticleObj.transform.position = _gizmos.SittingParticlePosGrandMother.position;
        CharacterSittingParticleObj.SetActive(true);
        CharacterSittingParticle.Play();
        SoundManager._Instance.PlayVocalForceWithoutForce(Fx_smallParticleSound[Random.Range(0, 2)]);
        yield return new WaitForSeconds(3);
        CharacterSittingParticleObj.SetActive(false);
        TicketNumber[0].SetActive(false);
        // Snaps the ticket back to its start position, so the next character's slide to x -100
        // begins from the same place.
        Ticket.position = new Vector3(-110,3.7f,6);
        // Chains to the next drawn character. After the sixth, counter is 6, so the flag is set
        // for Update instead.
        if (counter < 6)
        {
            LetTheAnimationBegin(array_compare[counter]);
        }
        else
        {
            canBeCalledOnce = true;
        }
    }
    /// <summary>
    /// The father's first stage, identical in steps to the grandmother's but using index 1 for
    /// ticket, highlight and seat collider.
    /// </summary>
    IEnumerator FatherWalkingAnimation()
    {
        
        yield return new WaitForSeconds(0.5f);
        AnimatorFather.SetBool("IsWalking",true);
       
        float _Time = Vector3.Distance(Character_Father.position, PitStopDoor.position) / FatherNavmeshAgent.speed;
        FatherNavmeshAgent.SetDestination(PitStopDoor.position);
        yield return new WaitForSeconds(_Time);
        float _Time1 = Vector3.Distance(Character_Father.position, PitStopLine1.position) / FatherNavmeshAgent.speed;
        FatherNavmeshAgent.SetDestination(PitStopLine1.position);
        int ran = Random.Range(1, 11);
        if (ran % 2 == 0)
        {
            SoundManager._Instance.PlayVocalForceWithoutForce(vocal_ShowYourBoardingPass__);
        }
        yield return new WaitForSeconds(_Time1);
        AnimatorFather.SetBool("IsWalking",false);
        TicketNumber[1].SetActive(true);
        Ticket.DOMoveX(-100, 2);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_BoardingPassPopUp);
        
        SeatParticleOBJ.transform.position = PositionOfParticle[1].position;
        SeatParticleOBJ.SetActive(true);
        SeatParticle.Play();
        SoundManager._Instance.PlayVocalForceWithoutForce(vocal_TapOnTheSit);
        SeatSelectionButton[1].enabled = true;
    }
    
    /// <summary>
    /// The father's second stage. The travel time is measured before a further 0.5-second wait, and
    /// the agent only gets its destination after that wait.
    /// </summary>
    IEnumerator FatherAnimationWalking_Part2()
    {
        AnimatorFather.SetBool("IsWalking",true);
        yield return new WaitForSeconds(1.5f);

        float _Time = Vector3.Distance(Character_Father.position, Destination.position) / FatherNavmeshAgent.speed;
        yield return new WaitForSeconds(.5f);
        FatherNavmeshAgent.SetDestination(Destination.position);
        yield return new WaitForSeconds(_Time);
        AnimatorFather.SetBool("IsWalking",false);
        Character_Father.DORotate(Vector3.zero, 1);
        yield return new WaitForSeconds(1);
        
        AnimatorFather.SetBool("IsSitting",true);
        Ticket.DOMoveX(-90, 2);
        
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_Seating[Random.Range(0,5)]);
        
        yield return new WaitForSeconds(2);
        CharacterSittingParticleObj.transform.position = _gizmos.SittingParticlPosFather.position;
        CharacterSittingParticleObj.SetActive(true);
        CharacterSittingParticle.Play();
        SoundManager._Instance.PlayVocalForceWithoutForce(Fx_smallParticleSound[Random.Range(0, 2)]);
        yield return new WaitForSeconds(3);
        CharacterSittingParticleObj.SetActive(false);
        TicketNumber[1].SetActive(false);
        Ticket.position = new Vector3(-110,3.7f,6);
        if (counter < 6)
        {
            LetTheAnimationBegin(array_compare[counter]);
        }
        else
        {
            canBeCalledOnce = true;
        }
        
    }
    /// <summary>
    /// The boy's first stage, using index 2.
    /// </summary>
    IEnumerator BoyKIDWalkingAnimation()
    {

        yield return new WaitForSeconds(0.5f);
        AnimatorKid.SetBool("IsWalking",true);
        
        float _Time = Vector3.Distance(Character_Boy.position, PitStopDoor.position) / KidNavmeshAgent.speed;
        KidNavmeshAgent.SetDestination(PitStopDoor.position);
        yield return new WaitForSeconds(_Time);
        
        float _Time1 = Vector3.Distance(Character_Boy.position, PitStopLine1.position) / KidNavmeshAgent.speed;
        KidNavmeshAgent.SetDestination(PitStopLine1.position);
        int ran = Random.Range(1, 11);
        if (ran % 2 == 0)
        {
            SoundManager._Instance.PlayVocalForceWithoutForce(vocal_ShowYourBoardingPass__);
        }
        yield return new WaitForSeconds(_Time1);
        AnimatorKid.SetBool("IsWalking",false);
        TicketNumber[2].SetActive(true);
        Ticket.DOMoveX(-100, 2);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_BoardingPassPopUp);
        
        SeatParticleOBJ.transform.position = PositionOfParticle[2].position;
        SeatParticleOBJ.SetActive(true);
        SeatParticle.Play();
        SoundManager._Instance.PlayVocalForceWithoutForce(vocal_TapOnTheSit);
        SeatSelectionButton[2].enabled = true;
    }
    
    /// <summary>
    /// The boy's second stage, walking straight to KidDestination after a 1.5-second pause.
    /// </summary>
    IEnumerator BoyKIDWalkingAnimation_Part2()
    {
        AnimatorKid.SetBool("IsWalking",true);
        yield return new WaitForSeconds(1.5f);
        float _Time1 = Vector3.Distance(Character_Boy.position, KidDestination.position) / KidNavmeshAgent.speed;
        
        KidNavmeshAgent.SetDestination(KidDestination.position);
        yield return new WaitForSeconds(_Time1);
        AnimatorKid.SetBool("IsWalking",false);
        
        Character_Boy.DORotate(Vector3.zero, 1);
        yield return new WaitForSeconds(1);
        
        AnimatorKid.SetBool("IsSitting",true);
        Ticket.DOMoveX(-90, 2);
        
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_Seating[Random.Range(0,5)]);
        yield return new WaitForSeconds(2);
        CharacterSittingParticleObj.transform.position = _gizmos.SittingParticlePosKid_Boy.position;
        CharacterSittingParticleObj.SetActive(true);
        CharacterSittingParticle.Play();
        SoundManager._Instance.PlayVocalForceWithoutForce(Fx_smallParticleSound[Random.Range(0, 2)]);
        yield return new WaitForSeconds(3);
        CharacterSittingParticleObj.SetActive(false);
        TicketNumber[2].SetActive(false);
        Ticket.position = new Vector3(-110,3.7f,6);
        if (counter < 6)
        {
            LetTheAnimationBegin(array_compare[counter]);
        }
        else
        {
            canBeCalledOnce = true;
        }
    }
    
    /// <summary>
    /// The mother's first stage. She is character number 3 but uses seat index 5 for ticket,
    /// highlight and collider, matching Action_seat6.
    /// </summary>
    IEnumerator MotherWalkingAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        AnimatorMother.SetBool("IsWalking",true);
        float _Time = Vector3.Distance(Character_Mother.position, PitStopDoor.position) / MotherNavmeshAgent.speed;
        MotherNavmeshAgent.SetDestination(PitStopDoor.position);
        yield return new WaitForSeconds(_Time);
        
        float _Time1 = Vector3.Distance(Character_Mother.position, PitStopLine1.position) / MotherNavmeshAgent.speed;
        MotherNavmeshAgent.SetDestination(PitStopLine1.position);
        int ran = Random.Range(1, 11);
        if (ran % 2 == 0)
        {
            SoundManager._Instance.PlayVocalForceWithoutForce(vocal_ShowYourBoardingPass__);
        }
        yield return new WaitForSeconds(_Time1);
        AnimatorMother.SetBool("IsWalking",false);
        TicketNumber[5].SetActive(true);
        Ticket.DOMoveX(-100, 2);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_BoardingPassPopUp);
        
        SeatParticleOBJ.transform.position = PositionOfParticle[5].position;
        SeatParticleOBJ.SetActive(true);
        SeatParticle.Play();
        SoundManager._Instance.PlayVocalForceWithoutForce(vocal_TapOnTheSit);
        SeatSelectionButton[5].enabled = true;
    }

    /// <summary>
    /// The mother's second stage goes through the second queue point before her seat. Each leg's
    /// wait is measured from where she stands when that leg starts.
    /// </summary>
    IEnumerator MotherWalkingAnimation_Part2()
    {
        yield return new WaitForSeconds(.1f);
        AnimatorMother.SetBool("IsWalking",true);
        yield return new WaitForSeconds(1);
        float _Time1 = Vector3.Distance(Character_Mother.position, PitStopLine2.position) / MotherNavmeshAgent.speed;
        yield return new WaitForSeconds(.5f);
        MotherNavmeshAgent.SetDestination(PitStopLine2.position);
        yield return new WaitForSeconds(_Time1);
        float _Time = Vector3.Distance(Character_Mother.position, MotherDestination.position) / MotherNavmeshAgent.speed;
        MotherNavmeshAgent.SetDestination(MotherDestination.position);
        yield return new WaitForSeconds(_Time);
        AnimatorMother.SetBool("IsWalking",false);
        
        Character_Mother.DORotate(Vector3.zero, 1);
        yield return new WaitForSeconds(1);
        
        AnimatorMother.SetBool("IsSitting",true);
        Ticket.DOMoveX(-90, 2);
       
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_Seating[Random.Range(0,5)]);
        
        yield return new WaitForSeconds(2);
        CharacterSittingParticleObj.transform.position = _gizmos.SittingParticlePosMother.position;
        CharacterSittingParticleObj.SetActive(true);
        CharacterSittingParticle.Play();
        SoundManager._Instance.PlayVocalForceWithoutForce(Fx_smallParticleSound[Random.Range(0, 2)]);
        yield return new WaitForSeconds(3);
        CharacterSittingParticleObj.SetActive(false);
        TicketNumber[5].SetActive(false);
        Ticket.position = new Vector3(-110,3.7f,6);
        if (counter < 6)
        {
            LetTheAnimationBegin(array_compare[counter]);
        }
        else
        {
            canBeCalledOnce = true;
        }
    }
    
    /// <summary>
    /// The grandfather's first stage, using index 4.
    /// </summary>
    IEnumerator GrandFatherWalkingAnimation()
    {

        yield return new WaitForSeconds(0.5f);
        AnimatorGrandFather.SetBool("IsWalking",true);

        float _Time = Vector3.Distance(Character_GrandFather.position, PitStopDoor.position) / GrandFatherNavMeshAgent.speed;
        GrandFatherNavMeshAgent.SetDestination(PitStopDoor.position);
        yield return new WaitForSeconds(_Time);
        
        float _Time1 = Vector3.Distance(Character_GrandFather.position, PitStopLine1.position) / GrandFatherNavMeshAgent.speed;
        GrandFatherNavMeshAgent.SetDestination(PitStopLine1.position);
        int ran = Random.Range(1, 11);
        if (ran % 2 == 0)
        {
            SoundManager._Instance.PlayVocalForceWithoutForce(vocal_ShowYourBoardingPass__);
        }
        yield return new WaitForSeconds(_Time1);
        AnimatorGrandFather.SetBool("IsWalking",false);
        TicketNumber[4].SetActive(true);
        Ticket.DOMoveX(-100, 2);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_BoardingPassPopUp);
        
        SeatParticleOBJ.transform.position = PositionOfParticle[4].position;
        SeatParticleOBJ.SetActive(true);
        SeatParticle.Play();
        SoundManager._Instance.PlayVocalForceWithoutForce(vocal_TapOnTheSit);
        SeatSelectionButton[4].enabled = true;
    }
    
    /// <summary>
    /// The grandfather's second stage, which also walks through the second queue point before
    /// heading to his seat.
    /// </summary>
    IEnumerator GrandFatherWalkingAnimation_Part2()
    {
        yield return new WaitForSeconds(0.5f);
        AnimatorGrandFather.SetBool("IsWalking", true);
        yield return new WaitForSeconds(1.5f);
        float _Time1 = Vector3.Distance(Character_GrandFather.position, PitStopLine2.position) / GrandFatherNavMeshAgent.speed;
        yield return new WaitForSeconds(.5f);
        GrandFatherNavMeshAgent.SetDestination(PitStopLine2.position);
        yield return new WaitForSeconds(_Time1);
        float _Time =  Vector3.Distance(Character_GrandFather.position, GrandFatherDestination.position) / GrandFatherNavMeshAgent.speed;
        GrandFatherNavMeshAgent.SetDestination(GrandFatherDestination.position);

        yield return new WaitForSeconds(_Time);

        AnimatorGrandFather.SetBool("IsWalking", false);

        Character_GrandFather.DORotate(Vector3.zero, 1);

        yield return new WaitForSeconds(1);

        AnimatorGrandFather.SetBool("IsSitting", true);
        Ticket.DOMoveX(-90, 2);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_Seating[Random.Range(0, 5)]);
        yield return new WaitForSeconds(2);
        CharacterSittingParticleObj.transform.position = _gizmos.SittingParticlePosGrandFather.position;
        CharacterSittingParticleObj.SetActive(true);
        CharacterSittingParticle.Play();
        SoundManager._Instance.PlayVocalForceWithoutForce(Fx_smallParticleSound[Random.Range(0, 2)]);
        yield return new WaitForSeconds(3);
        CharacterSittingParticleObj.SetActive(false);
        TicketNumber[4].SetActive(false);
        Ticket.position = new Vector3(-110,3.7f,6);
        if (counter < 6)
        {
            LetTheAnimationBegin(array_compare[counter]);
        }
        else
        {
            canBeCalledOnce = true;
        }
    }
    
    /// <summary>
    /// The girl's first stage. She is character number 5 but uses seat index 3, matching
    /// Action_seat4.
    /// </summary>
    IEnumerator GirlWalkingAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        AnimatorGirl.SetBool("IsWalking",true);
        
        float _Time = Vector3.Distance(Character_Girl.position, PitStopDoor.position) / GirlNavMeshAgent.speed;
        GirlNavMeshAgent.SetDestination(PitStopDoor.position);
        yield return new WaitForSeconds(_Time);
        
        float _Time1 = Vector3.Distance(Character_Girl.position, PitStopLine1.position) / GirlNavMeshAgent.speed;
        GirlNavMeshAgent.SetDestination (PitStopLine1.position);
        int ran = Random.Range(1, 11);
        if (ran % 2 == 0)
        {
            SoundManager._Instance.PlayVocalForceWithoutForce(vocal_ShowYourBoardingPass__);
        }
        yield return new WaitForSeconds(_Time1);
        AnimatorGirl.SetBool("IsWalking",false);
        TicketNumber[3].SetActive(true);
        Ticket.DOMoveX(-100, 2);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_BoardingPassPopUp);
        
        SeatParticleOBJ.transform.position = PositionOfParticle[3].position;
        SeatParticleOBJ.SetActive(true);
        SeatParticle.Play();
        SoundManager._Instance.PlayVocalForceWithoutForce(vocal_TapOnTheSit);
        SeatSelectionButton[3].enabled = true;
    }
    
    /// <summary>
    /// The girl's second stage, walking straight to GirlDestination.
    /// </summary>
    IEnumerator GirlWalkingAnimation_Part2()
    {
        yield return new WaitForSeconds(0.5f);
        AnimatorGirl.SetBool("IsWalking",true);
        
        yield return new WaitForSeconds(1.5f);
        float _Time = Vector3.Distance(Character_Girl.position, GirlDestination.position) / GirlNavMeshAgent.speed;
        GirlNavMeshAgent.SetDestination(GirlDestination.position);
        yield return new WaitForSeconds(_Time);
        AnimatorGirl.SetBool("IsWalking",false);
        
        // Unlike the other characters, this sets the local rotation to zero, so the resulting
        // facing depends on the girl's parent transform.
        Character_Girl.DOLocalRotate(Vector3.zero, 1);
        yield return new WaitForSeconds(1);

        AnimatorGirl.SetBool("IsSitting",true);
        Ticket.DOMoveX(-90, 2);
        
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_Seating[Random.Range(0,5)]);
        
        yield return new WaitForSeconds(2);
        CharacterSittingParticleObj.transform.position = _gizmos.SittingParticlePosKid_Girl.position;
        CharacterSittingParticleObj.SetActive(true);
        CharacterSittingParticle.Play();
        SoundManager._Instance.PlayVocalForceWithoutForce(Fx_smallParticleSound[Random.Range(0, 2)]);
        yield return new WaitForSeconds(3);
        CharacterSittingParticleObj.SetActive(false);
        TicketNumber[3].SetActive(false);
        Ticket.position = new Vector3(-110,3.7f,6);
        if (counter < 6)
        {
            LetTheAnimationBegin(array_compare[counter]);
        }
        else
        {
            canBeCalledOnce = true;
        }
    }
    #endregion
}
