/*
 * Key pairing a market type with a sales country. Equals and GetHashCode both use the pair, so
 * equal pairs find the same entry in hashed collections.
 */
using UnityEngine;

[System.Serializable]
public class DDMarketKey
{
    private MarketTypes m_marketType;
    private SalesCountryTypes m_countryType;

    public DDMarketKey(MarketTypes marketType, SalesCountryTypes countryType)
    {
        m_marketType = marketType;
        m_countryType = countryType;
    }

    public MarketTypes MarketType
    {
        get { return m_marketType; }
    }

    public SalesCountryTypes CountryType
    {
        get { return m_countryType; }
    }

    public override bool Equals(object otherObj)
    {
        DDMarketKey realOtherObj = otherObj as DDMarketKey;

        // A null argument, or one that is not a DDMarketKey, compares unequal.
        if (realOtherObj == null)
            return false;
        else
            return (m_marketType == realOtherObj.m_marketType) && (m_countryType == realOtherObj.m_countryType);
    }

    public override int GetHashCode()
    {
        // XOR of the two enum hashes; pairs that collide are still told apart by Equals.
        return m_marketType.GetHashCode() ^ m_countryType.GetHashCode();
    }
}
