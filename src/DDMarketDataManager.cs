/*
 * Loads rating and install URLs for every market and sales country from one JSON object, and
 * serves them by a DDMarketKey of market and country. LoadData clears both tables, then reads
 * "RatingURL" and "InstallURL". Each of these holds one table per market name, with one URL per
 * country name. With 2 markets and 3 countries, each dictionary gets 6 entries. The getters return
 * an empty string for any pair that was not loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DDMarketDataManager {
    public static Dictionary<DDMarketKey, string> m_ratingUrlDict = new Dictionary<DDMarketKey, string>();
    public static Dictionary<DDMarketKey, string> m_installUrlDict = new Dictionary<DDMarketKey, string>();

    public static void LoadDataFile(string dataFilePath) {
        TextAsset dataText = (TextAsset)Resources.Load(dataFilePath);
        LoadData(dataText.text);
    }

    public static void LoadData(string data) {
        m_ratingUrlDict.Clear();
        m_installUrlDict.Clear();

        Hashtable root = (Hashtable)DDMiniJSON.JsonDecode(data);
        Hashtable ratingHash = (Hashtable)root["RatingURL"];

        // Each index is cast to the enum, so markets and countries are visited by int values 0 up
        // to their name counts minus 1.
        for (int marketCt = 0; marketCt < System.Enum.GetNames(typeof(MarketTypes)).Length; marketCt++) {
            for (int countryCt = 0; countryCt < System.Enum.GetNames(typeof(SalesCountryTypes)).Length; countryCt++) {
                // A missing market or country entry makes this lookup dereference null and throw,
                // which ends the load with the install table left empty.
                string ratingUrl = ((Hashtable)ratingHash[((MarketTypes)marketCt).ToString()])[((SalesCountryTypes)countryCt).ToString()].ToString();

                DDMarketKey marketKey = new DDMarketKey((MarketTypes)marketCt, (SalesCountryTypes)countryCt);
                // A key already present keeps its first URL instead of throwing from Add.
                if (m_ratingUrlDict.ContainsKey(marketKey) == true) {
                    continue;
                }

                m_ratingUrlDict.Add(marketKey, ratingUrl);
            }
        }

        Hashtable installHash = (Hashtable)root["InstallURL"];

        for (int marketCt = 0; marketCt < System.Enum.GetNames(typeof(MarketTypes)).Length; marketCt++) {
            for (int countryCt = 0; countryCt < System.Enum.GetNames(typeof(SalesCountryTypes)).Length; countryCt++) {
                // Same lookup shape as the rating table; every market and country must be present
                // here too.
                string installUrl = ((Hashtable)installHash[((MarketTypes)marketCt).ToString()])[((SalesCountryTypes)countryCt).ToString()].ToString();

                DDMarketKey marketKey = new DDMarketKey((MarketTypes)marketCt, (SalesCountryTypes)countryCt);
                if (m_installUrlDict.ContainsKey(marketKey) == true) {
                    continue;
                }

                m_installUrlDict.Add(marketKey, installUrl);
            }
        }
    }

    public static string GetRatingUrl(MarketTypes marketType, SalesCountryTypes countryType) {
        DDMarketKey marketKey = new DDMarketKey(marketType, countryType);

        if (m_ratingUrlDict.ContainsKey(marketKey) == false) {
            return string.Empty;
        }

        return m_ratingUrlDict[marketKey];
    }

    public static string GetInstallUrl(MarketTypes marketType, SalesCountryTypes countryType) {
        DDMarketKey marketKey = new DDMarketKey(marketType, countryType);

        if (m_installUrlDict.ContainsKey(marketKey) == false) {
            return string.Empty;
        }

        return m_installUrlDict[marketKey];
    }
}
