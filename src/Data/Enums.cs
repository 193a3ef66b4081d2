/// <summary>
/// 재화와 보상의 종류입니다. 1 부터의 재화 값은 재화 스프라이트 리스트의 순서(값 - 1)와 같습니다.
/// </summary>
public enum CostType
{
    /// <summary>
    /// Members carry explicit numbers because tables and saved data store them as ints (cost_type,
    /// costType, target). Renumbering a member changes what existing data means. An unset int reads
    /// as kNone.
    /// </summary>
    kNone = 0,
    /// <summary>
    /// By the sprite-list rule in the summary, kGold uses index 0, kGem index 1 and kSoulStone
    /// index 2.
    /// </summary>
    kGold = 1,
    kGem = 2,
    kSoulStone = 3,
    kReviveTicket = 10,
    kSkipADTicket = 11,
    kPassive = 12,
    kPet = 13,
    kTreasure = 14,
    kGradeUpStonePackage = 89,
    kViewAD = 99,
}

/// <summary>
/// 상품 구매 제한의 종류입니다.
/// </summary>
public enum StockType
{
    /// <summary>
    /// Values are stored as ints in StoreProductData.stock_type. A row without that field reads 0,
    /// which means no limit.
    /// </summary>
    kNolimit = 0,
    kDaily = 1,
    kMonthly = 2,
    kDays = 3,
}

public enum AudioClipType
{
    /// <summary>
    /// The member name is the resource file name: DSAudioClipBox loads Sound/bt_activeSkill, so
    /// renaming this member breaks the lookup.
    /// </summary>
    bt_activeSkill,
}

public enum UIType
{
    kGame,
}

/// <summary>
/// 팝업 종류: 이름에서 k 를 뗀 것이 프리팹 Prefabs/PopupUI/UI{이름}Popup 의 가운데 이름입니다.
/// </summary>
public enum UIPopupType
{
    /// <summary>
    /// Implicit values follow declaration order from 0. For example, kAlert names the prefab
    /// Prefabs/PopupUI/UIAlertPopup.
    /// </summary>
    kAlert,
    kDungeonClear,
    kMonsterAttackEnd,
    kPetWarResult,
    kSell,
    kReincarnation,
    kUserInformation,
    kChangeCharacter,
    kSelectFirstCharacter,
    kBattleFailed,
    kCollection,
    kCollectionPetDetail,
    kCollectionTreasureDetail,
    kMission,
    kGachaResult,
    kSetting,
    kPostBox,
    kAttendance,
    kTutorial,
    kPurchaseGameSpeed,
    kPurchaseAttackBuff,
    kPurchaseHealthBuff,
    /// <summary>
    /// GameSceneMaster.CheckDeeplink finds the opened popup by the object name UIInputCouponPopup,
    /// which InstantiationHelper keeps from this prefab name.
    /// </summary>
    kInputCoupon,
    kInputChangeData,
    kTerms,
    kGameTip,
    kSpecialDungeonPartyInfo,
    kCheatingDetector,
    kUserBanned,
    kInputNickname,
    kRankingReward,
    kRankingRewardDetail,
    kPurchasePetWarTicket,
    kPetModel,
    kSelectTeamBuff,
    kChangeLanguage,
}

/// <summary>
/// 패시브 발동 조건입니다. 무기별 조건은 무기 순서(Hammer, Sword, Bow, Wand)대로 연속된 값이며,
/// UserPassive 가 각 묶음의 Hammer 값을 빼서 캐릭터와 심볼 번호를 구합니다.
/// </summary>
public enum PassiveConditionType
{
    /// <summary>
    /// A passive row without condition_type reads 0 and casts to this value.
    /// </summary>
    kInvalid = 0,
    kReincarnationCount_Infinite = 101,

    /// <summary>
    /// Within a group, x11 is All and x12 to x15 follow the weapon order. For example, Bow 514
    /// minus Hammer 512 gives 2, Bow's place in that order.
    /// </summary>
    kEnableCharacterPassiveCount_Infinite_All = 511,
    kEnableCharacterPassiveCount_Infinite_Hammer = 512,
    kEnableCharacterPassiveCount_Infinite_Sword = 513,
    kEnableCharacterPassiveCount_Infinite_Bow = 514,
    kEnableCharacterPassiveCount_Infinite_Wand = 515,

    kDungeonClearLevelCount_Infinite_All = 611,
    kDungeonClearLevelCount_Infinite_Normal = 612,
    kDungeonClearLevelCount_Infinite_SoulStone = 613,
    kDungeonClearLevelCount_Infinite_Gold = 614,
    kDungeonClearLevelCount_Infinite_AllGradeUp = 615,
    kDungeonClearLevelCount_Infinite_GradeUpHammer = 616,
    kDungeonClearLevelCount_Infinite_GradeUpSword = 617,
    kDungeonClearLevelCount_Infinite_GradeUpBow = 618,
    kDungeonClearLevelCount_Infinite_GradeUpWand = 619,

    kPetCollectionCount_Infinite_All = 711,
    kPetCollectionCount_Infinite_Hammer = 712,
    kPetCollectionCount_Infinite_Sword = 713,
    kPetCollectionCount_Infinite_Bow = 714,
    kPetCollectionCount_Infinite_Wand = 715,
    /// <summary>
    /// Grade tiers step by 10, and each tier has the same All-then-weapon layout, so grade g's All
    /// value is 711 + 10 * g. For example, Grade3 is 741 and Grade3 Sword is 743.
    /// </summary>
    kPetCollectionCount_Infinite_Grade1_All = 721,
    kPetCollectionCount_Infinite_Grade1_Hammer = 722,
    kPetCollectionCount_Infinite_Grade1_Sword = 723,
    kPetCollectionCount_Infinite_Grade1_Bow = 724,
    kPetCollectionCount_Infinite_Grade1_Wand = 725,
    kPetCollectionCount_Infinite_Grade2_All = 731,
    kPetCollectionCount_Infinite_Grade2_Hammer = 732,
    kPetCollectionCount_Infinite_Grade2_Sword = 733,
    kPetCollectionCount_Infinite_Grade2_Bow = 734,
    kPetCollectionCount_Infinite_Grade2_Wand = 735,
    kPetCollectionCount_Infinite_Grade3_All = 741,
    kPetCollectionCount_Infinite_Grade3_Hammer = 742,
    kPetCollectionCount_Infinite_Grade3_Sword = 743,
    kPetCollectionCount_Infinite_Grade3_Bow = 744,
    kPetCollectionCount_Infinite_Grade3_Wand = 745,
    kPetCollectionCount_Infinite_Grade4_All = 751,
    kPetCollectionCount_Infinite_Grade4_Hammer = 752,
    kPetCollectionCount_Infinite_Grade4_Sword = 753,
    kPetCollectionCount_Infinite_Grade4_Bow = 754,
    kPetCollectionCount_Infinite_Grade4_Wand = 755,
    kPetCollectionCount_Infinite_Grade5_All = 761,
    kPetCollectionCount_Infinite_Grade5_Hammer = 762,
    kPetCollectionCount_Infinite_Grade5_Sword = 763,
    kPetCollectionCount_Infinite_Grade5_Bow = 764,
    kPetCollectionCount_Infinite_Grade5_Wand = 765,
    kPetCollectionCount_Infinite_Grade6_All = 771,
    kPetCollectionCount_Infinite_Grade6_Hammer = 772,
    kPetCollectionCount_Infinite_Grade6_Sword = 773,
    kPetCollectionCount_Infinite_Grade6_Bow = 774,
    kPetCollectionCount_Infinite_Grade6_Wand = 775,

    kTreasureCollectionCount_Infinite_All = 811,
}

public enum PassiveOwnerType
{
    /// <summary>
    /// Passive.IsEqual compares this type together with the owner id, so a pet and a treasure with
    /// the same id stay separate passives.
    /// </summary>
    kReward,
    kCharacter,
    kPet,
    kTreasure,
    kBuffStore,
    kReincarnation,
}

public enum PassiveTargetType
{
    kNone,
    kAttack,
    kGold,
    kGameSpeed_Fix,
}

public enum MissionGoalType
{
    /// <summary>
    /// The member name forms the PlayerPrefs key, as in MissionGoalCount_kClearNormalStage, so
    /// renaming a member loses its saved count.
    /// </summary>
    kClearNormalStage,
    kClearDungeonSoulStone,
    kClearDungeonGold,
    kClearDungeonHammer,
    kClearDungeonSword,
    kClearDungeonBow,
    kClearDungeonWand,
}

public enum AnalyticsCategory
{
    /// <summary>
    /// DSGoogleAnalyticsV4Support sends the member name as text, so a rename changes the reported
    /// category.
    /// </summary>
    None,
    LevelUp_CharacterPassive,
    LevelUp_PetPassive,
    LevelUp_Treasure,
    LevelUp_StoreBuff,
}

/// <summary>
/// 캐릭터 액션은 캐릭터 순서(GameConstant.CharacterStartId 부터)대로 놓입니다.
/// </summary>
public enum AnalyticsAction
{
    None,
    /// <summary>
    /// GetCharacterAction maps owner id 101 to 101 - 101 + 1 = 1, Character_Hammer, and owner id
    /// 104 to 4, Character_Wand.
    /// </summary>
    Character_Hammer,
    Character_Sword,
    Character_Bow,
    Character_Wand,
}
