/*
 * Builds a static list of achievement entries from JSON text and answers lookups by achievement
 * type. The text is passed in directly or read from a TextAsset under Resources. LoadDataFile only
 * reads the asset and hands its text to LoadData. LoadData decodes the text with DDMiniJSON and
 * parses each entry and its levels in file order. Until a load has run the list is empty, so
 * GetAchievmentInfo finds nothing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Data;

/// <summary>
/// Achievement table loaded from JSON: {"Achievement":[{"Type","CheckType","LevelInfo":[{"GoalValue",
/// "Reward"}]}]}, all values strings, entries in AchievementTypes order.
/// </summary>
public class DDAchievementDataManager
{
    /// <summary>
    /// Shared by all callers; only LoadData fills it, and GetAchievmentInfo searches it from the
    /// start.
    /// </summary>
    private static List<DDAchievementInfo> m_achievementInfoList = new List<DDAchievementInfo>();

    public static void LoadDataFile(string dataFilePath)
    {
        TextAsset asset = (TextAsset)Resources.Load(dataFilePath);
        LoadData(asset.text);
    }

    /// <summary>
    /// Replaces the table, so loading twice keeps one copy.
    /// </summary>
    public static void LoadData(string data)
    {
        m_achievementInfoList.Clear();

        Hashtable root = (Hashtable)DDMiniJSON.JsonDecode(data);
        ArrayList arrTable = (ArrayList)root["Achievement"];
        for (int i = 0; i < arrTable.Count; ++i)
        {
            Hashtable table = (Hashtable)arrTable[i];
            DDAchievementInfo info = new DDAchievementInfo();
            // Enum.Parse throws on a name that is not in the enum, which ends the load partway and
            // keeps the entries already added.
            info.Type = (AchievementTypes)System.Enum.Parse(typeof(AchievementTypes), table["Type"].ToString());
            info.CheckType = (AchievementCheckTypes)System.Enum.Parse(typeof(AchievementCheckTypes), table["CheckType"].ToString());

            ArrayList levelTable = (ArrayList)table["LevelInfo"];
            for (int j = 0; j < levelTable.Count; ++j)
            {
                Hashtable level = (Hashtable)levelTable[j];
                DDAchievementLevelInfo levelInfo = new DDAchievementLevelInfo();
                // Thousands separators are removed first, so "1,500,000" parses as 1500000. The
                // invariant culture keeps the dot as the decimal point on any device locale.
                levelInfo.GoalValue = double.Parse(level["GoalValue"].ToString().Replace(",", string.Empty), CultureInfo.InvariantCulture);
                // Reward gets the same comma removal but must fit in an int.
                levelInfo.Reward = int.Parse(level["Reward"].ToString().Replace(",", string.Empty));
                info.LevelInfoList.Add(levelInfo);
            }

            m_achievementInfoList.Add(info);
        }
    }

    /// <summary>
    /// Null when the type is not in the table.
    /// </summary>
    public static DDAchievementInfo GetAchievmentInfo(AchievementTypes achievementType)
    {
        // If a type appears twice, the first entry in file order is returned.
        return m_achievementInfoList.Find(info => info.Type == achievementType);
    }
}
