/*
 * Asks the player to rate the app a limited number of times. Start reads how often the notice has
 * been shown. If that count is below m_noticeShowCount and no rating is recorded, it schedules
 * ShowNotice after m_minPlayTimeForNotice seconds, once per run.
 */
using UnityEngine;

public class DDRatingManager : MonoBehaviour {
    public static DDRatingManager Instance;

    private int m_totalNoticeShowedCount;
    [SerializeField]
    private int m_minPlayTimeForNotice = 10;
    [SerializeField]
    private int m_noticeShowCount = 3;

    void Awake() {
        Instance = this;
    }

    void Start() {
        m_totalNoticeShowedCount = PlayerPrefs.GetInt("TotalNoticeShowedCount", 0);

        if ((m_totalNoticeShowedCount < m_noticeShowCount) && (IsAleadyRating() == false)) {
            Invoke("ShowNotice", m_minPlayTimeForNotice);
        }
    }

    public void ShowNotice() {
        // The count is saved before the dialog opens, so with a limit of 3, a player who has seen
        // it twice sees it once more and then never again.
        m_totalNoticeShowedCount++;
        PlayerPrefs.SetInt("TotalNoticeShowedCount", m_totalNoticeShowedCount);

        var dialog = DDDialogManager.Instance.GetDialog();
        dialog.Open(string.Empty, DDLocalizationManager.GetText("Rating.Ask"),
            DDLocalizationManager.GetText("Rating.Yes"), () => {
                CompleteRating();
                Application.OpenURL(DDMarketDataManager.GetInstallUrl(DDGameManager.Instance.MarketType, DDGameManager.Instance.SalesCountryType));
                dialog.Close();
            },
            DDLocalizationManager.GetText("Rating.No"), null, true);
    }

    public bool IsAleadyRating() {
        // GetString returns an empty string for a missing key, which does not match "Y".
        if (PlayerPrefs.GetString("RatingCompleted").Equals("Y")) {
            return true;
        }

        return false;
    }

    public void CompleteRating() {
        PlayerPrefs.SetString("RatingCompleted", "Y");
    }
}
