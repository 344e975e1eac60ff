// Through the host: settings, server save and load, shop, screen saver, pause, title
// and bonus panels, sound and texts; then the rules and error paths they rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[Collection("Host")]
public class SettingsTests : IDisposable
{
    const string SignIn = "GAME_SIGNIN_USER_ID";
    /// <summary>
    /// Reads a text under the language in effect for the running host; most asserts compare against
    /// it rather than fixed strings, so they hold under any language.
    /// </summary>
    static string Text(string key) => DDLocalizationManager.GetText(key);
    /// <summary>
    /// The music source is read from a private field by name through Wiring, so renaming that field
    /// breaks every test that checks volume or playback.
    /// </summary>
    static AudioSource Music => (AudioSource)Wiring.Get(DDSoundManager.Instance, "m_bgmAudioSource");

    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards; clearing both
    /// variables keeps a sign-in id or language from leaking into the next test, which matters
    /// because the Host collection shares process-wide state.
    /// </summary>
    public void Dispose()
    {
        Environment.SetEnvironmentVariable(SignIn, null);
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", null);
    }

    /// <summary>
    /// Each test starts its own host; a prefs text, when given, lets a second host launch with what
    /// an earlier one saved.
    /// </summary>
    static HostFixture Started(string playerPrefs = null) => new HostFixture(playerPrefs: playerPrefs).Named();

    // From the settings panel: a button that needs sign-in, then the dialog's sign-in button, as user id.
    static void LogIn(HostFixture host, string id)
    {
        // Saving to the server needs sign-in, so this click brings up the login-needed dialog
        // whose yes button performs the sign-in.
        host.Run("click DDSettingPanel Open");
        host.Run("click DDSettingPanel OnSaveToServerButtonClicked");
        // The id must be set before the yes click, because the sign-in reads the variable at that
        // moment.
        Environment.SetEnvironmentVariable(SignIn, id);
        host.Closing("click DDDialogPanel OnYesButtonClicked");
    }

    // The dialog's yes, and the server's answer.
    static string Yes(HostFixture host) => host.Run("click DDDialogPanel OnYesButtonClicked") + host.Run("wait 1");

    [Fact]
    public void SettingsShowTheVersionSaveTheSoundOpenCouponCafeAndScreenSaverAndMailOnlySignedIn()
    {
        using var host = Started();
        string panel = host.Run("click DDSettingPanel Open");
        // The version line is the localized prefix followed directly by 1.0.0, with no space
        // between them.
        Assert.Contains($"versionText: \"{Text("Common.Ver")}1.0.0\"", panel);
        Assert.Contains("logoutButton <button off>", panel);
        Assert.Contains("bgmToggleButton: [bgmOnSprite]", panel);
        host.Run("click DDSettingPanel OnBgmToggleButtonClicked");
        host.Run("click DDSettingPanel OnFxToggleButtonClicked");
        string off = host.Run("show DDSettingPanel");
        Assert.Contains("bgmToggleButton: [bgmOffSprite]", off);
        Assert.Contains("fxToggleButton: [fxOffSprite]", off);
        // Turning music off sets the volume to 0 and stores level 0; the -1 defaults would only
        // come back if the keys had never been written.
        Assert.Equal(0f, Music.volume);
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("bgm_volume_level", -1), PlayerPrefs.GetInt("fx_volume_level", -1)));
        // Turning it back on stores level 5 and gives full volume, so level 5 maps to 1f.
        host.Run("click DDSettingPanel OnBgmToggleButtonClicked");
        Assert.Equal(1f, Music.volume);
        Assert.Equal(5, PlayerPrefs.GetInt("bgm_volume_level"));

        Assert.Contains("-- DDCouponPanel opened", host.Run("click DDSettingPanel OnCouponButtonClicked"));
        // Escape closes the coupon panel so settings can be opened again.
        host.Run("key Escape");
        host.Run("click DDSettingPanel Open");
        Assert.Contains("OpenURL: https://cafe.example.com/progamer", host.Run("click DDSettingPanel OnCafeButtonClicked"));
        host.Run("click DDSettingPanel Open");
        Assert.Contains("-- DDScreenSaverPanel opened", host.Run("click DDSettingPanel OnScreenSaverButtonClicked"));
        // A tap closes the screen saver, as the screen-saver test asserts.
        host.Run("tap");

        host.Run("click DDSettingPanel Open");
        // Contact needs sign-in: the dialog asks for it and no mail is opened.
        string ask = host.Run("click DDSettingPanel OnContactUsButtonClicked");
        Assert.Contains($"contentText: \"{Text("DialogPanel.LoginNeeded")}\"", ask);
        Assert.DoesNotContain("OpenURL", ask);
        // Setting the id and then pressing yes signs the player in under that id.
        Environment.SetEnvironmentVariable(SignIn, "player42");
        Assert.Contains("signed in id=player42", host.Run("click DDDialogPanel OnYesButtonClicked"));
        panel = host.Run("click DDSettingPanel Open");
        Assert.Contains("idText: \"ID : player42\"", panel);
        Assert.Contains("logoutButton <button>", panel);
        string mail = host.Run("click DDSettingPanel OnContactUsButtonClicked");
        // The @ of the support address is percent-encoded in the mailto link, and the mail carries
        // the signed-in id.
        Assert.Contains("OpenURL: mailto:support%40example.com?subject=", mail);
        Assert.Contains("player42", mail);

        host.Run("click DDSettingPanel Open");
        // Logging out closes the settings panel, and the id text then reads empty.
        Assert.Contains("-- DDSettingPanel closed", host.Closing("click DDSettingPanel OnLogoutButtonClicked"));
        Assert.False(DDSocialManager.Instance.IsLoggedIn);
        Assert.Contains("idText: \"\"", host.Run("click DDSettingPanel Open"));
        // An empty Errors string means nothing was logged as an error during the whole run.
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void ServerSaveAndLoadBringTheSavedGameBackAndTheDialogCountsTheLoadsLeft()
    {
        using var host = Started();
        host.Run("click DDSettingPanel Open");
        // Loading while signed out asks for sign-in; No dismisses the dialog without signing in.
        Assert.Contains(Text("DialogPanel.LoginNeeded"), host.Run("click DDSettingPanel OnLoadFromServerButtonClicked"));
        host.Closing("click DDDialogPanel OnNoButtonClicked");
        LogIn(host, "player42");
        // Two taps change the money, so the save stores a non-initial state.
        host.Run("tap");
        host.Run("tap");

        host.Run("click DDSettingPanel Open");
        Assert.Contains(Text("DialogPanel.DoYouWantToServerSave"), host.Run("click DDSettingPanel OnSaveToServerButtonClicked"));
        Assert.Contains(Text("DialogPanel.ServerSaveCompleted"), Yes(host));
        host.Closing("click DDDialogPanel OnOkButtonClicked");
        BigInteger saved = DDPlayerData.TotalMoney;
        // A tap after the save changes the money, so each later load can be seen restoring the
        // saved amount.
        host.Run("tap");
        Assert.NotEqual(saved, DDPlayerData.TotalMoney);

        // The daily limit is 2 and the dialog shows loads left out of 2: first 2 of 2, then 1 of
        // 2, and a third attempt is refused.
        for (int left = 2; left > 0; left--)
        {
            host.Run("click DDSettingPanel Open");
            Assert.Contains(string.Format(Text("DialogPanel.DoYouWantToServerLoad"), left, 2), host.Run("click DDSettingPanel OnLoadFromServerButtonClicked"));
            Assert.Contains(Text("DialogPanel.ServerLoadCompleted"), Yes(host));
            host.Closing("click DDDialogPanel OnOkButtonClicked");
            Assert.Equal(saved, DDPlayerData.TotalMoney);
        }
        host.Run("click DDSettingPanel Open");
        string over = host.Run("click DDSettingPanel OnLoadFromServerButtonClicked");
        Assert.Contains(Text("DialogPanel.ServerLoadCountOver"), over);
        // With the count used up, the yes button is hidden and only dismissal remains.
        Assert.Contains("yesButton (hidden)", over);
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void ServerAccountRulesRefuseAnEmptyIdOfferTheTransferMailAndCountOnlyTodaysGoodLoads()
    {
        using var host = Started();
        // An empty id does not sign anyone in, so the save still asks for sign-in.
        LogIn(host, "");   // an empty id signs nobody in
        Assert.False(DDSocialManager.Instance.IsLoggedIn);
        host.Run("click DDSettingPanel Open");
        Assert.Contains(Text("DialogPanel.LoginNeeded"), host.Run("click DDSettingPanel OnSaveToServerButtonClicked"));
        Environment.SetEnvironmentVariable(SignIn, "player42");
        host.Closing("click DDDialogPanel OnYesButtonClicked");

        // Nothing on the server: the load is refused and not counted.
        host.Run("click DDSettingPanel Open");
        host.Run("click DDSettingPanel OnLoadFromServerButtonClicked");
        Assert.Contains(Text("DialogPanel.NoServerData"), Yes(host));
        host.Closing("click DDDialogPanel OnOkButtonClicked");
        // A load that finds no server data is not counted; the count key is not even created.
        Assert.False(PlayerPrefs.HasKey("LastServerLoadCountInOneDay"));

        // Loads used up on an earlier day do not count today.
        PlayerPrefs.SetString("LastServerLoadDate", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
        PlayerPrefs.SetInt("LastServerLoadCountInOneDay", 2);
        host.Run("click DDSettingPanel Open");
        Assert.Contains(string.Format(Text("DialogPanel.DoYouWantToServerLoad"), 2, 2), host.Run("click DDSettingPanel OnLoadFromServerButtonClicked"));
        // No is pressed so this check uses up no load.
        host.Closing("click DDDialogPanel OnNoButtonClicked");

        // The stored account is another one: no save, the transfer mail instead.
        host.Run("click DDSettingPanel Open");
        host.Run("click DDSettingPanel OnSaveToServerButtonClicked");
        // A successful save records the signed-in id as the stored account.
        Assert.Contains(Text("DialogPanel.ServerSaveCompleted"), Yes(host));
        host.Closing("click DDDialogPanel OnOkButtonClicked");
        Assert.Equal("player42", (string)DDPlayerData.UserAccount);
        host.Run("click DDSettingPanel Open");
        // Logging out and signing in as another id sets up a mismatch with the stored account.
        host.Run("click DDSettingPanel OnLogoutButtonClicked");
        LogIn(host, "player77");
        host.Run("click DDSettingPanel Open");
        string other = host.Run("click DDSettingPanel OnSaveToServerButtonClicked");
        // The dialog is formatted with the stored account first and the current one second.
        Assert.Contains(string.Format(Text("DialogPanel.DifferentAccount"), "player42", "player77"), other);
        // Yes here opens a transfer mail naming both ids instead of saving, and the stored account
        // stays unchanged.
        string mail = host.Run("click DDDialogPanel OnYesButtonClicked");
        Assert.Contains("OpenURL: mailto:support%40example.com", mail);
        Assert.Contains("player42", mail);
        Assert.Contains("player77", mail);
        Assert.Equal("player42", (string)DDPlayerData.UserAccount);
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void ShopListsTheStoresProductsWarnsShowsTheDeclineAndAnApprovedRemoveAdsReadsPurchased()
    {
        using var host = Started();
        string shop = host.Run("click DDShopPanel Open");
        // Each row shows a product name and its multiplier; Remove Ads has none.
        foreach (string row in new[] { "\"Small Money Pack\" | \"x3600\"", "\"Medium Money Pack\" | \"x19800\"", "\"Large Money Pack\" | \"x43200\"", "\"Remove Ads\"" })
            Assert.Contains(row, shop);
        Assert.Contains("\"$2.99\"", shop);

        // Buying a money pack while nothing earns yet warns first, since its payout is based on
        // the earning rate.
        Assert.Contains(Text("DialogPanel.NoEarningPerSecWarningForIAP"), host.Run("click DDShopItem 0 OnBuyButtonClicked"));
        host.Run("click DDDialogPanel OnOkButtonClicked");
        // Without ApproveNextPurchase the test store declines, so the failure dialog shows and
        // Remove Ads stays off.
        string declined = host.Run("click DDShopItemRemoveAds OnBuyButtonClicked");
        Assert.Contains(Text("DialogPanel.PurchaseFailed"), declined);
        Assert.False(DDPlayerData.IsRemoveAds);
        host.Run("click DDDialogPanel OnOkButtonClicked");

        // Approval covers only the next purchase.
        TestStore.ApproveNextPurchase();
        Assert.Contains(Text("DialogPanel.PurchaseCompleted"), host.Run("click DDShopItemRemoveAds OnBuyButtonClicked"));
        host.Run("click DDDialogPanel OnOkButtonClicked");
        Assert.True(DDPlayerData.IsRemoveAds);
        string purchased = host.Run("show DDShopPanel");
        // Once bought, Remove Ads turns its buy button off and reads Purchased.
        Assert.Contains($"<buyButton off> | \"{Text("ShopPanel.Purchased")}\"", purchased);
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void MoneyPackPaysTheEarningPerSecondWithoutBoosterTimesItsAmountAndADeclineLeavesTheMoney()
    {
        using var host = Started();
        // Money and gems are added so the supporter level-up and the booster can be afforded,
        // giving a non-zero earning rate.
        DDPlayerData.AddMoney(50);
        DDPlayerData.AddGem(100);
        host.Run("click DDSupporterPanel Open");
        host.Run("click DDSupporterScrollItem 0 OnLevelUpButtonClicked");
        host.Run("key Escape");
        // The booster raises the current rate above the rate without booster, so the payout below
        // shows which one is used.
        host.Run("click DDMainPanel OnBoosterButtonClicked 2");
        Assert.True(DDMainScene.Instance.EarningPerSec > DDPlayerData.TotalEarningPerSecWithoutBooster);

        host.Run("click DDShopPanel Open");
        BigInteger before = DDPlayerData.TotalMoney;
        // This first purchase is not approved, so the money is unchanged.
        host.Run("click DDShopItem 1 OnBuyButtonClicked");
        Assert.Equal(before, DDPlayerData.TotalMoney);
        host.Run("click DDDialogPanel OnOkButtonClicked");
        before = DDPlayerData.TotalMoney;
        TestStore.ApproveNextPurchase();
        string paid = host.Run("click DDShopItem 1 OnBuyButtonClicked");
        // The payout is the rate without booster times 19800, the middle pack's multiplier; for a
        // base rate of 2 per second it would be 39600, whatever the booster adds.
        BigInteger pack = DDPlayerData.TotalEarningPerSecWithoutBooster * 19800;
        Assert.Equal(before + pack, DDPlayerData.TotalMoney);
        // The result dialog shows the payout as a formatted amount followed by the money unit.
        Assert.Contains(DDUtil.GetKoreanAmountString(pack) + Text("Common.MoneyUnit"), paid);
        // A money pack does not turn on Remove Ads.
        Assert.False(DDPlayerData.IsRemoveAds);
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void ScreenSaverMovesItsNoticeToRandomHeightsAndAPressClosesIt()
    {
        using var host = Started();
        host.Run("click DDSettingPanel Open");
        Assert.Contains("-- DDScreenSaverPanel opened", host.Run("click DDSettingPanel OnScreenSaverButtonClicked"));
        // The notice transform is read from a private field by name.
        var notice = (Transform)Wiring.Get(DDScreenSaverPanel.Instance, "m_noticeTextTransform");
        var heights = new HashSet<float>();
        // Five samples taken two seconds apart; the set drops repeats, so more than one height
        // proves the notice moved.
        for (int i = 0; i < 5; i++)
        {
            heights.Add(notice.localPosition.y);
            host.Run("wait 2");
        }
        Assert.True(heights.Count > 1);
        // Every sampled height lies between -500 and 500.
        Assert.All(heights, y => Assert.InRange(y, -500f, 500f));
        Assert.Contains("-- DDScreenSaverPanel closed", host.Run("tap"));
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void PauseStopsTimeAndMusicItsButtonsRunTheirHandlersTitleAndBonusShowTheirState()
    {
        using var host = Started();
        host.Run("tap");
        host.Run("tap");
        // Opening pause stops time and the music.
        Assert.Contains("bgmToggleButton: <toggle on>", host.Run("click DDPausePanel Open"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Music.isPlaying);
        // Toggling music in pause sets level 0 and volume 0.
        host.Run("click DDPausePanel OnBgmToggleButtonClicked");
        Assert.Equal((0, 0f), (DDSoundManager.Instance.BGMVolumeLevel, Music.volume));
        // Resume restores normal time and music playback, even at volume 0.
        host.Run("click DDPausePanel OnResumeButtonClicked");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Music.isPlaying);

        // The title reflects the earlier toggles: music off from the pause panel, effects still
        // on.
        string title = host.Run("click DDTitlePanel Open");
        Assert.Contains("bgmToggleButton: <toggle off>", title);
        Assert.Contains("fxToggleButton: <toggle on>", title);
        Assert.Contains("-- DDTitlePanel closed", host.Closing("click DDTitlePanel OnPlayButtonClicked"));
        // The bonus coin count is set through a private field so the bonus panel has a known value
        // to show.
        Wiring.Set(DDGameManager.Instance, "m_bonusCoin", 7);
        Assert.Contains("bonusText: \"7\"", host.Run("click DDBonusPanel Open"));
        host.Closing("key Escape");

        // Restart reloads the scene and keeps the progress made since the last save.
        BigInteger money = DDPlayerData.TotalMoney;
        host.Run("click DDPausePanel Open");
        // Restart closes pause and restores normal time before the reload.
        Assert.Contains("-- DDPausePanel closed", host.Closing("click DDPausePanel OnRestartButtonClicked"));
        Assert.Equal(1f, Time.timeScale);
        // Two seconds of waiting let the main scene load again.
        Assert.Contains("== MainScene ==", host.Run("wait 2"));
        Assert.Equal(money, DDPlayerData.TotalMoney);
        Assert.Equal("Faker", DDPlayerData.Nickname);
        // After the reload the nickname is kept and the nickname input panel is not shown.
        Assert.False(DDNicknameInputPanel.Instance.isActiveAndEnabled);

        host.Run("click DDPausePanel Open");
        // Exit calls Application.Quit and leaves time at normal speed.
        Assert.Contains("Application.Quit", host.Run("click DDPausePanel OnExitButtonClicked"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void SoundLevelsLoadAtLaunchAndTextsComeFromTheSelectedLanguage()
    {
        string prefs;
        using (var host = Started())
        {
            host.Run("click DDSettingPanel Open");
            host.Run("click DDSettingPanel OnBgmToggleButtonClicked");
            // The prefs file is read while the first host is still open, after music was turned
            // off.
            prefs = File.ReadAllText(EngineHost.PlayerPrefsPath);
        }
        // The language is set before the second host starts, so its texts load in that language.
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", "KO");
        using (var host = Started(prefs))
        {
            // Music level 0 carries over from the saved prefs, and effects stay at level 5.
            Assert.Equal((0, 5), (DDSoundManager.Instance.BGMVolumeLevel, DDSoundManager.Instance.FXVolumeLevel));
            Assert.Equal(0f, Music.volume);   // music turned off stays off
            string panel = host.Run("click DDSettingPanel Open");
            Assert.Contains("bgmToggleButton: [bgmOffSprite]", panel);
            // The Korean text is compared with the English one to show that a translated string is
            // what appears on the button.
            string korean = DDLocalizationManager.GetText(LanguageTypes.KO, "SettingPanel.ContactUs");
            Assert.NotEqual(DDLocalizationManager.GetText(LanguageTypes.EN, "SettingPanel.ContactUs"), korean);
            Assert.Contains($"contactUsButtonText: \"{korean}\"", panel);
            Assert.Equal("", host.Errors);
        }
    }

    [Fact]
    public void EffectsPlayOnceAFrameAndAMissingOrPartialKeyReadsEmpty()
    {
        using var host = Started();
        AudioClip a = new AudioClip { name = "a" }, b = new AudioClip { name = "b" };
        // Three requests in one frame, with a repeated a; they are queued until the frame ends.
        DDSoundManager.Instance.PlayFx(a);
        DDSoundManager.Instance.PlayFx(b);
        DDSoundManager.Instance.PlayFx(a);
        Assert.NotEqual("b", HostFixture.LastFx());   // queued till the frame's end
        host.Run("wait 0");
        // After the frame, a plays once and then b, so b is the last effect played; the repeated a
        // is dropped.
        Assert.Equal("b", HostFixture.LastFx());      // a once, then b

        // With no language set, English texts are used.
        Assert.Equal("Contact Us", Text("SettingPanel.ContactUs"));
        // A section alone, an unknown key in a known section, or a key without its section each
        // read as empty.
        Assert.Equal("", Text("SettingPanel"));
        Assert.Equal("", Text("SettingPanel.NoSuchKey"));
        Assert.Equal("", Text("ContactUs"));
    }
}
