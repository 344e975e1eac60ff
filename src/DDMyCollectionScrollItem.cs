/*
 * Shows one cyber cafe tier as a list row, using the same owned, next-in-line and locked rules as
 * the other shop rows, based on CurrentCyberCafeLevel. An owned cafe shows its collected earnings,
 * read from DDPlayerData.CyberCafeEarningList by cafe index, along with a receive button instead
 * of the buy button. Buying takes money, records the tier, saves, refreshes the main scene and
 * opens the cafe get panel. Receiving moves the stored earnings into the money total. Update
 * refreshes the row every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDMyCollectionScrollItem : DDScrollItem {

    CyberCafeTypes m_cafeType;
    DDCyberCafeInfo m_info;

    [SerializeField]
    Text m_titleText;

    [SerializeField]
    Text m_orgPriceText;

    [SerializeField]
    Text m_earningText;

    [SerializeField]
    Text m_lockedText;

    [SerializeField]
    Image m_lockIcon;

    [SerializeField]
    Image m_icon;

    [SerializeField]
    Button m_buyButton;

    [SerializeField]
    Button m_receiveEarningButton;

    [SerializeField]
    Text m_buyButtonText;

    [SerializeField]
    Text m_receiveEarningButtonText;

    [SerializeField]
    AudioClip m_successFx;

    [SerializeField]
    float m_earningRefreshTime = 1f;

    float m_remainEarningRefreshTime;

    string m_moneyUnit;

    /// <summary>
    /// Caches the localized money unit once so RefreshAll does not look it up again for each price.
    /// </summary>
    protected void Awake() {
        m_moneyUnit = DDLocalizationManager.GetText("Common.MoneyUnit");
        m_receiveEarningButtonText.text = DDLocalizationManager.GetText("CyberCafePanel.ReceiveEarning");
    }

    void Update() {
        // This counts down by frame time and wraps back to the serialized interval. With 1 second
        // at 60 frames per second, it resets about every 60 frames.
        m_remainEarningRefreshTime -= Time.deltaTime;
        if (m_remainEarningRefreshTime < 0f) {
            m_remainEarningRefreshTime = m_earningRefreshTime;
        }

        Refresh();
    }

    /// <summary>
    /// The index is used both as the cafe type and as the position in the icon list, so the two
    /// orders have to match.
    /// </summary>
    public override void SetInfo(int idx) {
        m_cafeType = (CyberCafeTypes)idx;
        m_info = DDUpgradeDataManager.GetCyberCafeInfo(m_cafeType);

        m_icon.sprite = DDIconManager.Instance.IconCyberCafeList[idx];
    }

    public override void RefreshAll() {
        m_titleText.text = DDLocalizationManager.GetText("CyberCafe." + m_cafeType.ToString() + ".Name");
        m_orgPriceText.text = string.Concat(DDUtil.GetKoreanAmountString(DDUpgradeDataManager.GetCyberCafeInfo(m_cafeType).BasePrice), m_moneyUnit);

        // Owned rows hide the buy button and show the receive button. Next-in-line rows show the
        // price on the buy button and hide the earnings. Locked rows show only the lock icon and
        // the name of the cafe one tier below.
        if (DDPlayerData.CurrentCyberCafeLevel >= m_cafeType) {
            m_lockIcon.enabled = false;
            m_lockedText.text = string.Empty;
            m_titleText.enabled = true;
            m_orgPriceText.enabled = true;
            m_earningText.enabled = true;
            m_icon.enabled = true;
            m_buyButtonText.text = DDLocalizationManager.GetText("Common.Bought");
            m_buyButton.gameObject.SetActive(false);
            m_receiveEarningButton.gameObject.SetActive(true);
        } else if (m_cafeType == CyberCafeTypes.None || DDPlayerData.CurrentCyberCafeLevel == m_cafeType - 1) {
            m_lockedText.text = string.Empty;
            m_titleText.enabled = true;
            m_orgPriceText.enabled = false;
            m_earningText.enabled = false;
            m_lockIcon.enabled = false;
            m_icon.enabled = true;
            m_buyButtonText.text = DDUtil.GetKoreanAmountString(m_info.BasePrice) + DDLocalizationManager.GetText("Common.MoneyUnit");
            m_buyButton.gameObject.SetActive(true);
            m_receiveEarningButton.gameObject.SetActive(false);
        } else {
            m_lockedText.text = string.Empty;
            m_lockedText.text = string.Format(DDLocalizationManager.GetText("Common.PrevItemNeeded"),
                                DDLocalizationManager.GetText("CyberCafe." + (m_cafeType - 1).ToString() + ".Name"));
            m_titleText.enabled = false;
            m_orgPriceText.enabled = false;
            m_earningText.enabled = false;
            m_lockIcon.enabled = true;
            m_icon.enabled = false;            
            m_buyButtonText.text = string.Empty;
            m_buyButton.gameObject.SetActive(false);
            m_receiveEarningButton.gameObject.SetActive(false);
        }

        Refresh();
    }

    public override void Refresh() {
        // Owned cafes keep the receive button interactable even when the stored earnings are zero.
        // The earnings label is rebuilt on every call, so it follows the list as it grows.
        if (DDPlayerData.CurrentCyberCafeLevel >= m_cafeType) {
            m_buyButton.interactable = false;
            m_receiveEarningButton.interactable = true;
            m_availableFrameImage.enabled = false;
            m_gotFrameImage.enabled = true;

            m_earningText.text = 
                string.Format( DDLocalizationManager.GetText("Common.EarningMoneyUnit"), DDUtil.GetKoreanAmountString(DDPlayerData.CyberCafeEarningList[(int)m_cafeType]));
            
        } else if (m_cafeType == CyberCafeTypes.None || DDPlayerData.CurrentCyberCafeLevel == m_cafeType - 1) {
            // The buy button becomes interactable only when TotalMoney covers BasePrice.
            // OnBuyButtonClicked depends on this, because it does not check money itself.
            if (DDPlayerData.TotalMoney >= m_info.BasePrice) {
                m_buyButton.interactable = true;
                m_receiveEarningButton.interactable = false;
                m_availableFrameImage.enabled = true;
                m_gotFrameImage.enabled = false;
            } else {
                m_buyButton.interactable = false;
                m_receiveEarningButton.interactable = false;
                m_availableFrameImage.enabled = false;
                m_gotFrameImage.enabled = false;
            }
        } else {
            m_buyButton.interactable = false;
            m_receiveEarningButton.interactable = false;
            m_availableFrameImage.enabled = false;
            m_gotFrameImage.enabled = false;
        }
    }

    public void OnBuyButtonClicked() {
        DDPlayerData.ReduceMoney(m_info.BasePrice);
        DDPlayerData.BuyCyberCafe(m_cafeType);
        DDPlayerData.SaveToPrefs();
        DDMainScene.Instance.RefreshAll();

        // The get panel opens after the refresh, so the list behind it already shows the new cafe.
        DDCyberCafeGetPanel.Instance.Open();

        DDSoundManager.Instance.PlayFx(m_successFx);
    }

    public void OnReceiveEarningButtonClicked() {
        // Earnings are added before the slot is zeroed; doing it the other way round would add
        // zero. Saving afterwards persists both the new total and the cleared slot.
        DDPlayerData.AddMoney(DDPlayerData.CyberCafeEarningList[(int)m_cafeType]);
        DDPlayerData.CyberCafeEarningList[(int)m_cafeType] = 0;
        DDPlayerData.SaveToPrefs();
        DDMainScene.Instance.RefreshAll();

        DDSoundManager.Instance.PlayFx(m_successFx);
    }
}
