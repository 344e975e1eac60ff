using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases: initializes the store with the item table and grants what a purchase buys
/// (money packs: earning per second x (base + extra amount); the remove-ads item).
/// </summary>
public class DDIAPManager : MonoBehaviour, IStoreListener
{
    public static DDIAPManager Instance;

    // 상품 목록 (id 는 스토어 상품 id 와 같아야 상점에 보인다)
    public DDIAPItemInfo[] m_iapItemInfoList;

    private IStoreController m_storeController;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The game is built for Android, so the Google Play product types are used.
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        for (int i = 0; i < m_iapItemInfoList.Length; i++)
        {
            builder.AddProduct(m_iapItemInfoList[i].IAPItemId, m_iapItemInfoList[i].GooglePlayIAPProductType);
        }

        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Null until the store has initialized.
    /// </summary>
    public Product[] GetProductList()
    {
        return m_storeController != null ? m_storeController.products.all : null;
    }

    public void BuyProductID(string productId)
    {
        if (m_storeController == null)
        {
            ShowPurchaseFailed();
            return;
        }

        m_storeController.InitiatePurchase(productId);
    }

    #region IStoreListener
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_storeController = controller;

        // The shop shows the store's titles.
        for (int i = 0; i < m_iapItemInfoList.Length; i++)
        {
            Product product = controller.products.WithID(m_iapItemInfoList[i].IAPItemId);
            if (product != null)
            {
                m_iapItemInfoList[i].m_iapItemRemoteTitle = product.metadata.localizedTitle;
            }
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // The shop stays empty: GetProductList() keeps returning null.
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        string productId = e.purchasedProduct.definition.id;
        DDIAPItemInfo info = System.Array.Find(m_iapItemInfoList, item => item.IAPItemId == productId);

        if (productId.IndexOf("remove") > -1)
        {
            DDPlayerData.IsRemoveAds = true;
            DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.PurchaseCompleted"), DDLocalizationManager.GetText("Common.OK"), null, true);
        }
        else if (info != null)
        {
            System.Numerics.BigInteger money = DDPlayerData.TotalEarningPerSecWithoutBooster * (info.IAPItemBaseAmount + info.IAPItemExtraAmount);
            DDPlayerData.AddMoney(money);
            DDDialogManager.Instance.GetValueDialog().Open(CurrencyTypes.Money, DDUtil.GetKoreanAmountString(money) + DDLocalizationManager.GetText("Common.MoneyUnit"), true,
                DDLocalizationManager.GetText("DialogPanel.PurchaseCompleted"), DDLocalizationManager.GetText("Common.OK"), null);
        }

        DDPlayerData.SaveToPrefs();
        DDMainScene.Instance.RefreshAllUI();

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        ShowPurchaseFailed();
    }
    #endregion

    private void ShowPurchaseFailed()
    {
        DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.PurchaseFailed"), DDLocalizationManager.GetText("Common.OK"), null, true);
    }
}
