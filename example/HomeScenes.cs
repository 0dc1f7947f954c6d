// Unity's part for the first scenes, as the scene files would hold them: scene 0, the maker's
// start-up scene, and "screen", the home screen with its level-selection view.
using PRIDALIN;
using PRIDALIN.Promotion;
using UnityEngine;

public static class HomeScenes
{
	/// <summary>
	/// Makes a clip of 44100 samples per second in one channel, whose length is samples over
	/// frequency: seconds 0.2 gives (int)(0.2 × 44100) = 8820 samples, a clip 0.2 s long.
	/// </summary>
	public static AudioClip Clip(string name, float seconds = 1f)
	{
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	public static GameObject Make(string name, Transform parent, Vector3 localPosition)
	{
		// Parents with worldPositionStays false and only then sets localPosition, so the position
		// is relative to the parent; a null parent leaves the object at the scene root, where
		// local and world positions agree.
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent, false);
		g.transform.localPosition = localPosition;
		return g;
	}

	// A button: a collider to tap and a BTN that sends Action_<name> to the reference.
	public static GameObject Button(string name, Transform parent, Vector3 localPosition, GameObject reference)
	{
		GameObject g = Make(name, parent, localPosition);
		// The default one-unit box is what mouse taps are cast against.
		g.AddComponent<BoxCollider>();
		// Each button gets a new Material named after it, so changing one button's texture, as the
		// Sound button's is, touches no other button.
		g.AddComponent<MeshRenderer>().sharedMaterial = new Material(name);
		BTN b = g.AddComponent<BTN>();
		// Every caller in this class passes the AirportUI root here, so that object receives the
		// actions of all these buttons.
		b.Button_Reference = reference;
		b.Button_Scale = new Vector3(0.9f, 0.9f, 1f);
		return g;
	}

	// Scene 0 makes the SDK's promotion object and moves on to the home screen.
	public static void StartUp()
	{
		new GameObject("PRIDALINPromotion").AddComponent<PRIDALINPromotion>();
		// Stored in the static before the MiddleScene object is made, so the name is already in
		// place once that object's scripts run.
		MiddleScene.NextLoadingLevelName = "screen";
		new GameObject("MiddleScene").AddComponent<MiddleScene>();
	}

	// "screen": the camera, SoundManager and AirportUI with its buttons (both kept across loads), and the level buttons.
	// levels lists, in order, the scene each level button starts.
	public static void Screen(params string[] levels)
	{
		// The camera sits at the origin with no rotation and looks down +z at everything below,
		// which is placed from z 4 to z 9; the MainCamera tag is what Camera.main, and so every
		// mouse tap, goes by.
		GameObject cam = Make("Main Camera", null, Vector3.zero);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();

		// One object carries the listener and all seven sources.
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		sound.gameObject.AddComponent<AudioListener>();
		sound.Vocal_AudioSource = sound.gameObject.AddComponent<AudioSource>();
		sound.Fx_AudioSource = sound.gameObject.AddComponent<AudioSource>();
		sound.Button_AudioSource = sound.gameObject.AddComponent<AudioSource>();
		sound.BG_AudioSource = sound.gameObject.AddComponent<AudioSource>();
		sound.Airport_AmbientSounds = sound.gameObject.AddComponent<AudioSource>();
		sound.Extra_AudioSource = sound.gameObject.AddComponent<AudioSource>();
		sound.FootSteps_AudioSource = sound.gameObject.AddComponent<AudioSource>();
		// The button clip lasts 0.2 s; the background music lasts 60 s and loops.
		sound.Button_AudioSource.clip = Clip("Button", 0.2f);
		sound.BG_AudioSource.clip = Clip("Background music", 60f);
		sound.BG_AudioSource.loop = true;
		sound.Airport_AmbientSounds.loop = true;
		sound.Ambience_Airport = Clip("Ambience_Airport", 30f);
		sound.Ambience_PlaneInterior = Clip("Ambience_PlaneInterior", 30f);
		sound.Ambience_Garage = Clip("Ambience_Garage", 30f);
		sound.Ambience_WaitingRoom = Clip("Ambience_WaitingRoom", 30f);
		sound.Ambience_LuggageClaim = Clip("Ambience_LuggageClaim", 30f);
		sound.Male_L_FootStep = Clip("Male_L_FootStep", 0.3f);
		sound.Male_R_FootStep = Clip("Male_R_FootStep", 0.3f);
		sound.Female_L_FootStep = Clip("Female_L_FootStep", 0.3f);
		sound.Female_R_FootStep = Clip("Female_R_FootStep", 0.3f);
		sound.ExtraBtnSound = Clip("ExtraBtnSound", 0.2f);
		sound.Particle_Sound = Clip("Particle_Sound", 1f);
		sound.FullScreenParticleSound = Clip("FullScreenParticleSound", 2f);

		GameObject root = new GameObject("AirportUI");
		AirportUI ui = root.AddComponent<AirportUI>();
		Transform t = root.transform;
		ui.Speed = 1f;
		ui.ButtonCurve = new PRIDALINAnimationCurve();
		ui.BG = Make("BG", t, new Vector3(0, 0, 7));
		ui.BG.AddComponent<MeshRenderer>().sharedMaterial = new Material("BG");
		// The 20 by 12 box at z 7 covers the whole view: with a 60° field of view on a 1280 by 720
		// screen, the view at that depth is 2 × 7 × tan 30° ≈ 8.1 high and about 14.4 wide, so
		// taps that miss every button land on BG.
		ui.BG.AddComponent<BoxCollider>().size = new Vector3(20, 12, 0.1f);
		ui.Title = Make("Title", t, new Vector3(0, 2.16f, 6)).transform;
		ui.Title.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material("Title");
		MyLanguage title = ui.Title.gameObject.AddComponent<MyLanguage>();
		title.tEnglish = new Texture2D(256, 64) { name = "tEnglish" };
		title.tFranch = new Texture2D(256, 64) { name = "tFranch" };
		ui.PlayButton = Button("Play", t, new Vector3(-0.3f, -1.53f, 6.2f), root).transform;
		ui.ExtraUiCompnant = Make("ExtraUiCompnant", t, Vector3.zero).transform;
		// At z 5 it is nearer the camera than the buttons at z 6 and as wide as BG, so while
		// active it takes every tap first; it starts inactive.
		ui.DummyColider = Make("DummyColider", t, new Vector3(0, 0, 5));
		ui.DummyColider.AddComponent<BoxCollider>().size = new Vector3(20, 12, 0.1f);
		ui.DummyColider.SetActive(false);

		ui.SettingParent = Make("SettingParent", t, Vector3.zero);
		Transform s = ui.SettingParent.transform;
		Button("Settings", s, new Vector3(5.2f, 2.8f, 6), root);
		// Sound, Shop and Menu all start at this local position under the same SettingParent, so
		// they sit stacked under the Settings button, 0.1 further back.
		ui.SettingUpOs = Make("SettingUpOs", s, new Vector3(5.2f, 2.8f, 6.1f)).transform;
		ui.SoundButton = Button("Sound", s, ui.SettingUpOs.localPosition, root);
		// The Sound button's own material shows Tex_Sounon at first, and the same texture is kept
		// in the field beside Tex_Sounoff.
		ui.SoundButton.GetComponent<Renderer>().sharedMaterial.mainTexture = ui.Tex_Sounon = new Texture2D(64, 64) { name = "Tex_Sounon" };
		ui.Tex_Sounoff = new Texture2D(64, 64) { name = "Tex_Sounoff" };
		ui.SettingsButtons = new[] { ui.SoundButton.transform, Button("Shop", s, ui.SettingUpOs.localPosition, root).transform, Button("Menu", s, ui.SettingUpOs.localPosition, root).transform };
		ui.SettingsButtonsPos = new[] { Make("SettingsPos0", s, new Vector3(5.2f, 1.8f, 6.1f)).transform, Make("SettingsPos1", s, new Vector3(5.2f, 0.8f, 6.1f)).transform };
		// With the parent inactive, every settings button is hidden and its collider is left out
		// of raycasts until the parent is turned on.
		ui.SettingParent.SetActive(false);

		ui.HomeButton = Button("Home", t, new Vector3(-5.2f, 2.8f, 6), root);
		ui.HomeButton.SetActive(false);
		ui.LanguageButton = Button("Multilanguage", t, new Vector3(-5.2f, -2.8f, 6), root);
		ui.LanguageButton.SetActive(false);
		ui.MoreButton = Button("MoreButton", t, new Vector3(5.2f, -2.8f, 6), root);
		ui.MoreButtonRendrer = ui.MoreButton.GetComponent<Renderer>();
		ui.LoadScreen = Make("LoadScreen", t, new Vector3(0, 0, 4));
		ui.LoadScreen.SetActive(false);
		ui.BlackBg = Make("BlackBg", t, new Vector3(0, 0, 5.5f));
		ui.BlackBg.SetActive(false);
		// At y 9 the shop is above the view: at z 3.7 the view reaches only about 3.7 × tan 30° ≈
		// 2.1 up.
		ui.ShopParent = Make("ShopParent", t, new Vector3(0, 9, 3.7f)).transform;
		Button("Shop_Close", ui.ShopParent, new Vector3(1.5f, 1, 0), root);
		ui.RemoveAdButton = Button("RemoveAd", ui.ShopParent, new Vector3(0, 0, 0), root);
		Button("RestorePurchase", ui.ShopParent, new Vector3(0, -1, 0), root);
		ui.RemoveAdPrice = Make("RemoveAdPrice", ui.ShopParent, new Vector3(0, 0.5f, 0)).AddComponent<TextMesh>();
		ui.AdPurchsed = Make("AdPurchsed", ui.ShopParent, new Vector3(0, 0.5f, 0)).AddComponent<TextMesh>();

		// The level-selection view, behind BG until Play.
		for (int i = 0; i < levels.Length; i++)
		{
			// Five buttons to a row, two units apart: index i goes to x = -4 + 2(i mod 5) and y =
			// 1.5 - 2(i div 5), so i = 6 (Level7) lands at (-2, -0.5, 9); they are made at the
			// scene root, not under AirportUI.
			GameObject b = Make("Level" + (i + 1), null, new Vector3(-4 + 2 * (i % 5), 1.5f - 2 * (i / 5), 9));
			b.AddComponent<BoxCollider>();
			CallScene level = b.AddComponent<CallScene>();
			// LevelNumber counts from 1, while levels is read from index 0.
			level.LevelNumber = i + 1;
			level.SceneName = levels[i];
		}
	}
}
