using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main screen's panel: money, gems, super gems, earnings, the booster buttons, the
/// achievement notice mark and the attendance button.
/// </summary>
public class DDMainPanel : DDPanel
{
    public static DDMainPanel Instance = null;

    [SerializeField]
    private Text m_moneyText;
    [SerializeField]
    private Text m_gemText;
    [SerializeField]
    private Text m_superGemText;
    [SerializeField]
    private Text m_earningPerTapText;
    [SerializeField]
    private Text m_earningPerSecText;
    // 부스터 버튼 글자 (BoosterTypes 순서): 남은 시간 또는 보석 가격
    [SerializeField]
    private Text[] m_boosterTextList;
    [SerializeField]
    private GameObject m_achievementNoticeMark;
    [SerializeField]
    private GameObject m_attendanceButton;
    [SerializeField]
    private AudioClip m_boosterFx;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    public override void RefreshAll()
    {
        string moneyUnit = DDLocalizationManager.GetText("Common.MoneyUnit");
        m_moneyText.text = DDUtil.GetKoreanAmountString(DDPlayerData.TotalMoney) + moneyUnit;
        m_gemText.text = DDPlayerData.Gem.ToString();
        m_superGemText.text = DDPlayerData.SuperGem.ToString();
        m_earningPerTapText.text = string.Format(DDLocalizationManager.GetText("Common.EarningMoneyPerTap"), DDUtil.GetKoreanAmountString(DDMainScene.Instance.EarningPerTap));
        m_earningPerSecText.text = string.Format(DDLocalizationManager.GetText("Common.EarningMoneyPerSec"), DDUtil.GetKoreanAmountString(DDMainScene.Instance.EarningPerSec));

        // A running booster shows its time left (mm:ss), an idle one its gem price.
        for (int i = 0; i < m_boosterTextList.Length; i++)
        {
            int remainTime = (int)System.Math.Ceiling(DDMainScene.Instance.RemainBoosterTimeList[i]);
            m_boosterTextList[i].text = remainTime > 0
                ? (remainTime / 60).ToString().PadLeft(2, '0') + ":" + (remainTime % 60).ToString().PadLeft(2, '0')
                : DDUpgradeDataManager.GetBoosterInfo((BoosterTypes)i).Price.ToString();
        }

        ShowAchievementNoticeMark(DDPlayerData.IsAchievementRewardable());
    }

    public void ShowAchievementNoticeMark(bool show)
    {
        m_achievementNoticeMark.SetActive(show);
    }

    public void ShowAttendanceButton(bool show)
    {
        m_attendanceButton.SetActive(show);
    }

    /// <summary>
    /// Starts the booster (a BoosterTypes value) for its gem price when the gems suffice.
    /// </summary>
    public void OnBoosterButtonClicked(int boosterIdx)
    {
        BoosterTypes boosterType = (BoosterTypes)boosterIdx;
        int price = DDUpgradeDataManager.GetBoosterInfo(boosterType).Price;
        if (DDPlayerData.Gem < price)
        {
            return;
        }

        DDPlayerData.ReduceGem(price);
        DDMainScene.Instance.StartBooster(boosterType);
        DDPlayerData.SaveToPrefs();
        DDMainScene.Instance.RefreshAllUI();

        DDSoundManager.Instance.PlayFx(m_boosterFx);
    }
}
