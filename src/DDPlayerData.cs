/*
 * Holds every saved value of the player as static state and keeps a set of derived values in step
 * with it. Most buy, sell and level-up methods change stored values and then call Recalculate.
 * Recalculate rebuilds all prices, earnings and rates from DDUpgradeDataManager's tables and
 * DDGameManager's apply rates. PassTime adds per-second growth to owned cyber cafés and companies,
 * and the achievement methods read levels and counters to decide claims. GetSaveText and
 * LoadSaveText turn the whole state into a JSON hashtable of strings and back, and SaveToPrefs and
 * LoadFromPrefs store that text under one key.
 */
using System;
using System.Collections;
using System.Numerics;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Data;

/// <summary>
/// The player's state and its rules. Levels of the buy-in-order collections hold the highest
/// bought value (None = -1 when nothing is bought); a supporter level is -1 until bought and 0
/// right after. Derived values (prices, earnings, rates) are recalculated after every change.
/// Saved as one text through ObscuredPrefs; the same text is the server save.
/// </summary>
public static class DDPlayerData
{
    // ObscuredPrefs 저장 키
    private const string SaveKey = "PlayerData";

    #region 저장되는 값
    private static BigInteger m_totalMoney;
    private static int m_gem;
    private static int m_superGem;
    private static int m_heroLevel;
    /// <summary>
    /// Stored supporter levels by SupporterTypes; ResetAll sets each to -1, so the first
    /// LevelUpSupporter brings a supporter to 0.
    /// </summary>
    private static int[] m_supporterLevelList = new int[(int)SupporterTypes.Count];
    /// <summary>
    /// Buy-in-order levels hold the highest item bought, and Recalculate, PassTime and the
    /// achievement counts treat every item from index 0 up to it as owned.
    /// </summary>
    private static GearTypes m_gearLevel;
    private static CostumeTypes m_costumeLevel;
    /// <summary>
    /// The costume being worn, kept apart from m_costumeLevel; no derived value reads it.
    /// </summary>
    private static CostumeTypes m_costume;
    private static PetTypes m_petLevel;
    private static MediaTypes m_mediaLevel;
    private static CyberCafeTypes m_cyberCafeLevel;
    /// <summary>
    /// Earnings gathered by each cyber café; PassTime adds to it and ResetAllCyberCafeEarning
    /// clears it, and nothing here moves it into m_totalMoney.
    /// </summary>
    private static BigInteger[] m_cyberCafeEarningList = new BigInteger[(int)CyberCafeTypes.Count];
    private static bool[] m_companyBoughtList = new bool[(int)CompanyTypes.Count];
    /// <summary>
    /// Current value of each company: set to its BasePrice on buy, raised by PassTime, set to 0 on
    /// sell.
    /// </summary>
    private static BigInteger[] m_companyCurrentPriceList = new BigInteger[(int)CompanyTypes.Count];
    // Counters of the counted achievements, by AchievementTypes.
    private static long[] m_achievementCountList = new long[(int)AchievementTypes.Count];
    /// <summary>
    /// Index into the achievement's LevelInfoList of the next level to claim, which equals the
    /// number of levels already claimed.
    /// </summary>
    private static int[] m_achievementRewardLevelList = new int[(int)AchievementTypes.Count];
    public static int m_totalAttendanceCount;
    /// <summary>
    /// Kept as the text given to Attend and parsed only when read; empty after ResetAll.
    /// </summary>
    private static string m_lastAttendanceDate;
    #endregion

    #region 프로퍼티
    public static BigInteger TotalMoney { get { return m_totalMoney; } }
    public static int Gem { get { return m_gem; } }
    public static int SuperGem { get { return m_superGem; } }
    public static int CurrentHeroLevel { get { return m_heroLevel; } }
    public static GearTypes CurrentGearLevel { get { return m_gearLevel; } }
    public static CostumeTypes CurrentCostumeLevel { get { return m_costumeLevel; } }
    public static CostumeTypes CurrentCostume { get { return m_costume; } }
    public static PetTypes CurrentPetLevel { get { return m_petLevel; } }
    public static MediaTypes CurrentMediaLevel { get { return m_mediaLevel; } }
    public static CyberCafeTypes CurrentCyberCafeLevel { get { return m_cyberCafeLevel; } }
    /// <summary>
    /// These getters hand out the live arrays, so writing to an element changes the player state
    /// without a Recalculate.
    /// </summary>
    public static BigInteger[] CyberCafeEarningList { get { return m_cyberCafeEarningList; } }
    public static bool[] CompanyBoughtList { get { return m_companyBoughtList; } }
    public static BigInteger[] CompanyCurrentPriceList { get { return m_companyCurrentPriceList; } }
    public static ObscuredString UserAccount { get; set; }
    public static string Nickname { get; set; }
    // 사용한 쿠폰 묶음 id 목록 (';' 구분)
    public static string UsedCouponPackList { get; set; }
    public static bool IsRemoveAds { get; set; }
    #endregion

    #region 계산되는 값
    /// <summary>
    /// The three supporter lists are allocated by ResetAll and filled by Recalculate, indexed by
    /// SupporterTypes.
    /// </summary>
    public static BigInteger[] SupporterLevelUpPriceList { get; private set; }
    public static BigInteger[] SupporterEarningPerSecList { get; private set; }
    public static BigInteger[] SupporterNextLevelEarningPerSecList { get; private set; }
    public static BigInteger AllSupportersEarningPerSec { get; private set; }
    public static BigInteger AllPetsEarningPerSec { get; private set; }
    public static int AllCostumeEffectRate { get; private set; }
    public static int AllMediaEffectRate { get; private set; }
    public static int AllGearEffectRate { get; private set; }
    public static BigInteger AllCompanyBoughtPrice { get; private set; }
    /// <summary>
    /// Supporters and pets, raised by the media rate (+100% per unit) and DDGameManager's
    /// SecEarningApplyRate.
    /// </summary>
    public static BigInteger TotalEarningPerSecWithoutBooster { get; private set; }
    /// <summary>
    /// The hero's earning per tap raised by the costume and gear rates (+100% per unit), the
    /// grade's BoosterRate (percent) and DDGameManager's TapEarningApplyRate.
    /// </summary>
    public static BigInteger EarningPerTapWithoutBooster { get; private set; }
    public static BigInteger HeroLevelUpPrice { get; private set; }
    public static int HeroGrade { get; private set; }
    #endregion

    static DDPlayerData()
    {
        // Only sets the starting values; derived values keep their defaults until a method calls
        // Recalculate, as LoadFromPrefs and LoadSaveText do.
        ResetAll();
    }

    #region 재화
    /// <summary>
    /// BigInteger has no fixed range, so money cannot overflow, unlike the int gem counts.
    /// </summary>
    public static void AddMoney(BigInteger amount)
    {
        m_totalMoney += amount;
    }

    public static void ReduceMoney(BigInteger amount)
    {
        m_totalMoney -= amount;
    }

    public static void AddGem(int amount)
    {
        m_gem += amount;
    }

    public static void ReduceGem(int amount)
    {
        m_gem -= amount;
    }

    public static void AddSuperGem(int amount)
    {
        m_superGem += amount;
    }
    #endregion

    #region 용사, 장비
    public static bool IsHeroMaxLevel()
    {
        // Compares the stored level, which starts at 1 after ResetAll, with DDGameManager's
        // HeroMaxLevel.
        return m_heroLevel >= DDGameManager.Instance.HeroMaxLevel;
    }

    public static void LevelUpHero()
    {
        // Through Recalculate this changes EarningPerTapWithoutBooster, HeroGrade and
        // HeroLevelUpPrice.
        m_heroLevel++;
        Recalculate();
    }

    /// <summary>
    /// GearTypes.Count once every gear is bought.
    /// </summary>
    public static GearTypes NextGear { get { return m_gearLevel + 1; } }

    public static void BuyGear(GearTypes gearType)
    {
        // Sets the level to the given gear instead of adding one, so passing NextGear buys in
        // order; the gear rate is then the sum over every gear up to it.
        m_gearLevel = gearType;
        Recalculate();
    }
    #endregion

    #region 지원자
    public static int GetSupporterLevel(SupporterTypes supporterType)
    {
        // A negative type counts as not bought, which keeps the array index from going below 0.
        return supporterType < 0 ? -1 : m_supporterLevelList[(int)supporterType];
    }

    public static bool IsSupporterBought(SupporterTypes supporterType)
    {
        return GetSupporterLevel(supporterType) >= 0;
    }

    /// <summary>
    /// Shown levels are one higher than stored ones, so the max is reached at stored max - 1.
    /// </summary>
    public static bool IsSupporterMaxLevel(SupporterTypes supporterType)
    {
        // Example: with SupporterMaxLevel 100, a stored 99 gives 99 + 1 = 100 and the supporter is
        // at max.
        return GetSupporterLevel(supporterType) + 1 >= DDGameManager.Instance.SupporterMaxLevel;
    }

    /// <summary>
    /// The first call buys the supporter (level 0).
    /// </summary>
    public static void LevelUpSupporter(SupporterTypes supporterType)
    {
        m_supporterLevelList[(int)supporterType]++;
        Recalculate();
    }
    #endregion

    #region 의상, 펫, 매체, 사이버 카페
    public static void BuyCostume(CostumeTypes costumeType)
    {
        m_costumeLevel = costumeType;
        Recalculate();
    }

    public static void EquipCostume(CostumeTypes costumeType)
    {
        // No Recalculate is needed: the worn costume enters no derived value, and the costume rate
        // comes from m_costumeLevel only.
        m_costume = costumeType;
    }

    public static void BuyPet(PetTypes petType)
    {
        m_petLevel = petType;
        Recalculate();
    }

    public static void BuyMedia(MediaTypes mediaType)
    {
        m_mediaLevel = mediaType;
        Recalculate();
    }

    public static void BuyCyberCafe(CyberCafeTypes cafeType)
    {
        // No Recalculate: café earnings are not among the derived values, and PassTime reads this
        // level directly.
        m_cyberCafeLevel = cafeType;
    }

    public static BigInteger GetAllCyberCafeEarning()
    {
        BigInteger sum = 0;
        // Sums every slot, whether or not its café is within the current level.
        foreach (BigInteger earning in m_cyberCafeEarningList)
            sum += earning;
        return sum;
    }

    public static void ResetAllCyberCafeEarning()
    {
        // Clears the gathered earnings only; nothing is added to money here.
        Array.Clear(m_cyberCafeEarningList, 0, m_cyberCafeEarningList.Length);
    }
    #endregion

    #region 회사
    public static void BuyCompany(CompanyTypes companyType)
    {
        m_companyBoughtList[(int)companyType] = true;
        // The current value restarts from BasePrice on each buy, so buying again after a sale does
        // not keep the earlier growth.
        m_companyCurrentPriceList[(int)companyType] = DDUpgradeDataManager.GetCompanyInfo(companyType).BasePrice;
        Recalculate();
    }

    public static void SellCompany(CompanyTypes companyType)
    {
        m_companyBoughtList[(int)companyType] = false;
        // Zeroing the price as well as the flag makes the saved price list hold 0 for a sold
        // company.
        m_companyCurrentPriceList[(int)companyType] = 0;
        Recalculate();
    }

    public static void SellAllCompany()
    {
        Array.Clear(m_companyBoughtList, 0, m_companyBoughtList.Length);
        Array.Clear(m_companyCurrentPriceList, 0, m_companyCurrentPriceList.Length);
        Recalculate();
    }

    /// <summary>
    /// Only bought companies count: two owned at 500 and 700 and one sold give 1200.
    /// </summary>
    public static BigInteger GetAllCompanyCurrentPrice()
    {
        BigInteger sum = 0;
        for (int i = 0; i < m_companyBoughtList.Length; i++)
        {
            if (m_companyBoughtList[i])
                sum += m_companyCurrentPriceList[i];
        }
        return sum;
    }
    #endregion

    #region 시간 경과
    /// <summary>
    /// Owned cyber cafés gather their earning and owned companies rise by theirs for the seconds.
    /// </summary>
    public static void PassTime(int seconds)
    {
        // Runs from index 0 to the current level inclusive, so every café up to the highest bought
        // earns; with a level below 0 the loop does not run. A café with BaseEarningPerSec 5 gains
        // 50 over 10 seconds.
        for (int i = 0; i <= (int)m_cyberCafeLevel; i++)
            m_cyberCafeEarningList[i] += DDUpgradeDataManager.GetCyberCafeInfo((CyberCafeTypes)i).BaseEarningPerSec * seconds;

        // Companies are not bought in order, so each flag is checked; a company's value grows by
        // BaseEarningPerSec × seconds per call.
        for (int i = 0; i < m_companyBoughtList.Length; i++)
        {
            if (m_companyBoughtList[i])
                m_companyCurrentPriceList[i] += DDUpgradeDataManager.GetCompanyInfo((CompanyTypes)i).BaseEarningPerSec * seconds;
        }
    }
    #endregion

    #region 업적
    public static void AddAchievementCount(AchievementTypes achievementType, long count = 1)
    {
        // Only the default branch of CurrentAchievedValue reads these counters, so counts added
        // for HeroLevel, TotalSupportersLevel, CollectGear or CollectPet do not affect progress.
        m_achievementCountList[(int)achievementType] += count;
    }

    public static long CurrentAchievedValue(AchievementTypes achievementType)
    {
        switch (achievementType)
        {
            case AchievementTypes.HeroLevel:
                // Level-based achievements read the live levels rather than a counter.
                return m_heroLevel;
            case AchievementTypes.TotalSupportersLevel:
                // Levels as shown: a bought supporter at stored level 0 counts 1.
                long sum = 0;
                foreach (int level in m_supporterLevelList)
                    sum += level + 1;
                return sum;
            case AchievementTypes.CollectGear:
                // Gear is bought in order, so the highest index plus one is the number owned; with
                // the level at -1 this is 0.
                return (int)m_gearLevel + 1;
            case AchievementTypes.CollectPet:
                return (int)m_petLevel + 1;
            default:
                return m_achievementCountList[(int)achievementType];
        }
    }

    public static int NextAchievementRewardLevel(AchievementTypes achievementType)
    {
        return m_achievementRewardLevelList[(int)achievementType];
    }

    public static bool IsAllRewardedAchievement(AchievementTypes achievementType)
    {
        // All levels are claimed once the next index reaches the list count; this check also keeps
        // IsAchievementRewardable from indexing past the list.
        return NextAchievementRewardLevel(achievementType) >= DDAchievementDataManager.GetAchievmentInfo(achievementType).LevelInfoList.Count;
    }

    public static bool IsAchievementRewardable(AchievementTypes achievementType)
    {
        if (IsAllRewardedAchievement(achievementType))
            return false;

        DDAchievementInfo info = DDAchievementDataManager.GetAchievmentInfo(achievementType);
        // Compares progress only with the goal of the next unclaimed level, so levels are claimed
        // one per call even when progress passes several goals.
        return CurrentAchievedValue(achievementType) >= info.LevelInfoList[NextAchievementRewardLevel(achievementType)].GoalValue;
    }

    /// <summary>
    /// True when any achievement can be claimed.
    /// </summary>
    public static bool IsAchievementRewardable()
    {
        // Stops at the first claimable achievement.
        for (int i = 0; i < (int)AchievementTypes.Count; i++)
        {
            if (IsAchievementRewardable((AchievementTypes)i))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Gives the gems of the reached level and moves to the next level; 0 when nothing is
    /// claimable.
    /// </summary>
    public static int RewardAchievement(AchievementTypes achievementType)
    {
        if (!IsAchievementRewardable(achievementType))
            return 0;

        // Reads the reward before moving the level on, so the index still points to the level just
        // reached: at level 0 it gives LevelInfoList[0].Reward and leaves level 1 as next.
        int reward = DDAchievementDataManager.GetAchievmentInfo(achievementType).LevelInfoList[NextAchievementRewardLevel(achievementType)].Reward;
        m_achievementRewardLevelList[(int)achievementType]++;
        AddGem(reward);
        // Saves at once so the gems and the moved reward level are stored together.
        SaveToPrefs();

        return reward;
    }
    #endregion

    #region 출석
    /// <summary>
    /// DateTime.MinValue before the first attendance.
    /// </summary>
    public static DateTime GetLastAttendanceDate()
    {
        DateTime date;
        // An empty or unreadable text, as after ResetAll, falls back to MinValue, so any real date
        // compares later.
        return DateTime.TryParse(m_lastAttendanceDate, out date) ? date : DateTime.MinValue;
    }

    public static void Attend(string date)
    {
        // The date is stored as given, and each call adds one to the count.
        m_lastAttendanceDate = date;
        m_totalAttendanceCount++;
    }
    #endregion

    #region 계산
    /// <summary>
    /// Recalculates every derived price, earning and rate from the levels.
    /// </summary>
    private static void Recalculate()
    {
        // Every total is zeroed first because the sums below are rebuilt from scratch, never
        // adjusted.
        AllSupportersEarningPerSec = 0;
        for (int i = 0; i < m_supporterLevelList.Length; i++)
        {
            DDSupporterInfo info = DDUpgradeDataManager.GetSupporterInfo((SupporterTypes)i);
            int level = m_supporterLevelList[i];
            // Price to reach the next stored level; for an unbought supporter at -1 this is the
            // level 0 price, which is the buying price.
            SupporterLevelUpPriceList[i] = info.GetLevelUpPrice(level + 1);
            // Unbought supporters earn nothing, while the next-level earning below still shows
            // what buying would give.
            SupporterEarningPerSecList[i] = level >= 0 ? info.GetEarningPerSec(level) : 0;
            SupporterNextLevelEarningPerSecList[i] = info.GetEarningPerSec(level + 1);
            AllSupportersEarningPerSec += SupporterEarningPerSecList[i];
        }

        AllPetsEarningPerSec = 0;
        // Pets, costumes, media and gear are cumulative: every item from index 0 to the highest
        // bought adds its value. Pet level 2 with base earnings 1, 3 and 9 gives 13.
        for (int i = 0; i <= (int)m_petLevel; i++)
            AllPetsEarningPerSec += DDUpgradeDataManager.GetPetInfo((PetTypes)i).BaseEarningPerSec;

        AllCostumeEffectRate = 0;
        for (int i = 0; i <= (int)m_costumeLevel; i++)
            AllCostumeEffectRate += DDUpgradeDataManager.GetCostumeInfo((CostumeTypes)i).EffectRate;

        AllMediaEffectRate = 0;
        for (int i = 0; i <= (int)m_mediaLevel; i++)
            AllMediaEffectRate += DDUpgradeDataManager.GetMediaInfo((MediaTypes)i).EffectRate;

        AllGearEffectRate = 0;
        for (int i = 0; i <= (int)m_gearLevel; i++)
            AllGearEffectRate += DDUpgradeDataManager.GetGearInfo((GearTypes)i).EffectRate;

        AllCompanyBoughtPrice = 0;
        for (int i = 0; i < m_companyBoughtList.Length; i++)
        {
            if (m_companyBoughtList[i])
                AllCompanyBoughtPrice += DDUpgradeDataManager.GetCompanyInfo((CompanyTypes)i).BasePrice;
        }

        // The media rate adds 100% per unit: supporters 50 plus pets 10 with a media rate of 2
        // give 60 × 3 = 180, then times SecEarningApplyRate.
        TotalEarningPerSecWithoutBooster = (AllSupportersEarningPerSec + AllPetsEarningPerSec) * (1 + AllMediaEffectRate)
            * DDGameManager.Instance.SecEarningApplyRate;

        // Without grade data the grade rate is 100 %.
        HeroGrade = DDUpgradeDataManager.GetGradeByHeroLevel(m_heroLevel);
        // Grade info is read only when grade data exists.
        int gradeRate = DDUpgradeDataManager.GetGradeCount() > 0 ? DDUpgradeDataManager.GetGradeInfo(HeroGrade).BoosterRate : 100;
        // The cast comes first so the products are BigInteger, and gradeRate is multiplied before
        // the division by 100 so integer division cuts only at the end. Tap 7, costume 1, gear 1,
        // gradeRate 150: 7 × 3 = 21, × 150 = 3150, / 100 = 31, then × TapEarningApplyRate.
        EarningPerTapWithoutBooster = (BigInteger)DDUpgradeDataManager.GetHeroEarningPerTap(m_heroLevel) * (1 + AllCostumeEffectRate + AllGearEffectRate)
            * gradeRate / 100 * DDGameManager.Instance.TapEarningApplyRate;

        HeroLevelUpPrice = DDUpgradeDataManager.GetHeroLevelUpPrice(m_heroLevel);
    }
    #endregion

    #region 저장, 불러오기
    /// <summary>
    /// The starting state: hero level 1, the Default costume, nothing else bought.
    /// </summary>
    private static void ResetAll()
    {
        m_totalMoney = 0;
        m_gem = 0;
        m_superGem = 0;
        // The hero starts at level 1, while supporters, pets, media, gear and cafés start
        // unbought.
        m_heroLevel = 1;
        for (int i = 0; i < m_supporterLevelList.Length; i++)
            m_supporterLevelList[i] = -1;
        m_gearLevel = GearTypes.None;
        // The Default costume counts as owned, so its EffectRate enters AllCostumeEffectRate from
        // the start.
        m_costumeLevel = CostumeTypes.Default;
        m_costume = CostumeTypes.Default;
        m_petLevel = PetTypes.None;
        m_mediaLevel = MediaTypes.None;
        m_cyberCafeLevel = CyberCafeTypes.None;
        Array.Clear(m_cyberCafeEarningList, 0, m_cyberCafeEarningList.Length);
        Array.Clear(m_companyBoughtList, 0, m_companyBoughtList.Length);
        Array.Clear(m_companyCurrentPriceList, 0, m_companyCurrentPriceList.Length);
        Array.Clear(m_achievementCountList, 0, m_achievementCountList.Length);
        Array.Clear(m_achievementRewardLevelList, 0, m_achievementRewardLevelList.Length);
        m_totalAttendanceCount = 0;
        m_lastAttendanceDate = string.Empty;
        UserAccount = string.Empty;
        Nickname = string.Empty;
        UsedCouponPackList = string.Empty;
        IsRemoveAds = false;

        // New arrays on each reset, so references taken from earlier calls no longer follow the
        // player state.
        SupporterLevelUpPriceList = new BigInteger[(int)SupporterTypes.Count];
        SupporterEarningPerSecList = new BigInteger[(int)SupporterTypes.Count];
        SupporterNextLevelEarningPerSecList = new BigInteger[(int)SupporterTypes.Count];
    }

    public static void SaveToPrefs()
    {
        ObscuredPrefs.SetString(SaveKey, GetSaveText());
        // PlayerPrefs.Save writes to disk now rather than at quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Loads the saved data, or starts anew (with DDGameManager's test money and gems) when there
    /// is none or the test setting deletes it.
    /// </summary>
    public static void LoadFromPrefs()
    {
        string text = ObscuredPrefs.GetString(SaveKey, string.Empty);
        // When the test flag is set, the || short circuit skips LoadSaveText, so the save is
        // discarded even when it would load.
        if (DDGameManager.Instance.DeletePreviousPlayerDataForTest || !LoadSaveText(text))
        {
            ResetAll();
            if (!string.IsNullOrEmpty(DDGameManager.Instance.InitialMoneyForTest))
                m_totalMoney = BigInteger.Parse(DDGameManager.Instance.InitialMoneyForTest);
            m_gem = DDGameManager.Instance.InitialGemForTest;
            m_superGem = DDGameManager.Instance.InitialSuperGemForTest;
            // Needed here because ResetAll does not fill the derived values.
            Recalculate();
        }
    }

    /// <summary>
    /// The whole state as one JSON text (every value a string).
    /// </summary>
    public static string GetSaveText()
    {
        Hashtable table = new Hashtable();
        table["Money"] = m_totalMoney.ToString();
        table["Gem"] = m_gem.ToString();
        table["SuperGem"] = m_superGem.ToString();
        table["HeroLevel"] = m_heroLevel.ToString();
        // Lists are comma-joined in enum order, and ReadList splits them back by position.
        table["SupporterLevels"] = string.Join(",", m_supporterLevelList);
        table["GearLevel"] = ((int)m_gearLevel).ToString();
        table["CostumeLevel"] = ((int)m_costumeLevel).ToString();
        table["Costume"] = ((int)m_costume).ToString();
        table["PetLevel"] = ((int)m_petLevel).ToString();
        table["MediaLevel"] = ((int)m_mediaLevel).ToString();
        table["CyberCafeLevel"] = ((int)m_cyberCafeLevel).ToString();
        table["CyberCafeEarnings"] = string.Join(",", m_cyberCafeEarningList);
        // Bools are written as "1"/"0" so every value stays a string.
        table["CompanyBought"] = string.Join(",", Array.ConvertAll(m_companyBoughtList, bought => bought ? "1" : "0"));
        table["CompanyPrices"] = string.Join(",", m_companyCurrentPriceList);
        table["AchievementCounts"] = string.Join(",", m_achievementCountList);
        table["AchievementRewardLevels"] = string.Join(",", m_achievementRewardLevelList);
        table["AttendanceCount"] = m_totalAttendanceCount.ToString();
        table["LastAttendanceDate"] = m_lastAttendanceDate;
        // Cast to a plain string so the hashtable holds the readable value for JSON encoding.
        table["UserAccount"] = (string)UserAccount;
        table["Nickname"] = Nickname;
        table["UsedCouponPackList"] = UsedCouponPackList;
        table["RemoveAds"] = IsRemoveAds ? "Y" : "N";
        return DDMiniJSON.JsonEncode(table);
    }

    /// <summary>
    /// Reads a text written by GetSaveText; false (and the state kept) when it is not one.
    /// </summary>
    public static bool LoadSaveText(string text)
    {
        // Anything that is not a JSON object with a Money key is refused before ResetAll, so the
        // state stays as it was.
        Hashtable table = string.IsNullOrEmpty(text) ? null : DDMiniJSON.JsonDecode(text) as Hashtable;
        if (table == null || !table.ContainsKey("Money"))
            return false;

        ResetAll();
        // A missing key reads as an empty string, which leaves text fields empty and gives false
        // for RemoveAds.
        Func<string, string> get = key => table.ContainsKey(key) ? table[key].ToString() : string.Empty;
        m_totalMoney = BigInteger.Parse(get("Money"));
        m_gem = int.Parse(get("Gem"));
        m_superGem = int.Parse(get("SuperGem"));
        m_heroLevel = int.Parse(get("HeroLevel"));
        // ReadList leaves ResetAll's defaults in slots the text does not cover.
        ReadList(get("SupporterLevels"), m_supporterLevelList, int.Parse);
        m_gearLevel = (GearTypes)int.Parse(get("GearLevel"));
        m_costumeLevel = (CostumeTypes)int.Parse(get("CostumeLevel"));
        m_costume = (CostumeTypes)int.Parse(get("Costume"));
        m_petLevel = (PetTypes)int.Parse(get("PetLevel"));
        m_mediaLevel = (MediaTypes)int.Parse(get("MediaLevel"));
        m_cyberCafeLevel = (CyberCafeTypes)int.Parse(get("CyberCafeLevel"));
        ReadList(get("CyberCafeEarnings"), m_cyberCafeEarningList, BigInteger.Parse);
        ReadList(get("CompanyBought"), m_companyBoughtList, value => value == "1");
        ReadList(get("CompanyPrices"), m_companyCurrentPriceList, BigInteger.Parse);
        ReadList(get("AchievementCounts"), m_achievementCountList, long.Parse);
        ReadList(get("AchievementRewardLevels"), m_achievementRewardLevelList, int.Parse);
        m_totalAttendanceCount = int.Parse(get("AttendanceCount"));
        m_lastAttendanceDate = get("LastAttendanceDate");
        UserAccount = get("UserAccount");
        Nickname = get("Nickname");
        UsedCouponPackList = get("UsedCouponPackList");
        IsRemoveAds = get("RemoveAds") == "Y";
        // Derived values follow the loaded levels.
        Recalculate();
        return true;
    }

    private static void ReadList<T>(string text, T[] list, Func<string, T> parse)
    {
        // Copies up to the shorter of the two lengths: "3,5" read into a four-slot supporter list
        // sets slots 0 and 1 and leaves 2 and 3 at -1, and extra values are ignored.
        string[] values = text.Split(',');
        for (int i = 0; i < list.Length && i < values.Length; i++)
            list[i] = parse(values[i]);
    }
    #endregion
}
