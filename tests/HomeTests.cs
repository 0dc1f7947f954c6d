/*
 * Drives the home screen, settings, sound, shop, language menu, level buttons and loading helpers
 * through the World and Engine harness. Most tests start a world from named level builders, then
 * tap named objects, advance simulated time with World.Run or single frames with Engine.Step, and
 * assert on AirportUI and the other singletons. Paired Run calls around an assert bracket the
 * moment a transition finishes, so changing a game animation's length shifts these values. Several
 * tests end by asserting World.Errors is empty.
 */
using PRIDALIN;
using PRIDALIN.Ads;
using PRIDALIN.Promotion;
using UnityEngine;
using Xunit;

public class HomeTests
{
	/// <summary>
	/// Pairs a scene name with a builder that only adds a Camera tagged MainCamera, so Camera.main
	/// can find a camera once that scene loads.
	/// </summary>
	static (string, System.Action) Level(string name)
	{
		return (name, () => { GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" }; cam.AddComponent<Camera>(); });
	}

	[Fact]
	public void HomeScreenStartsAndPlayOpensTheLevelSelection()
	{
		// Starting the world ends on the "screen" scene, after the promotion has counted a game
		// start, the banner is up and the notification title is scheduled.
		World.Start(Level("Taxi"));
		AirportUI ui = AirportUI.Instance;
		Assert.Equal("screen", Application.loadedLevelName);
		Assert.True(PRIDALINPromotion.Instance.GameStarts > 0);
		Assert.True(PRIDALINAdmanager.Instance.BannerShown && PRIDALINAdmanager.Instance.AdsOn);
		Assert.True(PRIDALINExitPopupInteraction.HomeViewOpen);
		Assert.Equal(ui.MoreButtonRendrer, MoreButtonManager.instance.MoreButton);
		Assert.Equal("3D Mini Airport City For Kids", PRIDALINAndroidNotification.Instance.ScheduledTitle);
		Assert.True(ui.HomeScreenOpen && ui.SettingParent.activeSelf && ui.LanguageButton.activeSelf);

		// The two Run calls bracket the slide to level selection: it is not open 3.9 seconds after
		// the tap but is by 4.1.
		World.Tap("Play");
		World.Run(3.9f);
		Assert.False(ui.OnLevelSelectionScreen);
		World.Run(0.2f);
		Assert.True(ui.OnLevelSelectionScreen);
		Assert.True(ui.HomeButton.activeSelf);
		Assert.False(ui.SettingParent.activeSelf);
		Assert.False(ui.BG.activeSelf);
		Assert.Empty(World.Errors);
	}

	[Fact]
	public void WithoutThePromotionTheHomeScreenGoesBackToTheStartUpSceneAndIsKeptAfterIt()
	{
		// The world is assembled by hand so StartUp is scene 0 and screen is scene 1, and screen
		// can be loaded first without the promotion object.
		World.New();
		Engine.AddScene("StartUp", HomeScenes.StartUp);
		Engine.AddScene("screen", () => HomeScenes.Screen("Taxi"));
		// Loading screen directly and stepping one frame ends on scene 0, so a home screen with no
		// promotion falls back to StartUp; 1.2 seconds later screen is loaded again.
		Engine.LoadScene(1);
		Engine.Step();
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(PRIDALINPromotion.Instance);
		World.Run(1.2f);
		AirportUI ui = AirportUI.Instance;
		Assert.Equal("screen", Application.loadedLevelName);
		Assert.True(ui.SettingParent.activeSelf && ui.LanguageButton.activeSelf);
		Assert.False(ui.HomeButton.activeSelf);
		// Reloading screen keeps the same AirportUI component and the same object found by name,
		// so the UI outlives the load and no second copy is left.
		Application.LoadLevel("screen");
		World.Run(0.1f);
		Assert.Same(ui, AirportUI.Instance);
		Assert.Same(ui.gameObject, GameObject.Find("AirportUI"));
	}

	[Fact]
	public void HomeBringsTheHomeViewBackAndEscapeGoesHomeOrBackToTheScreen()
	{
		World.Start(Level("Taxi"));
		AirportUI ui = AirportUI.Instance;
		// Interstitial count is taken before Play so the assert can check that entering level
		// selection shows exactly one.
		int interstitials = PRIDALINAdmanager.Instance.Interstitials;
		World.Tap("Play");
		World.Run(4.5f);
		Assert.Equal(interstitials + 1, PRIDALINAdmanager.Instance.Interstitials);
		Assert.False(ui.LanguageButton.activeSelf);
		Assert.Equal(-7.09f, ui.PlayButton.localPosition.y, 2);

		World.Tap("Home");
		World.Run(4.5f);
		Assert.True(ui.HomeScreenOpen);
		Assert.False(ui.OnLevelSelectionScreen);
		// Going Home puts Title back at y 2.16 and Play at y -1.53, from the y -7.09 Play had on
		// level selection.
		Assert.Equal(2.16f, ui.Title.localPosition.y, 2);
		Assert.Equal(-1.53f, ui.PlayButton.localPosition.y, 2);
		Assert.True(ui.LanguageButton.activeSelf && ui.SettingParent.activeSelf);
		Assert.False(ui.HomeButton.activeSelf);

		World.Tap("Play");
		World.Run(4.5f);
		// Escape on level selection opens the home view at once; after the transition has run,
		// TransitionEffect is cleared.
		World.Key(KeyCode.Escape);
		Assert.True(ui.HomeScreenOpen);
		World.Run(4.5f);
		Assert.False(ui.TransitionEffect);

		World.EnterLevel(1);
		Assert.Equal("Taxi", Application.loadedLevelName);
		// Escape inside a level shows LoadScreen by 1.6 seconds, and by 2.6 seconds screen is
		// loaded, LoadScreen hidden and input enabled again.
		World.Key(KeyCode.Escape);
		World.Run(1.6f);
		Assert.True(ui.LoadScreen.activeSelf);
		World.Run(1f);
		Assert.Equal("screen", Application.loadedLevelName);
		Assert.False(ui.LoadScreen.activeSelf);
		Assert.True(InputX.enabled);
		Assert.Empty(World.Errors);
	}

	[Fact]
	public void SettingsSlideOutAndBackAndStopInputAWhile()
	{
		World.Start(Level("Taxi"));
		AirportUI ui = AirportUI.Instance;
		// Opening settings blocks InputX for the slide; it is back on by 0.7 seconds.
		World.Tap("Settings");
		Assert.False(InputX.enabled);
		World.Run(0.7f);
		Assert.True(InputX.enabled);
		// On the home screen the first two buttons reach their SettingsButtonsPos targets while
		// the third stays at SettingUpOs; the second tap folds all of them back.
		Assert.Equal(ui.SettingsButtonsPos[0].localPosition, ui.SettingsButtons[0].localPosition);
		Assert.Equal(ui.SettingsButtonsPos[1].localPosition, ui.SettingsButtons[1].localPosition);
		Assert.Equal(ui.SettingUpOs.localPosition, ui.SettingsButtons[2].localPosition);
		World.Tap("Settings");
		World.Run(0.7f);
		foreach (Transform b in ui.SettingsButtons) Assert.Equal(ui.SettingUpOs.localPosition, b.localPosition);

		// Inside a level the layout differs: the third button takes the second slot and the second
		// stays folded.
		World.EnterLevel(1);
		World.Tap("Settings");
		World.Run(0.7f);
		Assert.Equal(ui.SettingsButtonsPos[1].localPosition, ui.SettingsButtons[2].localPosition);
		Assert.Equal(ui.SettingUpOs.localPosition, ui.SettingsButtons[1].localPosition);
	}

	[Fact]
	public void SoundTurnsOffAndOnIsRememberedAndPlaysWithOrWithoutForce()
	{
		World.Start(Level("Taxi"));
		SoundManager sound = SoundManager._Instance;
		AirportUI ui = AirportUI.Instance;
		Assert.True(sound.BG_AudioSource.isPlaying);
		World.EnterLevel(1);
		World.Run(2f);
		World.Tap("Settings");
		World.Run(0.7f);
		// Muting sets SoundON false, the listener volume to 0, the sound_is preference to 0 and
		// the off texture on the button.
		World.Tap("Sound");
		Assert.False(sound.SoundON);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("sound_is"));
		Assert.Equal(ui.Tex_Sounoff, ui.SoundButton.GetComponent<Renderer>().sharedMaterial.mainTexture);
		// The background source is stopped first so the next assert proves that turning sound on
		// restarts background and ambient audio.
		sound.BG_AudioSource.Stop();
		World.Tap("Sound");
		Assert.True(sound.SoundON && sound.BG_AudioSource.isPlaying && sound.Airport_AmbientSounds.isPlaying);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(ui.Tex_Sounon, ui.SoundButton.GetComponent<Renderer>().sharedMaterial.mainTexture);
		// The third tap leaves sound off, which the rebuilt manager must read back.
		World.Tap("Sound");

		// A new SoundManager made by reloading screen reads the stored preference, so it starts
		// muted with volume 0.
		Object.Destroy(sound.gameObject);
		World.Run(0.1f);
		Application.LoadLevel("screen");
		World.Run(0.2f);
		Assert.NotSame(sound, SoundManager._Instance);
		Assert.False(SoundManager._Instance.SoundON);
		Assert.Equal(0f, AudioListener.volume);

		sound = SoundManager._Instance;
		AudioClip a = HomeScenes.Clip("a"), b = HomeScenes.Clip("b");
		// Without force a second vocal does not replace the clip already set; with force it does.
		sound.PlayVocalForceWithoutForce(a);
		sound.PlayVocalForceWithoutForce(b);
		Assert.Equal(a, sound.Vocal_AudioSource.clip);
		sound.PlayVocalForceWithForce(b);
		Assert.Equal(b, sound.Vocal_AudioSource.clip);
		World.Run(1.1f);
		sound.PlayingFxSoundsWithoutForce(a);
		Assert.Equal(a, sound.Fx_AudioSource.clip);
		sound.PlayingFxSoundsWithForce(b);
		Assert.Equal(b, sound.Fx_AudioSource.clip);
	}

	[Fact]
	public void ShopOpensAndClosesAndItsButtonsOnlySound()
	{
		World.Start(Level("Taxi"));
		AirportUI ui = AirportUI.Instance;
		World.Tap("Settings");
		World.Run(0.7f);
		// The shop slides to local (0, 0, 3.7) behind BlackBg.
		World.Tap("Shop");
		World.Run(0.7f);
		Assert.True(ui.BlackBg.activeSelf);
		Assert.Equal(new Vector3(0, 0, 3.7f), ui.ShopParent.localPosition);
		SoundManager._Instance.Button_AudioSource.Stop();
		// RemoveAd and RestorePurchase are only checked for a button sound, with
		// Button_AudioSource stopped first so isPlaying proves the tap played it.
		World.Tap("RemoveAd");
		Assert.True(SoundManager._Instance.Button_AudioSource.isPlaying);
		World.Run(0.3f);
		World.Tap("RestorePurchase");
		Assert.True(SoundManager._Instance.Button_AudioSource.isPlaying);
		// On close BlackBg stays for 0.4 seconds, is gone by 0.6, and the shop is back at y 9.
		World.Tap("Shop_Close");
		World.Run(0.4f);
		Assert.True(ui.BlackBg.activeSelf);
		World.Run(0.2f);
		Assert.False(ui.BlackBg.activeSelf);
		Assert.Equal(new Vector3(0, 9, 3.7f), ui.ShopParent.localPosition);
		Assert.Empty(World.Errors);
	}

	[Fact]
	public void TheLanguageMenuSwapsTheTitleTexture()
	{
		World.Start(Level("Taxi"));
		MyLanguage title = World.Find<MyLanguage>("Title");
		Material m = title.GetComponent<Renderer>().sharedMaterial;
		Assert.Equal(title.tEnglish, m.mainTexture);
		World.Tap("Multilanguage");
		Assert.True(PRIDALINMultiLanguageMenu.Instance.IsOpen);
		// French swaps the title to tFranch; the Italian pick below leaves it on tEnglish.
		PRIDALINMultiLanguageMenu.Instance.Pick(PRIDALINLanguage.French);
		Assert.Equal(title.tFranch, m.mainTexture);
		World.Tap("Multilanguage");
		PRIDALINMultiLanguageMenu.Instance.Pick(PRIDALINLanguage.Italian);
		Assert.Equal(title.tEnglish, m.mainTexture);
	}

	[Fact]
	public void ALevelButtonLoadsItsSceneOnceWithItsAmbienceAndTheScreenComesBackWithAnInterstitial()
	{
		World.Start(Level("Taxi"), Level("cleaning Area"));
		AirportUI ui = AirportUI.Instance;
		World.Tap("Play");
		World.Run(4.5f);
		GameObject button = GameObject.Find("Level2");
		// Level2 is pressed and released by hand, setting CallScene.Clicked; the next tap on
		// Level1 ends with cleaning Area loaded, LevelNumberManager 2 and Clicked cleared, so only
		// the first click loads a scene.
		Engine.MousePosition = World.ScreenPoint(button);
		Engine.MouseHeld = true;
		Engine.Step();
		Engine.MouseHeld = false;
		button.SendMessage("OnMouseUpAsButton");
		Assert.True(CallScene.Clicked);
		World.Tap("Level1");
		Assert.Equal("cleaning Area", Application.loadedLevelName);
		Assert.Equal(2, ui.LevelNumberManager);
		Assert.False(CallScene.Clicked);
		Assert.True(ui.SettingParent.activeSelf);
		Assert.False(ui.MoreButton.activeSelf);
		// By 2.1 seconds the loaded level has switched the ambient source to the garage clip.
		World.Run(2.1f);
		Assert.Equal(SoundManager._Instance.Ambience_Garage, SoundManager._Instance.Airport_AmbientSounds.clip);

		int interstitials = PRIDALINAdmanager.Instance.Interstitials;
		// Load_Level back to screen lands on level selection, shows another interstitial and
		// clears the ambient clip.
		ui.StartCoroutine(ui.Load_Level("screen"));
		World.Run(3.2f);
		Assert.Equal("screen", Application.loadedLevelName);
		Assert.True(ui.HomeButton.activeSelf);
		Assert.True(PRIDALINAdmanager.Instance.Interstitials > interstitials);
		Assert.Null(SoundManager._Instance.Airport_AmbientSounds.clip);
	}

	[Fact]
	public void LoadingHelpersLoadTheirScenes()
	{
		World.Start(Level("Taxi"));
		GameObject loader = new GameObject("Loader");
		GameObject child = new GameObject("Loading");
		child.transform.SetParent(loader.transform);
		child.SetActive(false);
		loader.AddComponent<Loader>();
		// LoadingScreen shows the child named Loading, loads the scene within 0.1 seconds and
		// hides the child again.
		Loader.Instance.LoadingScreen("Taxi");
		Assert.True(child.activeSelf);
		World.Run(0.1f);
		Assert.Equal("Taxi", Application.loadedLevelName);
		Assert.False(child.activeSelf);

		AirportUI ui = AirportUI.Instance;
		// A thin collider on the AirportUI object, placed low in front of the camera, makes it
		// tappable; the tap loads screen and disables its renderer and collider.
		MeshCollider collider = ui.gameObject.AddComponent<MeshCollider>();
		collider.meshBounds = new Bounds(new Vector3(0, -2.5f, 6), new Vector3(1, 0.5f, 0.1f));
		Renderer renderer = ui.gameObject.AddComponent<MeshRenderer>();
		World.Tap(ui.gameObject);
		Assert.Equal("screen", Application.loadedLevelName);
		Assert.False(renderer.enabled || collider.enabled);
	}

	[Fact]
	public void ButtonsShrinkWhenTappedAndCheckTheirReferenceAndInput()
	{
		World.Start(Level("Taxi"));
		GameObject play = GameObject.Find("Play");
		Vector3 size = play.transform.localScale;
		// Pressing Play shrinks it to 0.9 on x and y while z stays; 0.1 seconds later the original
		// scale is back.
		Engine.MousePosition = World.ScreenPoint(play);
		Engine.MouseHeld = true;
		Engine.Step();
		Engine.MouseHeld = false;
		Engine.Step();
		Assert.Equal(new Vector3(0.9f, 0.9f, size.z), play.transform.localScale);
		World.Run(0.1f);
		Assert.Equal(size, play.transform.localScale);

		// A button with a null reference logs exactly one error when tapped.
		GameObject broken = HomeScenes.Button("Broken", null, new Vector3(0, 2.5f, 4), null);
		World.Tap(broken);
		Assert.Single(World.Errors);

		GameObject special = HomeScenes.Make("Special", null, new Vector3(0, -2.5f, 4));
		special.AddComponent<BoxCollider>();
		BTN_Special b = special.AddComponent<BTN_Special>();
		b.Button_Reference = AirportUI.Instance.gameObject;
		InputX.enabled = false;
		// Renamed to Shop so it acts as the shop button; with InputX off the tap does nothing,
		// with it on the shop's BlackBg shows.
		special.name = "Shop";
		World.Tap(special);
		Assert.False(AirportUI.Instance.BlackBg.activeSelf);
		InputX.enabled = true;
		World.Tap(special);
		Assert.True(AirportUI.Instance.BlackBg.activeSelf);
	}
}
