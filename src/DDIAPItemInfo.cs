/*
 * Plain serializable data for one in-app purchase item, edited in the Inspector and read through
 * get-only properties. It holds a general id, separate Google Play and App Store product ids and
 * product types, base and extra amounts, an icon and a decimal price kept for logging.
 */
using UnityEngine;
using UnityEngine.Purchasing;

[System.Serializable]
public class DDIAPItemInfo
{
    [SerializeField]
    private string m_iapItemId;
    public string IAPItemId { get { return m_iapItemId; } }

    /// <summary>
    /// This is an auto-property rather than a serialized field, so Unity does not save it. It stays
    /// null until some code sets it at runtime.
    /// </summary>
    public string m_iapItemRemoteTitle { get; set; }

    [SerializeField]
    private ProductType m_googlePlayIAPProductType;
    public ProductType GooglePlayIAPProductType { get { return m_googlePlayIAPProductType; } }

    [SerializeField]
    private ProductType m_appStoreIAPProductType;
    public ProductType IOSIAPProductType { get { return m_appStoreIAPProductType; } }

    // 구글 스토어 상품 ID
    [SerializeField]
    private string m_googlePlayIAPItemId;
    public string GooglePlayIAPItemId { get { return m_googlePlayIAPItemId; } }

    // 앱스토어 상품 ID
    [SerializeField]
    private string m_appstoreIAPItemId;
    public string AppstoreIAPItemId { get { return m_appstoreIAPItemId; } }

    [SerializeField]
    private int m_iapItemBaseAmount;
    public int IAPItemBaseAmount { get { return m_iapItemBaseAmount; } }

    [SerializeField]
    private int m_iapItemExtraAmount;
    public int IAPItemExtraAmount { get { return m_iapItemExtraAmount; } }

    [SerializeField]
    private Sprite m_iapItemIcon;
    public Sprite IAPItemIcon { get { return m_iapItemIcon; } }

    [SerializeField]
    private decimal m_iapItemPriceForLog;
    public decimal IAPItemPriceForLog { get { return m_iapItemPriceForLog; } }
}
