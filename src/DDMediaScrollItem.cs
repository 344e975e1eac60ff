/*
 * Shows one media tier as a row in a scrolling list and lets the player buy it. SetInfo binds the
 * row to a tier by index and must run before RefreshAll, which sets the texts and what is visible.
 * Refresh runs at the end of RefreshAll and every frame from Update, and only switches the
 * button's interactivity and the frame images. Both read shared static state in DDPlayerData:
 * tiers up to CurrentMediaLevel count as owned, the one right after is buyable, and later ones are
 * locked.
 */
using UnityEngine;
using UnityEngine.UI;


public class DDMediaScrollItem : DDScrollItem {

    // info
    MediaTypes m_mediaType;
    DDMediaInfo m_info;

    // UI
    [SerializeField]
    Text m_titleText;
    [SerializeField]
    Text m_descText;
    [SerializeField]
    Image m_lockIcon;
    [SerializeField]
    Image m_icon;
    [SerializeField]
    Button m_buyButton;
    [SerializeField]
    Text m_buyButtonText;

    // audio
    [SerializeField]
    AudioClip m_successFx;

    /// <summary>
    /// Refreshing every frame keeps the buy button in step with the money total as it changes.
    /// </summary>
    void Update() {
        Refresh();
    }

    /// <summary>
    /// The same index is cast to a media type and used into the icon list, so the icon list order
    /// has to match the enum order.
    /// </summary>
    public override void SetInfo(int idx) {
        m_mediaType = (MediaTypes)idx;
        m_info = DDUpgradeDataManager.GetMediaInfo(m_mediaType);
        m_icon.sprite = DDIconManager.Instance.IconMediaList[idx];
    }

    public override void RefreshAll() {
        m_titleText.text = DDLocalizationManager.GetText("Media." + m_mediaType.ToString() + ".Name");
        m_descText.text = string.Format(DDLocalizationManager.GetText("Media." + m_mediaType.ToString() + ".Desc"),
                                    m_info.EffectRate);

        // Three cases: owned (at or below the current level), next in line (exactly one above, or
        // None), and locked. For example, with level 2, tier 2 is owned, tier 3 is buyable and
        // tier 4 is locked.
        if (DDPlayerData.CurrentMediaLevel >= m_mediaType) {
            m_titleText.enabled = true;
            // EffectRate is multiplied by 100 to show a percentage, so 0.05 is displayed as 5.
            m_descText.text = string.Format(DDLocalizationManager.GetText("Common.AddPercentageSecEarning"),
                                m_info.EffectRate * 100);
            m_lockIcon.enabled = false;
            m_icon.enabled = true;
            m_buyButtonText.text = DDLocalizationManager.GetText("Common.Bought");
            m_buyButton.gameObject.SetActive(true);
        } else if (m_mediaType == MediaTypes.None || DDPlayerData.CurrentMediaLevel == m_mediaType - 1) {
            m_titleText.enabled = true;
            m_descText.text = string.Format(DDLocalizationManager.GetText("Common.AddPercentageSecEarning"),
                                m_info.EffectRate * 100);
            m_lockIcon.enabled = false;
            m_icon.enabled = true;
            m_buyButton.gameObject.SetActive(true);
            m_buyButtonText.text = DDUtil.GetKoreanAmountString(m_info.BasePrice)
                                 + DDLocalizationManager.GetText("Common.MoneyUnit");
        } else {
            m_titleText.enabled = false;
            // A locked row names the tier one below, which has to be bought first.
            m_descText.text = string.Format(DDLocalizationManager.GetText("Common.PrevItemNeeded"),
                                DDLocalizationManager.GetText("Media." + (m_mediaType - 1).ToString() + ".Name"));
            m_lockIcon.enabled = true;
            m_icon.enabled = false;            
            m_buyButton.gameObject.SetActive(false);
        }

        Refresh();
    }

    public override void Refresh() {
        if (DDPlayerData.CurrentMediaLevel >= m_mediaType) {
            m_buyButton.interactable = false;
            m_availableFrameImage.enabled = false;
            m_gotFrameImage.enabled = true;
        } else if (m_mediaType == MediaTypes.None || DDPlayerData.CurrentMediaLevel == m_mediaType - 1) {
            // Only the next tier checks money. The button is interactable only when TotalMoney
            // covers BasePrice. OnBuyButtonClicked does no money check of its own and relies on
            // this.
            if (DDPlayerData.TotalMoney >= m_info.BasePrice) {
                m_buyButton.interactable = true;
                m_availableFrameImage.enabled = true;
                m_gotFrameImage.enabled = false;
            } else {
                m_buyButton.interactable = false;
                m_availableFrameImage.enabled = false;
                m_gotFrameImage.enabled = false;
            }
        } else {
            m_buyButton.interactable = false;
            m_availableFrameImage.enabled = false;
            m_gotFrameImage.enabled = false;
        }
    }

    public void OnBuyButtonClicked() {
        // Tiers from VideoAdPerSec onward need the gear level to have reached the last gear of the
        // first set. For example, with GearCountPerSet 5 that is gear level 4; otherwise a dialog
        // is shown and nothing is bought.
        if (m_mediaType >= MediaTypes.VideoAdPerSec) {
            if ((int)DDPlayerData.CurrentGearLevel < DDGameManager.GearCountPerSet - 1) {
                DDDialogManager.Instance.GetDialog().Open(string.Empty,
                    DDLocalizationManager.GetText("MediaPanel.GearSet01Needed"),
                    DDLocalizationManager.GetText("Common.OK"));
                return;
            }
        }

        // Money is taken and the tier recorded before saving, so both changes are persisted
        // together. The main scene refresh then redraws using the new level.
        DDPlayerData.ReduceMoney(m_info.BasePrice);
        DDPlayerData.BuyMedia(m_mediaType);
        DDPlayerData.SaveToPrefs();
        DDMainScene.Instance.RefreshAll();

        DDSoundManager.Instance.PlayFx(m_successFx);
    }
}
