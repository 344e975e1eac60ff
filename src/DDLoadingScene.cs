/*
 * Loads localization tables and the market, other-apps, upgrade and achievement data on Awake,
 * then on Start locks the screen and runs a coroutine. That coroutine may fetch a remote JSON
 * app-info file, which sets coupon and ad flags on the game manager and gives a minimum executable
 * version. Below that version an update dialog opens; otherwise the scene changes to MainScene or
 * IntroScene, depending on whether the intro was played.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DDLoadingScene : DDScene
{
	public static DDLoadingScene Instance;

	protected void Awake()
	{
		base.Awake ();

		DDLoadingScene.Instance = this;

		Screen.SetResolution (720, 1280, true);

        // 로컬라이징 적용
        int count = Enum.GetNames (typeof(LanguageTypes)).Length;
        // Each index is cast to LanguageTypes, so this covers the enum only if its values run from
        // 0 without gaps; the file name uses the lowercased member name.
        for (int i = 0; i < count; i++)
        {
            DDLocalizationManager.LoadData((LanguageTypes)i, "Localizations/localization_" + ((LanguageTypes)i).ToString ().ToLower ());
        }

        // 마켓 데이터 로딩
        DDMarketDataManager.LoadDataFile ("Data/market_data");
        DDOtherAppsDataManager.LoadDataFile ("Data/other_apps_data");

        // 업그레이드 데이터 로딩
        DDUpgradeDataManager.LoadDataFile ("Data/upgrade_data");

		// 업적 데이터 로딩
		DDAchievementDataManager.LoadDataFile ("Data/achievement_data");
    }

	
	protected void Start()
	{
		base.Start ();
        // Runs after Awake has loaded every table, so the loading text below can be looked up.
        DDLocalizationManager.SetLanguageType(DDGameManager.Instance.DefaultLanguage);

        // 버전체크가 있을 수 있으므로, 대기 화면으로 막는다.
        DDLoadingLockPanel.Instance.Activate();
        DDLoadingLockPanel.Instance.ShowLoadingText(DDLocalizationManager.GetText("Common.AppLoading"));

        // 버전체크
        StartCoroutine (CoNext ());
	}


	
	private IEnumerator CoNext()
    {
        // Stays 0 when no URL is set, so the forced update then triggers only for a negative
        // AppExecuteVersion.
        int minExecuteVersion = 0;
        if (!String.IsNullOrEmpty(DDGameManager.Instance.AppInfoFileUrl))
        {
            yield return StartCoroutine(CoCheckVersion((value) =>
            {
                minExecuteVersion = value;
            }));
        }

        // 강제업데이트
        if (DDGameManager.Instance.AppExecuteVersion < minExecuteVersion)
        {
            // No scene change follows, so the player stays on this scene with only the update
            // button.
            DDLoadingLockPanel.Instance.Deactivate();

            DDDialogManager.Instance.GetDialog().Open(string.Empty,
                                                      DDLocalizationManager.GetText("Market.UpdateNewVersion"),
                                                      DDLocalizationManager.GetText("Market.Update"),
                                                      OnUpdateButtonClicked,
                                                      true);
            
        }
        else
        {

            if (DDPlayerManager.Instance.IsIntroAleadyPlayed())
            {
                ChangeScene("MainScene");
            }
            else
            {
                ChangeScene("IntroScene");
            }
        }
                       
    }

    private IEnumerator CoCheckVersion(Action<int> result)
    {
        float elapsedTime = 0.0f;
        // Appending Time.time, e.g. "?3.2", gives each request a distinct URL.
        WWW www = new WWW(DDGameManager.Instance.AppInfoFileUrl + "?" + Time.time.ToString());
        while (!www.isDone)
        {
            yield return null;

            elapsedTime += Time.deltaTime;
            // Stops waiting after about five seconds; the unfinished request then reports 0.
            if (elapsedTime > 5.0f)
                break;
        }

        try
        {
            if (!www.isDone)
                result(0);
            else if (!string.IsNullOrEmpty(www.error))
                result(0);
            else
            {
                // A missing key or bad JSON throws into the catch, which reports 0, but flags set
                // before the throw keep their new values.
                var hashtable = (Hashtable)DDMiniJSON.JsonDecode(www.text);

                DDGameManager.Instance.IsEventCouponRegistered = hashtable ["EventCouponRegistered"].ToString().Equals ("Y");
                DDGameManager.Instance.m_doNotUseUnityAds = hashtable["DoNotUseUnityAds"].ToString().Equals ("Y");
                DDGameManager.Instance.m_doNotUseAdmob = hashtable["DoNotUseAdmob"].ToString().Equals ("Y");

                result(int.Parse(hashtable["min_execute_version"].ToString()));
            }
        }
        catch (Exception)
        {
            result(0);
        }

    }

    public void OnUpdateButtonClicked()
    {
        Application.OpenURL(DDMarketDataManager.GetInstallUrl(DDGameManager.Instance.MarketType, DDGameManager.Instance.SalesCountryType));
    }
}
