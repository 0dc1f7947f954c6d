/*
 * Runs a coin-and-dial puzzle. Start picks seven random digits, and DragCoins reports the grabbed
 * coin through CoinGeneral and CoinGeneral_Bounds. Update starts CoinAnimation when that coin's
 * bounds meet the slot. Coins are counted by object name until the total is exactly 100 cents,
 * which shows the digits on a paper and the keypad. The Action_ handlers then check each pressed
 * digit, and seven correct presses start finalCamMovement, which plays the reward, updates saved
 * progress and loads "screen". InputX.enabled is off during animations and on when input is
 * expected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PRIDALIN;
using DG.Tweening;

public class Dailpad : MonoBehaviour {

    public Camera fone_camera;

    [SerializeField]
    public int[] random_number_int_array;
    public TextMesh[] random_number_textmesh;
    /// <summary>
    /// Index of the next digit to dial, which is also the count of correct presses so far; reaching
    /// 7 ends the puzzle.
    /// </summary>
    public int global_dailpad;

    public Transform CoinCollector,CoinGeneral,CoinDestination, PaperWithNumber;
    public Bounds CoinCollectorBounds, CoinGeneral_Bounds;
    /// <summary>
    /// Keeps the slot overlap from starting CoinAnimation more than once per coin; it is cleared
    /// again only when the total after a drop is not 100.
    /// </summary>
    bool coinRoutine;
    public TextMesh AmountDigit;
    public int CoinAmount;
    public TextMesh PaperTextmesh;
    public GameObject numbers;
    public Collider[] Coins_colliders;
    /// <summary>
    /// Set once the seventh digit is dialled, so Update starts finalCamMovement a single time.
    /// </summary>
    bool NumberNotYetComplete;
    public GameObject coinIndicator;
    public ParticleSystem ScreenParticle, coin_Particle;

    string NumbOnPaper;


    public AudioClip vocal_DailTheNumber, vocal_great, fx_full_screenParticle, fx_coinParticle,Fx_CoinDropInSlot, Fx_DailNumberPad, Fx_Tap;
    void Awake()
    {
        DG.Tweening.DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // Makes the saved LevelNumber at least 2: a missing key or a value of 2 or less is stored
        // as 2, while a larger value such as 5 is written back unchanged.
        if (PlayerPrefs.HasKey("LevelNumber"))
        {
            int temp = PlayerPrefs.GetInt("LevelNumber");
            if (temp <= 2)
            {
                PlayerPrefs.SetInt("LevelNumber", 2);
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
            PlayerPrefs.SetInt("LevelNumber", 2);
            PlayerPrefs.Save();
        }

    }
    // Use this for initialization
    void Start () {
        // The slot bounds are cached once here, so moving CoinCollector later does not change the
        // overlap test.
        CoinCollectorBounds = CoinCollector.GetComponent<Collider>().bounds;
        coinIndicator.SetActive(false);
        CoinCollector.GetComponent<Collider>().enabled = false;
        numbers.SetActive(false);
        // The int overload of Random.Range excludes its upper bound, so each digit is 0 to 9; the
        // same digit goes into the text that is revealed later.
        for (int i = 0; i < 7; i++)
        {
            random_number_int_array[i] = Random.Range(0, 10);
            random_number_textmesh[i].text = random_number_int_array[i].ToString();
        }
    }


    void Update()
    {

        if (global_dailpad == 7)
        {
            if (!NumberNotYetComplete)
            {
                NumberNotYetComplete = true;
                StartCoroutine(finalCamMovement());
            }
        }

        if (CoinGeneral!=null)
        {
            // Follows the dragged coin but forces z to the slot's centre depth, so only the x and
            // y overlap decides whether the coin is over the slot.
            Vector3 temp = CoinGeneral.position;
            temp.z = CoinCollectorBounds.center.z;
            CoinGeneral_Bounds.center = temp;
        }

        // Dragging and every coin collider are switched off before CoinAnimation, so no second
        // coin can be grabbed mid-animation.
        if(CoinGeneral_Bounds.Intersects(CoinCollectorBounds) && !coinRoutine)
        {
            coinRoutine = true;
            InputX.enabled = false;
            coinIndicator.SetActive(false);
            CoinGeneral.GetComponent<DragCoins>().enabled = false;
            CoinGeneral.GetComponent<Collider>().enabled = false;

            for (int i = 0; i < Coins_colliders.Length; i++)
            {
                Coins_colliders[i].enabled = false;
            }

            StartCoroutine(CoinAnimation());
        }

    }

    IEnumerator finalCamMovement()
    {
        yield return new WaitForEndOfFrame();
        fone_camera.transform.DOLocalMove(new Vector3(1.08f, 0.881f, 2.305f) ,2);
        yield return new WaitForSeconds(2);
        ScreenParticle.Play();
        SoundManager._Instance.PlayExtraForceWithoutForce(fx_full_screenParticle);
        SoundManager._Instance.PlayVocalForceWithoutForce(vocal_great);
    
        yield return new WaitForSeconds(5);

        AirportUI.Instance.SettingParent.SetActive(false);
        ScreenParticle.Stop();
        // Raises the saved LevelButtonMaterialNumber to AirportUI.Instance.LevelNumberManager when
        // it is not already above it, never lowers it, and stores 2 when the key is missing.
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
            PlayerPrefs.SetInt("LevelButtonMaterialNumber", 2);
            PlayerPrefs.Save();
        }

        StartCoroutine(AirportUI.Instance.Load_Level("screen"));


    }

    IEnumerator CoinAnimation()
    {
        InputX.enabled = false;
        for (int i = 0; i < Coins_colliders.Length; i++)
        {
            Coins_colliders[i].enabled = false;
        }

        yield return new WaitForEndOfFrame();
        // The coin reaches the slot in 1 second while turning in 0.5; after 0.6 seconds it is sent
        // to CoinDestination, and the next 0.6 second wait lets that 0.5 second move finish before
        // the particles.
        CoinGeneral.DOMove(CoinCollector.position,1);
        CoinGeneral.DORotate(new Vector3(0, 90, 270),0.5f);
        yield return new WaitForSeconds(0.6f);
        CoinGeneral.DOMove(CoinDestination.position, 0.5f);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_CoinDropInSlot);
        yield return new WaitForSeconds(0.6f);
        coin_Particle.Play();
        SoundManager._Instance.PlayExtraForceWithoutForce(fx_coinParticle);
        // The name is read before CoinGeneral is cleared; clearing it stops Update from moving
        // CoinGeneral_Bounds and stops DragCoins from snapping coins back.
        string objectName = CoinGeneral.name;
        CoinGeneral = null;
        // A coin's value comes from its object name, and any other name adds nothing. The listed
        // coins add up to 50 + 10 + 10 + 10 + 20 = 100.
        switch (objectName)
        {
            case "fifty_cent":
                CoinAmount += 50;
                AmountDigit.text = CoinAmount.ToString() + " ¢";
                break;
            case "Ten_Cent_1":
                CoinAmount += 10;
                AmountDigit.text = CoinAmount.ToString() + " ¢";
                break;
            case "Ten_Cent_2":
                CoinAmount += 10;
                AmountDigit.text = CoinAmount.ToString() + " ¢";
                break;
            case "Ten_Cent_3":
                CoinAmount += 10;
                AmountDigit.text = CoinAmount.ToString() + " ¢";
                break;
            case "Twenty_cent":
                CoinAmount += 20;
                AmountDigit.text = CoinAmount.ToString() + " ¢";
                break;

        }
        yield return new WaitForEndOfFrame();
        // Only an exact total of 100 opens the dial step; coinRoutine stays true here, so Update
        // starts no further coin animation.
        if(CoinAmount.Equals(100))
        {
            AmountDigit.gameObject.SetActive(false);
            // The digit texts are joined in order: 4, 0, 7, 1, 9, 2, 5 gives 4071925.
            NumbOnPaper = random_number_textmesh[0].text + random_number_textmesh[1].text + random_number_textmesh[2].text +
                          random_number_textmesh[3].text + random_number_textmesh[4].text + random_number_textmesh[5].text + random_number_textmesh[6].text;
            fone_camera.transform.DOMove(new Vector3(1.08f, 0.805f, 3), 2f);
            yield return new WaitForSeconds(1.5f);
            PaperTextmesh.text = NumbOnPaper;
            PaperWithNumber.DOMove(new Vector3(1.08f, 0.7352f, 3.1418f),1.5f);
            numbers.SetActive(true);
            yield return new WaitForSeconds(1f);
            SoundManager._Instance.PlayVocalForceWithoutForce(vocal_DailTheNumber);
            InputX.enabled = true;


        }
        else
        {
            // Below 100, the flag and input are reset and the coin colliders are re-enabled, so
            // the next coin can be dragged.
            coinRoutine = false;
            InputX.enabled = true;
            for (int i = 0; i < Coins_colliders.Length; i++)
            {
                Coins_colliders[i].enabled = true;
            }
        }
    }


    /// <summary>
    /// Each digit handler checks its digit against the one expected at global_dailpad and plays the
    /// keypad sound whether or not it matches.
    /// </summary>
    void Action_Zero()
    {
        CheckingNumber(random_number_int_array[global_dailpad], 0);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_DailNumberPad);
    }
    void Action_One()
    {
        CheckingNumber(random_number_int_array[global_dailpad],1);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_DailNumberPad);
    }
    void Action_Two()
    {
        CheckingNumber(random_number_int_array[global_dailpad], 2);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_DailNumberPad);
    }
    void Action_Three()
    {
        CheckingNumber(random_number_int_array[global_dailpad], 3);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_DailNumberPad);
    }
    void Action_Four()
    {
        CheckingNumber(random_number_int_array[global_dailpad], 4);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_DailNumberPad);
    }
    void Action_Five()
    {
        CheckingNumber(random_number_int_array[global_dailpad], 5);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_DailNumberPad);
    }
    void Action_Six()
    {
        CheckingNumber(random_number_int_array[global_dailpad], 6);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_DailNumberPad);
    }
    void Action_Seven()
    {
        CheckingNumber(random_number_int_array[global_dailpad], 7);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_DailNumberPad);
    }
    void Action_Eight()
    {
        CheckingNumber(random_number_int_array[global_dailpad], 8);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_DailNumberPad);
    }
    void Action_Nine()
    {
        CheckingNumber(random_number_int_array[global_dailpad], 9);
        SoundManager._Instance.PlayingFxSoundsWithoutForce(Fx_DailNumberPad);
    }

    void CheckingNumber(int NumberOnArray,int ButtonNumber)
    {
        // A match reveals that digit's text and advances the index, and a wrong digit changes
        // nothing. With digits 4, 0, ..., pressing 4 first sets global_dailpad to 1.
        if(NumberOnArray.Equals(ButtonNumber))
        {
            random_number_textmesh[global_dailpad].gameObject.SetActive(true);
            global_dailpad++;
        }
    }
}
