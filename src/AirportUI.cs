/*
 * Drives the menu UI that stays alive across scene loads: the home screen, the slide to level
 * selection, the settings buttons, the sound toggle, the shop panel and the Escape key. The
 * private constructor and Awake keep one instance, and other scripts reach it through Instance,
 * for example to call Load_Level. Three flags, TransitionEffect, HomeScreenOpen and
 * OnLevelSelectionScreen, are set by the Action_ methods and their coroutines, and Update reads
 * them to decide what Escape does. Most actions switch InputX off and schedule it back on with a
 * coroutine, and objects are shown or hidden after delays through ActiveDeactiveDealy.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;
using PRIDALIN.Ads;
using PRIDALIN.Promotion;

public class AirportUI : MonoBehaviour
{
    /// <summary>
    /// Set to the first constructed component; Awake destroys any later copy, so it points at the
    /// object kept alive across scenes.
    /// </summary>
    public static AirportUI Instance;

    /// <summary>
    /// Set true when Awake keeps this object alive.
    /// </summary>
    public static bool isloaded;

	public Transform[] SettingsButtons;
	public Transform[] SettingsButtonsPos;
    public Transform SettingUpOs;
    public PRIDALINAnimationCurve ButtonCurve;
    public GameObject SoundButton;
    /// <summary>
    /// Static, so the open or closed state of the settings buttons is shared and survives scene
    /// loads; SettingAnimation flips it on each call.
    /// </summary>
    public static bool SettingOn=false;
    public Texture2D Tex_Sounon, Tex_Sounoff;

	// Links for buttons/elements
	public GameObject BG;
	public Transform Title;
	public Transform PlayButton;
	public Transform ExtraUiCompnant;

	public GameObject BlackBg;
	public Transform ShopParent;
	public GameObject RemoveAdButton;
	public TextMesh RemoveAdPrice;
	public TextMesh AdPurchsed;
	public GameObject SettingParent;
	public GameObject LoadScreen;
	public GameObject HomeButton;


	public GameObject LanguageButton;

	// AD Testing
	public static bool ADLoadingBool=false;

    public Renderer MoreButtonRendrer;
    public GameObject MoreButton;
    public GameObject DummyColider;

    /// <summary>
    /// Read by SafetyMeasure when a mission ends, as the value written to the
    /// LevelButtonMaterialNumber preference.
    /// </summary>
    public int LevelNumberManager;

    /// <summary>
    /// Rate of the shader fade in ToOne: X grows by Time.deltaTime times Speed each frame, so the
    /// fade lasts about 1/Speed seconds.
    /// </summary>
    public float Speed;
    private AsyncOperation async;

    public bool OnLevelSelectionScreen;
    public bool HomeScreenOpen;
    /// <summary>
    /// True while a transition coroutine runs; Update ignores Escape until it clears.
    /// </summary>
    public bool TransitionEffect;

    /// <summary>
    /// Runs when Unity constructs the component, before Awake, so the first instance claims
    /// Instance here and Awake can compare against it.
    /// </summary>
    private AirportUI()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Update()
    {
        // Escape does one of two things: on scene index 1 with level selection showing it animates
        // back home; elsewhere, unless the home screen is open, it returns to the "screen" scene
        // through Action_Menu with input locked.
        if (InputX.GetKeyUp(KeyCode.Escape))
        {
            if (!TransitionEffect && OnLevelSelectionScreen && Application.loadedLevel.Equals(1))
            {
                // Set before Action_Home so a second Escape during the same transition is ignored.
                TransitionEffect = true;
                OnLevelSelectionScreen = false;
                Action_Home();
            }
            else if (!TransitionEffect && !HomeScreenOpen)
            {
                if (!Application.loadedLevel.Equals(1))
                {
                    // Input stays off until Load_Level or OnLevelWasLoaded turns it back on after
                    // the scene change.
                    InputX.enabled = false;
                    TransitionEffect = true;
                    Action_Menu();
                }
            }
        }
    }

	public void PurchaseSuccess(string id)
	{}

	void Awake()
	{
		// Without the promotion singleton the game jumps to scene 0 and stops here, so scene 0
		// must run first to create it.
		if (!PRIDALIN.Promotion.PRIDALINPromotion.Instance)
		{
			Application.LoadLevel(0);
			return;
		}

		// A second copy destroys its own GameObject, so only the first survives.
		if (Instance != null && Instance != this)
			Destroy(this.gameObject);
		else
		{
			DontDestroyOnLoad(this.gameObject);
            isloaded = true;
        }
    }

    // Use this for initialization
    void Start ()
    {
        // Start runs once for the kept object; later scene changes are handled in OnLevelWasLoaded
        // instead.
        PRIDALIN.Promotion.PRIDALINPromotion.Instance.AtGameStart();
        PRIDALINExitPopupInteraction.HomeViewStarted();
        MoreButtonManager.instance.SetMoreButton(MoreButtonRendrer);
        PRIDALINAdmanager.Instance.ShowBannerAd();
        PRIDALINAdmanager.Instance.ShowAds(true);
        HomeScreenOpen = true;
        PRIDALINAndroidNotification.Instance.ScheduleLocalNotification(PRIDALINLocalizationExtended.TranslateIfAvailable("3D Mini Airport City For Kids"), PRIDALINLocalizationExtended.TranslateIfAvailable("Come, Fly with the best airways"));   
    }

	/// <summary>
	/// Clicking this object's collider loads the "screen" scene and hides its own mesh and disables
	/// its collider, so it cannot be clicked again.
	/// </summary>
	void OnMouseUpAsButton()
	{
		Application.LoadLevel("screen");
		gameObject.GetComponent<Renderer>().enabled=false;
		gameObject.GetComponent<MeshCollider>().enabled=false;

	}

	public void StartLevel(string s)
	{
		Application.LoadLevel(s);
	}
    /// <summary>
    /// Called by Unity after every scene load because this object persists. The first call only
    /// marks ADLoadingBool and shows the settings and language buttons. Later calls set up either
    /// the "screen" scene (home button, more button, interstitial) or any other scene (settings
    /// only) and give input back.
    /// </summary>
    void OnLevelWasLoaded()
    {
        // ADLoadingBool is shared with PlayEffects, so whichever runs first uses up the one
        // skipped interstitial.
        if (!ADLoadingBool)
        {
            ADLoadingBool = true;
            SettingParent.SetActive(true);
            LanguageButton.SetActive(true);
            PRIDALINExitPopupInteraction.HomeViewStarted();
        }
        else
        {
            if (Application.loadedLevelName == "screen")
            {
                HomeButton.SetActive(true);
                LoadScreen.SetActive(false);
                SettingParent.SetActive(false);
                LanguageButton.SetActive(false);
                MoreButton.SetActive(true);
                PRIDALINAdmanager.Instance.LevelScreenWillLoad();
                PRIDALINAdmanager.Instance.StartInterstitial();
            }
            else
            {
                SettingParent.SetActive(true);
                MoreButton.SetActive(false);
            }
            InputX.enabled = true;
        }
        // Leaving "screen" always clears the flag, so Escape there takes the Action_Menu branch.
        if (Application.loadedLevelName != "screen")
        {
            OnLevelSelectionScreen = false;
        }

        if (LoadScreen.activeSelf)
            LoadScreen.SetActive(false);

        // Resets the Clicked flag held by CallScene after every load.
        CallScene.Clicked = false;
	}

    /// <summary>
    /// Input is off for 0.7 s, a little longer than the 0.5 s button tween, so taps cannot start a
    /// second animation midway.
    /// </summary>
    public void Action_Settings()
    {
        SoundManager._Instance.Button_AudioSource.Play();
        SettingAnimation();
        InputX.enabled = false;
        InputOnoffDelay(0.7f);
    }

    /// <summary>
    /// Toggles the settings buttons. Closing moves every button to SettingUpOs. Opening moves two
    /// buttons to the two slots in SettingsButtonsPos: buttons 0 and 1 on the "screen" scene,
    /// otherwise buttons 0 and 2, with button 2 taking slot 1. SettingsButtons therefore needs at
    /// least three entries and SettingsButtonsPos two.
    /// </summary>
    public void SettingAnimation()
    {
        if (SettingOn)
        {
            for (int i = 0; i < SettingsButtons.Length; i++)
            {
                SettingsButtons[i].DoAnimate(SettingUpOs.localPosition, Animation2D.AnimationMode.LocalPosition, false, 0, ButtonCurve, 0.5f, Vector3.one);
            }
            SettingOn = false;
        }
        else
        {
            if (Application.loadedLevelName == "screen")
            {
                SettingsButtons[0].DoAnimate(SettingsButtonsPos[0].localPosition, Animation2D.AnimationMode.LocalPosition, false, 0, ButtonCurve, 0.5f, Vector3.one);
                SettingsButtons[1].DoAnimate(SettingsButtonsPos[1].localPosition, Animation2D.AnimationMode.LocalPosition, false, 0, ButtonCurve, 0.5f, Vector3.one);
            }
            else
            {
                SettingsButtons[0].DoAnimate(SettingsButtonsPos[0].localPosition, Animation2D.AnimationMode.LocalPosition, false, 0, ButtonCurve, 0.5f, Vector3.one);
                SettingsButtons[2].DoAnimate(SettingsButtonsPos[1].localPosition, Animation2D.AnimationMode.LocalPosition, false, 0, ButtonCurve, 0.5f, Vector3.one);
            }
            SettingOn = true;
        }
    }

    public void Action_Sound()
    {
        SoundManager._Instance.Button_AudioSource.Play();
        SoundManager._Instance.Action_Sound_btn();
        
        // The state is read after Action_Sound_btn, so the icon follows the state SoundManager
        // ends in. sharedMaterial changes the material asset itself, so every renderer using it
        // shows the new icon.
        if (SoundManager._Instance.SoundON)
        {
            SoundButton.GetComponent<Renderer>().sharedMaterial.mainTexture = Tex_Sounon;
        }
        else
        {
            SoundButton.GetComponent<Renderer>().sharedMaterial.mainTexture = Tex_Sounoff;
        }

    }

    /// <summary>
    /// Flags are set before the coroutine starts, so Update ignores Escape for the four seconds
    /// Home_Effects runs.
    /// </summary>
    public void Action_Home()
    {
        TransitionEffect = true;
        HomeScreenOpen = true;
        OnLevelSelectionScreen = false;
        PRIDALINAdmanager.Instance.LevelScreenWillClose();
        StartCoroutine(Home_Effects());
    }

    IEnumerator Home_Effects()
    {
        SoundManager._Instance.Button_AudioSource.Play();
        BG.SetActive(true);
        LanguageButton.SetActive(true);
        // ToOne(0) raises the shader's _Inner value from 0 to past 1, the reverse of the fade
        // PlayEffects starts.
        StartCoroutine(ToOne(0f));
        // Closes the settings buttons only if they are open, since SettingAnimation toggles.
        if (SettingOn)
            SettingAnimation();
        // Turned on now and off after 2.5 s by the delayed call below.
        DummyColider.SetActive(true);
        ActiveDeactiveDealy(DummyColider, 2.5f, false);
        ActiveDeactiveDealy(SettingParent, 0.7f, true);
        ActiveDeactiveDealy(HomeButton, 0.5f, false);
        Title.DoAnimate(new Vector3(0, 2.16f, 6), Animation2D.AnimationMode.LocalPosition, false, 0, new PRIDALINAnimationCurve(), 0.5f, Vector3.one);
        PlayButton.DoAnimate(new Vector3(-0.3f, -1.53f, 6.2f), Animation2D.AnimationMode.LocalPosition, false, 0, new PRIDALINAnimationCurve(), 0.5f, Vector3.one);
        // The exit popup is told that the home view started 2 s later.
        CallBackDelay.Instance.WaitAndCall(2f,()=> {
            PRIDALINExitPopupInteraction.HomeViewStarted();
        });
        PRIDALINPromotion.Instance.AtGameStart();
        yield return new WaitForSeconds(4);
        TransitionEffect = false;
    }

    /// <summary>
    /// Unlike Action_Home, this clears TransitionEffect at once. SettingAnimation is called
    /// unconditionally, so it opens the buttons if they were closed and closes them if open.
    /// </summary>
    public void Action_Menu()
    {
        OnLevelSelectionScreen = true;
        TransitionEffect = false;
    	HomeScreenOpen=false;
       	SettingAnimation();
    	SoundManager._Instance.Button_AudioSource.Play();
        SoundManager._Instance.Vocal_AudioSource.Stop();
        SoundManager._Instance.Extra_AudioSource.Stop();
        SoundManager._Instance.Fx_AudioSource.Stop();

    	// Invoke finds the method by its string name, so renaming LateMainMenu breaks this call
    	// without a compile error.
    	Invoke("LateMainMenu", 1.5f);
    }

    void LateMainMenu()
    {
        SettingParent.SetActive(false);
        StartCoroutine(Load_Level("screen"));
    }

    public void Action_Play()
    {
        PRIDALINExitPopupInteraction.HomeViewEnded();
        HomeScreenOpen = false;

        StartCoroutine(PlayEffects());
    }

    IEnumerator PlayEffects()
    {
        TransitionEffect = true;
        // The first play after launch, or after the first scene load, skips the interstitial;
        // every later one starts it.
        if (!ADLoadingBool)
        {
            ADLoadingBool = true;
        }
        else
        {
            PRIDALINAdmanager.Instance.StartInterstitial();
        }
        LanguageButton.SetActive(false);
        SoundManager._Instance.Button_AudioSource.Play();
        Title.DoAnimate(new Vector3(0, 7.16f, 6), Animation2D.AnimationMode.LocalPosition, false, 0, new PRIDALINAnimationCurve(), 0.5f, Vector3.one);
        PlayButton.DoAnimate(new Vector3(-0.3f, -7.09f, 6.2f), Animation2D.AnimationMode.LocalPosition, false, 0, new PRIDALINAnimationCurve(), 0.5f, Vector3.one);
        if (SettingOn)
            SettingAnimation();
        DummyColider.SetActive(true);
        ActiveDeactiveDealy(DummyColider, 2.5f, false);

        // The reverse of Home_Effects: settings hide after 0.7 s, the home button appears, and BG
        // is switched off after 2.5 s once the ToOne(1) fade has played.
        ActiveDeactiveDealy(SettingParent, 0.7f, false);
        ActiveDeactiveDealy(HomeButton, 0.7f, true);
        ActiveDeactiveDealy(BG, 2.5f, false);
        StartCoroutine(ToOne(1f));
        // After 4 s OnLevelSelectionScreen turns true, and from then on Escape in Update returns
        // home.
        yield return new WaitForSeconds(4);
        TransitionEffect = false;
        OnLevelSelectionScreen = true;
    }

    private void InputOnoffDelay(float f)
    {
        StartCoroutine(InputOnOff(f));
    }

    /// <summary>
    /// Only re-enables input; callers switch it off first.
    /// </summary>
    IEnumerator InputOnOff(float f)
    {
        yield return new WaitForSeconds(f);
        InputX.enabled = true;
    }

    public void Action_Shop()
    {
        SoundManager._Instance.Button_AudioSource.Play();
        BlackBg.SetActive(true);
        InputX.enabled = false;
        InputOnoffDelay(0.65f);
        ShopParent.DoAnimate(new Vector3(0, 0, 3.7f), Animation2D.AnimationMode.LocalPosition, false, 0, new PRIDALINAnimationCurve(), 0.5f, Vector3.one);
    }

    /// <summary>
    /// BlackBg is hidden after 0.5 s, matching the slide's 0.5 s duration.
    /// </summary>
    public void Action_Shop_Close()
    {
        SoundManager._Instance.Button_AudioSource.Play();
        InputX.enabled = false;
        InputOnoffDelay(0.65f);
        ShopParent.DoAnimate(new Vector3(0, 9, 3.7f), Animation2D.AnimationMode.LocalPosition, false, 0, new PRIDALINAnimationCurve(), 0.5f, Vector3.one);
        ActiveDeactiveDealy(BlackBg, .5f, false);
    }

    public void Action_RemoveAd()
    {
        SoundManager._Instance.Button_AudioSource.Play();
    }

    public void Action_RestorePurchase()
    {
        SoundManager._Instance.Button_AudioSource.Play();
    }

    public void Action_Multilanguage()
    {
        SoundManager._Instance.Button_AudioSource.Play();
        PRIDALINMultiLanguageMenu.Instance.Show();
    }
    public void Action_MoreButton()
    {
        
    }
    /// <summary>
    /// Animates BG's _Inner float once per frame. X grows by deltaTime*Speed until it passes 1.
    /// With val 1 the value is 0.9 - X, falling from about 0.9 to about -0.1; otherwise it is X,
    /// rising from about 0 to just over 1. For example, Speed 2 at 50 fps adds 0.04 a frame, about
    /// 26 frames. Any val other than exactly 1 takes the rising branch.
    /// </summary>
    IEnumerator ToOne(float val)
    {
        float X = 0;
        while (X <= 1)
        {
            X += Time.deltaTime*Speed;
            if (val == 1)
            {
                // Renderer.material returns a per-renderer copy, so this changes only BG's
                // material, not the shared asset.
                BG.GetComponent<Renderer>().material.SetFloat("_Inner", (val-X)-0.1f);
            }
            else
            {
                BG.GetComponent<Renderer>().material.SetFloat("_Inner", X);
            }
            yield return new WaitForEndOfFrame();
        }
        yield break;
    }

    /// <summary>
    /// Sets G active or inactive after wait seconds; the coroutine runs on this persistent object,
    /// so it still fires after a scene change.
    /// </summary>
    private void ActiveDeactiveDealy(GameObject G, float wait,bool b)
    {
        StartCoroutine(ActiveDeactiveWaitTime(G, wait, b));
    }
    IEnumerator ActiveDeactiveWaitTime(GameObject G, float wait, bool b)
    {
        yield return new WaitForSeconds(wait);
        G.SetActive(b);
    }

    /// <summary>
    /// Public so other scripts can run it, as SafetyMeasure does. The load screen shows for 1 s
    /// before the load, and input is turned back on after the call.
    /// </summary>
    public IEnumerator Load_Level(string leveltoload)
    {
        LoadScreen.SetActive(true);
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(leveltoload);
        InputX.enabled = true;
    }
}
