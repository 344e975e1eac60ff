using System;
using System.Collections;
using System.Numerics;
using UnityEngine;

/// <summary>
/// The main scene: taps, income (shown every EarningRefreshTime), boosters, loot boxes, item pick-up,
/// reward ads, server save and load, come-back notifications.
/// </summary>
public class DDMainScene : DDScene
{
    public static DDMainScene Instance;

    // 지원자들 (SupporterTypes 순서, 구입 전에는 숨김)
    [SerializeField]
    private DDSupporter[] m_supporterList;
    // 상자가 나오는 지점
    [SerializeField]
    private Transform m_lootBoxSpawnPoint;

    private DateTime m_lastTouchedTime = DateTime.Now;
    public DateTime LastTouchedTime { get { return m_lastTouchedTime; } }

    // 부스터별 남은 시간 (BoosterTypes 순서)
    private float[] m_remainBoosterTimeList = new float[(int)BoosterTypes.Count];
    public float[] RemainBoosterTimeList { get { return m_remainBoosterTimeList; } }

    private float m_remainEarningRefreshTime;
    private float m_remainRapidTapTime;
    private float m_remainLootBoxSpawnTime;

    #region 유니티 콜백
    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    protected new void Start()
    {
        base.Start();

        DDPlayerData.LoadFromPrefs();
        RefreshAll();

        m_remainEarningRefreshTime = DDGameManager.Instance.EarningRefreshTime;
        m_remainLootBoxSpawnTime = DDGameManager.Instance.MinLootBoxSpawnIntervalTime;

        // A new player names the hero first.
        if (string.IsNullOrEmpty(DDPlayerData.Nickname))
        {
            DDNicknameInputPanel.Instance.Open();
        }
    }

    protected new void Update()
    {
        base.Update();

        float deltaTime = Time.deltaTime;

        if (Input.GetMouseButtonDown(0))
        {
            OnTouchScreen();
        }

        for (int i = 0; i < m_remainBoosterTimeList.Length; i++)
        {
            m_remainBoosterTimeList[i] = Mathf.Max(0f, m_remainBoosterTimeList[i] - deltaTime);
        }

        // 연타 부스터: 스스로 탭한다
        if (m_remainBoosterTimeList[(int)BoosterTypes.RapidTap] > 0f)
        {
            m_remainRapidTapTime -= deltaTime;
            if (m_remainRapidTapTime <= 0f)
            {
                m_remainRapidTapTime += DDGameManager.Instance.RapidTapIntervalTime;
                Tap();
            }
        }

        m_remainEarningRefreshTime -= deltaTime;
        if (m_remainEarningRefreshTime <= 0f)
        {
            m_remainEarningRefreshTime += DDGameManager.Instance.EarningRefreshTime;
            Earn(DDGameManager.Instance.EarningRefreshTime);
        }

        m_remainLootBoxSpawnTime -= deltaTime;
        if (m_remainLootBoxSpawnTime <= 0f)
        {
            m_remainLootBoxSpawnTime = DDGameManager.Instance.MinLootBoxSpawnIntervalTime;
            if (DDItemPool.Instance.GetActiveItemCount(ItemCodes.LootBox) < DDGameManager.Instance.MaxLootBoxCountOnField)
            {
                DDItemPool.Instance.GetItem(ItemCodes.LootBox).Place(m_lootBoxSpawnPoint.position).Reset().TakeOff();
            }
        }
    }

    /// <summary>
    /// Leaving saves and schedules the come-back notifications; coming back cancels them.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            DDPlayerData.SaveToPrefs();
            DDComeBackManager.Instance.RegisterComeBackNotifications();
        }
        else
        {
            DDComeBackManager.Instance.CancelPreviousNotifications();
        }
    }

    void OnApplicationQuit()
    {
        DDPlayerData.SaveToPrefs();
    }

    // A restart reloads this scene, whose Start loads the prefs again: the progress is saved on the way out.
    protected new void OnDestroy()
    {
        base.OnDestroy();
        DDPlayerData.SaveToPrefs();
    }
    #endregion

    #region 탭, 수입
    /// <summary>
    /// Earning per tap with the running tap boosters.
    /// </summary>
    public BigInteger EarningPerTap
    {
        get { return DDPlayerData.EarningPerTapWithoutBooster * GetBoostRate(BoosterTypes.TapEarningBooster) * GetBoostRate(BoosterTypes.SuperTapEarningBooster); }
    }

    /// <summary>
    /// Earning per second with the running per-second boosters.
    /// </summary>
    public BigInteger EarningPerSec
    {
        get { return DDPlayerData.TotalEarningPerSecWithoutBooster * GetBoostRate(BoosterTypes.SecEarningBooster) * GetBoostRate(BoosterTypes.SuperSecEarningBooster); }
    }

    private int GetBoostRate(BoosterTypes boosterType)
    {
        return m_remainBoosterTimeList[(int)boosterType] > 0f ? DDUpgradeDataManager.GetBoosterInfo(boosterType).EffectValue : 1;
    }

    public void StartBooster(BoosterTypes boosterType)
    {
        m_remainBoosterTimeList[(int)boosterType] += DDUpgradeDataManager.GetBoosterInfo(boosterType).Time;
    }

    /// <summary>
    /// A touch on the play area (no popup open): an item under it is picked up, else the hero taps.
    /// </summary>
    private void OnTouchScreen()
    {
        if (DDPopUpPanelManager.Instance.PanelStackCount > 0)
        {
            return;
        }

        m_lastTouchedTime = DateTime.Now;

        UnityEngine.Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Collider2D touchedCollider = Physics2D.OverlapPoint(worldPoint);
        DDItem item = touchedCollider != null ? touchedCollider.GetComponentInParent<DDItem>() : null;
        if (item != null)
        {
            item.GotIt();
            return;
        }

        DDAutoMouseDetector.Instance.CheckTap();
        // While the sum question is open taps earn nothing.
        if (DDAutoMouseQuestionPanel.Instance.isActiveAndEnabled)
        {
            return;
        }

        Tap();
    }

    private void Tap()
    {
        DDPlayerData.AddMoney(EarningPerTap);
        DDPlayerData.AddAchievementCount(AchievementTypes.TotalTapCount);
        DDHero.Instance.Tap();
        RefreshAllUI();
    }

    // Income is paid by the whole second: per refresh, 1 won a second would round down to nothing.
    private float m_unpaidEarningTime;

    private void Earn(float seconds)
    {
        m_unpaidEarningTime += seconds;
        int paidSeconds = (int)m_unpaidEarningTime;
        m_unpaidEarningTime -= paidSeconds;
        DDPlayerData.AddMoney(EarningPerSec * paidSeconds);
        DDPlayerData.PassTime(paidSeconds);
        RefreshAllUI();
    }

    /// <summary>
    /// Credits a picked-up item: money, gems, or a food item's money that also counts toward its
    /// achievement.
    /// </summary>
    public void OnGetItem(ItemCodes itemCode, BigInteger value)
    {
        switch (itemCode)
        {
            case ItemCodes.Gem:
                DDPlayerData.AddGem((int)value);
                break;
            case ItemCodes.Chicken:
                DDPlayerData.AddAchievementCount(AchievementTypes.TotalChickenCount);
                DDPlayerData.AddMoney(value);
                break;
            case ItemCodes.Pizza:
                DDPlayerData.AddAchievementCount(AchievementTypes.TotalPizzaCount);
                DDPlayerData.AddMoney(value);
                break;
            case ItemCodes.Zzazang:
                DDPlayerData.AddAchievementCount(AchievementTypes.TotalZzazangCount);
                DDPlayerData.AddMoney(value);
                break;
            case ItemCodes.Money:
                DDPlayerData.AddMoney(value);
                break;
        }

        RefreshAllUI();
    }
    #endregion

    #region 화면 갱신
    /// <summary>
    /// Shows the gear rooms and the hero's costume, then the UI (DDPlayerData keeps its derived
    /// values up to date itself).
    /// </summary>
    public override void RefreshAll()
    {
        // The room of the last bought gear is shown.
        DDGearManager.Instance.ChangeGearSet(Mathf.Max(0, (int)DDPlayerData.CurrentGearLevel) / DDGameManager.GearCountPerSet);
        DDGearManager.Instance.RefreshGear();
        DDHero.Instance.ApplyCostume();

        base.RefreshAll();
    }

    public override void RefreshAllUI()
    {
        DDMainPanel.Instance.RefreshAll();
        DDHeroPanel.Instance.RefreshAll();
        // The open shop panel too (four of them hide DDPanel.RefreshAll, so each is called by its own type).
        if (DDSupporterPanel.Instance.isActiveAndEnabled) DDSupporterPanel.Instance.RefreshAll();
        if (DDCostumePanel.Instance.isActiveAndEnabled) DDCostumePanel.Instance.RefreshAll();
        if (DDMediaPanel.Instance.isActiveAndEnabled) DDMediaPanel.Instance.RefreshAll();
        if (DDPetPanel.Instance.isActiveAndEnabled) DDPetPanel.Instance.RefreshAll();
        if (DDCompanyPanel.Instance.isActiveAndEnabled) DDCompanyPanel.Instance.RefreshAll();
        if (DDCyberCafePanel.Instance.isActiveAndEnabled) DDCyberCafePanel.Instance.RefreshAll();

        for (int i = 0; i < m_supporterList.Length; i++)
        {
            m_supporterList[i].gameObject.SetActive(DDPlayerData.IsSupporterBought((SupporterTypes)i));
        }
    }

    public void ShowSupporterDeployEffect(SupporterTypes supporterType)
    {
        DDSupporter supporter = m_supporterList[(int)supporterType];
        supporter.gameObject.SetActive(true);
        DDEffectPool.Instance.GetEffect(EffectCodes.DeployedRed).Place(supporter.transform.position).Reset().TakeOff();
    }
    #endregion

    #region 광고 보상
    /// <summary>
    /// Shows a reward ad (AdMob when ready, else Unity Ads); a finished ad gives the delivery's
    /// gems or super gems and counts the view.
    /// </summary>
    public void ShowSpecialRewardAd(bool superGem)
    {
        DDAdManager.AdCallback onFinished = () =>
        {
            int reward = superGem ? DDGameManager.Instance.DeliverySuperGemRewardAfterAds : DDGameManager.Instance.DeliveryGemRewardAfterAds;
            if (superGem)
                DDPlayerData.AddSuperGem(reward);
            else
                DDPlayerData.AddGem(reward);

            DDPlayerData.AddAchievementCount(AchievementTypes.TotalAdViewCount);
            DDPlayerData.SaveToPrefs();
            RefreshAllUI();

            DDDialogManager.Instance.GetValueDialog().Open(superGem ? CurrencyTypes.SuperGem : CurrencyTypes.Gem,
                "x " + reward + " " + DDLocalizationManager.GetText("Common.CountUnit"), true,
                DDLocalizationManager.GetText("DialogPanel.DeliveryRewarded"), DDLocalizationManager.GetText("Common.OK"), null);
        };

        if (DDAdMobManager.Instance.IsReadyRewardVideoAd())
        {
            DDAdMobManager.Instance.ShowRewardVideoAd(onFinished, null, null);
        }
        else
        {
            DDUnityAdsManager.Instance.ShowRewardVideoAd(onFinished, null, null);
        }
    }
    #endregion

    #region 서버 저장, 불러오기
    public void SaveToServer()
    {
        StartCoroutine(CoSaveToServer());
    }

    public void LoadFromServer()
    {
        StartCoroutine(CoLoadFromServer());
    }

    private IEnumerator CoSaveToServer()
    {
        Hashtable param = new Hashtable();
        param["user_account"] = DDSocialManager.Instance.UserId;
        param["data"] = DDPlayerData.GetSaveText();

        Hashtable answer = null;
        yield return StartCoroutine(CoCallServer(DDGameManager.Instance.ServerApiSaveUrl, param, result => answer = result));

        if (answer != null)
        {
            // The account that owns the server data from now on.
            DDPlayerData.UserAccount = DDSocialManager.Instance.UserId;
            DDPlayerData.SaveToPrefs();
            ShowOkDialog("DialogPanel.ServerSaveCompleted");
        }
    }

    private IEnumerator CoLoadFromServer()
    {
        Hashtable param = new Hashtable();
        param["user_account"] = DDSocialManager.Instance.UserId;

        Hashtable answer = null;
        yield return StartCoroutine(CoCallServer(DDGameManager.Instance.ServerApiLoadUrl, param, result => answer = result));

        if (answer == null)
        {
            yield break;
        }

        if (answer["data"] == null || !DDPlayerData.LoadSaveText(answer["data"].ToString()))
        {
            DDNetworkManager.ShowServerErrorCode(ServerCodeTypes.ERROR_MAIN_LOAD);
            yield break;
        }

        DDPlayerData.UserAccount = DDSocialManager.Instance.UserId;
        DDPlayerData.SaveToPrefs();

        // Counts today's loads for the daily limit that DDSettingPanel checks.
        string today = DateTime.Now.ToString("yyyyMMdd");
        int loadCount = PlayerPrefs.GetString("LastServerLoadDate", today) == today ? PlayerPrefs.GetInt("LastServerLoadCountInOneDay", 0) : 0;
        PlayerPrefs.SetString("LastServerLoadDate", today);
        PlayerPrefs.SetInt("LastServerLoadCountInOneDay", loadCount + 1);
        PlayerPrefs.Save();

        RefreshAll();
        ShowOkDialog("DialogPanel.ServerLoadCompleted");
    }

    /// <summary>
    /// Posts param as AES-encrypted JSON in the form field "param" and reports the decrypted answer
    /// when its result_code is 0; otherwise shows the error and reports null.
    /// </summary>
    private IEnumerator CoCallServer(string url, Hashtable param, Action<Hashtable> result)
    {
        DDLoadingLockPanel.Instance.Activate();

        WWWForm form = new WWWForm();
        form.AddField("param", DDAES256Cipher.AES_encrypt(DDMiniJSON.JsonEncode(param), DDGameManager.AesKey));

        string answerText = string.Empty;
        yield return StartCoroutine(DDNetworkManager.Instance.CoWebAPICall(url, form, text => answerText = text));

        DDLoadingLockPanel.Instance.Deactivate();

        Hashtable answer = null;
        try
        {
            answer = DDMiniJSON.JsonDecode(DDAES256Cipher.AES_decrypt(answerText, DDGameManager.AesKey)) as Hashtable;
        }
        catch (Exception)
        {
            answer = null;
        }

        if (answer == null || answer["result_code"] == null)
        {
            ShowOkDialog("DialogPanel.CheckInternetConnection");
            result(null);
        }
        else if (int.Parse(answer["result_code"].ToString()) != (int)ServerCodeTypes.SUCESS)
        {
            DDNetworkManager.ShowServerErrorCode((ServerCodeTypes)int.Parse(answer["result_code"].ToString()));
            result(null);
        }
        else
        {
            result(answer);
        }
    }

    private void ShowOkDialog(string textKey)
    {
        DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText(textKey), DDLocalizationManager.GetText("Common.OK"), null, true);
    }
    #endregion
}
