/// <summary>
/// 업적 타입
/// </summary>
public enum AchievementTypes
{
    HeroLevel,
    TotalTapCount,
    TotalSupportersLevel,
    CollectGear,
    CollectPet,
    TotalChickenCount,
    TotalPizzaCount,
    TotalZzazangCount,
    TotalAdViewCount,
    /// <summary>
    /// Implicit values run from 0 for HeroLevel to 8 for TotalAdViewCount, so Count is 9 and can
    /// size an array indexed by achievement type; a new type must go above Count to stay inside
    /// that range.
    /// </summary>
    Count,
}

/// <summary>
/// 업적 확인 타입
/// </summary>
public enum AchievementCheckTypes
{
    /// <summary>
    /// Once is 0 and Accumulate is 1, so an uninitialised field of this type reads as Once.
    /// </summary>
    Once,
    Accumulate,
}

/// <summary>
/// 캐릭터 코드
/// </summary>
public enum ActorCodes
{
    /// <summary>
    /// None is -1, but the default value of an ActorCodes field is 0, which is Hero, not None.
    /// </summary>
    None = -1,
    Hero = 0,
    /// <summary>
    /// Puppet is 2 * 100000 = 200000, and Ninja adds 1 * 1000 for 201000.
    /// </summary>
    Puppet = 2 * 100000,
    Ninja = 2 * 100000 + 1 * 1000,
    /// <summary>
    /// Count is implicitly Ninja + 1 = 201001, one past the last value rather than the number of
    /// members, so it cannot size an array of actor codes.
    /// </summary>
    Count,
}

/// <summary>
/// 분류
/// </summary>
public enum AnswerTypes
{
    /// <summary>
    /// With None at -1, Center becomes the implicit 0, so Center through Down are 0 to 4 and Count
    /// is 5, the number of directions; a default field reads as Center, not None.
    /// </summary>
    None = -1,
    Center,
    Left,
    Right,
    Up,
    Down,
    Count,
}

/// <summary>
/// 공격 높이 타입
/// </summary>
public enum AttackHeightTypes
{
    Center = 0,
    /// <summary>
    /// Upper is 1 * 10000 + 1 * 100 = 10100 and Lower is 1 * 10000 + 2 * 100 = 10200, while Center
    /// stays 0.
    /// </summary>
    Upper = 1 * 10000 + 1 * 100,
    Lower = 1 * 10000 + 2 * 100,
}

/// <summary>
/// 공격 결과 타입
/// </summary>
public enum AttackResultTypes
{
    /// <summary>
    /// Failed is 0, so a default-initialised result reads as Failed until something sets Success or
    /// Guarded.
    /// </summary>
    Failed = 0,
    Success = 1,
    Guarded = 2,
}

/// <summary>
/// 출석 보상 상태
/// </summary>
public enum AttendanceItemStatusTypes
{
    /// <summary>
    /// NotYet is 0 and therefore the default status.
    /// </summary>
    NotYet = 0,
    AleadyAttended = 1,
}

/// <summary>
/// 전투 모드 타입
/// </summary>
public enum BattleModeTypes
{
    Campaign = 0,
    Survival = 1,
}

/// <summary>
/// 부스터 타입
/// </summary>
public enum BoosterTypes
{
    RapidTap = 0,
    TapEarningBooster = 1,
    SecEarningBooster = 2,
    SuperTapEarningBooster = 3,
    SuperSecEarningBooster = 4,
    /// <summary>
    /// Count is 5, one past SuperSecEarningBooster, matching the number of boosters.
    /// </summary>
    Count,
}

/// <summary>
/// 말풍선 이벤트 코드
/// </summary>
public enum BubbleCodes
{
    /// <summary>
    /// None is 0, so a default field has no bubble.
    /// </summary>
    None = 0,
    /// <summary>
    /// Bubble shapes are 100000, 102000, 103000 and 104000, and squares are 201000 to 204000, so
    /// integer division by 100000 gives 1 for a bubble and 2 for a square; SmallBubble has no 1000
    /// term.
    /// </summary>
    SmallBubble = 1 * 100000,
    MiddleBubble = 1 * 100000 + 2 * 1000,
    BigBubble = 1 * 100000 + 3 * 1000,
    HugeBubble = 1 * 100000 + 4 * 1000,
    SmallSquare = 2 * 100000 + 1 * 1000,
    MiddleSquare = 2 * 100000 + 2 * 1000,
    BigSquare = 2 * 100000 + 3 * 1000,
    HugeSquare = 2 * 100000 + 4 * 1000,
}

/// <summary>
/// 버튼 타입
/// </summary>
public enum ButtonTypes
{
    NotDefined = 0,
    Previous = 1,
    Next = 2,
}

/// <summary>
/// 카메라 쉐이크 타입
/// </summary>
public enum CameraShakeTypes
{
    None = 0,
    Small = 1 * 100,
    /// <summary>
    /// Small is 100 and Big is 1 * 100 + 1 * 10 = 110.
    /// </summary>
    Big = 1 * 100 + 1 * 10,
}

/// <summary>
/// 진영 타입
/// </summary>
public enum CampTypes
{
    /// <summary>
    /// Each camp takes its own bit, so PlayerCamp | EnemyCamp gives 0b11 (3), a value with no named
    /// member because the enum has no [Flags] attribute.
    /// </summary>
    NoCamp = 0b00,
    PlayerCamp = 0b01,
    EnemyCamp = 0b10,
}

/// <summary>
/// 서포터 회사 타입
/// </summary>
public enum CompanyTypes
{
    None = -1,
    Company00 = 0,
    Company01 = 1,
    Company02 = 2,
    Company03 = 3,
    Company04 = 4,
    Company05 = 5,
    Company06 = 6,
    Company07 = 7,
    Company08 = 8,
    Company09 = 9,
    Company10 = 10,
    Company11 = 11,
    Company12 = 12,
    Company13 = 13,
    Company14 = 14,
    Company15 = 15,
    Company16 = 16,
    Company17 = 17,
    Company18 = 18,
    Company19 = 19,
    Company20 = 20,
    Company21 = 21,
    Company22 = 22,
    Company23 = 23,
    Company24 = 24,
    Company25 = 25,
    Company26 = 26,
    Company27 = 27,
    Company28 = 28,
    Company29 = 29,
    /// <summary>
    /// Company00 to Company29 are 0 to 29, so Count is 30; None at -1 falls outside the 0 to Count
    /// - 1 index range, and a default field reads as Company00.
    /// </summary>
    Count,
}

/// <summary>
/// 상태이상 타입
/// </summary>
public enum ConditionTypes
{
    /// <summary>
    /// None is 0, so a default field has no condition.
    /// </summary>
    None = 0,
    Burning = 1,
    Freezing = 2,
    ElectricShock = 3,
    Poison = 4,
}

/// <summary>
/// 컨트롤러 타입
/// </summary>
public enum ControllerTypes
{
    HalfScreen = 0,
    AllInOneJoystick = 1,
    Tilt = 2,
    /// <summary>
    /// Count is 3, one past Tilt.
    /// </summary>
    Count,
}

/// <summary>
/// 코스튬 타입
/// </summary>
public enum CostumeTypes
{
    Default = 0,
    Training = 1,
    Diva = 2,
    Bear = 3,
    Meka = 4,
    Penguin = 5,
    Police = 6,
    Fox = 7,
    Bunny = 8,
    Frog = 9,
    Fish = 10,
    Devil = 11,
    Berserk = 12,
    Diver = 13,
    FishBread = 14,
    Sailor = 15,
    Tradition = 16,
    Knight = 17,
    Angel = 18,
    Army = 19,
    Pharaoh = 20,
    /// <summary>
    /// Default to Pharaoh are 0 to 20, so Count is 21.
    /// </summary>
    Count,
}

/// <summary>
/// 화폐 종류
/// </summary>
public enum CurrencyTypes
{
    /// <summary>
    /// Money is 0 and therefore the default currency.
    /// </summary>
    Money = 0,
    Gem = 1,
    SuperGem = 2,
}

/// <summary>
/// 사이버 카페 타입
/// </summary>
public enum CyberCafeTypes
{
    None = -1,
    CyberCafe00 = 0,
    CyberCafe01 = 1,
    CyberCafe02 = 2,
    CyberCafe03 = 3,
    CyberCafe04 = 4,
    CyberCafe05 = 5,
    /// <summary>
    /// Count is 6 for CyberCafe00 to CyberCafe05; None at -1 is outside that range.
    /// </summary>
    Count,
}

/// <summary>
/// 이펙트 코드
/// </summary>
public enum EffectCodes
{
    /// <summary>
    /// The default value 0 matches no member here, since None is -1 and every effect code is at
    /// least 100000.
    /// </summary>
    None = -1,
    /// <summary>
    /// TypingSparkle is 100000; the balloon bursts are 100100 to 100102, HitSpark is 100200, the
    /// Deployed pair is 100300 and 100301, and Kill is 100400.
    /// </summary>
    TypingSparkle = 1 * 100000,
    BalloonBurstBlue = 1 * 100000 + 100,
    BalloonBurstRed = 1 * 100000 + 101,
    BalloonBurstYellow = 1 * 100000 + 102,
    HitSpark = 1 * 100000 + 200,
    DeployedRed = 1 * 100000 + 300,
    DeployedBlue = 1 * 100000 + 301,
    Kill = 1 * 100000 + 400,
    /// <summary>
    /// BombExplosion is 101000, ItemGetBlue is 102000, ItemGetRed is 102001, HitDust is 103000 and
    /// GachaOpen is 104000.
    /// </summary>
    BombExplosion = 1 * 100000 + 1 * 1000,
    ItemGetBlue = 1 * 100000 + 2 * 1000,
    ItemGetRed = 1 * 100000 + 2 * 1000 + 1,
    HitDust = 1 * 100000 + 3 * 1000,
    GachaOpen = 1 * 100000 + 4 * 1000,
}

/// <summary>
/// 원소 타입
/// </summary>
public enum ElementalTypes
{
    /// <summary>
    /// None is 0; Fire to Wood are 1 to 4.
    /// </summary>
    None = 0,
    Fire = 1,
    Water = 2,
    Electric = 3,
    Wood = 4,
}

/// <summary>
/// 적 코드
/// </summary>
public enum EnemyCodes
{
    None = -1,
    /// <summary>
    /// The codes are 100000, 101000, 102000 and 103000, so (code - 100000) / 1000 gives 0 to 3,
    /// which are the same numbers, in the same order, as Normal, PullBack, Dodge and ChainAttack in
    /// EnemyReactionTypes; the default value 0 matches no enemy code.
    /// </summary>
    ManZombie = 1 * 100000,
    KnockbackZombie = 1 * 100000 + 1 * 1000,
    DodgeZombie = 1 * 100000 + 2 * 1000,
    ChainAttackZombie = 1 * 100000 + 3 * 1000,
}

/// <summary>
/// 적 반응 타입
/// </summary>
public enum EnemyReactionTypes
{
    Normal = 0,
    PullBack = 1,
    Dodge = 2,
    ChainAttack = 3,
}

/// <summary>
/// 엔티티 타입
/// </summary>
public enum EntityTypes
{
    /// <summary>
    /// Values run from 0 to 6 with no Count member, and a default field reads as Actor.
    /// </summary>
    Actor = 0,
    Warhead = 1,
    Effect = 2,
    Item = 3,
    Trap = 4,
    Stuff = 5,
    GachaItem = 6,
}

/// <summary>
/// 수집 이벤트
/// </summary>
public enum GAActionCodes
{
    /// <summary>
    /// Values are implicit from 0 to 18 (IAP_Try is 9), so inserting or reordering a member changes
    /// the integer of every member after it.
    /// </summary>
    MainStart,
    GradeUp,
    LevelUp,
    Reward,
    Use,
    Ad_Normal_Start,
    Ad_Normal_Completed,
    Ad_Special_Start,
    Ad_Special_Completed,
    IAP_Try,
    IAP_Fail,
    IAP_Fail_NotFound,
    IAP_Fail_NotInitialized,
    IAP_Fail_Unrecognized,
    IAP_Exception,
    IAP_Success,
    IAP_WrongTry,
    IAP_RemoteValidationFailed,
    IAP_RemoteValidationNotValidated,
}

/// <summary>
/// 수집 분류
/// </summary>
public enum GACategoryCodes
{
    /// <summary>
    /// Implicit values run from IAP at 0 to Booster at 8.
    /// </summary>
    IAP,
    Main,
    Ad,
    Hero,
    Supporter,
    Gift,
    Grade,
    Achievement,
    Booster,
}

/// <summary>
/// 수집 화면 코드
/// </summary>
public enum GAScreenCodes
{
    LoadingScene,
    MainScene,
}

/// <summary>
/// 뽑기 아이템 타입
/// </summary>
public enum GachaItemTypes
{
    GachaItemGold = 0,
    GachaItemSuperGem = 1,
    GachaItemGoods = 2,
    /// <summary>
    /// Count is 3, one past GachaItemGoods.
    /// </summary>
    Count,
}

/// <summary>
/// 기어 타입
/// </summary>
public enum GearTypes
{
    None = -1,
    Gear00 = 0,
    Gear01 = 1,
    Gear02 = 2,
    Gear03 = 3,
    Gear04 = 4,
    Gear05 = 5,
    Gear06 = 6,
    Gear07 = 7,
    Gear08 = 8,
    Gear09 = 9,
    Gear10 = 10,
    Gear11 = 11,
    Gear12 = 12,
    Gear13 = 13,
    Gear14 = 14,
    Gear15 = 15,
    Gear16 = 16,
    Gear17 = 17,
    Gear18 = 18,
    Gear19 = 19,
    Gear20 = 20,
    Gear21 = 21,
    Gear22 = 22,
    Gear23 = 23,
    Gear24 = 24,
    Gear25 = 25,
    Gear26 = 26,
    Gear27 = 27,
    Gear28 = 28,
    Gear29 = 29,
    Gear30 = 30,
    Gear31 = 31,
    Gear32 = 32,
    Gear33 = 33,
    Gear34 = 34,
    Gear35 = 35,
    Gear36 = 36,
    Gear37 = 37,
    Gear38 = 38,
    Gear39 = 39,
    Gear40 = 40,
    Gear41 = 41,
    Gear42 = 42,
    Gear43 = 43,
    Gear44 = 44,
    Gear45 = 45,
    Gear46 = 46,
    Gear47 = 47,
    Gear48 = 48,
    Gear49 = 49,
    Gear50 = 50,
    Gear51 = 51,
    Gear52 = 52,
    Gear53 = 53,
    Gear54 = 54,
    Gear55 = 55,
    Gear56 = 56,
    Gear57 = 57,
    Gear58 = 58,
    Gear59 = 59,
    Gear60 = 60,
    Gear61 = 61,
    Gear62 = 62,
    Gear63 = 63,
    Gear64 = 64,
    Gear65 = 65,
    Gear66 = 66,
    Gear67 = 67,
    Gear68 = 68,
    Gear69 = 69,
    Gear70 = 70,
    Gear71 = 71,
    Gear72 = 72,
    Gear73 = 73,
    Gear74 = 74,
    Gear75 = 75,
    Gear76 = 76,
    Gear77 = 77,
    Gear78 = 78,
    Gear79 = 79,
    Gear80 = 80,
    Gear81 = 81,
    Gear82 = 82,
    Gear83 = 83,
    Gear84 = 84,
    Gear85 = 85,
    Gear86 = 86,
    Gear87 = 87,
    Gear88 = 88,
    Gear89 = 89,
    Gear90 = 90,
    Gear91 = 91,
    Gear92 = 92,
    Gear93 = 93,
    Gear94 = 94,
    Gear95 = 95,
    Gear96 = 96,
    Gear97 = 97,
    Gear98 = 98,
    Gear99 = 99,
    Gear100 = 100,
    Gear101 = 101,
    Gear102 = 102,
    Gear103 = 103,
    Gear104 = 104,
    Gear105 = 105,
    Gear106 = 106,
    Gear107 = 107,
    Gear108 = 108,
    Gear109 = 109,
    Gear110 = 110,
    Gear111 = 111,
    Gear112 = 112,
    Gear113 = 113,
    Gear114 = 114,
    Gear115 = 115,
    Gear116 = 116,
    Gear117 = 117,
    Gear118 = 118,
    Gear119 = 119,
    /// <summary>
    /// Gear00 to Gear119 are 0 to 119, so Count is 120; None at -1 is outside the index range, and
    /// a default field reads as Gear00.
    /// </summary>
    Count,
}

/// <summary>
/// 굿즈 타입
/// </summary>
public enum GoodsTypes
{
    Goods00 = 0,
    Goods01 = 1,
    Goods02 = 2,
    Goods03 = 3,
    Goods04 = 4,
    Goods05 = 5,
    Goods06 = 6,
    Goods07 = 7,
    Goods08 = 8,
    Goods09 = 9,
    Goods10 = 10,
    Goods11 = 11,
    Goods12 = 12,
    Goods13 = 13,
    Goods14 = 14,
    Goods15 = 15,
    Goods16 = 16,
    Goods17 = 17,
    Goods18 = 18,
    Goods19 = 19,
    Goods20 = 20,
    Goods21 = 21,
    Goods22 = 22,
    Goods23 = 23,
    Goods24 = 24,
    Goods25 = 25,
    Goods26 = 26,
    Goods27 = 27,
    Goods28 = 28,
    Goods29 = 29,
    Goods30 = 30,
    Goods31 = 31,
    Goods32 = 32,
    Goods33 = 33,
    Goods34 = 34,
    Goods35 = 35,
    Goods36 = 36,
    Goods37 = 37,
    Goods38 = 38,
    Goods39 = 39,
    Goods40 = 40,
    Goods41 = 41,
    Goods42 = 42,
    Goods43 = 43,
    Goods44 = 44,
    Goods45 = 45,
    Goods46 = 46,
    Goods47 = 47,
    Goods48 = 48,
    Goods49 = 49,
    Goods50 = 50,
    Goods51 = 51,
    Goods52 = 52,
    Goods53 = 53,
    Goods54 = 54,
    Goods55 = 55,
    Goods56 = 56,
    Goods57 = 57,
    Goods58 = 58,
    Goods59 = 59,
    Goods60 = 60,
    Goods61 = 61,
    Goods62 = 62,
    Goods63 = 63,
    Goods64 = 64,
    Goods65 = 65,
    Goods66 = 66,
    Goods67 = 67,
    Goods68 = 68,
    Goods69 = 69,
    Goods70 = 70,
    Goods71 = 71,
    Goods72 = 72,
    Goods73 = 73,
    Goods74 = 74,
    Goods75 = 75,
    Goods76 = 76,
    Goods77 = 77,
    Goods78 = 78,
    Goods79 = 79,
    Goods80 = 80,
    Goods81 = 81,
    Goods82 = 82,
    Goods83 = 83,
    Goods84 = 84,
    Goods85 = 85,
    Goods86 = 86,
    Goods87 = 87,
    Goods88 = 88,
    Goods89 = 89,
    Goods90 = 90,
    Goods91 = 91,
    Goods92 = 92,
    Goods93 = 93,
    Goods94 = 94,
    Goods95 = 95,
    Goods96 = 96,
    Goods97 = 97,
    Goods98 = 98,
    Goods99 = 99,
    Goods100 = 100,
    Goods101 = 101,
    Goods102 = 102,
    Goods103 = 103,
    Goods104 = 104,
    Goods105 = 105,
    Goods106 = 106,
    Goods107 = 107,
    Goods108 = 108,
    Goods109 = 109,
    Goods110 = 110,
    Goods111 = 111,
    Goods112 = 112,
    Goods113 = 113,
    Goods114 = 114,
    Goods115 = 115,
    Goods116 = 116,
    Goods117 = 117,
    Goods118 = 118,
    Goods119 = 119,
    Goods120 = 120,
    Goods121 = 121,
    Goods122 = 122,
    Goods123 = 123,
    Goods124 = 124,
    Goods125 = 125,
    Goods126 = 126,
    Goods127 = 127,
    Goods128 = 128,
    Goods129 = 129,
    Goods130 = 130,
    Goods131 = 131,
    Goods132 = 132,
    Goods133 = 133,
    Goods134 = 134,
    /// <summary>
    /// Goods00 to Goods134 are 0 to 134, so Count is 135.
    /// </summary>
    Count,
}

/// <summary>
/// 히어로 능력 타입
/// </summary>
public enum HeroAbilityTypes
{
    None = -1,
    Hp = 0,
    AttackPower = 1,
    RunSpeed = 2,
    GasAmount = 3,
    GasRecharge = 4,
    /// <summary>
    /// Hp to GasRecharge are 0 to 4, so Count is 5; None is -1.
    /// </summary>
    Count,
}

/// <summary>
/// 히어로 코드
/// </summary>
public enum HeroCodes
{
    None = -1,
    Hero00 = 0,
    Hero01 = 1,
    Hero02 = 2,
    Hero03 = 3,
    Hero04 = 4,
    Hero05 = 5,
    Hero06 = 6,
    Hero07 = 7,
    Hero08 = 8,
    /// <summary>
    /// Hero00 to Hero08 are 0 to 8, so Count is 9.
    /// </summary>
    Count,
}

/// <summary>
/// 힌트 타입
/// </summary>
public enum HintTypes
{
    Hero = 0,
    Gear = 1,
    Supporter = 2,
    Pet = 3,
    Costume = 4,
    Media = 5,
    CyberCafe = 6,
    League = 7,
    /// <summary>
    /// Count is 8, one past League.
    /// </summary>
    Count,
}

/// <summary>
/// 타격 반응 타입
/// </summary>
public enum HitReactionTypes
{
    /// <summary>
    /// NoReaction is 0 and therefore the default.
    /// </summary>
    NoReaction = 0,
    Hit = 1,
}

/// <summary>
/// 가로방향 타입
/// </summary>
public enum HorizontalDirections
{
    /// <summary>
    /// The values are signs, so multiplying a magnitude by (int)Left gives a negative value and by
    /// (int)None gives zero.
    /// </summary>
    Left = -1,
    None = 0,
    Right = 1,
}

/// <summary>
/// 아이템 코드
/// </summary>
public enum ItemCodes
{
    None = -1,
    LootBox = 0,
    Chicken = 1,
    Zzazang = 2,
    Pizza = 3,
    Gem = 4,
    Money = 5,
    BalloonYellow = 6,
    BalloonRed = 7,
    /// <summary>
    /// LootBox is 0, so a default field reads as LootBox rather than None; Count is 8, one past
    /// BalloonRed.
    /// </summary>
    Count,
}

/// <summary>
/// 아이템 획득기 코드
/// </summary>
public enum ItemPorterCodes
{
    None = 0,
    /// <summary>
    /// Coin and Gem are in the 100000 group, FixedHarpoon and Gun in the 200000 group, and
    /// TimeFreeze, Shield and SpeedUp in the 300000 group, so integer division by 100000 gives 1, 2
    /// or 3.
    /// </summary>
    Coin = 1 * 100000,
    Gem = 1 * 100000 + 1 * 1000,
    FixedHarpoon = 2 * 100000,
    Gun = 2 * 100000 + 1 * 1000,
    TimeFreeze = 3 * 100000,
    Shield = 3 * 100000 + 1 * 1000,
    SpeedUp = 3 * 100000 + 2 * 1000,
}

/// <summary>
/// 언어 종류
/// </summary>
public enum LanguageTypes
{
    /// <summary>
    /// EN is 0 and therefore the default language.
    /// </summary>
    EN = 0,
    KO = 1,
}

/// <summary>
/// 용암 코드
/// </summary>
public enum LavaCodes
{
    Normal = 0,
}

/// <summary>
/// 레이어 ID
/// </summary>
public enum LayerIds
{
    /// <summary>
    /// These are Unity layer indexes; the matching layer mask bit is 1 &lt;&lt; value, so HeroCol
    /// (11) gives 2048.
    /// </summary>
    LandFloor = 8,
    Wall = 9,
    Obstacle = 10,
    HeroCol = 11,
    EnemyCol = 12,
    WarheadCol = 13,
    ItemCol = 14,
}

/// <summary>
/// 리그 타입
/// </summary>
public enum LeagueTypes
{
    None = -1,
    League00 = 0,
    League01 = 1,
    League02 = 2,
    League03 = 3,
    League04 = 4,
    League05 = 5,
    League06 = 6,
    League07 = 7,
    League08 = 8,
    League09 = 9,
    /// <summary>
    /// League00 to League09 are 0 to 9, so Count is 10.
    /// </summary>
    Count,
}

/// <summary>
/// 주 공격 타입
/// </summary>
public enum MainAttackTypes
{
    Physical = 0,
    /// <summary>
    /// Physical is 0 and Magic is 1 * 10 = 10.
    /// </summary>
    Magic = 1 * 10,
}

/// <summary>
/// 상점 타입
/// </summary>
public enum MarketTypes
{
    /// <summary>
    /// AppStore is 0 and therefore the default market.
    /// </summary>
    AppStore = 0,
    GooglePlay = 1,
    OneStore = 2,
}

/// <summary>
/// 매체 타입
/// </summary>
public enum MediaTypes
{
    None = -1,
    Media00 = 0,
    Media01 = 1,
    Media02 = 2,
    Media03 = 3,
    Media04 = 4,
    Media05 = 5,
    /// <summary>
    /// This shares the value 5 with Media05, so the two compare equal, and ToString or Enum.GetName
    /// for 5 may return either name.
    /// </summary>
    VideoAdPerSec = Media05,
    Media06 = 6,
    Media07 = 7,
    Media08 = 8,
    Media09 = 9,
    /// <summary>
    /// Media06 is set explicitly to 6, so the alias does not shift later values, and Count is 10.
    /// </summary>
    Count,
}

/// <summary>
/// 미션 타입
/// </summary>
public enum MissionTypes
{
    TimeSurvival,
    MoveTo,
    FindStuff,
    Rescue,
    KillAll,
    /// <summary>
    /// Implicit values run from 0 to 4, so Count is 5.
    /// </summary>
    Count,
}

/// <summary>
/// 구글 플그레이 서비스 ID
/// </summary>
public static class OMD
{
    /// <summary>
    /// These are const strings, so their values are copied into each compiled caller, and changing
    /// them requires recompiling every user.
    /// </summary>
    public const string leaderboard = "YOUR_LEADERBOARD_ID";
    public const string achievement = "YOUR_ACHIEVEMENT_ID";
}

/// <summary>
/// 장애물 코드
/// </summary>
public enum ObstacleCodes
{
    /// <summary>
    /// Tower is the only member, with value 0.
    /// </summary>
    Tower = 0,
}

/// <summary>
/// 펫 타입
/// </summary>
public enum PetTypes
{
    None = -1,
    Pet00 = 0,
    Pet01 = 1,
    Pet02 = 2,
    Pet03 = 3,
    Pet04 = 4,
    Pet05 = 5,
    Pet06 = 6,
    Pet07 = 7,
    Pet08 = 8,
    Pet09 = 9,
    Pet10 = 10,
    Pet11 = 11,
    Pet12 = 12,
    Pet13 = 13,
    Pet14 = 14,
    Pet15 = 15,
    Pet16 = 16,
    Pet17 = 17,
    Pet18 = 18,
    Pet19 = 19,
    Pet20 = 20,
    Pet21 = 21,
    Pet22 = 22,
    Pet23 = 23,
    Pet24 = 24,
    Pet25 = 25,
    Pet26 = 26,
    Pet27 = 27,
    Pet28 = 28,
    Pet29 = 29,
    Pet30 = 30,
    Pet31 = 31,
    Pet32 = 32,
    Pet33 = 33,
    Pet34 = 34,
    Pet35 = 35,
    Pet36 = 36,
    Pet37 = 37,
    Pet38 = 38,
    Pet39 = 39,
    Pet40 = 40,
    Pet41 = 41,
    Pet42 = 42,
    Pet43 = 43,
    Pet44 = 44,
    Pet45 = 45,
    Pet46 = 46,
    Pet47 = 47,
    /// <summary>
    /// Pet00 to Pet47 are 0 to 47, so Count is 48.
    /// </summary>
    Count,
}

/// <summary>
/// 퀴즈 아이템 타입
/// </summary>
public enum QuestionItemTypes
{
    /// <summary>
    /// With None at -1, Center to Down are 0 to 4, the same values as in AnswerTypes, so casting
    /// between the two types maps those five by name.
    /// </summary>
    None = -1,
    Center,
    Left,
    Right,
    Up,
    Down,
    /// <summary>
    /// The Reverese members are 5 to 8, and there is no Count member for this type.
    /// </summary>
    RevereseLeft,
    RevereseRight,
    RevereseUp,
    RevereseDown,
}

/// <summary>
/// 퀴즈 종류
/// </summary>
public enum QuestionTypes
{
    Normal = 0,
    Reverse = 1,
    Shuffle = 2,
    /// <summary>
    /// Count is 3, one past Shuffle.
    /// </summary>
    Count,
}

/// <summary>
/// 철도 코드
/// </summary>
public enum RailCodes
{
    /// <summary>
    /// None is 0 and therefore the default.
    /// </summary>
    None = 0,
    Normal = 1,
}

/// <summary>
/// 역할 타입
/// </summary>
public enum RoleTypes
{
    /// <summary>
    /// PlayerHero is 10000, EnemyJaco is 20000 and EnemyBoss is 20200, so integer division by 10000
    /// gives 1 for PlayerHero and 2 for both enemy roles.
    /// </summary>
    PlayerHero = 1 * 10000,
    EnemyJaco = 2 * 10000,
    EnemyBoss = 2 * 10000 + 2 * 100,
}

/// <summary>
/// 국가 타입
/// </summary>
public enum SalesCountryTypes
{
    /// <summary>
    /// Global is 0 and therefore the default.
    /// </summary>
    Global = 0,
    US = 1,
    KR = 2,
    JP = 3,
    CN = 4,
}

/// <summary>
/// 서버 코드
/// </summary>
public enum ServerCodeTypes
{
    /// <summary>
    /// SUCESS is 0, so a default field or an unassigned result reads as SUCESS.
    /// </summary>
    SUCESS = 0,
    
    /// <summary>
    /// The codes are grouped by tens: 1 to 4, 11 to 13, 21 to 23 and 31 to 36, and an integer cast
    /// from one of the gaps has no name.
    /// </summary>
    ERROR_DBCONN = 1,
    ERROR_DEFIND = 2,
    ERROR_DEMYSQL = 3,
    ERROR_DESQL = 4,
    
    ACCOUNT_EMPTY = 11,
    ACCOUNT_NOTEXIST = 12,
    ACCOUNT_EXIST = 13,
    
    ERROR_DATA_EMPTY = 21,
    ERROR_MAIN_LOAD = 22,
    ERROR_MAIN_SAVE = 23,

    ERROR_COUPON_EMPTY = 31,
    ERROR_COUPON_LOAD = 32,
    ERROR_COUPON_SAVE = 33,
    ERROR_COUPON_USED = 34,
    ERROR_COUPON_EXPIRE = 35,
    ERROR_COUPON_NOTEXIST = 36,
}

/// <summary>
/// 단순 보상 타입
/// </summary>
public enum SimpleRewardTypes
{
    InstallThanks,
    FacebookLike,
    /// <summary>
    /// Count is 2, one past FacebookLike.
    /// </summary>
    Count,
}

/// <summary>
/// 스포너 코드
/// </summary>
public enum SpawnerCodes
{
    /// <summary>
    /// BombSpawner is 0, so a default field reads as BombSpawner rather than None.
    /// </summary>
    None = -1,
    BombSpawner = 0,
}

/// <summary>
/// 스테이지 맵 블록 코드
/// </summary>
public enum StageMapBlockCodes
{
    None = -1,
    /// <summary>
    /// Train is 100000 and TrainOld is 100001; the default value 0 matches neither these nor None.
    /// </summary>
    Train = 1 * 100000,
    TrainOld = 1 * 100000 + 1
}

/// <summary>
/// 스테이지 맵 타입
/// </summary>
public enum StageMapTypes
{
    /// <summary>
    /// Train is 0 and therefore the default map type.
    /// </summary>
    Train = 0,
    Roof = 1,
    Station = 2,
}

/// <summary>
/// 스테이지 결과 타입
/// </summary>
public enum StageResultTypes
{
    /// <summary>
    /// Failed is 0, so a default result reads as Failed.
    /// </summary>
    Failed = 0,
    Success = 1,
}

/// <summary>
/// 완료된 스테이지 상태
/// </summary>
public enum StageStatus
{
    /// <summary>
    /// The values rise from Locked (0) through Unlocked (1) to Cleared (2), so a numeric check such
    /// as &gt;= Unlocked also holds for cleared stages.
    /// </summary>
    Locked = 0,
    Unlocked = 1,
    Cleared = 2,
}

/// <summary>
/// 소품 타입
/// </summary>
public enum StuffCodes
{
    /// <summary>
    /// Medicine is 0, so a default field reads as Medicine rather than None.
    /// </summary>
    None = -1,
    Medicine = 0,
}

/// <summary>
/// 보조 공격 타입
/// </summary>
public enum SubAttackTypes
{
    None = 0,
    /// <summary>
    /// Dividing Fire, Ice, Electric or Poison by 10 gives 1 to 4, the same numbers, in the same
    /// order, as Burning, Freezing, ElectricShock and Poison in ConditionTypes.
    /// </summary>
    Fire = 1 * 10,
    Ice = 2 * 10,
    Electric = 3 * 10,
    Poison = 4 * 10,
}

/// <summary>
/// 서포터 타입
/// </summary>
public enum SupporterTypes
{
    Supporter00 = 0,
    Supporter01 = 1,
    Supporter02 = 2,
    Supporter03 = 3,
    Supporter04 = 4,
    Supporter05 = 5,
    Supporter06 = 6,
    /// <summary>
    /// Supporter00 to Supporter06 are 0 to 6, so Count is 7.
    /// </summary>
    Count,
}

/// <summary>
/// 문구 타입
/// </summary>
public enum TextSignTypes
{
    /// <summary>
    /// None is 0 and therefore the default.
    /// </summary>
    None = 0,
    EarningText = 1,
    BalloonFailedText = 2,    
}

/// <summary>
/// 트랩 코드
/// </summary>
public enum TrapCodes
{
    None = 0,
    /// <summary>
    /// Trap is 1 * 100000 = 100000.
    /// </summary>
    Trap = 1 * 100000,
}

/// <summary>
/// 세로방향 타입
/// </summary>
public enum VerticalDirections
{
    /// <summary>
    /// As with HorizontalDirections, the values are signs: Down gives -1 and Up gives +1.
    /// </summary>
    Down = -1,
    None = 0,
    Up = 1,
}

/// <summary>
/// 웨이브 시작 타입
/// </summary>
public enum WaveStartTypes
{
    /// <summary>
    /// AfterTime is 0 and therefore the default.
    /// </summary>
    AfterTime = 0,
    AfterDistance = 1,
}

/// <summary>
/// 웨이브 타입
/// </summary>
public enum WaveTypes
{
    Enemy = 0,
    Bomber = 1,
    /// <summary>
    /// Count is 2, one past Bomber.
    /// </summary>
    Count,
}
