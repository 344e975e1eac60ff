using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// One achievement of Data/achievement_data: its type, how it is checked and its levels in
    /// order.
    /// </summary>
    public class DDAchievementInfo
    {
        public AchievementTypes Type { get; set; }
        public AchievementCheckTypes CheckType { get; set; }
        public List<DDAchievementLevelInfo> LevelInfoList { get; private set; }

        public DDAchievementInfo()
        {
            LevelInfoList = new List<DDAchievementLevelInfo>();
        }
    }
}
