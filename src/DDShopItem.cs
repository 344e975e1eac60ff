using UnityEngine;
using System.Numerics;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Shop row for one store product; the panel fills its texts and stores the product id before any
/// click.
/// </summary>
public class DDShopItem : DDScrollItem
{
	// Item icon
	[SerializeField]
	private Image m_icon;
	// Title text
	[SerializeField]
	private Text m_titleText;
	// Amount text
	[SerializeField]
	private Text m_amountText;
	// Desc text
	[SerializeField]
	private Text m_descText;
	// Buy button reference
	[SerializeField]
	protected Button m_buyButton;
	// Buy button text
	[SerializeField]
	protected Text m_buyButtonText;

	// IAP item id
	public string IapItemId { get; set; }

	// Item idex in IAPItems
	private int m_itemIdx;

	// Get item info
	public override void SetInfo(int idx)
	{
		// The index is kept for the row only; the buy path uses IapItemId instead.
		m_itemIdx = idx;
	}

	// Set icon
	public void SetIcon(Sprite iconSprite)
	{
		if (m_icon != null)
		{
			m_icon.sprite = iconSprite;
		}
	}

	// Set title text
	public void SetTitleText(string titleText)
	{
		if (m_titleText != null)
		{
			m_titleText.text = titleText;
		}
	}

	// Set amount text
	public void SetAmountText(string amountText)
	{
		if (m_amountText != null)
		{
			m_amountText.text = amountText;
		}
	}

	// Set desc text
	public void SetDescText(string descText)
	{
		if (m_descText != null)
		{
			m_descText.text = descText;
		}
	}

	// Set item price
	public void SetItemPriceText(string priceText)
	{
		// Unlike the other setters this has no null check, so the price text must be assigned in
		// the prefab.
		m_buyButtonText.text = priceText;
	}

	// Called when buy button clicked
	public void OnBuyButtonClicked()
	{
		// If IAP money mode and earning per sec is 0
		if ((IapItemId.IndexOf("money") > -1) && (!DDPlayerData.IsSupporterBought(SupporterTypes.Supporter00)))
		{
			// Show warn dialog
			DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.NoEarningPerSecWarningForIAP"), DDLocalizationManager.GetText("Common.OK"), null, true);
		}
		// Otherwise
		else
		{
			// Buy selected IAP
			DDIAPManager.Instance.BuyProductID(IapItemId);
		}
	}

	// Refresh all UIs
	public override void RefreshAll()
	{
		
	}

	// Refresh item states
	public override void Refresh()
	{

	}
}
