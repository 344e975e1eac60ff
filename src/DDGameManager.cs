/*
 * Holds the game's tuning numbers, test switches, store settings and server settings as fields set
 * in the Unity Inspector, most of them exposed through get-only properties. A few counts live in
 * public static fields that are read without an instance. Awake stores the component in the static
 * Instance and turns off screen sleep. Code that reaches settings through Instance must therefore
 * run after this component's Awake, because Instance is null until then. The public fields and the
 * static counts can be overwritten by any script, unlike the property-backed settings.
 */
using UnityEngine;

public class DDGameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and never cleared here. If several of these components exist, the one whose
    /// Awake runs last is left in Instance.
    /// </summary>
    public static DDGameManager Instance;

    // 현재 실행되는 버전 넘버
    [SerializeField]
    protected int m_appExecuteVersion;

    public int AppExecuteVersion
    {
        get { return m_appExecuteVersion; }
    }

    [SerializeField]
    private string m_showingMarketVersion;

    public string ShowingMarketVersion
    {
        get { return m_showingMarketVersion; }
    }

    /// <summary>
    /// These counts are static fields rather than constants, so assigning one at runtime changes it
    /// for every reader. GearCountPerSet and GearSetCount give 20 × 6 = 120 gear numbers. The gear
    /// manager splits a gear number into set and slot by blocks of 20, so gear 47 lands in set 2,
    /// slot 7.
    /// </summary>
    public static int TargetFPS = 60;
    public static int MaxVolumeLevel = 10;
    public static int HeroCount = 3;
    public static int GearCountPerSet = 20;
    public static int GearSetCount = 6;
    /// <summary>
    /// Pets use the same block layout: 8 per set times 2 sets gives 16 pets.
    /// </summary>
    public static int PetCountPerSet = 8;
    public static int PetSetCount = 2;

    //----- For Test 설정들 -----
    [SerializeField]
    private bool m_deletePreviousPlayerDataForTest;
    public bool DeletePreviousPlayerDataForTest { get { return m_deletePreviousPlayerDataForTest; } }
    /// <summary>
    /// The initializer 1 only seeds a newly added component. As with every [SerializeField] here,
    /// the value saved in the scene or prefab is what the getter returns.
    /// </summary>
    [SerializeField]
    private int m_tapEarningApplyRate = 1;
    public int TapEarningApplyRate { get { return m_tapEarningApplyRate; } }
    [SerializeField]
    private int m_secEarningApplyRate = 1;
    public int SecEarningApplyRate { get { return m_secEarningApplyRate; } }
    [SerializeField]
    private string m_initialMoneyForTest;
    /// <summary>
    /// Starting money is stored as text, like the large earning values further down. For example,
    /// the supporters value 5211874200 is above int's maximum of 2147483647, so whatever reads
    /// these strings decides how to parse them.
    /// </summary>
    public string InitialMoneyForTest { get { return m_initialMoneyForTest; } }
    [SerializeField]
    private int m_initialGemForTest;
    public int InitialGemForTest { get { return m_initialGemForTest; } }
    [SerializeField]
    private int m_initialSuperGemForTest;
    public int InitialSuperGemForTest { get { return m_initialSuperGemForTest; } }
    [SerializeField]
    private bool m_youCanDoItAllForFreeForTest;
    public bool YouCanDoItAllForFreeForTest { get { return m_youCanDoItAllForFreeForTest; } }
    [SerializeField]
    private bool m_autoOpenGachaForTest;
    public bool AutoOpenGachaForTest { get { return m_autoOpenGachaForTest; } }

    /// <summary>
    /// From here the test and ad switches are plain public fields with no property, so any script
    /// can both read and overwrite them on the component.
    /// </summary>
    public bool m_setUnityAdsToTestMode;

    public bool m_setAdmobToTestMode;

    public bool m_doNotUseUnityAds;
    public bool m_doNotUseAdmob;
    public bool m_skipIntroSceneForTest;
    public bool m_skipAttendance;
    public bool m_rapidTapPriceFreeForTest;
    public bool m_useInitialValueForTest;
    public int m_initialGradeBoostValueForTest = 100;
    public int m_chickenTapSpeedPerSecForTest = 20;
    /// <summary>
    /// The hero base price is a ulong, so it cannot be negative and holds values up to about 1.8 ×
    /// 10^19. The neighbouring earning values are strings instead.
    /// </summary>
    public ulong m_initialHeroBasePriceForTest = 10000;
    public string m_initialHeroEarningPerTapForTest = "600";
    public int m_initialAllGearRateForTest = 241;
    public int m_initialAllCostumeEffectRate = 626;
    public string m_initialAllSupportersEarningPerSec = "5211874200";
    public string m_initialAllPetsEarningPerSec = "81389900";
    public int m_initialAllMediaEffectRate = 27;
    public int m_initialAllGoodsEffectRate = 2000;

    [SerializeField]
    private LanguageTypes m_defaultLanguage;

    public LanguageTypes DefaultLanguage { get { return m_defaultLanguage; } }

    // 마켓 타입
    [SerializeField]
    protected MarketTypes m_marketType;

    public MarketTypes MarketType { get { return m_marketType; } }

    [SerializeField]
    protected SalesCountryTypes m_salesCountryType;

    public SalesCountryTypes SalesCountryType { get { return m_salesCountryType; } }

    [SerializeField]
    protected string m_appStoreAppInfoFileUrl;
    [SerializeField]
    protected string m_googlePlayAppInfoFileUrl;

    /// <summary>
    /// Only MarketTypes.AppStore selects the App Store URL. Every other market value falls through
    /// to the Google Play URL.
    /// </summary>
    public string AppInfoFileUrl
    {
        get
        {
            if (m_marketType == MarketTypes.AppStore)
                return m_appStoreAppInfoFileUrl;
            else
                return m_googlePlayAppInfoFileUrl;
        }
    }

    [SerializeField]
    private int m_heroMaxLevel = 500;
    public int HeroMaxLevel { get { return m_heroMaxLevel; } }

    [SerializeField]
    private int m_supporterMaxLevel = 500;
    public int SupporterMaxLevel { get { return m_supporterMaxLevel; } }

    [SerializeField]
    private float m_gravityForce = 9.81f;
    public float GravityForce { get { return m_gravityForce; } }

    [SerializeField]
    private int m_maxServerLoadCountInOneDay = 2;
    public int MaxServerLoadCountInOneDay { get { return m_maxServerLoadCountInOneDay; } }

    // 최대 동시에 터치되는 카운트 (이 이상은 강제로 보너스 적용)
    [SerializeField]
    private int m_maxTouchCountAtOnce = 3;
    public int MaxTouchCountAtOnce { get { return m_maxTouchCountAtOnce; } }

    // 초당 최대 터치 횟수
    [SerializeField]
    private int m_maxTapCountInOneSec = 25;
    public int MaxTapCountInOneSec { get { return m_maxTapCountInOneSec; } }

    [SerializeField]
    private int m_maxLootBoxCountOnField = 2;
    public int MaxLootBoxCountOnField { get { return m_maxLootBoxCountOnField; } }

    [SerializeField]
    private int m_minLootBoxSpawnIntervalTime = 7;
    public int MinLootBoxSpawnIntervalTime { get { return m_minLootBoxSpawnIntervalTime; } }

    [SerializeField]
    private int m_itemMoneyValueRate = 5;
    public int ItemMoneyValueRate { get { return m_itemMoneyValueRate; } }

    [SerializeField]
    private int m_balloonMoneyValueTime = 30;
    public int BalloonMoneyValueTime { get { return m_balloonMoneyValueTime; } }

    [SerializeField]
    private float m_rageTime;
    public float RageTime { get { return m_rageTime; } }

    [SerializeField]
    private float m_autoTapBaseIntervalTime = 3;
    public float AutoTapBaseIntervalTime { get { return m_autoTapBaseIntervalTime; } }

    [SerializeField]
    private int m_nextSupporterUnlockLevel = 3;
    public int NextSupporterUnlockLevel { get { return m_nextSupporterUnlockLevel; } }

    [SerializeField]
    private float m_supporterPriceSaltValue = 0.06f;
    public float SupporterPriceSaltValue { get { return m_supporterPriceSaltValue; } }

    /// <summary>
    /// 10 × 60 × 60 evaluates to 36000 at compile time, and the company cap below evaluates to
    /// 18000. Both are plain floats, and no upper bound is enforced here.
    /// </summary>
    [SerializeField]
    private float m_maxOffTime = 10 * 60 * 60;
    public float MaxOffTime { get { return m_maxOffTime; } }

    [SerializeField]
    private float m_maxCompanyOffTime = 5 * 60 * 60;

    public float MaxCompanyOffTime { get { return m_maxCompanyOffTime; } }

    [SerializeField]
    private float m_earningInOffTimeRate = 0.01f;
    public float EarningInOffTimeRate { get { return m_earningInOffTimeRate; } }

    [SerializeField]
    private float m_companyIncreaseInOffTimeRate = 0.01f;
    public float CompanyIncreaseInOffTimeRate { get { return m_companyIncreaseInOffTimeRate; } }

    [SerializeField]
    private int m_minEarningInOffDialogShowTime = 2 * 60;
    /// <summary>
    /// The backing field is an int but the property is a float, so the stored 120 (2 × 60) reaches
    /// callers as 120f through implicit widening.
    /// </summary>
    public float MinEarningInOffDialogShowTime { get { return m_minEarningInOffDialogShowTime; } }

    [SerializeField]
    private int m_minEarningInOffDialogShowMoney = 10000;
    public int MinEarningInOffDialogShowMoney { get { return m_minEarningInOffDialogShowMoney; } }

    [SerializeField]
    private int[] m_gachaPercentageList;
    /// <summary>
    /// The getter returns the array itself, not a copy, so writing to its elements changes the
    /// shared settings for every later reader.
    /// </summary>
    public int[] GachaPercentageList { get { return m_gachaPercentageList; } }

    [SerializeField]
    private int m_goodsRefundGemCount = 3;
    public int GoodsRefundGemCount { get { return m_goodsRefundGemCount; } }

    [SerializeField]
    private int m_adRewardCount;
    public int AdRewardCount { get { return m_adRewardCount; } }

    [SerializeField]
    private int m_deliveryGemReward = 3;
    public int DeliveryGemReward { get { return m_deliveryGemReward; } }

    [SerializeField]
    private int m_deliveryGemRewardAfterAds = 30;
    public int DeliveryGemRewardAfterAds { get { return m_deliveryGemRewardAfterAds; } }

    [SerializeField]
    private int m_deliverySuperGemRewardAfterAds = 2;
    public int DeliverySuperGemRewardAfterAds { get { return m_deliverySuperGemRewardAfterAds; } }

    /// <summary>
    /// Loot-box gem chances are whole-number percentages. With these initializers a real touch has
    /// twice the chance of an auto touch (20 against 10).
    /// </summary>
    [SerializeField]
    private int m_gemSpawnPercentageInLootBoxRealTouch = 20;
    public int GemSpawnPercentageInLootBoxRealTouch { get { return m_gemSpawnPercentageInLootBoxRealTouch; } }

    [SerializeField]
    private int m_gemSpawnPercentageInLootBoxAtAutoTouch = 10;
    public int GemSpawnPercentageInLootBoxAtAutoTouch { get { return m_gemSpawnPercentageInLootBoxAtAutoTouch; } }

    [SerializeField]
    private float m_earningRefreshTime = 0.5f;
    public float EarningRefreshTime { get { return m_earningRefreshTime; } }

    [SerializeField]
    private float m_rapidTapIntervalTime = 0.1f;
    public float RapidTapIntervalTime { get { return m_rapidTapIntervalTime; } }

    [SerializeField]
    private int m_baseRageMaxCount;
    public int BaseRageMaxCount { get { return m_baseRageMaxCount; } }

    [SerializeField]
    private int m_baseGpGainTouchedCount = 10;
    /// <summary>
    /// The property is named BaseGpTouchedCount while its field is m_baseGpGainTouchedCount. Search
    /// by either name when tracing uses.
    /// </summary>
    public int BaseGpTouchedCount { get { return m_baseGpGainTouchedCount; } }

    [SerializeField]
    private int m_defaultKillPercentage = 2;
    public int DefaultKillPercentage { get { return m_defaultKillPercentage; } }

    [SerializeField]
    private float m_fruitAppearPercentage;
    public float FruitAppearPercentage { get { return m_fruitAppearPercentage; } }

    [SerializeField]
    private float m_itemDeployMinForce;
    public float ItemDeployMinForce { get { return m_itemDeployMinForce; } }

    [SerializeField]
    private float m_itemDeployMaxForce;
    public float ItemDeployMaxForce { get { return m_itemDeployMaxForce; } }

    /// <summary>
    /// The min and max vectors, like the force pair above, are only stored here; nothing in this
    /// class checks that each min is below its max.
    /// </summary>
    [SerializeField]
    private Vector2 m_itemDeployMinVector;
    public Vector2 ItemDeployMinVector { get { return m_itemDeployMinVector; } }

    [SerializeField]
    private Vector2 m_itemDeployMaxVector;
    public Vector2 ItemDeployMaxVector { get { return m_itemDeployMaxVector; } }

    [SerializeField]
    private float m_powerRechargeAmountPerSec = 30;
    public float PowerRechargeAmountPerSec { get { return m_powerRechargeAmountPerSec; } }

    [SerializeField]
    private float m_powerReduceAmountPerSec = 10;
    public float PowerReduceAmountPerSec { get { return m_powerReduceAmountPerSec; } }

    public Vector3 m_hidePosition;

    [SerializeField]
    private int m_bonusCoin;
    public int BonusCoin { get { return m_bonusCoin; } }

    [SerializeField]
    private int m_danceCount;
    public int DanceCount { get { return m_danceCount; } }

    /// <summary>
    /// With these initializers, 10 stages per chapter times 5 chapters gives 50 campaign stages.
    /// </summary>
    [SerializeField]
    private int m_campaignStageCountPerChapter = 10;
    public int CampaignStageCountPerChapter { get { return m_campaignStageCountPerChapter; } }

    [SerializeField]
    private int m_campaignChapterCount = 5;
    public int CampaignChapterCount { get { return m_campaignChapterCount; } }

    [SerializeField]
    private float m_bodyColorChangeTimeWhenBeAttacked;
    public float BodyColorChangeTimeWhenBeAttacked { get { return m_bodyColorChangeTimeWhenBeAttacked; } }

    [SerializeField]
    private float m_waitWaveTimeWhenAllEnemyDead = 2;
    public float WaitWaveTimeWhenAllEnemyDead { get { return m_waitWaveTimeWhenAllEnemyDead; } }

    [SerializeField]
    private float m_shieldTime;
    public float ShieldTime { get { return m_shieldTime; } }

    [SerializeField]
    private float m_speedUpTime = 5;
    public float SpeedUpTime { get { return m_speedUpTime; } }

    [SerializeField]
    private float m_speedUpRate = 1.5f;
    public float SpeedUpRate { get { return m_speedUpRate; } }

    [SerializeField]
    private int m_gachaPrice;
    public int GachaPrice { get { return m_gachaPrice; } }

    [SerializeField]
    private float m_bodySpriteShakeDistanceWhenHit;
    public float BodySpriteShakeDistanceWhenHit { get { return m_bodySpriteShakeDistanceWhenHit; } }

    [SerializeField]
    private float m_cameraDampTraceWhenHeroAttack = 5;
    public float CameraDampTraceWhenHeroAttack { get { return m_cameraDampTraceWhenHeroAttack; } }

    [SerializeField]
    private float m_cameraDampTraceWhenHeroRun = 100;
    public float CameraDampTraceWhenHeroRun { get { return m_cameraDampTraceWhenHeroRun; } }

    [SerializeField]
    private float m_enemySpawnBaseDistanceFromHero = 10;
    public float EnemySpawnBaseDistanceFromHero { get { return m_enemySpawnBaseDistanceFromHero; } }

    [SerializeField]
    private float m_heroNormalAttackRangeDistance = 4;
    public float HeroNormalAttackRangeDistance { get { return m_heroNormalAttackRangeDistance; } }

    [SerializeField]
    private float m_heroCriticalAttackRangeDistance = 2;
    public float HeroCriticalAttackRangeDistance { get { return m_heroCriticalAttackRangeDistance; } }

    [SerializeField]
    private float m_heroAttackApproachDistance = 1.5f;
    public float HeroAttackApproachDistance { get { return m_heroAttackApproachDistance; } }

    [SerializeField]
    private float m_enemyDodgeDistanceFromHero;
    public float EnemyDodgeDistanceFromHero { get { return m_enemyDodgeDistanceFromHero; } }

    [SerializeField]
    private float m_enemyQuestionDistance;
    public float EnemyQuestionDistance { get { return m_enemyQuestionDistance; } }

    [SerializeField]
    private float m_enemyAttackDistance;
    public float EnemyAttackDistance { get { return m_enemyAttackDistance; } }

    [SerializeField]
    private float m_bomberRange = 10;
    public float BomberRange { get { return m_bomberRange; } }

    /// <summary>
    /// Starts at the same 0.1 as RapidTapIntervalTime but is a separate setting, so changing one
    /// leaves the other unchanged.
    /// </summary>
    [SerializeField]
    private float m_repeatTapIntervalTime = 0.1f;
    public float RepeatTapIntervalTime { get { return m_repeatTapIntervalTime; } }

    [SerializeField]
    private string m_serverApiSaveUrl;
    public string ServerApiSaveUrl { get { return m_serverApiSaveUrl; } }

    [SerializeField]
    private string m_serverApiLoadUrl;
    public string ServerApiLoadUrl { get { return m_serverApiLoadUrl; } }

    /// <summary>
    /// Being const, this value is copied into each referencing assembly at compile time, so
    /// changing it requires rebuilding those assemblies. No Inspector value can override it.
    /// </summary>
    public const string AesKey = "AES_KEY_PLACEHOLDER";

    [SerializeField]
    private string m_couponCheckUrl;
    public string CouponCheckUrl { get { return m_couponCheckUrl; } }

    [SerializeField]
    private string m_couponSaveUrl;
    public string CouponSaveUrl { get { return m_couponSaveUrl; } }

    /// <summary>
    /// Unlike the other server URLs, the time URL is a public field with no getter, so any script
    /// can replace it.
    /// </summary>
    public string m_serverTimeUrl;

    [SerializeField]
    private string m_contactEmailAddress;
    public string ContactEmailAddress { get { return m_contactEmailAddress; } }

    [SerializeField]
    private string m_cafeAddress;
    public string CafeAddress { get { return m_cafeAddress; } }

    public float m_defaultGold;
    public float m_defaultGem;

    [SerializeField]
    private float m_weaponPriceSaltValue;
    public float WeaponPriceSaltValue { get { return m_weaponPriceSaltValue; } }

    /// <summary>
    /// Unity does not serialize auto-properties, so this flag starts false on every run and changes
    /// only through its public setter.
    /// </summary>
    public bool IsEventCouponRegistered { get; set; }

    [SerializeField]
    private int m_timeCheatingAllowCount = 1;
    public int TimeCheatingAllowCount { get { return m_timeCheatingAllowCount; } }

    /// <summary>
    /// Runs once when the component loads. Setting sleepTimeout to NeverSleep keeps the device
    /// screen from dimming for as long as the app runs, since nothing here restores it.
    /// </summary>
    void Awake()
    {
        Instance = this;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
