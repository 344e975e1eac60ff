/*
 * Shows one company row in a shop list. SetInfo binds the row to a company index and its data.
 * RefreshAll lays out the texts and decides which of the buy or sell buttons exists. Refresh, run
 * every frame from Update, toggles only button interactivity and highlight frames from the
 * player's ownership and money. Buying deducts the base price and selling credits the company's
 * current price in DDPlayerData; both save and then refresh the whole main scene so every row
 * redraws. SetInfo must run before either refresh, since both read m_companyType and m_info.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDCompanyScrollItem : DDScrollItem
{
    /// <summary>
    /// Length in seconds of the countdown kept in m_remainEarningRefreshTime.
    /// </summary>
    [SerializeField] private float m_earningRefreshTime = 1f;

    private CompanyTypes m_companyType;
    private DDCompanyInfo m_info;

    [SerializeField] private Text m_titleText;
    [SerializeField] private Text m_orgPriceText;
    [SerializeField] private Text m_currentPriceText;
    [SerializeField] private Text m_lockedText;
    [SerializeField] private Image m_lockIcon;
    [SerializeField] private Image m_icon;
    [SerializeField] private Button m_buyButton;
    [SerializeField] private Button m_sellButton;

    [SerializeField] private Text m_buyButtonText;
    [SerializeField] private Text m_sellButtonText;

    [SerializeField] private AudioClip m_successFx;

    private float m_remainEarningRefreshTime;
    private string m_moneyUnit;

    // ===============================================
    // Unity Methods
    // ===============================================
    protected void Awake()
    {
        // The money unit is looked up once here and appended to the price strings this row builds;
        // the buy button label fetches it again on its own.
        m_moneyUnit = DDLocalizationManager.GetText("Common.MoneyUnit");
        m_sellButtonText.text = DDLocalizationManager.GetText("Common.Sell");
    }

    void Update()
    {
        // Counts down and wraps back to m_earningRefreshTime once it drops below zero; Refresh
        // below is called on every frame either way.
        m_remainEarningRefreshTime -= Time.deltaTime;
        if (m_remainEarningRefreshTime < 0f)
        {
            m_remainEarningRefreshTime = m_earningRefreshTime;
        }
        Refresh();
    }

    // ===============================================
    // Public Methods
    // ===============================================
    public override void SetInfo(int idx)
    {
        // idx serves both as the enum value and as the icon list index, so IconCompanyList must be
        // ordered like CompanyTypes.
        m_companyType = (CompanyTypes)idx;
        m_info = DDUpgradeDataManager.GetCompanyInfo(m_companyType);
        m_icon.sprite = DDIconManager.Instance.IconCompanyList[idx];
    }

    public override void RefreshAll()
    {
        m_titleText.text = DDLocalizationManager.GetText("Company." + m_companyType.ToString() + ".Name");
        // The bought price always shows the company's base price, fetched again from the data
        // manager rather than read from m_info.
        m_orgPriceText.text = DDLocalizationManager.GetText("CompanyPanel.BoughtPrice") + " : " + DDUtil.GetKoreanAmountString(DDUpgradeDataManager.GetCompanyInfo(m_companyType).BasePrice) + m_moneyUnit;

        // Owned rows hide the buy button and show sell. Rows not owned do the reverse, hide both
        // price texts and write the base price on the buy button.
        if (DDPlayerData.CompanyBoughtList[(int)m_companyType] == true)
        {
            m_lockIcon.enabled = false;
            m_lockedText.text = string.Empty;
            m_titleText.enabled = true;
            m_orgPriceText.enabled = true;
            m_currentPriceText.enabled = true;
            m_icon.enabled = true;

            m_buyButtonText.text = DDLocalizationManager.GetText("Common.Bought");
            m_buyButton.gameObject.SetActive(false);
            m_sellButton.gameObject.SetActive(true);
        }
        else
        {
            m_lockedText.text = string.Empty;
            m_titleText.enabled = true;
            m_orgPriceText.enabled = false;
            m_currentPriceText.enabled = false;
            m_lockIcon.enabled = false;
            m_icon.enabled = true;

            m_buyButtonText.text = DDUtil.GetKoreanAmountString(m_info.BasePrice) + DDLocalizationManager.GetText("Common.MoneyUnit");
            m_buyButton.gameObject.SetActive(true);
            m_sellButton.gameObject.SetActive(false);
        }

        Refresh();
    }

    /// <summary>
    /// Checks three states in order: owned, affordable, neither. For example, with TotalMoney 500
    /// and BasePrice 1000 the row lands in the last branch, with both buttons off and no frame
    /// highlighted. Only interactivity and frames change here; which button exists is set by
    /// RefreshAll.
    /// </summary>
    public override void Refresh()
    {
        if (DDPlayerData.CompanyBoughtList[(int)m_companyType] == true)
        {
            m_buyButton.interactable = false;
            m_sellButton.interactable = true;

            m_availableFrameImage.enabled = false;
            m_gotFrameImage.enabled = true;


            // The current price comes from the player's per-company list, so it can differ from
            // the base price shown as the bought price.
            m_currentPriceText.text = DDLocalizationManager.GetText("CompanyPanel.CurrentPrice") + " : " + DDUtil.GetKoreanAmountString(DDPlayerData.CompanyCurrentPriceList[(int)m_companyType]) + m_moneyUnit;
        }
        else if (DDPlayerData.TotalMoney >= m_info.BasePrice)
        {
            m_buyButton.interactable = true;
            m_sellButton.interactable = false;

            m_availableFrameImage.enabled = true;
            m_gotFrameImage.enabled = false;
        }
        else
        {
            m_buyButton.interactable = false;
            m_sellButton.interactable = false;

            m_availableFrameImage.enabled = false;
            m_gotFrameImage.enabled = false;
        }
    }

    public void OnBuyButtonClicked()
    {
        // Relies on Refresh having enabled the button only when TotalMoney covers BasePrice.
        // Saving after both changes persists the debit and the ownership together.
        DDPlayerData.ReduceMoney(m_info.BasePrice);
        DDPlayerData.BuyCompany(m_companyType);
        DDPlayerData.SaveToPrefs();

        // The scene-wide refresh lets RefreshAll swap this row's buttons and also updates other
        // rows whose affordability changed.
        DDMainScene.Instance.RefreshAll();
        DDSoundManager.Instance.PlayFx(m_successFx);
    }

    public void OnSellButtonClicked()
    {
        // A sale credits the company's current price, not the original base price.
        DDPlayerData.AddMoney(DDPlayerData.CompanyCurrentPriceList[(int)m_companyType]);
        DDPlayerData.SellCompany(m_companyType);
        DDPlayerData.SaveToPrefs();

        DDMainScene.Instance.RefreshAll();
        DDSoundManager.Instance.PlayFx(m_successFx);
    }
}
