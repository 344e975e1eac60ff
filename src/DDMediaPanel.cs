/*
 * Popup panel that lists media items. Start builds one scroll item per media type under the
 * content. Each Open rebuilds the title text and refreshes every scroll item beneath the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DDMediaPanel : DDPopUpPanel
{
    public static DDMediaPanel Instance = null;

    [SerializeField]
    private UnityEngine.Object m_scrollItemPrefab = null;

    [SerializeField]
    private Transform m_contentTransform = null;

	[SerializeField]
	private Text m_titleText = null;

    protected void Awake()
    {
        base.Awake();

        Instance = this;
    }

    protected void Start()
    {
        // Creates one item per media type, each given its index as info.
        for (int i = 0; i < (int)MediaTypes.Count; i++)
        {
            GameObject mediaScrollObj = Instantiate(m_scrollItemPrefab) as GameObject;
            // SetParent keeps the world transform by default, so scale and position are reset to
            // sit correctly under the content.
            mediaScrollObj.transform.SetParent(m_contentTransform);
            mediaScrollObj.transform.localScale = Vector3.one;
            mediaScrollObj.transform.localPosition = Vector3.zero;

            DDMediaScrollItem mediaItem = mediaScrollObj.GetComponent<DDMediaScrollItem>();
            // Passes the loop index, so the items follow MediaTypes order.
            mediaItem.SetInfo(i);
            mediaItem.RefreshAll();
        }
    }

    public override void Open()
    {
        base.Open();

        RefreshAll();
    }

    public void RefreshAll()
    {
		// The Desc text is a format string whose {0} receives AllMediaEffectRate, and it is
		// appended after the title text.
		m_titleText.text = DDLocalizationManager.GetText("MediaPanel.Title") + String.Format(DDLocalizationManager.GetText("MediaPanel.Desc"), DDPlayerData.AllMediaEffectRate);

        // By default this finds only active children, so inactive items are not refreshed.
        DDScrollItem[] itemArray = GetComponentsInChildren<DDScrollItem>();
        foreach (DDScrollItem item in itemArray)
        {
            item.RefreshAll();
        }
    }
}
