// Through the host: achievements, attendance, coupons, delivery, reward ads, rating,
// tips, come-back notifications; then the rules and error paths they rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs the classes of one collection one at a time, which these need because they share
/// static player data, PlayerPrefs and process environment variables.
/// </summary>
[Collection("Host")]
public class RewardTests
{
    static string Text(string key) => DDLocalizationManager.GetText(key);

    /// <summary>
    /// Each call starts a fresh host. A prefs text makes it start from that save rather than an
    /// empty one.
    /// </summary>
    static HostFixture Started(string playerPrefs = null) => new HostFixture(playerPrefs: playerPrefs).Named();

    // The first delivery offer (10 s), with the rating question that comes at the same time answered "no".
    static void FirstOffer(HostFixture host)
    {
        // The offer is due at 10 s. The extra half second lets its frame run before the output is
        // read.
        Assert.Contains("-- DeliveryDialog opened", host.Run("wait 10.5"));
        // This "no" counts one rating notice, so every test that uses this helper starts with
        // TotalNoticeShowedCount at 1.
        host.Run("click DDDialogPanel OnNoButtonClicked");
    }

    // A delivery ad watched to the end: what its click and the next frames printed.
    static string WatchAd(HostFixture host, string button)
    {
        // The reward dialog appears a frame after the click, so the 0.1 s wait's output is joined
        // to the click's output.
        string shown = host.Run("click DDDeliveryManager " + button) + host.Run("wait 0.1");
        // The value dialog is closed so that the next click reaches the panel underneath it.
        host.Run("click DDValueDialogPanel OnOkButtonClicked");
        return shown;
    }

    /// <summary>
    /// Evaluated on every use: it returns the first scene object that carries the component.
    /// </summary>
    static DDDeliveryManager Delivery => EngineHost.SceneObjects.Select(go => go.GetComponent<DDDeliveryManager>()).First(d => d != null);

    [Fact]
    public void AchievementsShowNineRowsAndAReachedGoalGivesItsGemsThroughTheValueDialog()
    {
        using var host = Started();
        string panel = host.Run("click DDAchievementPanel Open");
        Assert.Equal(9, Regex.Matches(panel, "DDAchievementItem #").Count);
        // Progress reads "done / goal". The reward button stays off until the first goal, one ad,
        // is reached.
        Assert.Contains($"\"{string.Format(Text("Achievement.TotalAdViewCount.Desc"), 1)}\" | <rewardButton off> | \"0 / 1\"", panel);
        // A click on a button that is off is only reported. Nothing runs and no gems change.
        Assert.Contains("rewardButton is off", host.Run("click DDAchievementItem 8 OnRewardButtonClicked"));
        host.Run("key Escape");

        FirstOffer(host);
        WatchAd(host, "OnRewardGemAfterAdsButtonClicked");   // the first goal: one reward ad
        // The trailing newline ends the name, so this matches only the shown mark and not
        // "achievementNoticeMark (hidden)".
        Assert.Contains("achievementNoticeMark\n", host.Run("show DDMainPanel"));
        host.Run("click DDAchievementPanel Open");
        // Read after the ad, whose own gems are already added, so only the achievement's 5 gems
        // are checked.
        int gems = DDPlayerData.Gem;
        string reward = host.Run("click DDAchievementItem 8 OnRewardButtonClicked");
        Assert.Contains($"contentText: \"{Text("DialogPanel.AchievementRewarded")}\"", reward);
        Assert.Contains($"valueText: \"5 {Text("Common.CountUnit")}\"", reward);
        Assert.Equal(gems + 5, DDPlayerData.Gem);
        host.Run("click DDValueDialogPanel OnOkButtonClicked");
        string row = host.Run("show DDAchievementItem 8");
        Assert.Contains("medalIconList0: [medalRewardedSprite]", row);
        Assert.Contains("medalIconList1: [medalNotRewardedSprite]", row);
        // Once level one is claimed, the row moves on to the next goal, 5, with the one ad already
        // counted.
        Assert.Contains("targetValueText: \"1 / 5\"", row);
        // The mark hides once no row has a claim waiting.
        Assert.Contains("achievementNoticeMark (hidden)", host.Run("show DDMainPanel"));
        // Empty means nothing was logged as an error during the whole run.
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void ARowReadsCompletedOnceAllLevelsAreRewardedAndTheMarkStaysWhileAnotherCanBeClaimed()
    {
        using var host = Started();
        // 200000 taps reach the last of the five goals at once, so every level can be claimed in
        // turn.
        DDPlayerData.AddAchievementCount(AchievementTypes.TotalTapCount, 200000);   // all five goals
        // A second claimable row keeps the notice mark lit through all five claims below.
        DDPlayerData.AddAchievementCount(AchievementTypes.TotalPizzaCount, 5);
        host.Run("click DDAchievementPanel Open");
        int gems = DDPlayerData.Gem;
        for (int level = 0; level < 5; level++)
        {
            // Each claim opens a value dialog, which must be closed before the next claim can be
            // clicked.
            Assert.Contains("-- DDValueDialogPanel opened", host.Run("click DDAchievementItem 1 OnRewardButtonClicked"));
            host.Run("click DDValueDialogPanel OnOkButtonClicked");
            Assert.Contains("achievementNoticeMark\n", host.Run("show DDMainPanel"));
        }
        // The five levels pay 5, 10, 20, 30 and 50, which is 115 gems in total.
        Assert.Equal(gems + 5 + 10 + 20 + 30 + 50, DDPlayerData.Gem);
        string row = host.Run("show DDAchievementItem 1");
        Assert.Contains($"titleText: \"{string.Format(Text("Achievement.TotalTapCount.Desc"), 200000)}\"", row);   // the last goal
        Assert.Contains($"rewardText: \"{Text("Common.Completed")}\"", row);
        Assert.Contains("rewardButton <button off>", row);
        Assert.Contains("medalIconList4: [medalRewardedSprite]", row);
        Assert.Contains("rewardButton is off", host.Run("click DDAchievementItem 1 OnRewardButtonClicked"));
        // The click with the button off after completion adds nothing, so the total stays at 115.
        Assert.Equal(gems + 115, DDPlayerData.Gem);

        host.Run("click DDAchievementItem 6 OnRewardButtonClicked");
        host.Run("click DDValueDialogPanel OnOkButtonClicked");
        // Claiming the other row leaves nothing to claim, and the mark hides.
        Assert.Contains("achievementNoticeMark (hidden)", host.Run("show DDMainPanel"));
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void AttendanceOnANewDayClaimsTodaysRewardWithATapRecordsItAndSavesIt()
    {
        string saved;
        using (var host = Started())
        {
            Assert.Contains("attendanceButton <button>", host.Run("show DDMainPanel"));   // the server's day is new
            string panel = host.Run("click DDAttendancePanel Open");
            Assert.Contains($"DDAttendanceItem #6: \"{string.Format(Text("AttendancePanel.AttendanceCount"), 7)}\"", panel);
            Assert.Contains("closeButton <button off>", panel);
            Assert.Contains("attendSign (hidden)", host.Run("show DDAttendanceItem 0"));
            var money = DDPlayerData.TotalMoney;
            // A tap inside the 1.2 s lock is ignored, so the count stays 0.
            host.Run("tap");   // within the first 1.2 seconds: not yet
            Assert.Equal(0, DDPlayerData.m_totalAttendanceCount);
            host.Run("wait 1.2");
            host.Run("tap");
            // Day one pays 1000 money.
            Assert.Equal(money + 1000, DDPlayerData.TotalMoney);
            Assert.Equal(1, DDPlayerData.m_totalAttendanceCount);
            Assert.DoesNotContain("attendSign (hidden)", host.Run("show DDAttendanceItem 0"));
            // The rewarded comment shows only after a further 0.6 s, so the wait's output and the
            // panel are searched together.
            Assert.Contains($"commentText: \"{Text("AttendancePanel.Rewarded")}\"", host.Run("wait 0.6") + host.Run("show DDAttendancePanel"));
            Assert.Contains("-- DDAttendancePanel closed", host.Closing("click DDAttendancePanel OnCloseButtonClicked"));
            Assert.Contains("\\u0022AttendanceCount\\u0022:\\u00221\\u0022", saved = File.ReadAllText(EngineHost.PlayerPrefsPath));
            Assert.Equal("", host.Errors);
        }
        using (var host = Started(saved))   // the same day again
        {
            Assert.Contains("attendanceButton (hidden)", host.Run("show DDMainPanel"));
            // A new game starts with no money, so 1000 means the saved day-one reward was loaded.
            Assert.Equal(1000, DDPlayerData.TotalMoney);
        }
    }

    [Fact]
    public void TheSeventhDayGivesSuperGemsMarksThePastDaysAndTodayCannotBeClaimedTwice()
    {
        using var host = Started();
        // Six days already taken makes today the seventh: item 5 is signed and item 6 is still
        // open.
        DDPlayerData.m_totalAttendanceCount = 6;
        host.Run("click DDAttendancePanel Open");
        Assert.DoesNotContain("attendSign (hidden)", host.Run("show DDAttendanceItem 5"));
        Assert.Contains("attendSign (hidden)", host.Run("show DDAttendanceItem 6"));
        // This wait is past the 1.2 s tap lock.
        host.Run("wait 1.3");
        host.Run("tap");
        Assert.Equal(3, DDPlayerData.SuperGem);
        host.Run("wait 0.6");
        host.Run("click DDAttendancePanel OnCloseButtonClicked");
        // After today's claim the attendance button is gone, so the panel can no longer be opened.
        Assert.Contains("attendanceButton is not on the screen", host.Run("click DDAttendancePanel Open"));
        Assert.Equal(7, DDPlayerData.m_totalAttendanceCount);
        Assert.Equal("", host.Errors);
    }

    // From the settings panel (the coupon panel stays open after a code refused here): type, OK, the answer.
    static string Redeem(HostFixture host, string code)
    {
        if (!DDCouponPanel.Instance.isActiveAndEnabled)
        {
            host.Run("click DDSettingPanel Open");
            host.Run("click DDSettingPanel OnCouponButtonClicked");
        }
        host.Run("type DDCouponPanel couponInputField " + code);
        // The output includes the dialog that answers and any panel that closed.
        return host.Closing("click DDCouponPanel OnRequestButtonClicked");
    }

    /// <summary>
    /// The host's game server keeps its used coupons in this file, next to the prefs file.
    /// </summary>
    static string ServerData => File.ReadAllText(Path.Combine(Path.GetDirectoryName(EngineHost.PlayerPrefsPath), "server_data.json"));

    [Fact]
    public void ACouponCodeIsUpperCasedCheckedSavedOnTheServerAndItsRewardGivenAndRecorded()
    {
        // The host signs in with this id. It is cleared in finally because the process environment
        // outlives the test.
        Environment.SetEnvironmentVariable("GAME_SIGNIN_USER_ID", "player42");
        try
        {
            using var host = Started();
            host.Run("click DDSettingPanel Open");
            host.Run("click DDSettingPanel OnContactUsButtonClicked");   // sign-in needed: the dialog's sign-in button
            host.Run("click DDDialogPanel OnYesButtonClicked");
            Assert.True(DDSocialManager.Instance.IsLoggedIn);
            host.Run("click DDSettingPanel Open");
            // OK stays off while the input is empty, so an empty code is never sent.
            Assert.Contains("okButton <button off>", host.Run("click DDSettingPanel OnCouponButtonClicked"));
            Assert.Contains("okButton is off", host.Run("click DDCouponPanel OnRequestButtonClicked"));
            host.Run("type DDCouponPanel couponInputField welcome2026");
            // Typed lower case, stored upper case.
            Assert.Contains("<input \"WELCOME2026\">", host.Run("show DDCouponPanel"));

            int gems = DDPlayerData.Gem;
            string reward = host.Closing("click DDCouponPanel OnRequestButtonClicked");
            Assert.Contains($"contentText: \"{Text("CouponPanel.CouponRewarded")}\"", reward);
            Assert.Contains($"valueText: \"x 10 {Text("Common.CountUnit")}\"", reward);
            Assert.Contains("-- DDCouponPanel closed", reward);
            Assert.Equal(gems + 10, DDPlayerData.Gem);
            // The server records each used code against the user id that used it.
            Assert.Contains("\"WELCOME2026\":\"player42\"", ServerData);
            // Each used code is stored followed by ';'.
            Assert.Equal("WELCOME2026;", ObscuredPrefs.GetString("UsedCouponList", ""));
            // The code's pack id is saved too, so other codes from the same pack are refused.
            Assert.Contains("\\u0022UsedCouponPackList\\u0022:\\u00221;\\u0022", File.ReadAllText(EngineHost.PlayerPrefsPath));
            Assert.Equal("", host.Errors);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_SIGNIN_USER_ID", null);
        }
    }

    [Fact]
    public void UsedCodesAndPacksAreRefusedHereAndEachServerErrorShowsItsDialog()
    {
        using var host = Started();
        Redeem(host, "WELCOME2026");
        // The first redeem uses the code up, and its 10 gems are counted in the baseline below.
        host.Closing("click DDValueDialogPanel OnOkButtonClicked");
        int gems = DDPlayerData.Gem;

        string again = Redeem(host, "WELCOME2026");   // refused here, before any request
        Assert.Contains($"contentText: \"{Text("CouponPanel.AleadyUsedCoupon")}\"", again);
        // No loading lock means no request was sent: the local used list refused the code.
        Assert.DoesNotContain("DDLoadingLockPanel", again);
        // A refused code clears the input, and the panel stays open for the next code.
        Assert.Contains("<input \"\">", host.Run("show DDCouponPanel"));
        host.Run("click DDDialogPanel OnOkButtonClicked");

        var money = DDPlayerData.TotalMoney;
        // A different code from the pack already used: the pack dialog appears, no money is given,
        // and the server does not mark it.
        Assert.Contains($"contentText: \"{Text("DialogPanel.AleadyUsedCouponPack")}\"", Redeem(host, "WELCOMEMONEY"));
        host.Run("click DDDialogPanel OnOkButtonClicked");
        Assert.Equal(money, DDPlayerData.TotalMoney);
        Assert.DoesNotContain("WELCOMEMONEY", ServerData);   // not used up

        ObscuredPrefs.SetString("UsedCouponList", "");   // as on another device: the server says it is used
        // Each server refusal has its own dialog and, unlike a local refusal, closes the coupon
        // panel.
        foreach (var (code, key) in new[] { ("OLDCOUPON", "DialogPanel.ExpiredCoupon"), ("NOSUCHCODE", "DialogPanel.InvalidCoupon"),
            ("WELCOME2026", "DialogPanel.AleadyUsedCoupon") })
        {
            string answer = Redeem(host, code);
            Assert.Contains($"contentText: \"{Text(key)}\"", answer);
            Assert.Contains("-- DDCouponPanel closed", answer);
            host.Run("click DDDialogPanel OnOkButtonClicked");
        }
        // With the server stopped the request fails, and the connection dialog appears.
        GameServer.Server.Stop();
        Assert.Contains($"contentText: \"{Text("DialogPanel.CheckInternetConnection")}\"", Redeem(host, "GEMBOX30"));
        // No refusal or failure since the first redeem has given gems.
        Assert.Equal(gems, DDPlayerData.Gem);
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void DeliveryCountsDownOffersGemsOrAnAdForSuperGemsAndCountsDownAgain()
    {
        using var host = Started();
        // The first delivery counts down from 10 s.
        Assert.Contains("deliveryTimeText: \"00:10\"", host.Run("show DDDeliveryManager"));
        Assert.DoesNotContain("DeliveryDialog opened", host.Run("wait 9"));
        string offer = host.Run("wait 1.5");
        // The offer already names the next wait, 30 s, and the plain reward, 3 gems.
        Assert.Contains($"deliveryReceiveTimeText: \"{string.Format(Text("Delivery.RemainTime"), 30)}\"", offer);
        Assert.Contains($"normalReceiveText: \"{string.Format(Text("Delivery.NormalReceive"), 3)}\"", offer);
        host.Run("click DDDialogPanel OnNoButtonClicked");

        int gems = DDPlayerData.Gem;
        Assert.Contains("-- DeliveryDialog closed", host.Run("click DDDeliveryManager OnReceiveGemButtonClicked"));
        Assert.Equal(gems + 3, DDPlayerData.Gem);
        host.Run("click DDValueDialogPanel OnOkButtonClicked");
        // Claiming restarts the countdown at 30 s.
        Assert.Contains("deliveryTimeText: \"00:30\"", host.Run("show DDDeliveryManager"));

        // This is just past the 30 s countdown.
        Assert.Contains("-- DeliveryDialog opened", host.Run("wait 31.5"));
        int superGems = DDPlayerData.SuperGem;
        Assert.Contains($"valueText: \"x 2 {Text("Common.CountUnit")}\"", WatchAd(host, "OnRewardSuperGemAfterAdsButtonClicked"));
        Assert.Equal(superGems + 2, DDPlayerData.SuperGem);
        Assert.Contains("deliveryTimeText: \"00:30\"", host.Run("show DDDeliveryManager"));
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void RewardAdsShowThroughAdMobThenUnityAdsWithinTheMinimumIntervalThenNeither()
    {
        using var host = Started();
        // A 1 s delivery time brings a new offer after each wait of 1.5 s.
        Wiring.Set(Delivery, "m_normalDeliveryTime", 1);
        FirstOffer(host);
        string admob = WatchAd(host, "OnRewardGemAfterAdsButtonClicked");
        Assert.Contains("RewardBasedVideoAd.Show", admob);
        // The gem ad pays 30 gems, ten times the plain 3.
        Assert.Contains("valueText: \"x 30 ", admob);

        Assert.Contains("-- DeliveryDialog opened", host.Run("wait 1.5"));
        string unity = WatchAd(host, "OnRewardGemAfterAdsButtonClicked");   // AdMob's minimum interval is not over
        Assert.Contains("Advertisement.Show placement=rewardedVideo", unity);
        Assert.DoesNotContain("RewardBasedVideoAd.Show", unity);
        Assert.Contains("valueText: \"x 30 ", unity);

        host.Run("wait 1.5");
        // Both ad networks are inside their minimum interval, so the ad button is off.
        Assert.Contains("specialGemReceiveButton <button off>", host.Run("show DDDeliveryManager"));
        Assert.Contains("specialGemReceiveButton is off", host.Run("click DDDeliveryManager OnRewardGemAfterAdsButtonClicked"));
        // Only the two ads that showed are counted, not the refused click.
        Assert.Equal(2, DDPlayerData.CurrentAchievedValue(AchievementTypes.TotalAdViewCount));
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void TheDoNotUseSwitchesKeepAnAdFromShowingAndAFailedAdMobLoadIsRetried()
    {
        using var host = Started();
        Wiring.Set(Delivery, "m_normalDeliveryTime", 1);
        // Zero intervals leave only the do-not-use switches to decide which network shows.
        Wiring.Set(DDAdMobManager.Instance, "m_rewardAdMinIntervalTime", 0f);
        Wiring.Set(DDUnityAdsManager.Instance, "m_rewardAdMinIntervalTime", 0f);
        FirstOffer(host);

        DDGameManager.Instance.m_doNotUseAdmob = true;
        string unity = WatchAd(host, "OnRewardGemAfterAdsButtonClicked");
        Assert.Contains("Advertisement.Show", unity);
        Assert.DoesNotContain("RewardBasedVideoAd.Show", unity);
        DDGameManager.Instance.m_doNotUseUnityAds = true;
        host.Run("wait 1.5");
        // With both networks switched off, no reward ad can show, and the button is off.
        Assert.Contains("specialSuperGemReceiveButton is off", host.Run("click DDDeliveryManager OnRewardSuperGemAfterAdsButtonClicked"));
        DDGameManager.Instance.m_doNotUseAdmob = DDGameManager.Instance.m_doNotUseUnityAds = false;
        host.Run("wait 0.1");

        string id = (string)Wiring.Get(DDAdMobManager.Instance, "m_rewardVideoAdIdToUse");
        Wiring.Set(DDAdMobManager.Instance, "m_rewardVideoAdIdToUse", "");   // the next load fails
        // The ad already loaded still shows. The empty id fails the load that follows it.
        Assert.Contains("RewardBasedVideoAd.Show", WatchAd(host, "OnRewardGemAfterAdsButtonClicked"));
        host.Run("wait 1.5");
        Assert.DoesNotContain("RewardBasedVideoAd.Show", WatchAd(host, "OnRewardGemAfterAdsButtonClicked"));   // not loaded: Unity Ads
        Wiring.Set(DDAdMobManager.Instance, "m_rewardVideoAdIdToUse", id);
        // Restoring the id loads nothing by itself until the retry runs.
        host.Run("wait 10.5");   // the retry's interval
        Assert.Contains("RewardBasedVideoAd.Show", WatchAd(host, "OnRewardGemAfterAdsButtonClicked"));
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void RatingAsksAfterThePlayTimeAndNoOnlyCounts()
    {
        using var host = Started();
        // The rating question is due at 10 s of play.
        Assert.DoesNotContain("-- DDDialogPanel opened", host.Run("wait 9"));
        Assert.Contains($"contentText: \"{Text("Rating.Ask")}\"", host.Run("wait 1"));
        string no = host.Closing("click DDDialogPanel OnNoButtonClicked");
        Assert.Contains("-- DDDialogPanel closed", no);
        Assert.DoesNotContain("OpenURL", no);
        // "No" only raises the shown count. The game is not marked as rated.
        Assert.Equal(1, PlayerPrefs.GetInt("TotalNoticeShowedCount"));
        Assert.False(DDRatingManager.Instance.IsAleadyRating());
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void RatingAsksNoMoreThanTheSetCountAndNeverOnceRated()
    {
        // The question is asked while fewer than 3 notices have been shown, and never once
        // RatingCompleted is "Y".
        foreach (var (prefs, asks) in new[] { ("{\"ints\":{\"TotalNoticeShowedCount\":2}}", true), ("{\"ints\":{\"TotalNoticeShowedCount\":3}}", false),
            ("{\"strings\":{\"RatingCompleted\":\"Y\"}}", false) })
        {
            using var host = Started(prefs);
            // The 11 s wait runs past the 10 s at which the question is due.
            Assert.Equal(asks, host.Run("wait 11").Contains(Text("Rating.Ask")));
        }
    }

    [Fact]
    public void TheTipLineShowsARandomTipOrTheEventCouponTipEachInterval()
    {
        using var host = Started();
        var tips = Enumerable.Range(0, 10).Select(i => Text("Tip." + i.ToString("00"))).Append(Text("TipPanel.EventCouponRegistered")).ToList();
        // The tip line stays empty for the first 20 s.
        Assert.Contains("tipText: \"\"", host.Run("wait 19") + host.Run("show DDTipManager"));
        host.Run("wait 1.5");
        Assert.Contains(DDTipManager.Instance.m_tipText.text, tips);
        Assert.Contains($"tipText: \"{DDTipManager.Instance.m_tipText.text}\"", host.Run("show DDTipManager"));

        // Short times make the tips change many times within the 300 samples of 0.1 s each.
        DDTipManager.Instance.m_tipIntervalTime = DDTipManager.Instance.m_tipShowTime = 0.05f;
        host.Run("wait 10");
        var seen = new HashSet<string>();
        for (int i = 0; i < 300; i++)
        {
            host.Run("wait 0.1");
            seen.Add(DDTipManager.Instance.m_tipText.text);
        }
        // Every text seen is one of the ten tips or the event coupon line.
        Assert.Subset(tips.ToHashSet(), seen);
        Assert.Contains(Text("TipPanel.EventCouponRegistered"), seen);   // the app info says an event coupon is out
        // More than five different texts shows the choice is random and not stuck on one tip.
        Assert.True(seen.Count > 5);
        Assert.Equal("", host.Errors);
    }

    // The notifications printed: id, delay in seconds, message.
    static List<(int id, long delay, string message)> Notifications(string screen) =>
        Regex.Matches(screen, @"SendNotification id=(\d+) delay=(\d+) title=[^\n]* message=([^\n]*)")
            .Select(m => (int.Parse(m.Groups[1].Value), long.Parse(m.Groups[2].Value), m.Groups[3].Value.TrimEnd('\r'))).ToList();

    // Seconds from now to that hour, 2, 4 and 6 days on, at this minute and second.
    static void AssertAtHour(List<(int id, long delay, string message)> sent, int hour)
    {
        // Example: now 14:30:20 and hour 19 gives day+2 at 19:30:20, a delay of 190800 s, then
        // 172800 s more for each later message.
        DateTime now = DateTime.Now, day = now.AddDays(2);
        DateTime at = new DateTime(day.Year, day.Month, day.Day, hour, day.Minute, day.Second);
        for (int k = 0; k < 3; k++)
            Assert.InRange(sent[k].delay, (at.AddDays(2 * k) - now).TotalSeconds - 5, (at.AddDays(2 * k) - now).TotalSeconds + 1);
    }

    [Fact]
    public void LeavingSchedulesThreeComeBackNotificationsAndComingBackCancelsThem()
    {
        using var host = Started();
        // Each launch adds one to the key for the current hour, written as two digits.
        Assert.Equal(1, PlayerPrefs.GetInt("execute_hour_" + DateTime.Now.Hour.ToString("00")));   // this launch
        Assert.DoesNotContain("CancelNotification", host.Run("pause off"));   // nothing scheduled yet

        var sent = Notifications(host.Run("pause on"));
        Assert.Equal(new[] { 1, 2, 3 }, sent.Select(n => n.id));
        Assert.Equal(new[] { "FirstMsg", "SecondMsg", "ThirdMsg" }.Select(m => Text("ComeBackNotification." + m)), sent.Select(n => n.message));
        AssertAtHour(sent, 19);   // too few launches at any hour: the default
        string back = host.Run("pause off");
        // Coming back cancels the notifications in reverse order.
        Assert.Equal(new[] { "3", "2", "1" }, Regex.Matches(back, @"CancelNotification id=(\d+)").Select(m => m.Groups[1].Value));
        // New ids continue from last_push_id rather than starting again at 1.
        Assert.Equal(new[] { 4, 5, 6 }, Notifications(host.Run("pause on")).Select(n => n.id));
        Assert.Equal(6, PlayerPrefs.GetInt("last_push_id"));   // a relaunch cancels them
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void NotificationsComeAtTheHourWithMostLaunchesBetweenNoonAndNine()
    {
        // Hour 08 has the most launches but lies outside noon to nine, so 21 wins over 15.
        using var host = Started("{\"ints\":{\"execute_hour_08\":9,\"execute_hour_15\":2,\"execute_hour_21\":5}}");
        AssertAtHour(Notifications(host.Run("pause on")), 21);
    }
}
