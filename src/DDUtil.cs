using System.Numerics;
using System.Text;

/// <summary>
/// Small helpers shared by the UI.
/// </summary>
public static class DDUtil
{
    // 만, 억, 조, 경, 해, 자, 양, 구, 간, 정, 재, 극: one unit per 10^4.
    private static readonly string[] m_koreanUnits = { "", "만", "억", "조", "경", "해", "자", "양", "구", "간", "정", "재", "극" };

    /// <summary>
    /// Writes an amount in groups of four digits with Korean units, the largest first and zero
    /// groups left out: 123456789 gives "1억2345만6789", 100000000 gives "1억". Amounts past the
    /// last unit keep all their digits in the top group.
    /// </summary>
    public static string GetKoreanAmountString(BigInteger amount)
    {
        if (amount.IsZero)
            return "0";

        string sign = amount.Sign < 0 ? "-" : string.Empty;
        amount = BigInteger.Abs(amount);

        StringBuilder result = new StringBuilder();
        for (int unit = m_koreanUnits.Length - 1; unit >= 0; unit--)
        {
            BigInteger unitValue = BigInteger.Pow(10000, unit);
            BigInteger group = unit == m_koreanUnits.Length - 1 ? amount / unitValue : (amount / unitValue) % 10000;
            if (!group.IsZero)
                result.Append(group.ToString()).Append(m_koreanUnits[unit]);
        }

        return sign + result.ToString();
    }
}
