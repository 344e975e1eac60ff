using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Lists store products that are both in the local item table and returned by the store.
/// </summary>
public class DDShopPanel : DDPopUpPanel
{
	// Singleton instance
	public static DDShopPanel Instance = null;

	[SerializeField]
	private GameObject m_iapRemoveAdsItemPrefab;
	[SerializeField]
	private GameObject m_iapMoneyItemPrefab;
	[SerializeField]
	private Transform m_contentTransform;
	[SerializeField]
	private Text m_titleText;

	// Called when this object set active
	protected void Awake()
	{
		// Call super class' Awake()
		base.Awake();

		// Set singleton instance
		Instance = this;
	}

	// Before first frame
	protected void Start()
	{
		// Call super class' Start()
		base.Start();

		// Set once at start, so a language change while running is not reflected here.
		m_titleText.text = DDLocalizationManager.GetText("ShopPanel.Title");
	}

	// Called when this panel is open
	public override void Open()
	{
		// Call super class' Open()
		base.Open();

		// Destroy at first
		DDScrollItem[] scrollItems = m_contentTransform.GetComponentsInChildren<DDScrollItem>();
		// Walks backwards so every row from the previous opening is destroyed before the list is
		// rebuilt.
		for (int idx = scrollItems.Length - 1; idx >= 0; idx--)
		{
			// Destroy is deferred to the end of the frame, so old rows still exist while new ones
			// are added.
			Object.Destroy(scrollItems[idx].gameObject);
		}

		// If has call back product info
		if (DDIAPManager.Instance.GetProductList() != null)
		{
			// Create item in DB order
			for (int i = 0; i < DDIAPManager.Instance.m_iapItemInfoList.Length; i++)
			{
				// Find callback product idx by id
				for (int p = 0; p < DDIAPManager.Instance.GetProductList().Length; p++)
				{
					// Nested matching keeps the local table order; a table entry with no matching
					// store product gets no row.
					Product product = DDIAPManager.Instance.GetProductList()[p];

					// If found selected product
					if (DDIAPManager.Instance.m_iapItemInfoList[i].IAPItemId.Equals(product.definition.id))
					{
						// Create item object
						GameObject itemObject = null;
						// Any id containing "remove" gets the ad-removal prefab, every other id
						// the money prefab.
						if (DDIAPManager.Instance.m_iapItemInfoList[i].IAPItemId.IndexOf("remove") > -1)
						{
							itemObject = Instantiate(m_iapRemoveAdsItemPrefab);
						}
						else
						{
							itemObject = Instantiate(m_iapMoneyItemPrefab);
						}
						// Parenting
						itemObject.transform.SetParent(m_contentTransform);
						// Set scale
						itemObject.transform.localScale = Vector3.one;
						// Set position
						itemObject.transform.localPosition = Vector3.zero;

						// Get item component
						DDShopItem itemComp = itemObject.GetComponent<DDShopItem>();

						// Store product id
						itemComp.IapItemId = product.definition.id;

						// Set item infos
						itemComp.SetInfo(i);
						itemComp.SetIcon(DDIAPManager.Instance.m_iapItemInfoList[i].IAPItemIcon);
						// Use remote title
						itemComp.SetTitleText(DDIAPManager.Instance.m_iapItemInfoList[i].m_iapItemRemoteTitle);
						// Shown amount is base plus extra, e.g. base 1000 and extra 200 shows
						// "x1200".
						itemComp.SetAmountText("x" + (DDIAPManager.Instance.m_iapItemInfoList[i].IAPItemBaseAmount + DDIAPManager.Instance.m_iapItemInfoList[i].IAPItemExtraAmount).ToString());
						// Description and price come from the store's localized metadata, not from
						// the local table.
						itemComp.SetDescText(product.metadata.localizedDescription);
						itemComp.SetItemPriceText(product.metadata.localizedPriceString);

						// Refresh item states
						itemComp.RefreshAll();
					}
				}
			}
		}
	}
}
