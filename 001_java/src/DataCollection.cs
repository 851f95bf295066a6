/*
 * Declares the record types that hold the game's data rows, as plain classes with public fields
 * and no methods. A field typed as another record class, such as SkillData, ItemData or
 * QualityTypeData, holds a direct reference to that row, even when its name ends in "ID". Plain
 * int fields, as in StageData, ItemChangeData or LoginRewardData, hold bare numbers instead.
 * Several classes point at their own type (nextID, nextLevelID, nextSkillID, next and pre), so
 * rows form chains. Except for RelativeData's Hashtable, no field has an initializer, so an
 * unfilled field reads 0, false or null.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Per-level stat row in which every field is an int. A value that is never filled reads as 0
/// rather than causing an error.
/// </summary>
public class base_value
{
    public int table_id;
    public int level;
    public int nextExp;
    public int blood;
    public int att;
    public int def;
    public int hit_lv;
    public int crit_lv;
    public int dodge_lv;
    public int block_lv;
    public int card_scale;
}

/// <summary>
/// Base class of StageData that carries a loosely typed key/value store alongside the typed fields.
/// </summary>
public class RelativeData
{
    /// <summary>
    /// The field initializer gives each instance its own empty table. Keys and values are object,
    /// so reads need a cast, and the indexer returns null for an absent key.
    /// </summary>
    public Hashtable relativeData = new Hashtable();
}

/// <summary>
/// Combo skill row. soulCardID1-3 and skillID are references to SoulCardData and SkillData rows,
/// not numbers. quality points at a QualityTypeData row that can be shared with equipment,
/// formations and soul cards.
/// </summary>
public class ComboSkillData
{
    public int comboSkillID;
    public string name;

    [AssetIDCheakAttribute()]
    public string assetLittleIcon;

    public QualityTypeData quality;
    /// <summary>
    /// Stored as sbyte while eActivePassive is int-based, so compare through a cast, for example
    /// activePassive == (sbyte)eActivePassive.Passive.
    /// </summary>
    public sbyte activePassive;
    public SoulCardData soulCardID1;
    public SoulCardData soulCardID2;
    public SoulCardData soulCardID3;
    public int chance;
    public SkillData skillID;
    public string description;
    public string sndAssetID;
    /// <summary>
    /// Holds a SFX_Target value as a plain int. Casting a number outside 0-2, for example
    /// (SFX_Target)5, gives an unnamed enum value rather than an exception.
    /// </summary>
    public int sfx_target;
    public string assetID;
    public string comboRatio;
    public float delaytime;

    /// <summary>
    /// activePassive: 0 an active combo skill, 1 a passive one (also the index of their lists).
    /// </summary>
    public enum eActivePassive
    {
        Active = 0,
        Passive = 1,
    }

    /// <summary>
    /// Where sfx_target puts the combo effect: on the user, on its target, or on the user and
    /// parented to it (ComboSkillCheck: 0 and 2 on the hero, 1 on the enemy).
    /// </summary>
    public enum SFX_Target
    {
        SELF = 0,
        ENEMY = 1,
        PARENT = 2,
    }
}

/// <summary>
/// consumedItemID and supplementItemID are two separate ItemData references. Either can be null
/// independently of the other.
/// </summary>
public class ConsumedItemData
{
    public ItemData consumedItemID;
    public float order;
    public ItemData supplementItemID;
    public int amount;
    public int count;
}

/// <summary>
/// Dates and times are kept as strings with no format enforced here, so comparing two deadlines
/// needs parsing first. influencedChapter is a reference to a ChapterData row.
/// </summary>
public class DeadlineData
{
    public int deadlineID;
    public string startDate;
    public string endDate;
    public string cycleType;
    public string startTime;
    public string endTime;
    public ChapterData influencedChapter;
}

/// <summary>
/// Presentation set of animation, sound and asset names, referenced through dollSetting by
/// EnemyData, FuMoBossData and PartnerData. None of its fields carries AssetIDCheakAttribute.
/// </summary>
public class DollSettingData
{
    public int dollSetting;
    public string animAlive;
    public string animAttack;
    public string animDie;
    public string animIdle;
    public string animIdle2;
    public string animIdle3;
    public string animRun;
    public string animGiddy;
    public string animSPAttack;
    public string animSPAttack_Heal;
    public string animSPAttackEx;
    public string animSPAttackEx_Heal;
    public string animCombo;
    public string animInto;
    public string animHurt;
    public string animVictory;
    public string sndInto;
    public string sndRevive;
    public string sndVictory;
    public string sndBlock;
    public string sndCrit;
    public string sndAttack;
    public string sndDie;
    public string sndCombo;
    public string sndSPAttack;
    public string sndSPAttackEx;
    public string sndHurt;
    public string sndHit;
    public string assetDie;
    public string assetHit;
    public string assetCritHit;
    public string assetBlock;
    public string assetDodge;
    public string assetInto;
    public string assetDart;
    public string assetParticleCombo;
    public string assetSmoking;
    public string assetGiddy;
    public string assetSPAttack;
    public string assetSPAttackEx;
    public string dummyL;
    public string dummyR;
    public string dummyHurt;
    public string assetAttack;
    /// <summary>
    /// attackCount and attackRatio are strings rather than numbers, so any arithmetic on them needs
    /// parsing.
    /// </summary>
    public string attackCount;
    public string attackRatio;
}
/// <summary>
/// Enchant cost row keyed by equipRank (sbyte, -128..127) and enchLevel (short). Costs and sums
/// come as five parallel int fields, enchCostWhite..enchCostGold and enchSumWrite..enchSumGold, so
/// adding a tier means adding fields here.
/// </summary>
public class EnchData
{
    public sbyte equipRank;
    public short enchLevel;
    public short roleLevelLimit;
    public int enchCostWhite;
    public int enchCostGreen;
    public int enchCostBlue;
    public int enchCostPurp;
    public int enchCostGold;
    public int enchSumWrite;
    public int enchSumGreen;
    public int enchSumBlue;
    public int enchSumPurp;
    public int enchSumGold;
}

/// <summary>
/// Enemy row. enemyType references an EnemyTypeData row, which supplies range, speed, energy, crit
/// damage, block reduction and tags. The stats themselves (hp, atk, def and so on) sit inline here.
/// </summary>
public class EnemyData
{
    public int enemyID;
    public EnemyTypeData enemyType;

    [AssetIDCheakAttribute()]
    public string assetLittleIcon;
    public string name;
    public SkillData skillID;
    public DollSettingData dollSetting;
    [AssetIDCheakAttribute()]
    public string assetModel;
    public int lv;
    public int hp;
    public int atk;
    public int def;
    public int hit;
    public int crit;
    public int dodge;
    public int block;
    public int fgPower;
    public string soulAsset;
}

/// <summary>
/// Each row places one EnemyData at a position. SectionData references up to four of these rows,
/// through enemyGroupID1-4.
/// </summary>
public class EnemyGroupData
{
    public int enemyGroupID;
    public EnemyData enemyID;
    public int position;
    public int stageMode;
}

/// <summary>
/// Shared combat parameters for enemies. tag1-3 are references to the same PartnerTagData rows that
/// partners and bosses use.
/// </summary>
public class EnemyTypeData
{
    public int enemyTypeID;
    public int atkRange;
    public float atkSpeed;
    public int atkEnergy;
    public int critDmg;
    public int blkRdc;
    public PartnerTagData tag1;
    public PartnerTagData tag2;
    public PartnerTagData tag3;
}

/// <summary>
/// Equipment row. type, quality, the two property types and tfxType are all references to shared
/// lookup rows. Each propertyTypeN pairs with the float propertyValueN of the same number.
/// </summary>
public class EquipBaseData
{
    public int equipID;
    public string name;
    [AssetIDCheakAttribute()]
    public string assetVFX;
    [AssetIDCheakAttribute()]
    public string assetRoleTexture;
    [AssetIDCheakAttribute()]
    public string assetModel;
    [AssetIDCheakAttribute()]
    public string assetLittleIcon;
    [AssetIDCheakAttribute()]
    public string assetMiddleIcon;
    /// <summary>
    /// A reference to another EquipBaseData row, so upgrades form a chain. Nothing here prevents a
    /// cycle, so a loop that follows nextID needs its own stop condition.
    /// </summary>
    public EquipBaseData nextID;
    /// <summary>
    /// rank is an sbyte, so it holds -128..127. An unchecked cast such as (sbyte)200 wraps to -56.
    /// </summary>
    public sbyte rank;
    public int parts;
    public EquipTypeData type;
    public QualityTypeData quality;
    public int baseValue;
    public int addBase;
    public short maxLV;
    public float attSpeed;
    public int attGap;
    public PropertyTypeData propertyType1;
    public float propertyValue1;
    public PropertyTypeData propertyType2;
    public float propertyValue2;
    public int addSkillValue;
    public PartnerTagData tfxTagID;
    public PropertyTypeData tfxType;
    public float tfxValue;
    public int buy;
    public int sell;
    public string description;
}

public class EquipPackData
{
    public short equipPackIndex;
    public int unlockCost;
}

public class EquipTypeData
{
    public int equipTypeID;
    public string type;
}

/// <summary>
/// Evolution row keyed by evoPart and evoRank, both sbyte. evoItemCost is a short, so a value such
/// as 40000 cast to short wraps to -25536.
/// </summary>
public class EvolvData
{
    public sbyte evoPart;
    public sbyte evoRank;
    public ItemData evoItemID;
    public short evoItemCost;
    public int evo_itemSum;
    public int evoFailCost;
    public int evoReBaseCost;
}

/// <summary>
/// Formation row with three FormationSkillData slots: front, middle and back. Each slot can be null
/// independently.
/// </summary>
public class FormationData
{
    public int formationID;

    [AssetIDCheakAttribute()]
    public string assetLittleIcon;
    public string name;
    /// <summary>
    /// A self-reference that forms a level chain, in the same way as EquipBaseData.nextID.
    /// </summary>
    public FormationData nextLevelID;
    public int Level;
    public QualityTypeData quality;
    public short returnAmount;
    public FormationSkillData frontSkillID;
    public FormationSkillData middleSkillID;
    public FormationSkillData backSkillID;
    public string description;
    [AssetIDCheakAttribute()]
    public string assetModel;
    [AssetIDCheakAttribute()]
    public string sndModel;
}

public class FormationRewardData
{
    public string formationRewardID;
}

/// <summary>
/// Wraps one SkillData with an int chance and a halo asset, so the same SkillData row can appear in
/// several formation slots.
/// </summary>
public class FormationSkillData
{
    public int formationSkillID;
    public SkillData skillID;
    public int chance;
    [AssetIDCheakAttribute()]
    public string assetHalo;
    public string shortDescription;
}

/// <summary>
/// Teacher row that forms a chain through nextTeacherID. useItem is an ItemData reference, and
/// useItemCount is how many of it.
/// </summary>
public class FormationTeacherData
{
    public int formationTeacherID;

    [AssetIDCheakAttribute()]
    public string assetIcon;
    public string name;
    public int iQMax;
    public int Level;
    public ItemData useItem;
    public int useItemCount;
    public FormationTeacherData nextTeacherID;
    /// <summary>
    /// Defaults to null and has no fixed length, so readers must handle both null and short arrays
    /// before indexing.
    /// </summary>
    public int[] rewardPercent;
}

public class FriendBounsData
{
    public int friendBounsID;
    public ItemData item;
    public int amount;
    public int count;
}

/// <summary>
/// Stat row with the same stat fields as base_value, plus scale and percentages. next_lv and pre_lv
/// are bare ints, not references like the self-links in other classes.
/// </summary>
public class FuMoBaseValueData
{
    public int tableID;
    public float scaleSize;
    public int level;
    public int blood;
    public int att;
    public int def;
    public int hit_lv;
    public int crit_lv;
    public int dodge_lv;
    public int block_lv;
    public int next_lv;
    public int pre_lv;
    public int prestigePercent;
    public int rewardItemChance;
}

/// <summary>
/// Boss row. It repeats the EnemyTypeData combat fields (atkRange, atkSpeed, atkEnergy, critDmg,
/// blkRdc, tags) inline instead of referencing a type row. basedataTable is a bare int.
/// </summary>
public class FuMoBossData
{
    public int bossID;
    [AssetIDCheakAttribute()]
    public string assetModel;
    [AssetIDCheakAttribute()]
    public string assetLittleIcon;
    [AssetIDCheakAttribute()]
    public string assetBossBanner;
    [AssetIDCheakAttribute()]
    public string assetBackgroud;
    public string name;
    public sbyte bossType;
    public string description;
    public int basedataTable;
    public int costEnergy;
    public int friendCostEnergy;
    public int publicCostEnergy;
    public int atkRange;
    public float atkSpeed;
    public int atkEnergy;
    public int critDmg;
    public int blkRdc;
    public SkillData skillID;
    public PartnerTagData tag1;
    public PartnerTagData tag2;
    public PartnerTagData tag3;
    public DollSettingData dollSetting;
    /// <summary>
    /// Two separate SceneData references. Either can be null.
    /// </summary>
    public SceneData sceneID;
    public SceneData sceneID2;
    public float minSize;
    public float maxSize;
}

/// <summary>
/// One row carries both an ItemData and an EquipBaseData reference. Code that reads it has to
/// handle either one being null.
/// </summary>
public class FuMoRepRewardData
{
    public int orderID;
    public ItemData itemID;
    public EquipBaseData equipID;
    public int repRequire;
    public int amount;
    public string currencyName;
}

/// <summary>
/// wagerTime reuses a DeadlineData row, so it inherits that row's string-formatted dates.
/// </summary>
public class FuYingWagerData
{
    public int wagerSerialID;
    public string name;
    public ItemData itemID;
    public int itemAmount;
    public DeadlineData wagerTime;
    public float exchangeRatio;
}

public class GameFunctionData
{
    public int gameFunctionID;
    public string name;
    public string commandName;
}

/// <summary>
/// Key and text pair, with the same shape as NickNameData.
/// </summary>
public class GameTextData
{
    public int key;
    public string text;
}

/// <summary>
/// effect and newFunction are sbyte values, not bool. Any nonzero test has to compare against a
/// number.
/// </summary>
public class HomePageFunctionData
{
    public int homePageFunctionID;
    public string name;
    public string assetPic;
    public string assetMsg;
    public sbyte effect;
    public sbyte newFunction;
    public string commandName;
    public string tipsCountFieldName;
}

/// <summary>
/// All three fields are bare ints, unlike ItemData references elsewhere, so resolving them to rows
/// happens outside this class.
/// </summary>
public class ItemChangeData
{
    public int itemID;
    public int changeItemID;
    public int count;
}

/// <summary>
/// Item row referenced by many other classes, including partners, rewards, summoners, teachers and
/// wagers. isHeap is an int, while visibleInPack is a real bool.
/// </summary>
public class ItemData
{
    public int itemID;
    [AssetIDCheakAttribute()]
    public string assetLittleIcon;
    public string name;
    public string effectDescription;
    public string description;
    public int amount;
    public int type;
    public int isHeap;
    public sbyte currencyType;
    public int buy;
    public int sell;
    public int changeAmount;
    public bool visibleInPack;
    public sbyte openEffectType; // Item能夾帶的特效
}

public class LineInviteGiftData
{
    public int LineInviteGiftID;
    public int InviteCount;
    public int InveteGift;
}

public class LocalNotificationMsgData
{
    public int LocalNotificationSettingsID;
    public string MsgStr;
    public int Hour;
}

/// <summary>
/// itemType and itemID are bare ints. Which table itemID belongs to is not fixed by this class.
/// </summary>
public class LoginRewardData
{
    public int loginRewardID;
    public int itemType;
    public int itemID;
    public int rewardValue;
}

public class MisstionTypeData
{
    public int misstionTypeID;
    [AssetIDCheakAttribute()]
    public string assetBook;
    public string name;
}

public class NickNameData
{
    public int key;                        // 給收集器的鍵值
    public string text;                    // 字串描述
}


/// <summary>
/// npc is a reference to an NpcData row, so chat lines for one NPC share that row's asset.
/// </summary>
public class NpcChatData
{
    public int npcChatID;
    public NpcData npc;
    public string context;
    public int condirion;
    public int face;
}

public class NpcData
{
    public int npcID;

    [AssetIDCheakAttribute()]
    public string assetID;
}

public class OtherSettingsData
{
    public int otherSettingsID;
    public int value;
}

/// <summary>
/// Partner row. gift1-3 and expItem1-3 are six independent ItemData references. skillID and
/// superSkillID are both SkillData references. basedataTable is a bare int.
/// </summary>
public class PartnerData
{
    public int partnerID;
    [AssetIDCheakAttribute()]
    public string assetModel;
    [AssetIDCheakAttribute()]
    public string assetPortrait;
    public string assetNameIcon;
    [AssetIDCheakAttribute()]
    public string assetLittleIcon;
    [AssetIDCheakAttribute()]
    public string assetMiddleIcon;
    [AssetIDCheakAttribute()]
    public string assetFightIcon;
    public string name;
    public int race;
    public string description;
    public string descriptionAssetID;
    public SkillData skillID;
    public SkillData superSkillID;
    public int basedataTable;
    public EquipTypeData weaponType;
    public EquipTypeData armorType;
    public PartnerTagData tag1;
    public PartnerTagData tag2;
    public PartnerTagData tag3;
    public ItemData gift1;
    public ItemData gift2;
    public ItemData gift3;
    public ItemData expItem1;
    public ItemData expItem2;
    public ItemData expItem3;
    public DollSettingData dollSetting;
    public int halfTimeHealing;
    public int critDmg;
    public int blkRdc;
}

/// <summary>
/// visible is an sbyte flag rather than a bool.
/// </summary>
public class PartnerTagData
{
    public int partnerTagID;
    public string assetTagIcon;
    public string name;
    public sbyte visible;
}

/// <summary>
/// Its assetLittleIcon has no AssetIDCheakAttribute, unlike the same-named field in most other
/// classes.
/// </summary>
public class PetData
{
    public int PetID;
    public string assetLittleIcon;
    public string name;
}

public class PlayerLevelData
{
    public int playerLevel;
    public int playerEXP;
    public int trainingTripExp;
    public int maxEnergy;
    public int maxSpiritPower;
    public int partnerLevelMax;
    public int lvUpAp;
}

public class PropertyReferData
{
    public int level;
    public int attach;
    public int dodge;
    public int block;
    public float chanceMax;
    public float chanceMin;
}

public class PropertyTypeData
{
    public int propertyTypeID;
    public string Name;
    [AssetIDCheakAttribute()]
    public string assetPropertyIcon;
}

/// <summary>
/// One row holds the quality art for every context it is shown in: word, back, soul back, soul
/// icon, soul ball, combo skill and formation. Every class with a quality field shares these rows.
/// </summary>
public class QualityTypeData
{
    public int qualityTypeID;
    [AssetIDCheakAttribute()]
    public string assetQualityWord;
    [AssetIDCheakAttribute()]
    public string assetQualityBack;
    [AssetIDCheakAttribute()]
    public string assetQualitySoulBack;
    [AssetIDCheakAttribute()]
    public string assetQualitySoulIcon;
    public string type;
    [AssetIDCheakAttribute()]
    public string assetQualitySoulBall;
    [AssetIDCheakAttribute()]
    public string assetQualityComboSkill;
    [AssetIDCheakAttribute()]
    public string assetQualityFormation;
}

/// <summary>
/// Every field is numeric. rewardType is an sbyte, while rewardItemID is a bare int rather than a
/// reference.
/// </summary>
public class RewardData
{
    public int rewardID;
    public sbyte rewardType;
    public int rewardItemID;
    public int min;
    public int max;
    public int chance;
    public int rewardGroup;
}

/// <summary>
/// 場景設定
/// </summary>
public class SceneData
{
    /// <summary>
    /// The scene key is a string, and StageData.sceneID is also a string. SectionData, by contrast,
    /// holds a SceneData reference.
    /// </summary>
    public string sceneID;
    [AssetIDCheakAttribute()]
    public string assetBackground;
    [AssetIDCheakAttribute()]
    public string assetForeground;
    [AssetIDCheakAttribute()]
    public string assetScene;
    [AssetIDCheakAttribute()]
    public string assetCamera;
    public string animCameraInto;
    public string animCameraIdle; // 基本Idle動作
    public string animCameraDie;
    /// <summary>
    /// Defaults to null. Readers must check for null and length before picking an entry.
    /// </summary>
    public string[] animCameraAttack;
    public string animCameraSPAttack;
    [AssetIDCheakAttribute()]
    public string sndBGM;
}

/// <summary>
/// catID is typed as SpecialStoreChance despite its name, and bossID is a FuMoBossData reference.
/// </summary>
public class SectionChanceData
{
    public int sectionChanceID;
    public FuMoBossData bossID;
    public SpecialStoreChance catID;
}

/// <summary>
/// Section row. chapterID is a ChapterData reference. Up to four enemy groups and four rewards are
/// each independent and nullable.
/// </summary>
public class SectionData
{
    public ChapterData chapterID;
    public int sectionID;
    /// <summary>
    /// next, together with pre further down, links sections in both directions. Changing one link
    /// without the matching link on the neighbouring section leaves forward and backward walks
    /// disagreeing.
    /// </summary>
    public SectionData next;
    public ComboSkillData requireComboSkill;
    public bool autoUnlockNextSection;
    public string sectionName;
    public string description;
    public int chatID;

    public int energyCost;
    public int levelLimit;
    /// <summary>
    /// Both counts are short, so they hold at most 32767.
    /// </summary>
    public short currentChallngeCount;
    public short challngeCount;
    [AssetIDCheakAttribute()]
    public string assetBossIcon;
    [AssetIDCheakAttribute()]
    public string sndBossBGM;
    public EnemyGroupData enemyGroupID1;
    public EnemyGroupData enemyGroupID2;
    public EnemyGroupData enemyGroupID3;
    public EnemyGroupData enemyGroupID4;

    /// <summary>
    /// Two separate unlock targets. Either or both can be null.
    /// </summary>
    public SectionData unlockSectionID;
    public SectionData unlockSectionID2;

    public RewardData rewardID1;
    public RewardData rewardID2;
    public RewardData rewardID3;
    public RewardData rewardID4;
    public int bonusCoin;
    public int bonusExp;

    [AssetIDCheakAttribute()]
    public int bounsItemIcon1;

    [AssetIDCheakAttribute()]
    public int bounsItemIcon2;
    public sbyte sectionState;
    public bool isLaseSection; // 如果是最後一關的話
    public SceneData sceneID; // 場景

    /// <summary>
    /// Defaults to null rather than an empty array, so null and empty must both be treated as "no
    /// requirement" by readers.
    /// </summary>
    public SectionData[] requiredClearSection;
    public SectionData pre;

    // 歷史資訊
    public string dynasty; // 年號
    public string region; // 地區
    public int enemyGroupPower; // 戰鬥力
}

public class ShowingOffData
{
    public int showingOffID;
    public int showingOffType; // 分類
    public string mainText;
    public string subText;
}

/// <summary>
/// Skill row with three self-references: superSkillID, nextSkillID and relatedSkill. Any of them
/// can form chains or loops. relatedSkillChance is an int paired with relatedSkill.
/// </summary>
public class SkillData
{
    public int skillID;
    [AssetIDCheakAttribute()]
    public string assetModel;
    [AssetIDCheakAttribute()]
    public string assetLittleIcon;
    [AssetIDCheakAttribute()]
    public string assetBufferIcon;
    [AssetIDCheakAttribute()]
    public string assetFightSkillName;
    [AssetIDCheakAttribute()]
    public string assetFightIcon;
    [AssetIDCheakAttribute()]
    public string assetFightLittleIcon;
    public string name;
    public string levelName;
    public int effectProperty;
    public SkillData superSkillID;
    public int targetType;
    public int hitType;
    public int effectValue;
    public float effectTime;
    public SkillData nextSkillID;
    /// <summary>
    /// maxEXP is a short, so 32767 is the largest value it can hold.
    /// </summary>
    public short maxEXP;
    public SkillData relatedSkill;
    public int relatedSkillChance;
    public string description;
    public string shortDesc;
    public int skillFgtPower;
    public float skillFgtPowCoef;
}

public class SocialPlatformData
{
    public sbyte socialPlatform;
    [AssetIDCheakAttribute()]
    public string assetID;
    public string msg;
    public string link;
    public string picture;
    public string name;
    public string description;
}

/// <summary>
/// A card refers to two other SoulCardData rows, through wakeupCardID and nativeCardID, so cards
/// can point at each other. Any walk over them needs a stop condition.
/// </summary>
public class SoulCardData
{
    public int soulCardID;
    public SoulCardData wakeupCardID;
    public SoulCardData nativeCardID;

    [AssetIDCheakAttribute()]
    public string assetFullPic;
    [AssetIDCheakAttribute()]
    public string assetPic;
    [AssetIDCheakAttribute()]
    public string assetLittleIcon;

    public QualityTypeData quality;
    public ActivateSoulCardData activateSoulCard;

    public string name;
    public string description;
    public bool isVisible;
    public int sellPrice;
    public int activePrice;
    /// <summary>
    /// HP, ATK and DEF each come as a separate max and min int pair.
    /// </summary>
    public int maxHP;
    public int minHP;
    public int maxATK;
    public int minATK;
    public int maxDEF;
    public int minDEF;
    /// <summary>
    /// Three property slots, each a PropertyTypeData reference paired with the float value of the
    /// same number.
    /// </summary>
    public PropertyTypeData propertyType1;
    public float propertyValue1;
    public PropertyTypeData propertyType2;
    public float propertyValue2;
    public PropertyTypeData propertyType3;
    public float propertyValue3;
}

public class SoulCardSpaceData
{
    public int soulCardSpaceID;
    public sbyte unlockLevel;
    public string dispalyName;
}

/// <summary>
/// Each effect and BGM string is tagged for asset checking. npcID is a bare int rather than an
/// NpcData reference.
/// </summary>
public class SpecialStoreChance
{
    public int specialStoreNum;
    public string name;
    public int npcID;
    public int cost;
    [AssetIDCheakAttribute()]
    public string openBgm;
    [AssetIDCheakAttribute()]
    public string openEffect;
    [AssetIDCheakAttribute()]
    public string endEffect;
    [AssetIDCheakAttribute()]
    public string endEffectNoBuy;
    [AssetIDCheakAttribute()]
    public string buyEffect;
}

/// <summary>
/// Every item and exchange field is a bare int. itemIDName is a separate string, not derived from
/// itemID here.
/// </summary>
public class SpecialStoreItem
{
    public int specialStoreNum;
    public int itemSerialNum;
    public int itemID;
    public string itemIDName;
    public int itemAmount;
    public int exchangeItemID;
    public int exchangeItemAmount;
    public int catAffinity;
    public string CatDialog;
}

public class SpecialStoreLevelRangeReawrd
{
    public int SpecialStoreLevelID;
    public int StoreType;
    public int endRange;
    public int Level;
    public int discount;
}

/// <summary>
/// Stage row that inherits RelativeData's Hashtable. All of its links (scene, enemy groups, reward,
/// partners, unlock) are bare ints or strings rather than references.
/// </summary>
public class StageData : RelativeData
{
    public int storyID;
    public int stageID;
    public int energyCost;
    public string sceneID;
    public int enemyGroupID1;
    public int enemyGroupID2;
    public int enemyGroupID3;
    public int enemyGroupID4;
    public string description;
    public int enableMode1;
    public int enableMode2;
    public int enableMode3;
    public int enableMode4;
    public int addPartnerID;
    public int lockPartnerID;
    public int unlockStoryID;
    public int rewardID;
    public float businessmanChance;
    public float bossChance;
}

/// <summary>
/// deadline reuses a DeadlineData row. misstionType references a MisstionTypeData row.
/// </summary>
public class StoryData
{
    public int storyID;
    public string name;
    public MisstionTypeData misstionType;
    [AssetIDCheakAttribute()]
    public string assetNPC;
    [AssetIDCheakAttribute()]
    public string assetName;
    public DeadlineData deadline;
    public sbyte storyState;
}

public class SubFunctionData
{
    public int FunctionID;
    public GameFunctionData parentFunction;
    public string name;
}

public class SummonerData
{
    public int summonerID;
    [AssetIDCheakAttribute()]
    public string assetSummoner;
    [AssetIDCheakAttribute()]
    public string assetQuality;
    public string qualityName;
    public string name;
    public int costSoulStone;
    public int costeCoin;
    public ItemData summonStone;
}

/// <summary>
/// Both the ID and enable are sbyte, so at most 127 positive IDs fit.
/// </summary>
public class TianMingModeData
{
    public sbyte tianMingModeID;
    public string name;
    public string viewCommand;
    public sbyte enable;
}

/// <summary>
/// tripTable has the same sbyte type as TrainingTripReward.tripTableID, so the two compare without
/// conversion.
/// </summary>
public class TrainingTripData
{
    public sbyte trainingTripID;
    public short cooldown;
    public short tripCost;
    public int tripExpMultp;
    public short tripRewardCount;
    public sbyte tripTable;
}

public class TrainingTripReward
{
    public sbyte tripTableID;
    public sbyte rewardID;
    [AssetIDCheakAttribute()]
    public string chestModel;
    public ItemData rewardItemID;
    public int itemCount;
}

/// <summary>
/// sectionID is a SectionData reference, while unlockChatID is a string.
/// </summary>
public class UnlockFunctionData
{
    public sbyte unlockFunctionID;
    public string name;
    public SectionData sectionID;
    public string unlockChatID;
    public string unlockAnima;
    public string buttonCommand;
    public sbyte tutorial;
}

public class UnlockSocialPlatform
{
    public sbyte unlockPlatform;
    public string name;
}

/// <summary>
/// VIP level row. Most perks are ints, while autoSellCard, freeActiveSoulCardAmount and the three
/// auto flags are sbyte. limitedGift is an ItemData reference priced by limitedGiftPrice.
/// </summary>
public class VIPData
{
    public int vipLevel;
    [AssetIDCheakAttribute()]
    public string assetIcon;
    public string description;
    public ItemData limitedGift;
    public int limitedGiftPrice;
    public int exp;
    public int enchCrit;
    public int tainMingExtraCount;
    public int fuMoBossChance;
    public int fuMoBossWackupChance;
    public int fuMoListRefresh;
    public int enchSumPercent;
    public int evoRepercentAmount;
    public sbyte autoSellCard;
    public int speed;
    public sbyte freeActiveSoulCardAmount;
    public int fuMoLimit;
    public int fuMospeed;
    public int fuMoSkip;
    public int catTradeCount;
    public int freeStudyCount;
    public sbyte autostrength;
    public sbyte autostrengthCard;
    public sbyte autostudy;
}

/// <summary>
/// startRanking and endRanking are plain ints. assetName carries no AssetIDCheakAttribute, while
/// assetRankIcon does.
/// </summary>
public class WuYingRankingData
{
    public int wuYingRankingDataID;
    public int startRanking;
    public int endRanking;
    public string assetName;
    [AssetIDCheakAttribute()]
    public string assetRankIcon;
}
