// Through the host: supporters, costumes, media, pets, companies, cyber cafés; then
// the rules they rest on: money, order, unlock level, gear sets, max level, prices that rise, earnings gathered.
using System.Globalization;
using System.Linq;
using System.Numerics;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection one after another, never in parallel. Every test here
/// reads and writes the static DDPlayerData, DDMainScene.Instance and, in one case,
/// CultureInfo.CurrentCulture, so tests running side by side would see each other's money and
/// levels.
/// </summary>
[Collection("Host")]
public class ShopTests
{
    // A named player with that money (the test's own grant).
    static HostFixture Start(BigInteger money)
    {
        // The grant comes only after the fixture is built, and every money assertion in a test
        // counts from it. The caller owns the returned host and disposes it through using.
        var host = new HostFixture().Named();
        DDPlayerData.AddMoney(money);
        return host;
    }

    // What the open panel shows on that row.
    static string Row(HostFixture host, string panel, string item, int n) =>
        host.Run("show " + panel).Split('\n').First(line => line.StartsWith($"{item} #{n}:"));

    /// <summary>
    /// 1300 won pays for Mom's first three levels and Best Friend's 1000-won first level, which are
    /// the four purchases this test makes.
    /// </summary>
    [Fact]
    public void SupportersLevelUpForMoneyDeployOnTheFirstPurchaseAndUnlockTheNext()
    {
        using var host = Start(1300);
        host.Run("click DDSupporterPanel Open");
        // Row 1 is locked at the start, and its text names the Mom level that unlocks it.
        Assert.Contains("\"Needs Mom Lv.3\"", Row(host, "DDSupporterPanel", "DDSupporterScrollItem", 1));

        host.Run("click DDSupporterScrollItem 0 OnLevelUpButtonClicked");
        Assert.InRange(DDPlayerData.TotalMoney, 1250, 1251);   // 50 won paid; Mom's 1 won/sec may come in the frame after
        // Reads the scene's private supporter array by its field name. Index 0 is Mom, the
        // supporter that row 0 levels.
        var mom = ((DDSupporter[])Wiring.Get(DDMainScene.Instance, "m_supporterList"))[0];
        Assert.True(mom.gameObject.activeSelf);
        // The first purchase must also play the DeployedRed effect at Mom's own position. Any
        // active pooled effect at that spot passes the check.
        Assert.Contains(DDEffectPool.Instance.ThingList, e => ((DDEffect)e).EffectCode == EffectCodes.DeployedRed && e.gameObject.activeSelf && e.transform.position.Equals(mom.transform.position));
        // Two more level-ups bring Mom to Lv.3, the level that row 1's lock text asked for.
        host.Run("click DDSupporterScrollItem 0 OnLevelUpButtonClicked");
        host.Run("click DDSupporterScrollItem 0 OnLevelUpButtonClicked");
        // The row shows Mom's current 3 won/sec, the 4 won/sec the next level brings, and 59 won
        // as the price of that next level.
        Assert.Contains("\"Mom Lv.3\" | \"Sends snacks and pocket money.\" | \"59 won\" | \"3 won/sec\" | \"=> 4 won/sec\" | <levelUpButton>",
            Row(host, "DDSupporterPanel", "DDSupporterScrollItem", 0));
        Assert.Contains("\"Best Friend\" | \"Shares your stream everywhere.\" | \"1000 won\" | \"=> 8 won/sec\" | <levelUpButton>",
            Row(host, "DDSupporterPanel", "DDSupporterScrollItem", 1));

        // Best Friend costs its listed 1000 won and starts at Lv.1 at 8 won/sec.
        host.Run("click DDSupporterScrollItem 1 OnLevelUpButtonClicked");
        Assert.Contains("\"Best Friend Lv.1\"", Row(host, "DDSupporterPanel", "DDSupporterScrollItem", 1));
        // 11 won/sec is Mom's 3 plus Best Friend's 8. The panel title and EarningPerSec must agree
        // on this sum.
        Assert.Contains("titleText: \"Supporters - 11 won/sec\"", host.Run("show DDSupporterPanel"));
        Assert.Equal(11, DDMainScene.Instance.EarningPerSec);
        // An empty Errors string means nothing went wrong in the host during the whole run.
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void PricesRiseTheSameInACommaDecimalLocale()
    {
        // The culture is process state that later tests would inherit, so it is saved here and
        // restored below.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");   // the data's "0.07" is no 7 here
        try
        {
            using var host = Start(1300);
            host.Run("click DDSupporterPanel Open");
            host.Run("click DDSupporterScrollItem 0 OnLevelUpButtonClicked");
            // After one purchase, the next price must be 53 won, the same as in the first test.
            // With the decimal read the wrong way, the rise would be far larger than 7% of 50.
            Assert.Contains("\"Mom Lv.1\" | \"Sends snacks and pocket money.\" | \"53 won\"", Row(host, "DDSupporterPanel", "DDSupporterScrollItem", 0));
        }
        finally
        {
            // Restoring inside finally keeps a failed assertion from leaving de-DE in place for
            // the rest of the collection.
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void CostumesAreBoughtInOrderEquippedAtWillAndPlayedByTheHero()
    {
        // 1000 won is exactly the tracksuit's price, so the balance checks below expect 0 after
        // the purchase.
        using var host = Start(1000);
        host.Run("click DDCostumePanel Open");
        host.Run("click DDCostumeScrollItem 1 OnBuyButtonClicked");
        Assert.Equal(0, DDPlayerData.TotalMoney);
        // Buying also equips. The hero's idle clip switches to the training one without a separate
        // Wear click.
        Assert.Equal("HeroTrainingIdle", host.HeroClip);
        Assert.Contains("<equipButton> | \"Wear\"", Row(host, "DDCostumePanel", "DDCostumeScrollItem", 0));
        // The worn costume's button is off, and its price stays on the row.
        Assert.Contains("<equipButton off> | \"1000 won\" | \"Wearing\"", Row(host, "DDCostumePanel", "DDCostumeScrollItem", 1));
        // The next costume shows its bonuses but cannot be bought with 0 won left.
        Assert.Contains("\"Diva Dress\" | \"Every stream is a stage.\" | \"Tap earnings +200%\" | \"Auto tap 2% faster\" | <buyButton off> | \"4000 won\"",
            Row(host, "DDCostumePanel", "DDCostumeScrollItem", 2));
        Assert.Contains("titleText: \"Costumes - tap earnings +1x\"", host.Run("show DDCostumePanel"));

        // Escape closes the panel before the tap, so the tap pays out under the tracksuit's bonus.
        host.Run("key Escape");
        host.Run("tap");
        Assert.Equal("HeroTrainingPlay", host.HeroClip);
        Assert.Equal(4, DDPlayerData.TotalMoney);   // 2 won a tap at hero level 1, x(1 + 1) with the tracksuit
        host.Run("click DDCostumePanel Open");
        // Switching back to Default refunds nothing. Row 1 turns into a plain Wear button again.
        host.Run("click DDCostumeScrollItem 0 OnEquipButtonClicked");
        Assert.Equal(CostumeTypes.Default, DDPlayerData.CurrentCostume);
        Assert.Equal("HeroDefaultIdle", host.HeroClip);
        Assert.Contains("<equipButton> | \"1000 won\" | \"Wear\"", Row(host, "DDCostumePanel", "DDCostumeScrollItem", 1));
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void MediaAreBoughtInOrderAndRaiseTheEarningPerSecond()
    {
        // 65000 covers Blog and Social Media, which is listed at 60000 (6만). The extra 10000 must
        // remain afterwards, which shows that only the prices were taken.
        using var host = Start(65000 + 10000);
        host.Run("click DDMediaPanel Open");
        // Social Media stays locked until Blog is owned.
        Assert.Contains("\"Needs Blog\"", Row(host, "DDMediaPanel", "DDMediaScrollItem", 1));
        host.Run("click DDMediaScrollItem 0 OnBuyButtonClicked");
        Assert.Contains("\"Social Media\" | \"Earnings per second +200%\" | <buyButton> | \"6만 won\"", Row(host, "DDMediaPanel", "DDMediaScrollItem", 1));
        host.Run("click DDMediaScrollItem 1 OnBuyButtonClicked");
        Assert.Equal(10000, DDPlayerData.TotalMoney);
        Assert.Equal(MediaTypes.Media01, DDPlayerData.CurrentMediaLevel);
        Assert.Contains("\"Blog\" | \"Earnings per second +100%\" | <buyButton off> | \"Owned\"", Row(host, "DDMediaPanel", "DDMediaScrollItem", 0));
        // +3x is Blog's +100% plus Social Media's +200%.
        Assert.Contains("titleText: \"Media - earnings per second +3x\"", host.Run("show DDMediaPanel"));
        host.Run("key Escape");
        host.Run("click DDPetPanel Open");
        host.Run("click DDPetScrollItem 0 OnBuyButtonClicked");
        // The first pet earns 20 won/sec, as the next test shows with 49 - 29. With +3x from
        // media, that becomes 20 × (1 + 3) = 80.
        Assert.Equal(80, DDMainScene.Instance.EarningPerSec);
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void PetsAreBoughtInOrderAndTheTitleShowsTheirEarningPerSecond()
    {
        using var host = Start(25000);
        host.Run("click DDPetPanel Open");
        host.Run("click DDPetScrollItem 0 OnBuyButtonClicked");
        host.Run("click DDPetScrollItem 1 OnBuyButtonClicked");
        Assert.Equal(PetTypes.Pet01, DDPlayerData.CurrentPetLevel);
        // The Hamster is row 1, and its 29 won/sec is listed even though the pet is already owned.
        Assert.Contains("\"Hamster\" | \"Runs its wheel as fast as you tap.\" | \"29 won/sec\" | <buyButton off> | \"Owned\"", Row(host, "DDPetPanel", "DDPetScrollItem", 1));
        // The Turtle's button is off because what is left of the 25000 won falls short of 22500.
        Assert.Contains("\"Turtle\" | \"Slow, but never quits.\" | \"42 won/sec\" | <buyButton off> | \"2만2500 won\"", Row(host, "DDPetPanel", "DDPetScrollItem", 2));
        // Row 3 is locked until the Turtle is bought, so purchases run strictly in row order.
        Assert.Contains("\"Needs Turtle\"", Row(host, "DDPetPanel", "DDPetScrollItem", 3));
        // 49 won/sec is the first pet's 20 plus the Hamster's 29.
        Assert.Contains("titleText: \"Pets - 49 won/sec\"", host.Run("show DDPetPanel"));
        Assert.Equal(49, DDMainScene.Instance.EarningPerSec);
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void CompaniesAreBoughtAtTheBasePriceAndSoldAtTheRisenPrice()
    {
        // The first company costs 3,570,000 (357만). The two purchases must use up all 10,000,000,
        // so the balance checked below is 0.
        using var host = Start(10000000);
        host.Run("click DDCompanyPanel Open");
        Assert.Contains("\"Pixel Snacks\" | <buyButton> | \"357만 won\"", Row(host, "DDCompanyPanel", "DDCompanyScrollItem", 0));
        host.Run("click DDCompanyScrollItem 0 OnBuyButtonClicked");
        host.Run("click DDCompanyScrollItem 1 OnBuyButtonClicked");
        Assert.Equal(0, DDPlayerData.TotalMoney);
        Assert.Contains("titleText: \"Bought for 1000만 won,", host.Run("show DDCompanyPanel"));

        host.Run("wait 2");
        // The test keeps this value and uses it both to build the expected row text and to check
        // the sell payout.
        BigInteger pixel = DDPlayerData.CompanyCurrentPriceList[10];
        Assert.InRange(pixel, 3570000 + 2690, 3570000 + 3 * 2690);   // 2690 won/sec while owned
        // The expected text formats the same value with the game's own amount helper, so the check
        // holds whatever the exact amount reached.
        Assert.Contains($"\"Bought at : 357만 won\" | \"Now worth : {DDUtil.GetKoreanAmountString(pixel)} won\" | <sellButton>", Row(host, "DDCompanyPanel", "DDCompanyScrollItem", 0));
        host.Run("click DDCompanyScrollItem 0 OnSellButtonClicked");
        // Selling pays the risen price, not the price paid for the company.
        Assert.Equal(pixel, DDPlayerData.TotalMoney);
        // Once sold, the row offers the company again at its base price.
        Assert.Contains("<buyButton> | \"357만 won\"", Row(host, "DDCompanyPanel", "DDCompanyScrollItem", 0));

        // The second company's value is read right before Sell All, with no wait in between, so
        // the sum asserted below is exact.
        BigInteger noodle = DDPlayerData.CompanyCurrentPriceList[11];
        host.Run("click DDCompanyPanel OnSellAllButtonClicked");
        Assert.Equal(pixel + noodle, DDPlayerData.TotalMoney);
        // After Sell All, no entry in CompanyBoughtList is still true.
        Assert.DoesNotContain(true, DDPlayerData.CompanyBoughtList);
        Assert.Contains("titleText: \"Bought for 0 won, now worth 0 won\"", host.Run("show DDCompanyPanel"));
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void CyberCafesAreBoughtInOrderShowTheTrophyAndGatherEarningsReceivedOneByOneOrAll()
    {
        // The two cafés cost 1,000,000 and 20,000,000 (2000만). The balance must end at exactly 0.
        using var host = Start(21000000);
        host.Run("click DDCyberCafePanel Open");
        // The purchase itself opens the get panel with the first trophy icon. Its close button
        // starts hidden.
        string trophy = host.Run("click DDMyCollectionScrollItem 0 OnBuyButtonClicked");
        Assert.Contains("-- DDCyberCafeGetPanel opened", trophy);
        Assert.Contains("trophyIcon: [trophyList0]", trophy);
        Assert.Contains("closeButton (hidden)", trophy);
        // After two seconds, the get panel shows the opening text for the café just bought.
        host.Run("wait 2");
        Assert.Contains("descText: \"Neighborhood PC Café is open for business!\"", host.Run("show DDCyberCafeGetPanel"));
        host.Closing("click DDCyberCafeGetPanel OnCloseButtonClicked");
        host.Run("click DDMyCollectionScrollItem 1 OnBuyButtonClicked");
        host.Run("wait 2");
        Assert.Contains("descText: \"Campus PC Café is open for business!\"", host.Run("show DDCyberCafeGetPanel"));
        // Closing the second get panel must report that the panel closed.
        Assert.Contains("-- DDCyberCafeGetPanel closed", host.Closing("click DDCyberCafeGetPanel OnCloseButtonClicked"));
        Assert.Equal(0, DDPlayerData.TotalMoney);

        BigInteger first = DDPlayerData.CyberCafeEarningList[0], second = DDPlayerData.CyberCafeEarningList[1];
        Assert.InRange(first, 500 * 3, 500 * 5);   // 500 won/sec for about 4 seconds, 7500 for about 2
        Assert.InRange(second, 7500, 7500 * 3);
        // Row 1 shows the café's price, the earnings waiting in it, and a button to receive them.
        Assert.Contains($"\"Campus PC Café\" | \"2000만 won\" | \"{DDUtil.GetKoreanAmountString(second)} won\" | <receiveEarningButton>", Row(host, "DDCyberCafePanel", "DDMyCollectionScrollItem", 1));
        host.Run("click DDMyCollectionScrollItem 0 OnReceiveEarningButtonClicked");
        // Receiving from one café pays exactly what it held and sets its entry back to 0.
        Assert.Equal(first, DDPlayerData.TotalMoney);
        Assert.Equal(0, DDPlayerData.CyberCafeEarningList[0]);
        // The second café's amount is read again, since it can grow while the previous commands
        // run.
        second = DDPlayerData.CyberCafeEarningList[1];
        host.Run("click DDCyberCafePanel OnReceiveAllButtonClicked");
        Assert.Equal(first + second, DDPlayerData.TotalMoney);
        // After Receive All, the title shows nothing left waiting.
        Assert.Contains("titleText: \"Earnings waiting: 0 won\"", host.Run("show DDCyberCafePanel"));
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void NotEnoughMoneyLeavesEveryBuyButtonOffAndEverythingAsItWas_EnoughIsTheExactPrice()
    {
        // 49 won is one short of Mom's 50-won first level, the cheapest item in the list below.
        using var host = Start(49);
        // Each entry is the first row that can be bought in its panel. For costumes that is row 1,
        // because row 0 (Default) is already owned.
        foreach (var (panel, item, method, row) in new[]
        {
            ("DDSupporterPanel", "DDSupporterScrollItem", "OnLevelUpButtonClicked", 0), ("DDCostumePanel", "DDCostumeScrollItem", "OnBuyButtonClicked", 1),
            ("DDMediaPanel", "DDMediaScrollItem", "OnBuyButtonClicked", 0), ("DDPetPanel", "DDPetScrollItem", "OnBuyButtonClicked", 0),
            ("DDCompanyPanel", "DDCompanyScrollItem", "OnBuyButtonClicked", 0), ("DDCyberCafePanel", "DDMyCollectionScrollItem", "OnBuyButtonClicked", 0),
        })
        {
            host.Run($"click {panel} Open");
            // The host reports the button as off instead of running the click.
            Assert.Contains("Button is off", host.Run($"click {item} {row} {method}"));
            host.Run("key Escape");
        }
        Assert.Equal(49, DDPlayerData.TotalMoney);
        // Seven -1s for SupporterTypes.Count supporters, Default costume, no media, pet or café,
        // and no company bought. Together they show that nothing changed.
        Assert.Equal("-1 -1 -1 -1 -1 -1 -1 Default None None None 0", string.Join(" ", Enumerable.Range(0, (int)SupporterTypes.Count).Select(i => DDPlayerData.GetSupporterLevel((SupporterTypes)i)))
            + $" {DDPlayerData.CurrentCostumeLevel} {DDPlayerData.CurrentMediaLevel} {DDPlayerData.CurrentPetLevel} {DDPlayerData.CurrentCyberCafeLevel} {DDPlayerData.CompanyBoughtList.Count(b => b)}");

        DDPlayerData.AddMoney(951);   // 1000 won: the tracksuit's price exactly
        host.Run("click DDCostumePanel Open");
        host.Run("click DDCostumeScrollItem 1 OnBuyButtonClicked");
        Assert.Equal(0, DDPlayerData.TotalMoney);
        // The tracksuit is bought at exactly its price. A balance equal to the price is enough.
        Assert.Equal(CostumeTypes.Training, DDPlayerData.CurrentCostumeLevel);
        Assert.Contains("<buyButton off> | \"4000 won\"", Row(host, "DDCostumePanel", "DDCostumeScrollItem", 2));
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void OnlyTheNextInOrderIsOffered_TheNextSupporterAtThePreviousOnesUnlockLevel()
    {
        // With 10^15 won, money can never be the reason a purchase is refused, so only order and
        // unlock level matter here.
        using var host = Start(BigInteger.Pow(10, 15));
        host.Run("click DDSupporterPanel Open");
        host.Run("click DDSupporterScrollItem 0 OnLevelUpButtonClicked");
        host.Run("click DDSupporterScrollItem 0 OnLevelUpButtonClicked");
        Assert.Contains("\"Mom Lv.2\"", Row(host, "DDSupporterPanel", "DDSupporterScrollItem", 0));
        // At Mom Lv.2 the Best Friend button is not shown at all, so the click cannot reach it.
        Assert.Contains("is not on the screen", host.Run("click DDSupporterScrollItem 1 OnLevelUpButtonClicked"));
        host.Run("click DDSupporterScrollItem 0 OnLevelUpButtonClicked");   // Lv.3, the level the locked text names
        host.Run("click DDSupporterScrollItem 1 OnLevelUpButtonClicked");
        Assert.True(DDPlayerData.IsSupporterBought(SupporterTypes.Supporter01));
        // Best Friend was bought at Lv.1, and the third supporter asks for Best Friend at Lv.3.
        Assert.Contains("\"Needs Best Friend Lv.3\"", Row(host, "DDSupporterPanel", "DDSupporterScrollItem", 2));
        Assert.Contains("is not on the screen", host.Run("click DDSupporterScrollItem 2 OnLevelUpButtonClicked"));
        host.Run("key Escape");

        host.Run("click DDCostumePanel Open");
        // Costume row 2 was never bought, so it has no Wear button to click.
        Assert.Contains("is not on the screen", host.Run("click DDCostumeScrollItem 2 OnEquipButtonClicked"));
        host.Run("key Escape");
        foreach (var (panel, item) in new[] { ("DDCostumePanel", "DDCostumeScrollItem"), ("DDMediaPanel", "DDMediaScrollItem"), ("DDPetPanel", "DDPetScrollItem"), ("DDCyberCafePanel", "DDMyCollectionScrollItem") })
        {
            host.Run($"click {panel} Open");
            // Row 2 stays locked in each panel because row 1 was never bought.
            Assert.Contains("is not on the screen", host.Run($"click {item} 2 OnBuyButtonClicked"));
            host.Run("key Escape");
        }
        Assert.False(DDPlayerData.IsSupporterBought(SupporterTypes.Supporter02));
        Assert.Equal("Default None None None", $"{DDPlayerData.CurrentCostumeLevel} {DDPlayerData.CurrentMediaLevel} {DDPlayerData.CurrentPetLevel} {DDPlayerData.CurrentCyberCafeLevel}");
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void MediaFromVideoAdsAndPetsFromTheNinthNeedTheMatchingGearSetAndTheDialogSaysWhich()
    {
        BigInteger money = BigInteger.Pow(10, 15);
        using var host = Start(money);
        // BuyMedia and BuyGear set the owned levels straight through the data, skipping the
        // panels.
        DDPlayerData.BuyMedia(MediaTypes.Media04);
        DDPlayerData.BuyGear(GearTypes.Gear18);   // one gear short of set 1
        host.Run("click DDMediaPanel Open");
        // Row 5 opens a dialog naming the missing gear set instead of buying.
        Assert.Contains("contentText: \"Buy every gear of gear set 1 first.\"", host.Run("click DDMediaScrollItem 5 OnBuyButtonClicked"));
        host.Run("click DDDialogPanel OnOkButtonClicked");
        Assert.Equal(MediaTypes.Media04, DDPlayerData.CurrentMediaLevel);
        // The refused attempt costs nothing and leaves the media level at Media04.
        Assert.Equal(money, DDPlayerData.TotalMoney);
        DDPlayerData.BuyGear(GearTypes.Gear19);
        host.Run("click DDMediaScrollItem 5 OnBuyButtonClicked");
        // Once the last gear of the set is owned, the same click buys row 5.
        Assert.Equal(MediaTypes.VideoAdPerSec, DDPlayerData.CurrentMediaLevel);
        host.Run("key Escape");

        foreach (int set in new[] { 1, 2, 5 })   // pets 8, 16 and 40: the first of their set
        {
            // pet is the first pet that needs the set, and gear is the set's last gear. Buying pet
            // - 1 makes that pet the next in order, so the click reaches the gear check and not
            // the order lock.
            int pet = set * DDGameManager.PetCountPerSet, gear = set * DDGameManager.GearCountPerSet - 1;
            DDPlayerData.BuyPet((PetTypes)pet - 1);
            // The gear just before the last is bought, leaving the set one gear short.
            DDPlayerData.BuyGear((GearTypes)gear - 1);
            host.Run("click DDPetPanel Open");
            Assert.Contains($"contentText: \"Complete gear set {set} to adopt these pets.\"", host.Run($"click DDPetScrollItem {pet} OnBuyButtonClicked"));
            host.Run("click DDDialogPanel OnOkButtonClicked");
            Assert.Equal((PetTypes)pet - 1, DDPlayerData.CurrentPetLevel);
            DDPlayerData.BuyGear((GearTypes)gear);
            host.Run($"click DDPetScrollItem {pet} OnBuyButtonClicked");
            Assert.Equal((PetTypes)pet, DDPlayerData.CurrentPetLevel);
            host.Run("key Escape");
        }
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void AtTheMaxLevelASupporterReadsMaxAndCannotLevelUp()
    {
        using var host = Start(BigInteger.Pow(10, 30));
        // Levels are added through the data up to one short of SupporterMaxLevel, so the UI click
        // makes the final level-up. 10^30 won covers that price.
        for (int i = 0; i < DDGameManager.Instance.SupporterMaxLevel - 1; i++) DDPlayerData.LevelUpSupporter(SupporterTypes.Supporter00);
        host.Run("click DDSupporterPanel Open");
        Assert.Contains("\"Mom Lv.499\"", Row(host, "DDSupporterPanel", "DDSupporterScrollItem", 0));
        host.Run("click DDSupporterScrollItem 0 OnLevelUpButtonClicked");
        // At the maximum the price reads MAX, no next-level earning is shown, and the button turns
        // off.
        Assert.Contains("\"Mom Lv.500\" | \"Sends snacks and pocket money.\" | \"MAX\" | \"500 won/sec\" | <levelUpButton off>", Row(host, "DDSupporterPanel", "DDSupporterScrollItem", 0));
        Assert.Contains("levelUpButton is off", host.Run("click DDSupporterScrollItem 0 OnLevelUpButtonClicked"));
        Assert.Equal("", host.Errors);
    }

    [Fact]
    public void CompaniesRiseOnlyWhileOwnedAndCostTheBasePriceWhenBoughtBack_CafesGatherOnlyWhenOwned()
    {
        // 3,570,000 is the first company's base price. The 1,000,000 that remains after buying is
        // the baseline for the checks below.
        using var host = Start(3570000 + 1000000);
        host.Run("click DDCompanyPanel Open");
        host.Run("click DDCompanyScrollItem 0 OnBuyButtonClicked");
        Assert.Equal(1000000, DDPlayerData.TotalMoney);
        host.Run("wait 1");
        BigInteger risen = DDPlayerData.CompanyCurrentPriceList[10];
        host.Run("click DDCompanyScrollItem 0 OnSellButtonClicked");
        Assert.Equal(1000000 + risen, DDPlayerData.TotalMoney);
        host.Run("wait 1");
        // While the company is not owned, its price entry stays at 0 instead of rising.
        Assert.Equal(0, DDPlayerData.CompanyCurrentPriceList[10]);
        host.Run("click DDCompanyScrollItem 0 OnBuyButtonClicked");
        // Buying it back costs the 3,570,000 base price, not the risen value it was sold at.
        Assert.Equal(1000000 + risen - 3570000, DDPlayerData.TotalMoney);
        // After the second purchase, the price starts again below the value it had reached before
        // the sale.
        Assert.True(DDPlayerData.CompanyCurrentPriceList[10] < risen);
        host.Run("key Escape");

        host.Run("click DDCyberCafePanel Open");
        host.Run("click DDMyCollectionScrollItem 0 OnBuyButtonClicked");
        host.Run("wait 2");
        Assert.True(DDPlayerData.CyberCafeEarningList[0] > 0);
        // Only café 0 was bought, so every other café's earnings stay at 0.
        Assert.All(DDPlayerData.CyberCafeEarningList.Skip(1), earning => Assert.Equal(0, earning));
        Assert.Equal("", host.Errors);
    }
}
