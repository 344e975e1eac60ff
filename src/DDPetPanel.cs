/*
 * Pet list popup. Start builds one row per pet type from a prefab under the scroll content. Each
 * Open refreshes the title, which includes the total pet earnings per second, and then refreshes
 * every scroll item under the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class DDPetPanel : DDPopUpPanel
{
	public static DDPetPanel Instance;

	[SerializeField]
	Object m_scrollItemPrefab;
	[SerializeField]
	Transform m_contentTransform;

	[SerializeField]
	Text m_titleText;


	protected void Awake()
	{
		base.Awake ();

		Instance = this;
	}
	protected void Start()
	{
		// Builds one row per pet once. Each row gets its loop index, so row order follows the index.
		for(int i=0; i<(int)PetTypes.Count; i++)
		{
			// The prefab field is typed as Object, so the clone is cast to a GameObject; the
			// prefab must be a GameObject.
			GameObject newScrollItemObject = (GameObject)Instantiate (m_scrollItemPrefab);
			newScrollItemObject.transform.SetParent (m_contentTransform);
			// SetParent keeps the world transform by default. Resetting the local scale and
			// position afterwards undoes the adjustment made for the new parent.
			newScrollItemObject.transform.localScale = Vector3.one;
			newScrollItemObject.transform.localPosition = Vector3.zero;


			// The prefab must carry a DDPetScrollItem component, or this lookup returns null.
			DDPetScrollItem newScrollItem = newScrollItemObject.GetComponent<DDPetScrollItem> ();
			newScrollItem.SetInfo (i);
			newScrollItem.RefreshAll ();
		}
	}

	public override void Open()
	{
		base.Open ();

		RefreshAll ();
	}

	public void RefreshAll()
	{
		// The title text and the formatted description are joined directly. PetPanel.Desc must
		// contain a {0} placeholder for the earnings amount.
		m_titleText.text = DDLocalizationManager.GetText ("PetPanel.Title") + string.Format(DDLocalizationManager.GetText ("PetPanel.Desc"), DDUtil.GetKoreanAmountString(DDPlayerData.AllPetsEarningPerSec));

		// Without the includeInactive argument, only scroll items on active objects are found and
		// refreshed.
		DDScrollItem[] scrollItemList = GetComponentsInChildren<DDScrollItem> ();
		foreach(DDScrollItem scrollItem in scrollItemList)
		{
			scrollItem.RefreshAll ();
		}
	}
}
