/*
 * Per-level formulas for rage, scroll and strength upgrades. Durations and bonus rates grow
 * linearly with level, while level-up prices use the same compounding recursion as DDWeaponInfo
 * and return 0 for negative levels.
 */
using UnityEngine;

public class DDRageInfo
{
    public long BasePrice { get; set; }
    public long BaseIncreasePrice { get; set; }
    public float PriceIncreaseSaltValue { get; set; }
    public float BaseTime { get; set; }
    public float AdditionalTimePerLevel { get; set; }

    /// <summary>
    /// BaseTime 10, AdditionalTimePerLevel 0.5 and level 4 give 12.
    /// </summary>
    public float GetRageTime(int level)
    {
        return BaseTime + level * AdditionalTimePerLevel;
    }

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
        // Each step multiplies value by 2 + level*PriceIncreaseSaltValue in float and truncates to
        // long. The recursion ends only at level 0, which the guard in GetLevelUpPrice ensures for
        // non-negative input.
        return RecursiveSumLevelUpPrice(level - 1, (long)(value + ((level * PriceIncreaseSaltValue) + 1) * value));
    }
}

public class DDScrollInfo
{
    public long BasePrice { get; set; }
    public long BaseIncreasePrice { get; set; }
    public float PriceIncreaseSaltValue { get; set; }
    public float BaseTime { get; set; }
    public float AdditionalTimePerLevel { get; set; }
    public float BaseAdditionalAttackPowerRate { get; set; }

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
        // Same compounding as the rage price: BasePrice 10, salt 0.5 and target 2 give 30, then
        // 75.
        return RecursiveSumLevelUpPrice(level - 1, (long)(value + ((level * PriceIncreaseSaltValue) + 1) * value));
    }

    public float GetScrollTime(int level)
    {
        return BaseTime + level * AdditionalTimePerLevel;
    }

    /// <summary>
    /// The level argument has no effect; every level gets BaseAdditionalAttackPowerRate.
    /// </summary>
    public float GetAdditionalAttackPowerRate(int level)
    {
        return BaseAdditionalAttackPowerRate;
    }
}
public class DDStrengthInfo
{
    public long BasePrice { get; set; }
    public long BaseIncreasePrice { get; set; }
    public float PriceIncreaseSaltValue { get; set; }
    public float BaseBonusRate { get; set; }
    public float AdditionalBonusRatePerLevel { get; set; }

    /// <summary>
    /// BaseBonusRate 0.1, AdditionalBonusRatePerLevel 0.02 and level 5 give about 0.2, as a float.
    /// </summary>
    public float GetBonusRate(int level)
    {
        return BaseBonusRate + level * AdditionalBonusRatePerLevel;
    }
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
        // Same truncating float recursion; with salt 0 each step just doubles value, so target 3
        // gives BasePrice times 8.
        return RecursiveSumLevelUpPrice(level - 1, (long)(value + ((level * PriceIncreaseSaltValue) + 1) * value));
    }
}

public class DDCamp
{

}
public class DDCurrency
{

}
