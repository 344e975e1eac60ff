// Through the host: the launch, the back key and the quit panel, the dialogs.
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in the same xUnit collection never run in parallel, and KitTests joins this one too,
/// because both drive the same static engine state: the loaded level, PlayerPrefs, time scale and
/// the manager singletons.
/// </summary>
[Collection("Host")]
public class HostTests
{
    /// <summary>
    /// Resolves a key in the localization manager's current language, so the assertions compare
    /// against the exact text the screen would show rather than a fixed string.
    /// </summary>
    static string Text(string key) => DDLocalizationManager.GetText(key);
    /// <summary>
    /// The Google Play global install link that both the update dialog's OK button and the rating
    /// dialog's Yes button are expected to open.
    /// </summary>
    static string MarketUrl => DDMarketDataManager.GetInstallUrl(MarketTypes.GooglePlay, SalesCountryTypes.Global);

    [Fact]
    public void LaunchReadsTheDataChecksTheVersionAndOffersTheUpdateOrStartsMainScene()
    {
        // With a minimum execute version of 2 the launch is expected to stop on LoadingScene and
        // offer the update instead of loading MainScene.
        using (var host = new HostFixture(minExecuteVersion: 2))
        {
            // Each language must give a non-empty loading text, which shows the localization data
            // was read for both.
            foreach (LanguageTypes language in new[] { LanguageTypes.EN, LanguageTypes.KO })
                Assert.NotEqual("", DDLocalizationManager.GetText(language, "Common.AppLoading"));
            // The upgrade, achievement and market data are checked here too, as the launch reads
            // them before the version check.
            Assert.True(DDUpgradeDataManager.GetGradeCount() > 0);
            Assert.NotNull(DDAchievementDataManager.GetAchievmentInfo(AchievementTypes.HeroLevel));
            Assert.StartsWith("market://", MarketUrl);
            Assert.True(DDGameManager.Instance.IsEventCouponRegistered);   // read from the server's app info
            Assert.Contains(Text("Market.UpdateNewVersion"), host.Screen);
            Assert.Equal("LoadingScene", Application.loadedLevelName);
            // OK on the update dialog hands the install link to Application.OpenURL, and the host
            // logs that call as "OpenURL: ..." in the command's output.
            Assert.Contains("OpenURL: " + MarketUrl, host.Run("click DDDialogPanel OnOkButtonClicked"));
            // Errors collects what the host logged as errors, so an empty string means the launch
            // ran through without exceptions.
            Assert.Equal("", host.Errors);
        }
        // A second fixture with the default minimum version passes the check, so MainScene loads
        // and the update text never appears.
        using (var host = new HostFixture())
        {
            Assert.Equal("MainScene", Application.loadedLevelName);
            // The loading text is read from the logged field of the loading screen that came
            // before MainScene.
            Assert.Contains($"loadingText: \"{Text("Common.AppLoading")}\"", host.Screen);
            Assert.Contains("== MainScene ==", host.Screen);
            Assert.DoesNotContain(Text("Market.UpdateNewVersion"), host.Screen);
            Assert.Equal("", host.Errors);
        }
    }

    [Fact]
    public void BackKeyClosesThePopupThenOpensTheQuitPanelWithTheOtherApps()
    {
        using var host = new HostFixture().Named();
        Assert.Contains("-- DDSettingPanel opened", host.Run("click DDSettingPanel Open"));
        // The first Escape goes to the topmost popup, the settings panel, and closes it instead of
        // opening the quit panel.
        Assert.Contains("-- DDSettingPanel closed", host.Closing("key Escape"));

        // With no popup left open, Escape opens the quit panel, which lists the other apps by
        // their localized names.
        string quitPanel = host.Run("key Escape");
        Assert.Contains("-- DDQuitPanel opened", quitPanel);
        Assert.Contains(Text("QuitPanel.Title"), quitPanel);
        Assert.Contains(Text("OtherApps.app01.Name"), quitPanel);
        Assert.Contains(Text("OtherApps.app02.Name"), quitPanel);
        string app02 = DDOtherAppsDataManager.GetInstallUrl("app02", MarketTypes.GooglePlay, SalesCountryTypes.Global);
        Assert.StartsWith("market://", app02);
        // The argument 1 is expected to pick app02, whose install link must then reach
        // Application.OpenURL.
        Assert.Contains("OpenURL: " + app02, host.Run("click DDQuitPanel OnOtherAppDownloadButtonClicked 1"));
        // Escape on the open quit panel closes it, so the next Escape opens it again before its
        // quit button is clicked.
        Assert.Contains("-- DDQuitPanel closed", host.Closing("key Escape"));
        host.Run("key Escape");
        // The quit button ends in Application.Quit, which the host logs instead of exiting.
        Assert.Contains("Application.Quit", host.Run("click DDQuitPanel OnQuitButtonClicked"));
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void DialogsShowTheirTextsRunTheirCallbacksPlayTheirSoundAndClose()
    {
        using var host = new HostFixture().Named();

        // Eleven seconds in, the rating question is up, and its three texts are read from the
        // dialog's logged fields.
        string rating = host.Run("wait 11");   // the rating question (yes/no) and the delivery offer
        Assert.Contains($"contentText: \"{Text("Rating.Ask")}\"", rating);
        Assert.Contains($"yesText: \"{Text("Rating.Yes")}\"", rating);
        Assert.Contains($"noText: \"{Text("Rating.No")}\"", rating);
        // Yes opens the rating link, closes the dialog, stores "Y" under RatingCompleted in
        // PlayerPrefs and plays the yes sound; LastFx reports the last clip played.
        string yes = host.Closing("click DDDialogPanel OnYesButtonClicked");
        Assert.Contains("OpenURL: " + MarketUrl, yes);
        Assert.Contains("-- DDDialogPanel closed", yes);
        Assert.Equal("Y", PlayerPrefs.GetString("RatingCompleted"));
        Assert.Equal("yesFx", HostFixture.LastFx());

        // A Yes callback may reopen its dialog with new content: it stays open, its Yes on.
        DDDialogPanel dialog = DDDialogManager.Instance.GetDialog();
        // The Yes callback calls Open on the very dialog being answered, so the close that follows
        // the click must leave it shown with the new content.
        dialog.Open("", "first", "Yes", () => dialog.Open("", "second", "Yes", null, "No"), "No");
        host.Closing("click DDDialogPanel OnYesButtonClicked");
        Assert.True(dialog.isActiveAndEnabled && ((UnityEngine.UI.Button)Wiring.Get(dialog, "m_yesButton")).interactable);
        Assert.Equal("second", ((UnityEngine.UI.Text)Wiring.Get(dialog, "m_contentText")).text);
        host.Closing("click DDDialogPanel OnNoButtonClicked");

        // Buying the first shop item here brings up the in-app purchase warning dialog instead of
        // a purchase.
        host.Run("click DDShopPanel Open");
        string warning = host.Run("click DDShopItem 0 OnBuyButtonClicked");
        Assert.Contains($"contentText: \"{Text("DialogPanel.NoEarningPerSecWarningForIAP")}\"", warning);
        string ok = host.Run("click DDDialogPanel OnOkButtonClicked");
        // OK plays its sound at once, while the dialog itself may close a little later.
        Assert.Equal("okFx", HostFixture.LastFx());
        // The closing line can come after the click's own output, so 0.4 seconds more are waited
        // and both outputs searched.
        Assert.Contains("-- DDDialogPanel closed", ok + host.Run("wait 0.4"));
        // Escape closes the shop, which was still open under the dialog.
        host.Run("key Escape");

        // The gem count is read before the delivery reward so the gain of 3 can be checked
        // exactly.
        int gems = DDPlayerData.Gem;
        string reward = host.Run("click DDDeliveryManager OnReceiveGemButtonClicked");
        Assert.Contains($"contentText: \"{Text("DialogPanel.DeliveryRewarded")}\"", reward);
        // The value dialog shows the amount as "x 3" followed by the localized count unit.
        Assert.Contains($"valueText: \"x 3 {Text("Common.CountUnit")}\"", reward);
        Assert.Equal(gems + 3, DDPlayerData.Gem);
        Assert.Contains("-- DDValueDialogPanel closed", host.Closing("click DDValueDialogPanel OnOkButtonClicked"));
        Assert.Equal("okFx", HostFixture.LastFx());
        Assert.Equal("", host.Errors);
    }
}
