/*
 * Shows one pet tier as a list row in the shop. It uses the same owned, next-in-line and locked
 * rules as the other shop rows, based on CurrentPetLevel. SetInfo binds the row to a pet by index.
 * RefreshAll sets the texts and what is visible. Refresh, which also runs every frame from Update,
 * switches the button's interactivity and the frame images. Buying is further limited by gear
 * progress: pets are grouped into sets of PetCountPerSet, and each set after the first needs the
 * matching gear set to be finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDPetScrollItem : DDScrollItem {
    
    // info
    PetTypes m_petType;
    DDPetInfo m_info;

    // UI
    [SerializeField]
    Text m_titleText;
    [SerializeField]
    Text m_commentText;
    [SerializeField]
    Text m_descText;
    [SerializeField]
    Text m_lockedText;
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

    void Update() {
        Refresh();
    }

    public override void SetInfo(int idx) {
        m_petType = (PetTypes)idx;
        m_info = DDUpgradeDataManager.GetPetInfo(m_petType);

        // The icon list is indexed with the same value as the pet enum, so their orders have to
        // line up.
        m_icon.sprite = DDIconManager.Instance.IconPetList[idx];
    }

    public override void RefreshAll() {
        m_titleText.text = DDLocalizationManager.GetText("Pet." + m_petType.ToString() + ".Name");
        m_commentText.text = DDLocalizationManager.GetText("Pet." + m_petType.ToString() + ".Comment");
        // Every state shows the per-second earning, formatted through the shared amount formatter.
        m_descText.text = string.Format(DDLocalizationManager.GetText("Common.EarningMoneyPerSec"),
                          DDUtil.GetKoreanAmountString(m_info.BaseEarningPerSec));

        // With the current pet level at 3: pets 0 to 3 are owned, pet 4 is buyable, and pet 5
        // onward are locked and name the pet one tier below.
        if (DDPlayerData.CurrentPetLevel >= m_petType) {
            m_lockIcon.enabled = false;
            m_lockedText.text = string.Empty;
            m_titleText.enabled = true;
            m_descText.enabled = true;
            m_commentText.enabled = true;
            m_icon.enabled = true;
            m_buyButtonText.text = DDLocalizationManager.GetText("Common.Bought");
            m_buyButton.gameObject.SetActive(true);
        } else if (m_petType == PetTypes.None || DDPlayerData.CurrentPetLevel == m_petType - 1) {
            m_lockedText.text = string.Empty;
            m_titleText.enabled = true;
            m_descText.enabled = true;
            m_commentText.enabled = true;
            m_lockIcon.enabled = false;
            m_icon.enabled = true;
            m_buyButtonText.text = DDUtil.GetKoreanAmountString(m_info.BasePrice) + DDLocalizationManager.GetText("Common.MoneyUnit");
            m_buyButton.gameObject.SetActive(true);
        } else {
            m_lockedText.text = string.Empty;
            m_lockedText.text = string.Format(DDLocalizationManager.GetText("Common.PrevItemNeeded"),
                                DDLocalizationManager.GetText("Pet." + (m_petType - 1).ToString() + ".Name"));
            m_titleText.enabled = false;
            m_descText.enabled = false;
            m_commentText.enabled = false;
            m_lockIcon.enabled = true;
            m_icon.enabled = false;            
            m_buyButtonText.text = string.Empty;
            m_buyButton.gameObject.SetActive(false);
        }

        Refresh();
    }

    public override void Refresh() {
        if (DDPlayerData.CurrentPetLevel >= m_petType) {
            m_buyButton.interactable = false;
            m_availableFrameImage.enabled = false;
            m_gotFrameImage.enabled = true;
        } else if (m_petType == PetTypes.None || DDPlayerData.CurrentPetLevel == m_petType - 1) {
            // The buy button is interactable only when money covers BasePrice. OnBuyButtonClicked
            // does not check money itself.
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
        // Sets are checked from the highest down, so the first threshold matched is the pet's own
        // set. For example, with PetCountPerSet 4 and GearCountPerSet 3, pet 9 fails the 20, 16
        // and 12 checks, passes the 8 check (set 2), and needs gear level at least 5. Pets at
        // index 20 or above all use the set 5 threshold.
        if ((int)m_petType >= DDGameManager.PetCountPerSet * 5) {
            if ((int)DDPlayerData.CurrentGearLevel < DDGameManager.GearCountPerSet * 5 - 1) {
                DDDialogManager.Instance.GetDialog().Open(string.Empty,
                    DDLocalizationManager.GetText("PetPanel.GearSet05Needed"),
                    DDLocalizationManager.GetText("Common.OK"));
                return;
            }
        } else if ((int)m_petType >= DDGameManager.PetCountPerSet * 4) {
            if ((int)DDPlayerData.CurrentGearLevel < DDGameManager.GearCountPerSet * 4 - 1) {
                DDDialogManager.Instance.GetDialog().Open(string.Empty,
                    DDLocalizationManager.GetText("PetPanel.GearSet04Needed"),
                    DDLocalizationManager.GetText("Common.OK"));
                return;
            }
        } else if ((int)m_petType >= DDGameManager.PetCountPerSet * 3) {
            if ((int)DDPlayerData.CurrentGearLevel < DDGameManager.GearCountPerSet * 3 - 1) {
                DDDialogManager.Instance.GetDialog().Open(string.Empty,
                    DDLocalizationManager.GetText("PetPanel.GearSet03Needed"),
                    DDLocalizationManager.GetText("Common.OK"));
                return;
            }
        } else if ((int)m_petType >= DDGameManager.PetCountPerSet * 2) {
            if ((int)DDPlayerData.CurrentGearLevel < DDGameManager.GearCountPerSet * 2 - 1) {
                DDDialogManager.Instance.GetDialog().Open(string.Empty,
                    DDLocalizationManager.GetText("PetPanel.GearSet02Needed"),
                    DDLocalizationManager.GetText("Common.OK"));
                return;
            }
        } else if ((int)m_petType >= DDGameManager.PetCountPerSet) {
            if ((int)DDPlayerData.CurrentGearLevel < DDGameManager.GearCountPerSet - 1) {
                DDDialogManager.Instance.GetDialog().Open(string.Empty,
                    DDLocalizationManager.GetText("PetPanel.GearSet01Needed"),
                    DDLocalizationManager.GetText("Common.OK"));
                return;
            }
        }

        // Money is taken and the pet recorded before the save, so both are stored together. The
        // main scene refresh then redraws with the new level.
        DDPlayerData.ReduceMoney(m_info.BasePrice);
        DDPlayerData.BuyPet(m_petType);
        DDPlayerData.SaveToPrefs();
        DDMainScene.Instance.RefreshAll();

        DDSoundManager.Instance.PlayFx(m_successFx);
    }
}
