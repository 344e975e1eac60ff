using UnityEngine;
using System.Numerics;
using UnityEngine.UI;

/// <summary>
/// Lists the seven supporters and shows the combined earning per second in the title.
/// </summary>
public class DDSupporterPanel : DDPopUpPanel
{
	// Singleton instance
	public static DDSupporterPanel Instance = null;

	[SerializeField]
	private GameObject m_scrollItemPrefab;
	[SerializeField]
	private Transform m_contentTransform;
	[SerializeField]
	private Text m_titleText;
	[SerializeField]
	private Text m_descText;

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
		// Builds one row per supporter type; each index is cast to a supporter type by the
		// row.
		for (int i = 0; i < (int)SupporterTypes.Count; i++)
		{
			GameObject itemObject = Instantiate(m_scrollItemPrefab);
			itemObject.transform.SetParent(m_contentTransform);
			itemObject.transform.localScale = UnityEngine.Vector3.one;
			itemObject.transform.localPosition = UnityEngine.Vector3.zero;

			DDSupporterScrollItem scrollItem = itemObject.GetComponent<DDSupporterScrollItem>();
			// SetInfo must run before RefreshAll, since the refresh reads the type and info it
			// sets.
			scrollItem.SetInfo(i);
			scrollItem.RefreshAll();
		}
	}

	// Called when this panel is open
	public override void Open()
	{
		// Call super class' Open()
		base.Open();

		// Refresh all UIs
		RefreshAll();
	}

	// Refresh all UIs
	public void RefreshAll()
	{
		// Refresh texts
		m_titleText.text = DDLocalizationManager.GetText("SupporterPanel.Title") + string.Format(DDLocalizationManager.GetText("SupporterPanel.Desc"), DDUtil.GetKoreanAmountString(DDPlayerData.AllSupportersEarningPerSec));

		// Finds rows among all children, so it also reaches rows created in Start.
		DDScrollItem[] items = GetComponentsInChildren<DDScrollItem>();
		foreach (DDScrollItem eachItem in items)
		{
			eachItem.RefreshAll();
		}
	}
}
