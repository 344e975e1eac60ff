/*
 * Shows the hero's state from DDPlayerData and handles the panel's two purchase buttons.
 * RefreshAll recomputes every label and each button's interactable state from current money, hero
 * level and next gear. Each click handler checks the same conditions again before spending
 * anything. A successful purchase deducts money, applies the change, saves prefs and refreshes the
 * scene through DDMainScene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hero's panel: nickname, level, grade, tap earning, the level-up button and the next gear
/// with its buy button.
/// </summary>
public class DDHeroPanel : DDPanel
{
    /// <summary>
    /// Assigned in Awake; when several panels wake, the last one assigned is kept.
    /// </summary>
    public static DDHeroPanel Instance = null;

    [SerializeField]
    private Text m_nicknameText;
    [SerializeField]
    private Text m_levelText;
    [SerializeField]
    private Image m_gradeIcon;
    [SerializeField]
    private Text m_earningPerTapText;
    [SerializeField]
    private Button m_levelUpButton;
    [SerializeField]
    private Text m_levelUpPriceText;
    [SerializeField]
    private Image m_nextGearIcon;
    [SerializeField]
    private Text m_nextGearEffectText;
    [SerializeField]
    private Button m_gearButton;
    [SerializeField]
    private Text m_gearPriceText;
    [SerializeField]
    private AudioClip m_successFx;

    /// <summary>
    /// The new modifier hides DDPanel's Awake, so base.Awake is called here to keep the base setup
    /// running.
    /// </summary>
    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    public override void RefreshAll()
    {
        string moneyUnit = DDLocalizationManager.GetText("Common.MoneyUnit");

        m_nicknameText.text = DDPlayerData.Nickname;
        m_levelText.text = string.Format(DDLocalizationManager.GetText("Common.Level"), DDPlayerData.CurrentHeroLevel);
        // The grade is used directly as the list index, so it must lie within IconGradeList's
        // range.
        m_gradeIcon.sprite = DDIconManager.Instance.IconGradeList[DDPlayerData.HeroGrade];
        m_earningPerTapText.text = string.Format(DDLocalizationManager.GetText("Common.EarningMoneyPerTap"), DDUtil.GetKoreanAmountString(DDMainScene.Instance.EarningPerTap));

        if (DDPlayerData.IsHeroMaxLevel())
        {
            m_levelUpPriceText.text = DDLocalizationManager.GetText("Common.Max");
            m_levelUpButton.interactable = false;
        }
        else
        {
            m_levelUpPriceText.text = DDUtil.GetKoreanAmountString(DDPlayerData.HeroLevelUpPrice) + moneyUnit;
            // The button is on only when money covers the price; for example, 999 money against a
            // 1000 price leaves it off.
            m_levelUpButton.interactable = DDPlayerData.TotalMoney >= DDPlayerData.HeroLevelUpPrice;
        }

        // Gears are bought in GearTypes order; after the last one the button stays off.
        GearTypes nextGear = DDPlayerData.NextGear;
        // Checking the Count sentinel first keeps GetGearInfo and IconGearList from being asked
        // about a gear past the last one.
        if (nextGear >= GearTypes.Count)
        {
            m_nextGearIcon.enabled = false;
            m_nextGearEffectText.text = string.Empty;
            m_gearPriceText.text = DDLocalizationManager.GetText("Common.Completed");
            m_gearButton.interactable = false;
        }
        else
        {
            DDGearInfo gearInfo = DDUpgradeDataManager.GetGearInfo(nextGear);
            m_nextGearIcon.enabled = true;
            m_nextGearIcon.sprite = DDIconManager.Instance.IconGearList[(int)nextGear];
            // EffectRate is a fraction; times 100 it turns 0.25 into 25 for the percentage text.
            m_nextGearEffectText.text = string.Format(DDLocalizationManager.GetText("Common.AddPercentageTapEarning"), gearInfo.EffectRate * 100);
            m_gearPriceText.text = DDUtil.GetKoreanAmountString(gearInfo.BasePrice) + moneyUnit;
            m_gearButton.interactable = DDPlayerData.TotalMoney >= gearInfo.BasePrice;
        }
    }

    public void OnLevelUpButtonClicked()
    {
        // The click can arrive while the button's interactable state is out of date, so max level
        // and money are checked again here.
        if (DDPlayerData.IsHeroMaxLevel() || DDPlayerData.TotalMoney < DDPlayerData.HeroLevelUpPrice)
        {
            return;
        }

        // Money is deducted at the current price before the level-up is applied, and both changes
        // are saved together below.
        DDPlayerData.ReduceMoney(DDPlayerData.HeroLevelUpPrice);
        DDPlayerData.LevelUpHero();
        DDPlayerData.SaveToPrefs();
        DDMainScene.Instance.RefreshAll();

        DDSoundManager.Instance.PlayFx(m_successFx);
    }

    public void OnGearButtonClicked()
    {
        GearTypes nextGear = DDPlayerData.NextGear;
        // Short-circuit order matters: the Count test runs first, so GetGearInfo is never called
        // for the sentinel.
        if (nextGear >= GearTypes.Count || DDPlayerData.TotalMoney < DDUpgradeDataManager.GetGearInfo(nextGear).BasePrice)
        {
            return;
        }

        DDPlayerData.ReduceMoney(DDUpgradeDataManager.GetGearInfo(nextGear).BasePrice);
        // The captured nextGear drives the price, the purchase and the deploy effect, so all three
        // refer to the same gear.
        DDPlayerData.BuyGear(nextGear);
        DDPlayerData.SaveToPrefs();
        DDMainScene.Instance.RefreshAll();
        DDGearManager.Instance.ShowGearDeployEffect(nextGear);

        DDSoundManager.Instance.PlayFx(m_successFx);
    }
}
