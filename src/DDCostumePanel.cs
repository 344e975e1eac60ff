/*
 * Builds and refreshes the costume popup. Start creates one DDCostumeScrollItem row per costume
 * type under the content transform. Open and RefreshAll redraw the title with the overall costume
 * effect rate and ask every child row to redraw.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDCostumePanel : DDPopUpPanel
{
    public static DDCostumePanel Instance;

    [SerializeField] private Object m_scrollItemPrefab;
    [SerializeField] private Transform m_contentTransform;

    [SerializeField] private Text m_titleText;

    // ===============================================
    // Unity Methods
    // ===============================================
    protected new void Awake()
    {
        base.Awake();
        // Static handle set after the base setup; a later instance would overwrite it.
        Instance = this;
    }

    void Start()
    {
        // One row per costume type; the costume icon list has to hold as many.
        for (int i = 0; i < (int)CostumeTypes.Count; ++i)
        {
            GameObject scrollItem = Instantiate(m_scrollItemPrefab) as GameObject;
            // SetParent keeps the world transform by default, so scale and position are reset to
            // local defaults afterwards.
            scrollItem.transform.SetParent(m_contentTransform);
            scrollItem.transform.localScale = Vector3.one;
            scrollItem.transform.localPosition = Vector3.zero;

            DDCostumeScrollItem script = scrollItem.GetComponent<DDCostumeScrollItem>();
            script.SetInfo(i);
            script.RefreshAll();
        }
    }

    // ===============================================
    // Public Methods
    // ===============================================
    public override void Open()
    {
        base.Open();
        RefreshAll();
    }

    public void RefreshAll()
    {
        m_titleText.text = DDLocalizationManager.GetText("CostumePanel.Title") + string.Format(DDLocalizationManager.GetText("CostumePanel.Desc"), DDPlayerData.AllCostumeEffectRate);

        // Finds rows through the base DDScrollItem type; this overload does not return inactive
        // children.
        var scrollItems = GetComponentsInChildren<DDScrollItem>();

        foreach (DDScrollItem scrollItem in scrollItems)
        {
            scrollItem.RefreshAll();
        }
    }
}
