/*
 * Loads install URLs for other apps from JSON and serves them by app id, market and sales country.
 * LoadData clears the table, then reads each entry in the "Apps" array. For each entry it reads
 * the "Id", then the URL at app[marketName][countryName] for every market and country, and stores
 * these in one DDMarketKey dictionary per app. GetInstallUrl returns an empty string when the id
 * or the pair is missing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DDOtherAppsDataManager {

    public static Dictionary<string, Dictionary<DDMarketKey, string>> m_appDataDict = new Dictionary<string, Dictionary<DDMarketKey, string>>();

    public static void LoadDataFile(string dataFilePath) {
        TextAsset dataText = (TextAsset)Resources.Load(dataFilePath);
        LoadData(dataText.text);
    }

    public static void LoadData(string data) {
        m_appDataDict.Clear();

        Hashtable root = (Hashtable)DDMiniJSON.JsonDecode(data);
        ArrayList appList = (ArrayList)root["Apps"];
        for (int appCt = 0; appCt < appList.Count; appCt++) {
            Hashtable appHash = (Hashtable)appList[appCt];

            string appId = appHash["Id"].ToString();
            Dictionary<DDMarketKey, string> urlDict = new Dictionary<DDMarketKey, string>();

            for (int marketCt = 0; marketCt < System.Enum.GetNames(typeof(MarketTypes)).Length; marketCt++) {
                for (int countryCt = 0; countryCt < System.Enum.GetNames(typeof(SalesCountryTypes)).Length; countryCt++) {
                    // Every app must list every market and country; a missing one throws on a null
                    // lookup and stops the load, keeping only the apps stored before it.
                    string installUrl = ((Hashtable)appHash[((MarketTypes)marketCt).ToString()])[((SalesCountryTypes)countryCt).ToString()].ToString();

                    DDMarketKey marketKey = new DDMarketKey((MarketTypes)marketCt, (SalesCountryTypes)countryCt);
                    if (urlDict.ContainsKey(marketKey) == true) {
                        continue;
                    }

                    urlDict.Add(marketKey, installUrl);
                }
            }

            // The whole URL table is built before this check, so a repeated id keeps the first
            // app's URLs and drops the later table.
            if (m_appDataDict.ContainsKey(appId) == true) {
                continue;
            }

            m_appDataDict.Add(appId, urlDict);
        }
    }

    public static string GetInstallUrl(string appId, MarketTypes marketType, SalesCountryTypes countryType) {
        if (m_appDataDict.ContainsKey(appId) == false) {
            return string.Empty;
        }

        Dictionary<DDMarketKey, string> appDataDict = m_appDataDict[appId];
        DDMarketKey marketKey = new DDMarketKey(marketType, countryType);

        if (appDataDict.ContainsKey(marketKey) == false) {
            return string.Empty;
        }

        return appDataDict[marketKey];
    }
}
