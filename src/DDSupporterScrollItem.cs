using UnityEngine;
using System.Numerics;
using UnityEngine.UI;

public class DDSupporterScrollItem : DDScrollItem
{
	private SupporterTypes m_supporterType;

	[SerializeField]
	private Image m_icon;
	[SerializeField]
	private Image m_lockIcon;
	[SerializeField]
	private Text m_lockedText;
	[SerializeField]
	private Text m_titleText;
	[SerializeField]
	private Text m_commentText;
	[SerializeField]
	private Text m_priceText;
	[SerializeField]
	private Text m_currentEarningText;
	[SerializeField]
	private Text m_nextEarningText;
	[SerializeField]
	private Button m_levelUpButton;
	[SerializeField]
	private AudioClip m_successFx;

	// Supporter info
	private DDSupporterInfo m_info;

	/// <summary>
	/// Refreshes again on its first frame in case the player data changed after the panel built it.
	/// </summary>
	private void Start()
	{
		// Refresh all UIs
		RefreshAll();
	}

	/// <summary>
	/// Polled every frame so button state follows the money total as it grows.
	/// </summary>
	private void Update()
	{
		// Refresh item states
		Refresh();
	}

	// Get supporter info
	public override void SetInfo(int idx)
	{
		// Relies on the panel index matching the enum order of supporter types.
		m_supporterType = (SupporterTypes)idx;

		m_info = DDUpgradeDataManager.GetSupporterInfo(m_supporterType);

		// The icon list must have an entry for every index the panel creates.
		m_icon.sprite = DDIconManager.Instance.IconSupporterList[idx];
	}

	// Called when icon button clicked
	public void OnIconButtonClicked()
	{
	}

	// Called when level up button clicked
	public void OnLevelUpButtonClicked()
	{
		// Price is read before levelling, so the money taken is the price of the current level.
		BigInteger levelUpPrice = DDPlayerData.SupporterLevelUpPriceList[(int)m_supporterType];
		// The test flag skips the money check but money is still reduced, so the total can go
		// below the price.
		if ((DDPlayerData.TotalMoney >= levelUpPrice) || DDGameManager.Instance.YouCanDoItAllForFreeForTest)
		{
			DDPlayerData.ReduceMoney(levelUpPrice);
			DDPlayerData.LevelUpSupporter(m_supporterType);
			// Saved straight after the change so a restart keeps the new level and money.
			DDPlayerData.SaveToPrefs();

			// Refresh all UIs
			DDMainScene.Instance.RefreshAllUI();

			// If not bought before
			if (DDPlayerData.GetSupporterLevel(m_supporterType) == 0)
			{
				// Show supporter deploy effect
				DDMainScene.Instance.ShowSupporterDeployEffect(m_supporterType);
			}

			DDSoundManager.Instance.PlayFx(m_successFx);

			DDMainScene.Instance.RefreshAll();
		}
	}

	// Refresh all UIs
	public override void RefreshAll()
	{
		// If supporter already bought
		if (DDPlayerData.IsSupporterBought(m_supporterType))
		{
			// Hide lock icon
			m_lockIcon.enabled = false;
			// No need to show unlock conditions
			m_lockedText.text = string.Empty;

			// Refresh text
			m_titleText.text = DDLocalizationManager.GetText("Supporter." + m_supporterType.ToString() + ".Name") + " " + string.Format(DDLocalizationManager.GetText("Common.Level"), DDPlayerData.GetSupporterLevel(m_supporterType) + 1);
			// Bought supporters show level plus one, e.g. stored level 0 is shown as level 1.
			m_commentText.text = DDLocalizationManager.GetText("Supporter." + m_supporterType.ToString() + ".Comment");
			m_currentEarningText.text = string.Format(DDLocalizationManager.GetText("Common.EarningMoneyPerSec"), DDUtil.GetKoreanAmountString(DDPlayerData.SupporterEarningPerSecList[(int)m_supporterType]));
			// At max level the price shows the max label and no next earning is given.
			if (DDPlayerData.IsSupporterMaxLevel(m_supporterType))
			{
				m_priceText.text = DDLocalizationManager.GetText("Common.Max");
				m_nextEarningText.text = string.Empty;
			}
			else
			{
				m_priceText.text = DDUtil.GetKoreanAmountString(DDPlayerData.SupporterLevelUpPriceList[(int)m_supporterType]) + DDLocalizationManager.GetText("Common.MoneyUnit");
				m_nextEarningText.text = "=> " + string.Format(DDLocalizationManager.GetText("Common.EarningMoneyPerSec"), DDUtil.GetKoreanAmountString(DDPlayerData.SupporterNextLevelEarningPerSecList[(int)m_supporterType]));
			}
		}
		// If first supporter
		else if (m_supporterType == SupporterTypes.Supporter00)
		{
			// Hide lock icon
			m_lockIcon.enabled = false;
			// No need to show unlock conditions
			m_lockedText.text = string.Empty;

			// Refresh text
			m_titleText.text = DDLocalizationManager.GetText("Supporter." + m_supporterType.ToString() + ".Name");
			m_commentText.text = DDLocalizationManager.GetText("Supporter." + m_supporterType.ToString() + ".Comment");
			// An unbought supporter shows only the next-level earning, since it earns nothing yet.
			m_priceText.text = DDUtil.GetKoreanAmountString(DDPlayerData.SupporterLevelUpPriceList[(int)m_supporterType]) + DDLocalizationManager.GetText("Common.MoneyUnit");
			m_currentEarningText.text = string.Empty;
			m_nextEarningText.text = "=> " + string.Format(DDLocalizationManager.GetText("Common.EarningMoneyPerSec"), DDUtil.GetKoreanAmountString(DDPlayerData.SupporterNextLevelEarningPerSecList[(int)m_supporterType]));
		}
		// If previous supporter reached unlock level
		else if (DDPlayerData.GetSupporterLevel(m_supporterType - 1) + 1 >= DDGameManager.Instance.NextSupporterUnlockLevel)
		{
			// Hide lock icon
			m_lockIcon.enabled = false;
			// No need to show unlock conditions
			m_lockedText.text = string.Empty;

			// Refresh text
			m_titleText.text = DDLocalizationManager.GetText("Supporter." + m_supporterType.ToString() + ".Name");
			m_commentText.text = DDLocalizationManager.GetText("Supporter." + m_supporterType.ToString() + ".Comment");
			m_priceText.text = DDUtil.GetKoreanAmountString(DDPlayerData.SupporterLevelUpPriceList[(int)m_supporterType]) + DDLocalizationManager.GetText("Common.MoneyUnit");
			m_currentEarningText.text = string.Empty;
			m_nextEarningText.text = "=> " + string.Format(DDLocalizationManager.GetText("Common.EarningMoneyPerSec"), DDUtil.GetKoreanAmountString(DDPlayerData.SupporterNextLevelEarningPerSecList[(int)m_supporterType]));
		}
		// Otherwise
		else
		{
			// Show lock icon
			m_lockIcon.enabled = true;
			// Need to show unlock conditions
			m_lockedText.text = string.Format(DDLocalizationManager.GetText("Common.PrevItemLevelNeeded"), DDLocalizationManager.GetText("Supporter." + (m_supporterType - 1).ToString() + ".Name"), DDGameManager.Instance.NextSupporterUnlockLevel);

			// Refresh text
			m_titleText.text = string.Empty;
			m_commentText.text = string.Empty;
			m_priceText.text = string.Empty;
			m_currentEarningText.text = string.Empty;
			m_nextEarningText.text = string.Empty;
		}

		// Refresh item states
		Refresh();
	}

	// Refresh item states
	public override void Refresh()
	{
		// If supporter already bought
		if (DDPlayerData.IsSupporterBought(m_supporterType))
		{
			// Always show level up button
			m_levelUpButton.gameObject.SetActive(true);

			// If money is enough or cheat code activated or not reach max level
			if ((!DDPlayerData.IsSupporterMaxLevel(m_supporterType) && (DDPlayerData.TotalMoney >= DDPlayerData.SupporterLevelUpPriceList[(int)m_supporterType])) || 
				DDGameManager.Instance.YouCanDoItAllForFreeForTest)
			{
				m_levelUpButton.interactable = true;
			}
			// Otherwise
			else
			{
				m_levelUpButton.interactable = false;
			}

			// No tinting frame
			m_availableFrameImage.enabled = false;
			m_gotFrameImage.enabled = true;
		}
		// If first supporter
		else if (m_supporterType == SupporterTypes.Supporter00)
		{
			// Always show level up button
			m_levelUpButton.gameObject.SetActive(true);

			// If money is enough or cheat code activated
			if (DDPlayerData.TotalMoney >= DDPlayerData.SupporterLevelUpPriceList[(int)m_supporterType] || 
				DDGameManager.Instance.YouCanDoItAllForFreeForTest)
			{
				m_levelUpButton.interactable = true;

				// Tinting frame
				m_availableFrameImage.enabled = true;
				m_gotFrameImage.enabled = false;
			}
			// Otherwise
			else
			{
				m_levelUpButton.interactable = false;

				// Tinting frame
				m_availableFrameImage.enabled = false;
				m_gotFrameImage.enabled = false;
			}
		}
		// If previous supporter reached unlock level
		else if (DDPlayerData.GetSupporterLevel(m_supporterType - 1) + 1 >= DDGameManager.Instance.NextSupporterUnlockLevel)
		{
			// Always show
			m_levelUpButton.gameObject.SetActive(true);

			// If money is enough
			if (DDPlayerData.TotalMoney >= DDPlayerData.SupporterLevelUpPriceList[(int)m_supporterType])
			{
				m_levelUpButton.interactable = true;

				// Tinting frame
				m_availableFrameImage.enabled = true;
				m_gotFrameImage.enabled = false;
			}
			// Otherwise
			else
			{
				m_levelUpButton.interactable = false;

				// No tinting frame
				m_availableFrameImage.enabled = false;
				m_gotFrameImage.enabled = false;
			}
		}
		// If previous supporter already bought
		else if (DDPlayerData.IsSupporterBought(m_supporterType - 1))
		{
			// Not show
			m_levelUpButton.gameObject.SetActive(false);

			// No tinting frame
			m_availableFrameImage.enabled = false;
			m_gotFrameImage.enabled = false;
		}
		// Otherwise
		else
		{
			// Not show
			m_levelUpButton.gameObject.SetActive(false);

			// No tinting frame
			m_availableFrameImage.enabled = false;
			m_gotFrameImage.enabled = false;
		}
	}
}
