namespace Data
{
    /// <summary>
    /// One level of an achievement: the value to reach and the gems it rewards.
    /// </summary>
    public class DDAchievementLevelInfo
    {
        public double GoalValue { get; set; }
        public int Reward { get; set; }
    }
}
