/*
 * Lists cyber cafes and collects their earnings. Start creates one DDMyCollectionScrollItem row
 * per cafe type. Open redraws everything and starts a loop that rewrites only the title with the
 * total pending earnings every m_intervalRefreshTime seconds. The receive-all button moves that
 * total into the player's money and resets it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DDCyberCafePanel : DDPopUpPanel
{
    public static DDCyberCafePanel Instance;

    [SerializeField] private Object m_scrollItemPrefab;
    [SerializeField] private Transform m_contentTransform;

    [SerializeField] private Text m_titleText;

    [SerializeField] private float m_intervalRefreshTime = 1f;

    [SerializeField] private AudioClip m_successFx;

    // ===============================================
    // Unity Methods
    // ===============================================
    protected new void Awake()
    {
        base.Awake();
        Instance = this;
    }

    void Start()
    {
        // One row per cafe type; the row count must match the cafe data.
        for (int i = 0; i < (int)CyberCafeTypes.Count; ++i)
        {
            GameObject scrollItem = Instantiate(m_scrollItemPrefab) as GameObject;
            scrollItem.transform.SetParent(m_contentTransform);
            scrollItem.transform.localScale = Vector3.one;
            // SetParent keeps the world transform by default, so local scale and position are
            // reset after reparenting.
            scrollItem.transform.localPosition = Vector3.zero;

            DDMyCollectionScrollItem script = scrollItem.GetComponent<DDMyCollectionScrollItem>();
            script.SetInfo(i);
            script.RefreshAll();
        }
    }

    // ===============================================
    // Public Methods
    // ===============================================
    public override void Open()
    {
        base.Open();
        RefreshAll();

        // Stopping running coroutines first keeps repeated opens from running several refresh
        // loops at once.
        StopAllCoroutines();
        StartCoroutine(CoIntervalRefresh(m_intervalRefreshTime));
    }

    public override void RefreshAll()
    {
        m_titleText.text = string.Format(DDLocalizationManager.GetText("CyberCafePanel.Desc"), DDUtil.GetKoreanAmountString(DDPlayerData.GetAllCyberCafeEarning()));

        var scrollItems = GetComponentsInChildren<DDScrollItem>();

        foreach (DDScrollItem scrollItem in scrollItems)
        {
            scrollItem.RefreshAll();
        }
    }

    /// <summary>
    /// Never exits on its own; the next Open ends it through StopAllCoroutines. Only the title is
    /// rewritten here, not the rows.
    /// </summary>
    IEnumerator CoIntervalRefresh(float intervalTime)
    {
        while (true)
        {
            yield return new WaitForSeconds(intervalTime);
            m_titleText.text = string.Format(DDLocalizationManager.GetText("CyberCafePanel.Desc"), DDUtil.GetKoreanAmountString(DDPlayerData.GetAllCyberCafeEarning()));
        }
    }

    public void OnReceiveAllButtonClicked()
    {
        // Earnings are read before being reset; in the other order nothing would be added.
        DDPlayerData.AddMoney(DDPlayerData.GetAllCyberCafeEarning());
        DDPlayerData.ResetAllCyberCafeEarning();
        DDPlayerData.SaveToPrefs();

        DDMainScene.Instance.RefreshAll();
        DDSoundManager.Instance.PlayFx(m_successFx);
    }
}
