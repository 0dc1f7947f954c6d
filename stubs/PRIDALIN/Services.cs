// Stand-ins for the maker's SDK (PRIDALIN) services that are not rebuilt here: ads, cross-promotion,
// the exit pop-up, device notifications and the more button. Each logs what it was asked and keeps its state.
// Localisation is a small working replacement: a selected language, a menu to pick one, and no translations.
using System;
using UnityEngine;

namespace PRIDALIN
{
	static class SdkLog
	{
		public static void Asked(string what) { Debug.Log("[SDK] " + what); }
	}

	public static class PRIDALINExitPopupInteraction
	{
		public static bool HomeViewOpen;
		static PRIDALINExitPopupInteraction() { Engine.OnReset += () => HomeViewOpen = false; }
		public static void HomeViewStarted() { HomeViewOpen = true; SdkLog.Asked("home view started"); }
		public static void HomeViewEnded() { HomeViewOpen = false; SdkLog.Asked("home view ended"); }
	}

	public class PRIDALINAndroidNotification
	{
		static PRIDALINAndroidNotification instance;
		static PRIDALINAndroidNotification() { Engine.OnReset += () => instance = null; }
		public static PRIDALINAndroidNotification Instance { get { return instance ?? (instance = new PRIDALINAndroidNotification()); } }
		public string ScheduledTitle, ScheduledMessage;
		public void ScheduleLocalNotification(string title, string message)
		{
			ScheduledTitle = title;
			ScheduledMessage = message;
			SdkLog.Asked("local notification \"" + title + "\": " + message);
		}
	}

	public enum PRIDALINLanguage { English, Arabic, Spanish, French, Japanese, Russian, Chinese, Korean, Dutch, German, Hindi, Italian, Portuguese }

	public class PRIDALINLocalizationController
	{
		static PRIDALINLocalizationController instance;
		static PRIDALINLocalizationController() { Engine.OnReset += () => instance = null; }
		public static PRIDALINLocalizationController Instance { get { return instance ?? (instance = new PRIDALINLocalizationController()); } }
		public event Action languageChanged;
		PRIDALINLanguage selected = PRIDALINLanguage.English;
		public static PRIDALINLanguage GetSelectedLanguage { get { return Instance.selected; } }
		internal void Select(PRIDALINLanguage language)
		{
			selected = language;
			if (languageChanged != null) languageChanged();
		}
	}

	// The SDK's language menu: Show opens it; the player's pick selects that language and closes it.
	public class PRIDALINMultiLanguageMenu
	{
		static PRIDALINMultiLanguageMenu instance;
		static PRIDALINMultiLanguageMenu() { Engine.OnReset += () => instance = null; }
		public static PRIDALINMultiLanguageMenu Instance { get { return instance ?? (instance = new PRIDALINMultiLanguageMenu()); } }
		public bool IsOpen;
		public void Show() { IsOpen = true; SdkLog.Asked("language menu shown"); }
		public void Pick(PRIDALINLanguage language)
		{
			if (!IsOpen) return;
			IsOpen = false;
			SdkLog.Asked("language picked: " + language);
			PRIDALINLocalizationController.Instance.Select(language);
		}
	}

	public static class PRIDALINLocalizationExtended
	{
		// No translations are held: the text comes back as it is.
		public static string TranslateIfAvailable(string text) { return text; }
	}
}

namespace PRIDALIN.Ads
{
	public class PRIDALINAdmanager
	{
		static PRIDALINAdmanager instance;
		static PRIDALINAdmanager() { Engine.OnReset += () => instance = null; }
		public static PRIDALINAdmanager Instance { get { return instance ?? (instance = new PRIDALINAdmanager()); } }
		public bool BannerShown, AdsOn, LevelScreenOpen;
		public int Interstitials;
		public void ShowBannerAd() { BannerShown = true; SdkLog.Asked("banner ad"); }
		public void ShowAds(bool on) { AdsOn = on; SdkLog.Asked("ads " + (on ? "on" : "off")); }
		public void StartInterstitial() { Interstitials++; SdkLog.Asked("interstitial"); }
		public void LevelScreenWillLoad() { LevelScreenOpen = true; SdkLog.Asked("level screen will load"); }
		public void LevelScreenWillClose() { LevelScreenOpen = false; SdkLog.Asked("level screen will close"); }
	}
}

namespace PRIDALIN.Promotion
{
	// Made by the maker's start-up scene (scene 0) and kept across loads.
	public class PRIDALINPromotion : MonoBehaviour
	{
		public static PRIDALINPromotion Instance;
		public int GameStarts;
		void Awake()
		{
			if (Instance != null && Instance != this) { Destroy(gameObject); return; }
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		public void AtGameStart() { GameStarts++; SdkLog.Asked("promotion at game start"); }
	}

	public class PRIDALINPromotionExtraConfig
	{
		static PRIDALINPromotionExtraConfig instance;
		static PRIDALINPromotionExtraConfig() { Engine.OnReset += () => instance = null; }
		public static PRIDALINPromotionExtraConfig Instance { get { return instance ?? (instance = new PRIDALINPromotionExtraConfig()); } }
		public AudioClip ButtonSound;
		public void SetConfig(AudioClip buttonSound, int value) { ButtonSound = buttonSound; SdkLog.Asked("promotion button sound set"); }
	}

	public class MoreButtonManager
	{
		static MoreButtonManager manager;
		static MoreButtonManager() { Engine.OnReset += () => manager = null; }
		public static MoreButtonManager instance { get { return manager ?? (manager = new MoreButtonManager()); } }
		public Renderer MoreButton;
		public void SetMoreButton(Renderer button) { MoreButton = button; SdkLog.Asked("more button set"); }
	}
}
