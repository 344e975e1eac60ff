/*
 * Pop-up for company holdings. Start builds scroll items for company ids from 10 up. Open
 * refreshes everything and restarts a loop that rewrites only the title each interval. Sell all
 * turns the whole holding into money.
 */
using UnityEngine;
using System.Collections;

public class DDCompanyPanel : DDPopUpPanel
{
    public static DDCompanyPanel Instance = null;

    [SerializeField]
    private Object m_scrollItemPrefab = null;
    [SerializeField]
    private Transform m_contentTransform = null;

    [SerializeField]
    private UnityEngine.UI.Text m_titleText = null;

    [SerializeField]
    private AudioClip m_successFx = null;

    [SerializeField]
    private float m_intervalRefreshTime = 1.0f;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    protected new void Start()
    {
        // Items are created for ids 10 to the last company, which SetInfo receives directly.
        for (int i = 10; i < (int)CompanyTypes.Count; ++i)
        {
            GameObject go = (GameObject)Instantiate(m_scrollItemPrefab);
            go.transform.SetParent(m_contentTransform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            DDCompanyScrollItem item = go.GetComponent<DDCompanyScrollItem>();
            item.SetInfo(i);
            item.RefreshAll();
        }
    }

    public override void Open()
    {
        base.Open();
        RefreshAll();

        // Stopping first keeps a reopened panel from running several refresh loops at once.
        StopAllCoroutines();
        StartCoroutine(CoIntervalRefresh(m_intervalRefreshTime));
    }

    public override void RefreshAll()
    {
        // The title shows the total bought price and the total current price, both as amount
        // strings from DDUtil.
        m_titleText.text = string.Format(DDLocalizationManager.GetText("CompanyPanel.Desc"),
                                         DDUtil.GetKoreanAmountString(DDPlayerData.AllCompanyBoughtPrice),
                                         DDUtil.GetKoreanAmountString(DDPlayerData.GetAllCompanyCurrentPrice()));

        // Item rows update only here, through their own RefreshAll; the interval loop leaves them
        // alone.
        DDScrollItem[] itemList = GetComponentsInChildren<DDScrollItem>();

        foreach (DDScrollItem item in itemList)
        {
            item.RefreshAll();
        }
    }

    private IEnumerator CoIntervalRefresh(float intervalTime)
    {
        // The loop never ends on its own; it runs until StopAllCoroutines is called or the panel's
        // GameObject is deactivated.
        while (true)
        {
            yield return new WaitForSeconds(intervalTime);
            m_titleText.text = string.Format(DDLocalizationManager.GetText("CompanyPanel.Desc"),
                                             DDUtil.GetKoreanAmountString(DDPlayerData.AllCompanyBoughtPrice),
                                             DDUtil.GetKoreanAmountString(DDPlayerData.GetAllCompanyCurrentPrice()));
        }
    }

    public void OnSellAllButtonClicked()
    {
        // The current total is credited before SellAllCompany runs; the state is then saved and
        // the main scene refreshed.
        DDPlayerData.AddMoney(DDPlayerData.GetAllCompanyCurrentPrice());
        DDPlayerData.SellAllCompany();
        DDPlayerData.SaveToPrefs();

        DDMainScene.Instance.RefreshAll();
        DDSoundManager.Instance.PlayFx(m_successFx);
    }
}
