/*
 * Holds upgrade balance tables and the formulas built on them. LoadDataFile reads a text asset
 * from Resources and passes it to LoadData, which decodes JSON, parses each section into small
 * info objects and appends them to static lists. Static getters then look entries up by casting an
 * enum value to a list index. Price formulas compound a base price once per level: in BigInteger
 * for supporters and the hero, and in float-then-long arithmetic for weapons. LoadData must run
 * before any getter, since the lists start empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;

[System.Serializable]
public class DDHeroInfo
{
    public int BaseEarning { get; set; }
    public int BasePrice { get; set; }
    public int AdditionalPriceUpRatePerLevel { get; set; }
}
[System.Serializable]
public class DDGradeInfo
{
    public int NeededHeroLevel { get; set; }
    public int BoosterRate { get; set; }
}
public class DDSupporterInfo
{
    public SupporterTypes SupporterType { get; set; }
    public BigInteger BasePrice { get; set; }
    public float AdditionalPriceUpRatePerLevel { get; set; }
    public BigInteger BaseEarning { get; set; }
    public int AdditionalEarningRatePerLevel { get; set; }
    /// <summary>
    /// Earning grows linearly in level: BaseEarning 10, AdditionalEarningRatePerLevel 2 and level 3
    /// give 10 + 10*2*3 = 70.
    /// </summary>
    public BigInteger GetEarningPerSec(int level)
    {
        return BaseEarning + BaseEarning * AdditionalEarningRatePerLevel * level;
    }
    /// <summary>
    /// Negative levels cost 0. Otherwise the price compounds targetLevel times from BasePrice, with
    /// a recursion depth equal to targetLevel.
    /// </summary>
    public BigInteger GetLevelUpPrice(int targetLevel)
    {
        if (targetLevel > -1)
        {
            return RecursiveSumLevelUpPrice(targetLevel, BasePrice);
        }
        
        return 0;
    }
    private BigInteger RecursiveSumLevelUpPrice(int level, BigInteger value)
    {
        if (level == 0)
        {
            return value;
        }
        // The rate is truncated to hundredths, and the division follows the multiplication, so
        // each step rounds down once. BasePrice 100, rate 0.5 and level 2 give 150, then 225.
        // Rates under 0.01 become 0, and the price stays flat.
        return RecursiveSumLevelUpPrice(level - 1, value + (value * (int)(AdditionalPriceUpRatePerLevel * 100) / 100));
    }
}
[System.Serializable]
public class DDGearInfo
{
    public BigInteger BasePrice { get; set; }
    public int EffectRate { get; set; }
}
[System.Serializable]
public class DDCostumeInfo
{
    public BigInteger BasePrice { get; set; }
    public int EffectRate { get; set; }
    public float AutoTapIntervalTimeReduceRate { get; set; }
}
[System.Serializable]
public class DDCyberCafeInfo
{
    public BigInteger BasePrice { get; set; }
    public BigInteger BaseEarningPerSec { get; set; }
}
[System.Serializable]
public class DDLeagueInfo
{
    public BigInteger Price { get; set; }
    public BigInteger IncreasePrice { get; set; }
    public BigInteger BaseEarningPerMinute { get; set; }
    public BigInteger IncreaseEarningPerMinute { get; set; }
}
[System.Serializable]
public class DDCompanyInfo
{
    public BigInteger BasePrice { get; set; }
    public BigInteger BaseEarningPerSec { get; set; }
}
[System.Serializable]
public class DDAttendanceRewardInfo
{
    public CurrencyTypes m_rewardType;
    public int m_value;
}
[System.Serializable]
public class DDBoosterInfo
{
    public int Price { get; set; }
    public int EffectValue { get; set; }
    public float Time { get; set; }
}






















public class DDUpgradeDataManager
{ 
    // set values
    private static List<DDGradeInfo> m_gradeInfoList = new List<DDGradeInfo>();
    /// <summary>
    /// The single hero row is overwritten field by field on load rather than appended.
    /// </summary>
    private static DDHeroInfo m_heroInfo = new DDHeroInfo();
    private static List<DDSupporterInfo> m_supporterInfoList = new List<DDSupporterInfo>();
    private static List<DDGearInfo> m_gearInfoList = new List<DDGearInfo>();
    private static List<DDCostumeInfo> m_costumeInfoList = new List<DDCostumeInfo>();
    private static DDWeaponInfo m_weaponInfo = new DDWeaponInfo();
    public static List<DDPetInfo> m_petInfoList = new List<DDPetInfo>();
    private static List<DDMediaInfo> m_mediaInfoList = new List<DDMediaInfo>();
    private static List<DDCyberCafeInfo> m_cyberCafeInfoList = new List<DDCyberCafeInfo>();
    private static List<DDLeagueInfo> m_leagueInfoList = new List<DDLeagueInfo>();
    private static List<DDCompanyInfo> m_companyInfoList = new List<DDCompanyInfo>();
    private static List<DDAttendanceRewardInfo> m_attendanceRewardInfoList = new List<DDAttendanceRewardInfo>();
    private static List<DDBoosterInfo> m_boosterInfoList = new List<DDBoosterInfo>();
    private static int m_goodsEffectPercentage;
    public static int GoodsEffectPercentage
    {
        get { return m_goodsEffectPercentage; }
    }

    /// <summary>
    /// Resources.Load takes a path under a Resources folder, without the extension. If nothing is
    /// found or the asset is not a TextAsset, asset is null and reading .text throws
    /// NullReferenceException.
    /// </summary>
    public static void LoadDataFile(string dataFilePath)
    {
        TextAsset asset = Resources.Load(dataFilePath) as TextAsset;
        LoadData(asset.text);
    }

    /// <summary>
    /// Sections are appended in JSON array order and not cleared here, and the getters index by
    /// that order, so each array must list its entries in the order of the matching enum. A missing
    /// key or a value of the wrong shape throws partway through, leaving the earlier sections
    /// loaded.
    /// </summary>
    public static void LoadData(string data)
    {
        Hashtable jsonData = (Hashtable)DDMiniJSON.JsonDecode(data);

        // goods effect percentage
        m_goodsEffectPercentage = int.Parse(jsonData["GoodsEffectPercentage"].ToString());

        // grade
        {
            // Each row must be an object with both keys. Row order here defines the grade indexes
            // used by GetGradeInfo and GetGradeByHeroLevel.
            ArrayList arrTable = (ArrayList)jsonData["Grade"];
            for (int i = 0; i < arrTable.Count; ++i)
            {
                Hashtable table = (Hashtable)arrTable[i];
                DDGradeInfo gradeInfo = new DDGradeInfo();
                // Replace strips thousands separators, so "1,000" parses as 1000; fields parsed
                // without it throw FormatException on a comma.
                gradeInfo.NeededHeroLevel = int.Parse(table["NeededHeroLevel"].ToString().Replace(",", string.Empty));
                gradeInfo.BoosterRate = int.Parse(table["BoosterRate"].ToString().Replace(",", string.Empty));

                m_gradeInfoList.Add(gradeInfo);
            }
        }

        // Hero
        {
            Hashtable table = (Hashtable)jsonData["Hero"];
            m_heroInfo.BasePrice = int.Parse(table["BasePrice"].ToString().Replace(",", string.Empty));
            // Filled from the JSON key BaseEarningPerTap.
            m_heroInfo.BaseEarning = int.Parse(table["BaseEarningPerTap"].ToString().Replace(",", string.Empty));
            // Read without comma stripping; HeroRecursiveSumLevelUpPrice divides by 100000 when
            // applying it.
            m_heroInfo.AdditionalPriceUpRatePerLevel = int.Parse(table["AdditionalPriceUpRatePerLevel"].ToString());
        }

        // Supporter
        {
            ArrayList arrTable = (ArrayList)jsonData["Supporter"];
            for (int i = 0; i < arrTable.Count; ++i)
            {
                Hashtable table = (Hashtable)arrTable[i];
                DDSupporterInfo supporterInfo = new DDSupporterInfo();
                supporterInfo.BasePrice = BigInteger.Parse(table["BasePrice"].ToString().Replace(",", string.Empty));
                // InvariantCulture makes '.' the decimal separator whatever the device locale, so
                // "0.5" parses the same everywhere.
                supporterInfo.AdditionalPriceUpRatePerLevel = float.Parse(table["AdditionalPriceUpRatePerLevel"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                supporterInfo.BaseEarning = BigInteger.Parse(table["BaseEarningPerSec"].ToString().Replace(",", string.Empty));
                supporterInfo.AdditionalEarningRatePerLevel = int.Parse(table["AdditionalEarningRatePerLevel"].ToString().Replace(",", string.Empty));

                m_supporterInfoList.Add(supporterInfo);
            }
        }

        // Gear
        {
            ArrayList arrTable = (ArrayList)jsonData["Gear"];
            for (int i = 0; i < arrTable.Count; ++i)
            {
                Hashtable table = (Hashtable)arrTable[i];
                DDGearInfo gearInfo = new DDGearInfo();
                gearInfo.BasePrice = BigInteger.Parse(table["BasePrice"].ToString().Replace(",", string.Empty));
                gearInfo.EffectRate = int.Parse(table["EffectRate"].ToString());
                m_gearInfoList.Add(gearInfo);
            }
        }

        // Costume
        {
            ArrayList arrTable = (ArrayList)jsonData["Costume"];
            for (int i = 0; i < arrTable.Count; ++i)
            {
                Hashtable table = (Hashtable)arrTable[i];
                DDCostumeInfo costumeInfo = new DDCostumeInfo();
                costumeInfo.BasePrice = BigInteger.Parse(table["BasePrice"].ToString().Replace(",", string.Empty));
                costumeInfo.EffectRate = int.Parse(table["EffectRate"].ToString());
                costumeInfo.AutoTapIntervalTimeReduceRate = float.Parse(table["AutoTapIntervalTimeReduceRate"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                m_costumeInfoList.Add(costumeInfo);
            }
        }

        // Pet
        {
            ArrayList arrTable = (ArrayList)jsonData["Pet"];
            for (int i = 0; i < arrTable.Count; ++i)
            {
                Hashtable table = (Hashtable)arrTable[i];
                DDPetInfo petInfo = new DDPetInfo();
                petInfo.BasePrice = BigInteger.Parse(table["BasePrice"].ToString().Replace(",", string.Empty));
                petInfo.BaseEarningPerSec = BigInteger.Parse(table["BaseEarningPerSec"].ToString().Replace(",", string.Empty));

                m_petInfoList.Add(petInfo);
            }
        }

        // Media
        {
            ArrayList arrTable = (ArrayList)jsonData["Media"];
            for (int i = 0; i < arrTable.Count; ++i)
            {
                Hashtable table = (Hashtable)arrTable[i];
                DDMediaInfo mediaInfo = new DDMediaInfo();
                mediaInfo.BasePrice = BigInteger.Parse(table["BasePrice"].ToString().Replace(",", string.Empty));
                mediaInfo.EffectRate = int.Parse(table["EffectRate"].ToString());
                m_mediaInfoList.Add(mediaInfo);
            }
        }

        // Cyber Cafe
        {
            ArrayList arrTable = (ArrayList)jsonData["CyberCafe"];
            for (int i = 0; i < arrTable.Count; ++i)
            {
                Hashtable table = (Hashtable)arrTable[i];
                DDCyberCafeInfo cafeInfo = new DDCyberCafeInfo();
                cafeInfo.BasePrice = BigInteger.Parse(table["BasePrice"].ToString().Replace(",", string.Empty));
                cafeInfo.BaseEarningPerSec = BigInteger.Parse(table["BaseEarningPerSec"].ToString().Replace(",", string.Empty));

                m_cyberCafeInfoList.Add(cafeInfo);
            }
        }

        // Company
        {
            ArrayList arrTable = (ArrayList)jsonData["Company"];
            for (int i = 0; i < arrTable.Count; ++i)
            {
                Hashtable table = (Hashtable)arrTable[i];
                DDCompanyInfo companyInfo = new DDCompanyInfo();
                companyInfo.BasePrice = BigInteger.Parse(table["BasePrice"].ToString().Replace(",", string.Empty));
                companyInfo.BaseEarningPerSec = BigInteger.Parse(table["BaseEarningPerSec"].ToString().Replace(",", string.Empty));

                m_companyInfoList.Add(companyInfo);
            }
        }

        // Attendance Reward
        {
            ArrayList arrTable = (ArrayList)jsonData["AttendanceReward"];
            for (int i = 0; i < arrTable.Count; ++i)
            {
                Hashtable table = (Hashtable)arrTable[i];
                DDAttendanceRewardInfo rewardInfo = new DDAttendanceRewardInfo();
                // The string must match a CurrencyTypes member name exactly, since this call is
                // case-sensitive, or Enum.Parse throws ArgumentException; a numeric string is also
                // accepted.
                rewardInfo.m_rewardType = (CurrencyTypes)System.Enum.Parse(typeof(CurrencyTypes), table["RewardType"].ToString());
                rewardInfo.m_value = int.Parse(table["Value"].ToString().Replace(",", string.Empty));
                m_attendanceRewardInfoList.Add(rewardInfo);
            }
        }
		
		// Booster
        {
            ArrayList arrTable = (ArrayList)jsonData["Booster"];
            for (int i = 0; i < arrTable.Count; ++i)
            {
                Hashtable table = (Hashtable)arrTable[i];
                DDBoosterInfo boosterInfo = new DDBoosterInfo();
                boosterInfo.Price = int.Parse(table["Price"].ToString().Replace(",", string.Empty));
                boosterInfo.EffectValue= int.Parse(table["EffectValue"].ToString());
                boosterInfo.Time= float.Parse(table["Time"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                m_boosterInfoList.Add(boosterInfo);
            }
        }
    }

    public static int GetHeroEarningPerTap(int level)
    {
        // In test mode the base comes from a string on DDGameManager that is parsed on every call.
        // Otherwise level is simply added to the loaded base, so base 5 at level 3 earns 8.
        if (DDGameManager.Instance.m_useInitialValueForTest) 
            return level + (int.Parse(DDGameManager.Instance.m_initialHeroEarningPerTapForTest)); 

        return level + m_heroInfo.BaseEarning;
    }

    /// <summary>
    /// Returns the triangular number of value: 4 gives 4+3+2+1 = 10, while 0 and 1 give 1. The
    /// recursion depth equals value.
    /// </summary>
    public static ulong HeroRecursiveSumEarningPerTap(ulong value)
    {
        if (value <= 1)
        {
            return 1;
        }
        return value + HeroRecursiveSumEarningPerTap(value - 1);
    }

    public static BigInteger GetHeroLevelUpPrice(int level)
    {
        // Writes the test price into the shared m_heroInfo, so the loaded BasePrice stays replaced
        // for later calls too.
        if (DDGameManager.Instance.m_useInitialValueForTest)
            m_heroInfo.BasePrice = (int)DDGameManager.Instance.m_initialHeroBasePriceForTest;

        return HeroRecursiveSumLevelUpPrice(level, m_heroInfo.BasePrice);
    }

    /// <summary>
    /// level must be zero or more, because the recursion stops only at 0. The rate is applied in
    /// units of 1/100000: rate 5000, BasePrice 1000 and level 2 give 1050, then 1102, because
    /// BigInteger division drops 52.5 to 52.
    /// </summary>
    private static BigInteger HeroRecursiveSumLevelUpPrice(int level, BigInteger value)
    {
        if (level == 0)
        {
            return value;
        }

        return HeroRecursiveSumLevelUpPrice(level - 1, value + ((value * m_heroInfo.AdditionalPriceUpRatePerLevel) / 100000));   
    }

    /// <summary>
    /// The index is unchecked and throws ArgumentOutOfRangeException outside 0 to
    /// GetGradeCount()-1.
    /// </summary>
    public static DDGradeInfo GetGradeInfo(int idx)
    {
        return m_gradeInfoList[idx];
    }

    public static int GetGradeCount()
    {
        return m_gradeInfoList.Count;
    }

    /// <summary>
    /// Scans from the last grade down and returns the first whose NeededHeroLevel is reached; that
    /// is the highest grade only if the thresholds ascend. Thresholds 0, 10 and 25 with hero level
    /// 12 give 1. Below every threshold, or with no grades, it returns 0.
    /// </summary>
    public static int GetGradeByHeroLevel(int heroLevel)
    {
        for (int i = m_gradeInfoList.Count - 1; i >= 0; --i)
        {
            if (heroLevel >= m_gradeInfoList[i].NeededHeroLevel)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// Unlike most getters below, this one and GetBoosterInfo do not check bounds, so an enum value
    /// past the end of the list throws instead of returning null.
    /// </summary>
    public static DDSupporterInfo GetSupporterInfo(SupporterTypes supporterType)
    {
        return m_supporterInfoList[(int)supporterType];
    }

    public static DDGearInfo GetGearInfo(GearTypes gearType)
    {
        // An enum value beyond the loaded rows yields null, which callers must handle.
        if(m_gearInfoList.Count > (int)gearType)
            return m_gearInfoList[(int)gearType];

        return null;
    }
    public static DDCostumeInfo GetCostumeInfo(CostumeTypes costumeType)
    {
        if (m_costumeInfoList.Count > (int)costumeType)
            return m_costumeInfoList[(int)costumeType];

        return null;
    }

    public static DDPetInfo GetPetInfo(PetTypes petType)
    {
        if (m_petInfoList.Count > (int)petType)
            return m_petInfoList[(int)petType];

        return null;
    }

    public static DDMediaInfo GetMediaInfo(MediaTypes mediaType)
    {
        if (m_mediaInfoList.Count > (int)mediaType)
            return m_mediaInfoList[(int)mediaType];

        return null;
    }

    public static DDCyberCafeInfo GetCyberCafeInfo(CyberCafeTypes cafeType)
    {
        if (m_cyberCafeInfoList.Count > (int)cafeType)
            return m_cyberCafeInfoList[(int)cafeType];

        return null;
    }

    public static DDLeagueInfo GetLeagueInfo(LeagueTypes leagueType)
    {
        if (m_leagueInfoList.Count > (int)leagueType)
            return m_leagueInfoList[(int)leagueType];

        return null;
    }

    public static DDCompanyInfo GetCompanyInfo(CompanyTypes companyType)
    {
        if (m_companyInfoList.Count > (int)companyType)
            return m_companyInfoList[(int)companyType];

        return null;
    }

    /// <summary>
    /// Cycles through the rewards: 7 rewards and a total of 9 give index 2. An empty list throws
    /// DivideByZeroException, and C# % keeps the sign of a negative total.
    /// </summary>
    public static int GetAtteandanceRewardIdx(int totalAttendanceCount)
    {
        return totalAttendanceCount % m_attendanceRewardInfoList.Count;
    }

    public static DDAttendanceRewardInfo GetAttendanceRewardInfo(int rewardIdx)
    {
        // Indexes at or past Count return null.
        if (rewardIdx < m_attendanceRewardInfoList.Count)
            return m_attendanceRewardInfoList[rewardIdx];

        return null;
    }

    public static DDBoosterInfo GetBoosterInfo(BoosterTypes boosterType)
    {
        return m_boosterInfoList[(int)boosterType];
    }
}

public class DDWeaponInfo
{
    public long BasePrice { get; set; }
    public long BaseIncreasePrice { get; set; }
    public float PriceIncreaseSaltValue { get; set; }
    public long BaseEarning { get; set; }
    public float EarningSaltValue { get; set; }
    /// <summary>
    /// Quadratic in level, computed in float and then truncated: level 3 with EarningSaltValue 0.5
    /// gives (long)4.5 = 4, plus BaseEarning.
    /// </summary>
    public long GetEarning(int level)
    {
        return (long)((level * level * EarningSaltValue)) + BaseEarning;
    }

    /// <summary>
    /// Any negative level returns 0 instead of recursing.
    /// </summary>
    public long GetLevelUpPrice(int targetLevel)
    {
        if (targetLevel > -1)
        {
            return RecursiveSumLevelUpPrice(targetLevel, BasePrice);
        }

        return 0;
    }

    private long RecursiveSumLevelUpPrice(int level, long value)
    {
        if (level == 0)
        {
            return value;
        }
        // Each step multiplies value by 2 + level*PriceIncreaseSaltValue, starting from the
        // highest level. BasePrice 10, salt 0.5 and target 2 give 10*3 = 30, then 30*2.5 = 75. The
        // sum is a float, so large prices are rounded to float precision before the cast to long.
        return RecursiveSumLevelUpPrice(level - 1, (long)(value + ((level * PriceIncreaseSaltValue) + 1) * value));
    }
}
