/*
 * Popup shown when the player wants to leave the game. Awake localizes its labels. Open fills each
 * slot with another app's icon and localized name, a download button opens that app's install
 * page, and the quit button closes the application.
 */
using UnityEngine;
using UnityEngine.UI;
using Security;
using UnityEngine.Analytics;

public class DDQuitPanel : DDPopUpPanel
{
	public static DDQuitPanel Instance;

	[SerializeField]
	Image[] m_otherAppScreenshotList;
	[SerializeField]
	Text[] m_otherAppNameTextList;

	string m_selectedOtherAppId;


	[SerializeField]
	Text m_titleText;
	[SerializeField]
	Text m_contentText;
	[SerializeField]
	Text m_resumeButtonText;
	[SerializeField]
	Text m_quitButtonText;


	protected void Awake()
	{
		base.Awake ();

		Instance = this;


		if(m_titleText != null)
		{
			m_titleText.text = DDLocalizationManager.GetText ("QuitPanel.Title");
		}

		if(m_contentText != null)
		{
			m_contentText.text = DDLocalizationManager.GetText ("QuitPanel.Content");
		}

		if(m_resumeButtonText != null)
		{
			m_resumeButtonText.text = DDLocalizationManager.GetText ("QuitPanel.Resume");
		}

		if(m_quitButtonText != null)
		{
			m_quitButtonText.text = DDLocalizationManager.GetText ("QuitPanel.Quit");
		}
	}
	protected void Start()
	{
		base.Start ();
	}

	public override void Open()
	{
		base.Open ();

		// The slot count comes from the screenshot array. The name-text array and OtherAppInfoList
		// must have at least that many entries.
		for(int i=0; i<m_otherAppScreenshotList.Length; i++)
		{
			m_otherAppScreenshotList [i].sprite = DDOtherAppsManager.Instance.OtherAppInfoList [i].IconSprite;
			// The name is looked up under the key OtherApps.<id>.Name.
			m_otherAppNameTextList [i].text = DDLocalizationManager.GetText ("OtherApps." + DDOtherAppsManager.Instance.OtherAppInfoList[i].Id.ToString () + ".Name");
		}
	}

	public void OnQuitButtonClicked()
	{
		Application.Quit ();
	}

	/// <summary>
	/// idx is an index into OtherAppInfoList, matching the slot order used in Open.
	/// </summary>
	public void OnOtherAppDownloadButtonClicked(int idx)
	{
		string appId = DDOtherAppsManager.Instance.OtherAppInfoList [idx].Id.ToString ();

		// The install URL depends on the app id, the market type and the sales country.
		Application.OpenURL (DDOtherAppsDataManager.GetInstallUrl(appId, DDGameManager.Instance.MarketType,  DDGameManager.Instance.SalesCountryType));
	}
}
