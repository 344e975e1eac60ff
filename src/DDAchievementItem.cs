/*
 * Shows one achievement row. The panel gives it an achievement type by index, and RefreshAll fills
 * in the title and medal icons. Refresh, which Update also runs every frame, switches the row
 * between the completed, claimable and in-progress states. Clicking the reward button claims
 * through DDPlayerData, refreshes the main scene and the achievement panel, shows a gem dialog and
 * updates the main panel's notice mark.
 */
using UnityEngine;
using UnityEngine.UI;
using Data;

public class DDAchievementItem : DDScrollItem
{
    [SerializeField]
    private Text m_titleText = null;
    [SerializeField]
    private Text m_descText = null;

    [SerializeField]
    private Button m_rewardButton = null;

    [SerializeField]
    private Text m_rewardText = null;
    [SerializeField]
    private Text m_targetValueText = null;
    [SerializeField]
    private DDGauge m_gauge = null;

    private AchievementTypes m_achievementType;
    private DDAchievementInfo m_info = null;

    [SerializeField]
    private Image m_icon = null;

    [SerializeField]
    private Image[] m_medalIconList = null;
    [SerializeField]
    private Sprite m_medalRewardedSprite = null;
    [SerializeField]
    private Sprite m_medalNotRewardedSprite = null;

    [SerializeField]
    private AudioClip m_successFx = null;

	/// <summary>
	/// Only Refresh runs per frame, so the button and progress follow the achieved value live; the
	/// title and medals change only through RefreshAll.
	/// </summary>
	private void Update()
    {
        Refresh();
    }

    public override void SetInfo(int idx)
    {
        // The row index is used directly as the enum value, so rows follow the enum's order.
        m_achievementType = (AchievementTypes)idx;
        m_info = DDAchievementDataManager.GetAchievmentInfo(m_achievementType);
    }

    public void OnRewardButtonClicked()
    {
        // The returned amount is the gem count shown in the dialog below.
        int reward = DDPlayerData.RewardAchievement(m_achievementType);
        DDMainScene.Instance.RefreshAllUI();
        DDAchievementPanel.Instance.RefreshAll();
        DDDialogManager.Instance.GetValueDialog().Open(CurrencyTypes.Gem, reward + " " + DDLocalizationManager.GetText("Common.CountUnit"), true, DDLocalizationManager.GetText("DialogPanel.AchievementRewarded"), DDLocalizationManager.GetText("Common.OK"), null);

        DDSoundManager.Instance.PlayFx(m_successFx);

        // The main panel's mark is decided by the argument-free overload, unlike the per-type
        // check in Refresh.
        if (DDPlayerData.IsAchievementRewardable() == true)
        {
            DDMainPanel.Instance.ShowAchievementNoticeMark(true);
        }
        else
        {
            DDMainPanel.Instance.ShowAchievementNoticeMark(false);
        }
    }

    public override void RefreshAll()
    {
        double goalValue = 0.0;

        // Once every level is claimed there is no next level to index, so the last level's goal is
        // shown; otherwise the goal of the next unclaimed level is used.
        if (DDPlayerData.IsAllRewardedAchievement(m_achievementType) == true)
        {
            goalValue = DDAchievementDataManager.GetAchievmentInfo(m_achievementType).LevelInfoList[DDAchievementDataManager.GetAchievmentInfo(m_achievementType).LevelInfoList.Count - 1].GoalValue;
        }
        else
        {
            goalValue = DDAchievementDataManager.GetAchievmentInfo(m_achievementType).LevelInfoList[DDPlayerData.NextAchievementRewardLevel(m_achievementType)].GoalValue;
        }

        m_titleText.text = string.Format(DDLocalizationManager.GetText("Achievement." + m_achievementType.ToString() + ".Desc"), goalValue);

        // Medals below the next reward level count as rewarded: with next level 2, medals 0 and 1
        // get the rewarded sprite and the rest get the other one.
        for (int i = 0; i < m_medalIconList.Length; ++i)
        {
            if (i < DDPlayerData.NextAchievementRewardLevel(m_achievementType))
            {
                m_medalIconList[i].sprite = m_medalRewardedSprite;
            }
            else
            {
                m_medalIconList[i].sprite = m_medalNotRewardedSprite;
            }
        }

        Refresh();
    }

    public override void Refresh()
    {
        if (DDPlayerData.IsAllRewardedAchievement(m_achievementType) == true)
        {
            m_rewardButton.interactable = false;
            m_rewardText.text = DDLocalizationManager.GetText("Common.Completed");
            m_targetValueText.text = string.Empty;
        }
        else if (DDPlayerData.IsAchievementRewardable(m_achievementType) == true)
        {
            // Claimable: the button is enabled with a literal label, and the progress text is
            // cleared.
            m_rewardButton.interactable = true;
            m_rewardText.text = "보상 받기";
            m_targetValueText.text = string.Empty;
        }
        else
        {
            // In progress: shows current / goal for the next level and fills the gauge with the
            // current value against that goal.
            m_rewardButton.interactable = false;
            m_rewardText.text = string.Empty;
            m_targetValueText.text = DDPlayerData.CurrentAchievedValue(m_achievementType).ToString() + " / " + DDAchievementDataManager.GetAchievmentInfo(m_achievementType).LevelInfoList[DDPlayerData.NextAchievementRewardLevel(m_achievementType)].GoalValue.ToString();
            m_gauge.RefreshGauge(DDAchievementDataManager.GetAchievmentInfo(m_achievementType).LevelInfoList[DDPlayerData.NextAchievementRewardLevel(m_achievementType)].GoalValue, DDPlayerData.CurrentAchievedValue(m_achievementType));
        }
    }
}
