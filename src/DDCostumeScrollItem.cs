/*
 * Shows one costume in a chain where each costume must be bought after the previous one. A row
 * counts as owned when the player's costume level has reached its type, and as purchasable when it
 * is the Default costume or exactly one step past the current level; otherwise it is locked.
 * RefreshAll sets texts and buttons for that state, while Refresh, run every frame from Update,
 * keeps the buy button and highlight frames in step with the player's money. Buying deducts the
 * price, records the costume and equips it at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDCostumeScrollItem : DDScrollItem
{
    private CostumeTypes m_costumeType;
    private DDCostumeInfo m_info;

    [SerializeField] private Text m_titleText;
    [SerializeField] private Text m_commentText;
    [SerializeField] private Text m_descText;
    [SerializeField] private Text m_autoTapEffectText;
    [SerializeField] private Image m_icon;
    [SerializeField] private Image m_lockIcon;
    [SerializeField] private Button m_buyButton;
    [SerializeField] private Button m_equipButton;

    [SerializeField] private Text m_buyButtonText;
    [SerializeField] private Text m_equipButtonText;

    [SerializeField] private AudioClip m_successFx;

    void Update()
    {
        // Polling every frame lets affordability follow money changes made elsewhere without an
        // explicit refresh call.
        Refresh();
    }

    // ===============================================
    // Public Methods
    // ===============================================
    public override void SetInfo(int idx)
    {
        m_costumeType = (CostumeTypes)idx;
        m_info = DDUpgradeDataManager.GetCostumeInfo((CostumeTypes)idx);
        // IconCostumeList must be ordered like CostumeTypes, because idx indexes it directly.
        m_icon.sprite = DDIconManager.Instance.IconCostumeList[idx];
    }

    public override void RefreshAll()
    {
        m_titleText.text = DDLocalizationManager.GetText("Costume." + m_costumeType.ToString() + ".Name");

        // The enum comparison uses underlying values, so every costume at or below the current
        // level counts as owned.
        if (DDPlayerData.CurrentCostumeLevel >= m_costumeType)
        {
            m_titleText.enabled = true;
            m_commentText.text = DDLocalizationManager.GetText("Costume." + m_costumeType.ToString() + ".Comment");
            // Rates are stored as fractions and shown as percentages: an EffectRate of 0.15 is
            // displayed as 15.
            m_descText.text = string.Format(DDLocalizationManager.GetText("Common.AddPercentageTapEarning"), (m_info.EffectRate * 100));
            m_autoTapEffectText.text = string.Format(DDLocalizationManager.GetText("CostumePanel.AutoTapEffect"), (m_info.AutoTapIntervalTimeReduceRate * 100f));
            m_lockIcon.enabled = false;
            m_buyButton.gameObject.SetActive(false);
            m_equipButton.gameObject.SetActive(true);

            // Only the worn costume gets a disabled Equipped button; other owned costumes can
            // still be equipped.
            if (DDPlayerData.CurrentCostume == m_costumeType)
            {
                m_equipButton.interactable = false;
                m_equipButtonText.text = DDLocalizationManager.GetText("CostumePanel.Equipped");
            }
            else
            {
                m_equipButton.interactable = true;
                m_equipButtonText.text = DDLocalizationManager.GetText("CostumePanel.Equip");
            }
        }
        else if (m_costumeType == CostumeTypes.Default || (int)DDPlayerData.CurrentCostumeLevel == ((int)m_costumeType - 1))
        {
            // This is the next costume in the chain. For example, with CurrentCostumeLevel at 2,
            // the row for type 3 lands here and shows its price on the buy button, while type 4
            // falls to the locked branch.
            m_titleText.enabled = true;
            m_commentText.text = DDLocalizationManager.GetText("Costume." + m_costumeType.ToString() + ".Comment");
            m_descText.text = string.Format(DDLocalizationManager.GetText("Common.AddPercentageTapEarning"), (m_info.EffectRate * 100));
            m_autoTapEffectText.text = string.Format(DDLocalizationManager.GetText("CostumePanel.AutoTapEffect"), (m_info.AutoTapIntervalTimeReduceRate * 100f));
            m_lockIcon.enabled = false;
            m_buyButton.gameObject.SetActive(true);
            m_buyButtonText.text = DDUtil.GetKoreanAmountString(m_info.BasePrice) + DDLocalizationManager.GetText("Common.MoneyUnit");
            m_equipButton.gameObject.SetActive(false);
        }
        else
        {
            m_titleText.enabled = false;
            m_commentText.text = string.Empty;
            // A locked row names the costume one step lower as its requirement, found by
            // subtracting one from this row's type.
            m_descText.text = string.Format(DDLocalizationManager.GetText("Common.PrevItemNeeded"), DDLocalizationManager.GetText("Costume." + ((CostumeTypes)((int)m_costumeType - 1)).ToString() + ".Name"));
            m_autoTapEffectText.text = string.Empty;
            m_lockIcon.enabled = true;
            m_buyButton.gameObject.SetActive(false);
            m_buyButtonText.text = string.Empty;
            m_equipButton.gameObject.SetActive(false);
        }

        Refresh();
    }

    public override void Refresh()
    {
        // Uses the same three states as RefreshAll, but changes only the frames and the buy
        // button's interactivity; the equip button stays as RefreshAll set it.
        if (DDPlayerData.CurrentCostumeLevel >= m_costumeType)
        {
            m_availableFrameImage.enabled = false;
            m_gotFrameImage.enabled = true;
        }
        else if (m_costumeType == CostumeTypes.Default || (int)DDPlayerData.CurrentCostumeLevel == ((int)m_costumeType - 1))
        {
            if (DDPlayerData.TotalMoney >= m_info.BasePrice)
            {
                m_buyButton.interactable = true;

                m_availableFrameImage.enabled = true;
                m_gotFrameImage.enabled = false;
            }
            else
            {
                m_buyButton.interactable = false;

                m_availableFrameImage.enabled = false;
                m_gotFrameImage.enabled = false;
            }
        }
        else
        {
            m_availableFrameImage.enabled = false;
            m_gotFrameImage.enabled = false;
        }
    }

    public void OnEquipButtonClicked()
    {
        DDPlayerData.EquipCostume(m_costumeType);
        DDPlayerData.SaveToPrefs();

        DDMainScene.Instance.RefreshAll();
    }

    public void OnBuyButtonClicked()
    {
        // The buy button is interactable only when TotalMoney covers BasePrice, as set in Refresh.
        DDPlayerData.ReduceMoney(m_info.BasePrice);
        DDPlayerData.BuyCostume(m_costumeType);
        DDPlayerData.SaveToPrefs();

        DDMainScene.Instance.RefreshAll();
        // Equips the new costume immediately, which saves and refreshes the scene a second time.
        OnEquipButtonClicked();
        DDSoundManager.Instance.PlayFx(m_successFx);
    }
}
