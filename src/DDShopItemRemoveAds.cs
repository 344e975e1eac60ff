using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop row for the ad-removal product; it turns itself into a disabled "purchased" row once ads
/// are removed.
/// </summary>
public class DDShopItemRemoveAds : DDShopItem
{
	/// <summary>
	/// Polled every frame so the row changes as soon as the purchase flag flips, without the panel
	/// reopening.
	/// </summary>
	protected void Update()
	{
		// Refresh item states
		Refresh();
	}

	// Refresh item states
	public override void Refresh()
	{
		// Only ever disables; nothing here re-enables the button if the flag is cleared.
		base.Refresh();

		// If remove ads item
		if (DDPlayerData.IsRemoveAds)
		{
			// Disable button
			m_buyButton.interactable = false;

			// Purchased
			m_buyButtonText.text = DDLocalizationManager.GetText("ShopPanel.Purchased");
		}
	}
}
