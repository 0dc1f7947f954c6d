using PRIDALIN;
using PRIDALIN.Ads;
using PRIDALIN.Promotion;
using UnityEngine;
using Xunit;

public class HomeTests
{
	[Fact]
	public void HomeScreenStartsAndPlayOpensTheLevelSelection()
	{
		World.Start(("Taxi", () => { }));
		AirportUI ui = AirportUI.Instance;
		Assert.Equal("screen", Application.loadedLevelName);
		Assert.True(PRIDALINPromotion.Instance.GameStarts > 0);
		Assert.True(PRIDALINAdmanager.Instance.BannerShown && PRIDALINAdmanager.Instance.AdsOn);
		Assert.True(PRIDALINExitPopupInteraction.HomeViewOpen);
		Assert.Equal(ui.MoreButtonRendrer, MoreButtonManager.instance.MoreButton);
		Assert.Equal("3D Mini Airport City For Kids", PRIDALINAndroidNotification.Instance.ScheduledTitle);
		Assert.True(ui.HomeScreenOpen && ui.SettingParent.activeSelf && ui.LanguageButton.activeSelf);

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
}
