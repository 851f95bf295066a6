/*
 * Partner models one combat unit and works out its stats when they are read rather than storing
 * them. Its plain fields hold its identity, level, experience, skill entries, and the pack IDs of
 * its equipment and soul cards. The equips and soulCard getters turn those pack IDs into objects
 * through the data module. When the opponent arrays are filled, as the explicit conversion from
 * WuYingPartnerData does, they use those arrays instead. Stat getters add the level's base_value
 * row to the equipment and card bonuses, and GetPower folds the stats and skill coefficients into
 * one integer. AddExp advances levels and records the starting level for GetBeforeLevelupData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Partner : IPower {

    /// <summary>
    /// pack_id
    /// 战灵Id
    /// </summary>
    public int pack_id = 0;

    /// <summary>
    /// partner_id;
    /// 战灵配置id
    /// </summary>
    public int partner_id;

    /// <summary>
    /// lv
    /// 等级
    /// </summary>
    public short lv;

    /// <summary>
    /// exp
    /// 经验
    /// </summary>
    public int exp;

    /// <summary>
    /// pack_equip_id
    /// 装备Id
    /// </summary>
    public int[] pack_equip_id;

    /// <summary>
    /// Fixed length of the array that otherPlayerEquips returns; an opponent array of any other
    /// length yields three nulls.
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    private const byte equipCount = 3;

    /// <summary>
    /// pack_card_id
    /// 灵魂卡Id
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Optional)]
    private int[] mPackCardID;

    /// <summary>
    /// Fixed length of the array that otherPlayerSoulCards returns, applied the same way as
    /// equipCount.
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    private const byte soulCardCount = 3;

    /// <summary>
    /// skill_id;
    /// 战灵技能
    /// </summary>
    public PartnerSkill[] partnerSkill;

    /// <summary>
    /// 竞技场中其他玩家的装备
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Optional)]
    private Equip[] mOtherPlayerEquips;

    /// <summary>
    /// 竞技场中其他玩家的卡片
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Optional)]
    private SoulCard[] mOtherPlayerSoulCards;

    /// <summary>
    /// Wraps mPackCardID; the soulCard getter reads it to look up the partner's own cards.
    /// </summary>
    public int[] pack_card_id {
        get {
            return mPackCardID;
        }
        set {
            mPackCardID = value;
        }
    }

    /// <summary>
    /// 装备
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public Equip[] otherPlayerEquips {
        // Builds a fresh three-slot array on every read. An entry whose id is 0 becomes null, so
        // [A(id 5), B(id 0), null] is returned as [A, null, null].
        get {
            Equip[] returnVal = new Equip[equipCount];
            if (mOtherPlayerEquips == null || mOtherPlayerEquips.Length != equipCount) {
                return returnVal;
            }
            for (int i = 0; i < returnVal.Length; i++) {
                if (mOtherPlayerEquips[i] == null || mOtherPlayerEquips[i].id == 0) {
                    returnVal[i] = null;
                } else {
                    returnVal[i] = mOtherPlayerEquips[i];
                }
            }
            return returnVal;
        }
        set {
            mOtherPlayerEquips = value;
        }
    }


    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public SoulCard[] otherPlayerSoulCards {
        get {
            // Same rules as otherPlayerEquips: a null or wrong-length backing array gives three
            // nulls, and cards with id 0 read as null.
            SoulCard[] returnVal = new SoulCard[soulCardCount];
            if (mOtherPlayerSoulCards == null || mOtherPlayerSoulCards.Length != soulCardCount) {
                return returnVal;
            }
            for (int i = 0; i < returnVal.Length; i++) {
                if (mOtherPlayerSoulCards[i] == null || mOtherPlayerSoulCards[i].id == 0) {
                    returnVal[i] = null;
                } else {
                    returnVal[i] = mOtherPlayerSoulCards[i];
                }
            }
            return returnVal;
        }
        set {
            mOtherPlayerSoulCards = value;
        }
    }
    /// <summary>
    /// -1 when GetActiveComboSkill finds no usable combo skill for the current cards.
    /// </summary>
    public int combo_skill_id {
        get {
            ComboSkillData comboSkill = GetActiveComboSkill();
            return comboSkill == null ? -1 : comboSkill.comboSkillID;
        }
    }


    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public eRace race {
        get {
            return (eRace)detail.race;
        }
    }

    /// <summary>
    /// 战灵基础数据
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public PartnerData detail {
        get {
            // Cached in mDetail and fetched again only when partner_id no longer matches the
            // cached row.
            if (mDetail == null || mDetail.partnerID != partner_id) {
                IDataForLogic dataM = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
                mDetail = dataM.GetPartnerData(partner_id);
            }
            return mDetail;
        }
    }

    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public base_value baseValue {
        get {
            // The cache is checked against the level only, so a level change triggers a new scan
            // of the base_value table. The scan matches detail.basedataTable and lv, and
            // FirstOrDefault leaves null when no row matches.
            if (mBaseValue == null || mBaseValue.level != lv) {
                IDataForLogic dataM = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
                base_value[] baseValues = dataM.LoadSourceData<base_value>();
                mBaseValue = baseValues
                    .Where(_Value => (_Value.table_id == detail.basedataTable && _Value.level == lv))
                    .FirstOrDefault();
            }
            return mBaseValue;
        }
    }

    /// <summary>
    /// 血量
    /// 基础血量 + 战灵装备 + 所有灵魂卡牌提供的血量
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public int hp {
        get {
            int equipValue = 0;
            // HP takes its equipment share from slot 2 only; defense uses slot 1 and attack uses
            // slot 0.
            Equip wea = equips[2];
            if (wea != null) {
                equipValue = wea.equipValue;
            }
            int soulHP = 0;
            foreach (SoulCard soul in soulCard) {
                if (soul == null) {
                    continue;
                }
                // Null card slots are skipped before this call, because the SoulCard overload
                // reads sc.HP with no null check.
                soulHP += GetSoulCardHP(soul);
            }
            return baseValue.blood + equipValue + soulHP;
        }
    }

    /// <summary>
    /// 防御
    /// 基础防御 + 战灵装备 + 所有灵魂卡牌提供的防御
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public int defense {
        get {
            int equipValue = 0;
            Equip def_eq = equips[1];
            if (def_eq != null) {
                equipValue = def_eq.equipValue;
            }
            int soulDEF = 0;

            foreach (SoulCard soul in soulCard) {
                if (soul == null) {
                    continue;
                }
                soulDEF += GetSoulCardDEF(soul);
            }
            return baseValue.def + equipValue + soulDEF;
        }
    }

    /// <summary>
    /// 攻击
    /// 基础攻击 + 战灵装备 + 所有灵魂卡牌提供的攻击
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public int attack {
        get {
            int equipValue = 0;
            Equip att_eq = equips[0];
            if (att_eq != null) {
                equipValue = att_eq.equipValue;
            }

            int soulATK = 0;
            foreach (SoulCard soul in soulCard) {
                if (soul == null) {
                    continue;
                }
                soulATK += GetSoulCardATK(soul);
            }
            return baseValue.att + equipValue + soulATK;
        }
    }

    /// <summary>
    /// 命中
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public int nativeHit {
        get {
            // The base hit level is offset by 75, unlike crit, dodge and block. Each equipment
            // bonus is cast to int on its own, truncating fractions.
            int hitValue = baseValue.hit_lv - 75;
            foreach (Equip equip in equips) {
                if (equip == null) {
                    continue;
                }
                hitValue += (int)new EquipItemProxy(equip).hit;
            }
            float soulHitValue = 0;
            foreach (SoulCard soul in soulCard) {

                // Each card can add from any of its three property slots. Card values are summed
                // as a float and rounded once at the end.
                if (soul == null || soul.detail == null) {
                    continue;
                }
                if (soul.detail.propertyType1 != null && soul.detail.propertyType1.propertyTypeID == (int)SoulCardPropertyType.Hit)
                    soulHitValue += soul.detail.propertyValue1;
                if (soul.detail.propertyType2 != null && soul.detail.propertyType2.propertyTypeID == (int)SoulCardPropertyType.Hit)
                    soulHitValue += soul.detail.propertyValue2;
                if (soul.detail.propertyType3 != null && soul.detail.propertyType3.propertyTypeID == (int)SoulCardPropertyType.Hit)
                    soulHitValue += soul.detail.propertyValue3;
            }
            // Mathf.RoundToInt rounds halves to the even number, so card totals of 1.5 + 1.0 = 2.5
            // add 2.
            hitValue += Mathf.RoundToInt(soulHitValue);

            return hitValue;
        }
    }

    /// <summary>
    /// Plain alias of nativeHit with no extra bonuses.
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public int hit {
        get {
            return nativeHit;
        }
    }

    /// <summary>
    /// 暴击
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public int crit {
        get {
            // Starts from crit_lv with no offset, then adds truncated equipment crit and rounded
            // card crit, in the same way as nativeHit.
            int critValue = baseValue.crit_lv;
            foreach (Equip equip in equips) {
                if (equip == null) {
                    continue;
                }
                critValue += (int)new EquipItemProxy(equip).crit;
            }
            float soulCritValue = 0;
            foreach (SoulCard soul in soulCard) {

                if (soul == null || soul.detail == null) {
                    continue;
                }
                if (soul.detail.propertyType1 != null && soul.detail.propertyType1.propertyTypeID == (int)SoulCardPropertyType.Crit)
                    soulCritValue += soul.detail.propertyValue1;
                if (soul.detail.propertyType2 != null && soul.detail.propertyType2.propertyTypeID == (int)SoulCardPropertyType.Crit)
                    soulCritValue += soul.detail.propertyValue2;
                if (soul.detail.propertyType3 != null && soul.detail.propertyType3.propertyTypeID == (int)SoulCardPropertyType.Crit)
                    soulCritValue += soul.detail.propertyValue3;
            }
            critValue += Mathf.RoundToInt(soulCritValue);
            return critValue;
        }
    }

    /// <summary>
    /// 闪避
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public int dodge {
        get {
            int dodgeValue = baseValue.dodge_lv;
            foreach (Equip equip in equips) {
                if (equip == null) {
                    continue;
                }
                dodgeValue += (int)new EquipItemProxy(equip).dodge;
            }
            float soulDodgeValue = 0;
            foreach (SoulCard soul in soulCard) {

                if (soul == null || soul.detail == null) {
                    continue;
                }
                if (soul.detail.propertyType1 != null && soul.detail.propertyType1.propertyTypeID == (int)SoulCardPropertyType.Dodge)
                    soulDodgeValue += soul.detail.propertyValue1;
                if (soul.detail.propertyType2 != null && soul.detail.propertyType2.propertyTypeID == (int)SoulCardPropertyType.Dodge)
                    soulDodgeValue += soul.detail.propertyValue2;
                if (soul.detail.propertyType3 != null && soul.detail.propertyType3.propertyTypeID == (int)SoulCardPropertyType.Dodge)
                    soulDodgeValue += soul.detail.propertyValue3;
            }
            dodgeValue += Mathf.RoundToInt(soulDodgeValue);
            return dodgeValue;
        }
    }

    /// <summary>
    /// 格档
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public int block {
        get {
            int blockValue = baseValue.block_lv;
            foreach (Equip equip in equips) {
                if (equip == null) {
                    continue;
                }
                blockValue += (int)new EquipItemProxy(equip).block;
            }
            float soulblokValue = 0;
            foreach (SoulCard soul in soulCard) {
                if (soul == null || soul.detail == null) {
                    continue;
                }
                if (soul.detail.propertyType1 != null && soul.detail.propertyType1.propertyTypeID == (int)SoulCardPropertyType.Block)
                    soulblokValue += soul.detail.propertyValue1;
                if (soul.detail.propertyType2 != null && soul.detail.propertyType2.propertyTypeID == (int)SoulCardPropertyType.Block)
                    soulblokValue += soul.detail.propertyValue2;
                if (soul.detail.propertyType3 != null && soul.detail.propertyType3.propertyTypeID == (int)SoulCardPropertyType.Block)
                    soulblokValue += soul.detail.propertyValue3;
            }
            blockValue += Mathf.RoundToInt(soulblokValue);
            return blockValue;
        }
    }

    /// <summary>
    /// 攻击速度
    /// 武器上面提供的
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public float attSpeed {
        get {
            // Only the weapon in slot 0 counts. With no weapon this gives 0, and the attSpeed - 1
            // term in GetPower becomes -650 * efactor.
            Equip wea = equips[0];
            if (wea != null && wea.detail != null) {
                return wea.detail.attSpeed;
            }
            return 0;
        }
    }

    /// <summary>
    /// 卡牌攻击力增幅
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public float cardAttIncrease{
        get{
            float attIncrease = 0;
            //装备
            foreach (Equip equip in equips) {
                if(equip == null) {
                    continue;
                }
                // Equipment has two property slots checked and cards have three. Both are matched
                // against SoulCardPropertyType values, and the result is unrounded.
                if (equip.detail.propertyType1 != null && equip.detail.propertyType1.propertyTypeID == (int)SoulCardPropertyType.AttackIncrease)
                    attIncrease += equip.detail.propertyValue1;
                if (equip.detail.propertyType2 != null && equip.detail.propertyType2.propertyTypeID == (int)SoulCardPropertyType.AttackIncrease)
                    attIncrease += equip.detail.propertyValue2;
            }
            //灵魂卡牌
            float soulAttIncrease = 0;
            foreach (SoulCard soul in soulCard) {

                if (soul == null || soul.detail == null) {
                    continue;
                }
                if (soul.detail.propertyType1 != null && soul.detail.propertyType1.propertyTypeID == (int)SoulCardPropertyType.AttackIncrease)
                    soulAttIncrease += soul.detail.propertyValue1;
                if (soul.detail.propertyType2 != null && soul.detail.propertyType2.propertyTypeID == (int)SoulCardPropertyType.AttackIncrease)
                    soulAttIncrease += soul.detail.propertyValue2;
                if (soul.detail.propertyType3 != null && soul.detail.propertyType3.propertyTypeID == (int)SoulCardPropertyType.AttackIncrease)
                    soulAttIncrease += soul.detail.propertyValue3;
            }
            return soulAttIncrease +attIncrease;
        }
    }

    /// <summary>
    /// 卡牌伤害减免
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public float cardHarmReduce{
        get{
            float harmReduce = 0;
            //装备
            foreach (Equip equip in equips) {
                if(equip == null) {
                    continue;
                }
                // Same summing as cardAttIncrease, for the damage-reduction property type.
                if (equip.detail.propertyType1 != null && equip.detail.propertyType1.propertyTypeID == (int)SoulCardPropertyType.DamageReduce)
                    harmReduce += equip.detail.propertyValue1;
                if (equip.detail.propertyType2 != null && equip.detail.propertyType2.propertyTypeID == (int)SoulCardPropertyType.DamageReduce)
                    harmReduce += equip.detail.propertyValue2;
            }
            //灵魂卡牌
            float soulReduce = 0;
            foreach (SoulCard soul in soulCard) {

                if (soul == null || soul.detail == null) {
                    continue;
                }
                if (soul.detail.propertyType1 != null && soul.detail.propertyType1.propertyTypeID == (int)SoulCardPropertyType.DamageReduce)
                    soulReduce += soul.detail.propertyValue1;
                if (soul.detail.propertyType2 != null && soul.detail.propertyType2.propertyTypeID == (int)SoulCardPropertyType.DamageReduce)
                    soulReduce += soul.detail.propertyValue2;
                if (soul.detail.propertyType3 != null && soul.detail.propertyType3.propertyTypeID == (int)SoulCardPropertyType.DamageReduce)
                    soulReduce += soul.detail.propertyValue3;
            }
            return soulReduce + harmReduce;
        }
    }

    /// <summary>
    /// 卡牌暴击
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public float cardCrit{
        get{
            float crit = 0;
            //灵魂卡牌
            foreach (SoulCard soul in soulCard) {

                // Unlike crit, only the first property slot of each card is read, and cards whose
                // first slot is empty are skipped.
                if (soul == null || soul.detail == null || soul.detail.propertyType1 == null) {
                    continue;
                }
                if (soul.detail.propertyType1 != null && soul.detail.propertyType1.propertyTypeID == (int)SoulCardPropertyType.Crit)
                    crit += soul.detail.propertyValue1;
            }
            return crit;
        }
    }

    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public int expPercen {
        get {
            // Integer percentage: exp 45 with nextExp 200 gives 4500 / 200 = 22.
            return exp * 100 / baseValue.nextExp;
        }
    }


    /// <summary>
    /// 战灵身上三件装备
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public Equip[] equips {
        get {
            // The partner's own equipment is used only when no opponent equipment is set. The
            // result then has one entry per pack_equip_id, each looked up again on every read.
            // Otherwise the three-slot otherPlayerEquips array is returned, which is all nulls
            // when both sources are empty.
            if ((mOtherPlayerEquips == null || mOtherPlayerEquips.Length == 0) && pack_equip_id != null) {
                List<Equip> equips = new List<Equip>();
                for (int i = 0; i < pack_equip_id.Length; i++) {
                    IDataForLogic dataM = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
                    Equip equip = dataM.GetEquip(pack_equip_id[i]);

                    equips.Add(equip);
                }
                return equips.ToArray();
            } else {
                return otherPlayerEquips;
            }
        }

    }

    /// <summary>
    /// 战灵身上三个灵魂卡
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public SoulCard[] soulCard {
        get {
            // Picks between the partner's own cards and the opponent's cards by the same rule as
            // equips, and also rebuilds the array on every read.
            if ((mOtherPlayerSoulCards == null || mOtherPlayerSoulCards.Length == 0) && pack_card_id != null) {
                List<SoulCard> soulCards = new List<SoulCard>();
                for (int i = 0; i < pack_card_id.Length; i++) {
                    IDataForLogic dataM = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
                    SoulCard soulCard = dataM.GetSoulCard(pack_card_id[i]);
                    soulCards.Add(soulCard);
                }
                return soulCards.ToArray();
            } else {
                return otherPlayerSoulCards;
            }
        }
    }

    /// <summary>
    /// 基础技能
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public SkillData[] baseSkill {
        get {
            // Resizes the cache to partnerSkill's length, padding with nulls or trimming the tail.
            // For example, 3 skills against a cache of 1 adds 2 null slots.
            int countDiff = partnerSkill.Length - mBaseSkill.Count;
            if (countDiff > 0) {
                mBaseSkill.AddRange(new SkillData[countDiff]);
            } else if (countDiff < 0) {
                mBaseSkill.RemoveRange(mBaseSkill.Count + countDiff, -countDiff);
            }

            for (int i = 0; i < partnerSkill.Length; i++) {
                IDataForLogic dataM = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
                SkillData[] datas = dataM.LoadSourceData<SkillData>();

                // A slot is looked up again only when it is null or its skill ID changed. A
                // missing table row leaves null, which is retried on the next read.
                if (mBaseSkill[i] == null || partnerSkill[i].skill_id != mBaseSkill[i].skillID) {
                    mBaseSkill[i] =
                        datas
                        .Where(_Skill => (_Skill.skillID == partnerSkill[i].skill_id))
                        .FirstOrDefault();
                }
            }

            // Returns a copy, so changes to the returned array do not reach the cache.
            return mBaseSkill.ToArray();
        }
    }

    /// <summary>
    /// 是否在战斗竞技组中
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public bool inBattleArray {
        get {
            IDataForLogic dataM = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
            // Linear scan of the current battle array IDs for this partner's pack_id.
            foreach (int battleID in dataM.battleArrayIDs) {
                if (battleID == pack_id) {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 获取被动技能列表   
    /// </summary>
    public ComboSkillData[] GetPassiveSkill() {
        // Collects passive combo skills from each non-null card's detail, in slot order.
        List<ComboSkillData> comboSkill = new List<ComboSkillData>();
        foreach (SoulCard soulCard in soulCard) {
            if (soulCard == null) {
                continue;
            }
            ComboSkillData[] passiveComboSkill = soulCard.detail.GetPassiveSkill();
            comboSkill.AddRange(passiveComboSkill);
        }
        return comboSkill.ToArray();
    }

    /// <summary>
    /// 获取主动技能列表   
    /// </summary>
    public ComboSkillData[] GetActiveSkill() {
        List<ComboSkillData> comboSkill = new List<ComboSkillData>();
        foreach (SoulCard soulCard in soulCard) {
            if (soulCard == null) {
                continue;
            }
            ComboSkillData[] passiveComboSkill = soulCard.detail.GetActiveSkill();
            comboSkill.AddRange(passiveComboSkill);
        }
        return comboSkill.ToArray();
    }

    /// <summary>
    /// 获取可用的最高级的技能
    /// </summary>
    public ComboSkillData GetActiveComboSkill() {
        // Active skills come first, then passive. The first usable skill is kept, and a later
        // usable one replaces it only if it needs at least 3 cards. For example, usable [A(2),
        // B(3), C(2), D(3)] gives D, and null means none is usable.
        List<ComboSkillData> comboSkill = new List<ComboSkillData>();
        comboSkill.AddRange(GetActiveSkill());
        comboSkill.AddRange(GetPassiveSkill());
        ComboSkillData maxLevelSkill = null;

        //卡片组合
        foreach (ComboSkillData skill in comboSkill) {
            if (skill.CanUsed(soulCard)) {
                if (maxLevelSkill == null) {
                    //没有技能可用
                    maxLevelSkill = skill;
                } else {
                    //若为三星，直接作为全组合技返回
                    maxLevelSkill = skill.GetRequestCardCount() >= 3 ? skill : maxLevelSkill;
                }
            }
        }
        return maxLevelSkill;


    }

    /// <summary>
    /// Cached partner table row that backs detail.
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public PartnerData mDetail;
    /// <summary>
    /// Cached base_value row that backs baseValue, keyed by level.
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public base_value mBaseValue;
    /// <summary>
    /// Per-slot cache of SkillData that backs baseSkill, aligned with partnerSkill.
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    private List<SkillData> mBaseSkill = new List<SkillData>();
   
    /// <summary>
    /// When non-null, formationSkillData takes its first entry instead of reading the current
    /// formation.
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public FormationSkillData[] otherPlayerFormationSkillData;

    /// <summary>
    /// -1 until AddExp receives a non-zero amount. After that it holds the level the partner had
    /// before that gain.
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    private int mBeforeLevel = -1;
    /// <summary>
    /// Reads the base_value row for the same table at the recorded earlier level. It returns null
    /// when no gain has been recorded or no row matches.
    /// </summary>
    public base_value GetBeforeLevelupData() {
        if (mBeforeLevel < 0) {
            return null;
        }
        int _TargetLevel = mBeforeLevel;
        IDataForLogic dataM = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
        base_value[] baseValues = dataM.LoadSourceData<base_value>();
        base_value returnValue = baseValues.Where(_Value => (_Value.table_id == detail.basedataTable && _Value.level == _TargetLevel)).FirstOrDefault();
        return returnValue;
    }
	/// <summary>
	/// Max level is shown by a negative nextExp, and it resets exp to 0. The recursive call passes
	/// 0, so mBeforeLevel keeps the starting level. For example, lv 5 with nextExp 100 and exp 80,
	/// plus 150, gives 230, then 130 at lv 6. If lv 6 needs 120, that leaves 10 at lv 7.
	/// </summary>
	public void AddExp(int iExp,bool iOverLevel = false){
        TeldatiaDebug.LogWarning("AddExp" + iExp.ToString() + ", now lv " + lv.ToString());
        //满级 nextExp -1
        if (baseValue.nextExp < 0) {
            exp = 0;
            return;
        }
        if (iExp != 0) {
            mBeforeLevel = lv;
        }

		exp += iExp;
		if(LevelTest(exp)){
			// Past the level cap, the surplus is dropped and exp is held at nextExp, unless
			// iOverLevel allows the level-up anyway.
			if(CanLevelUp() || iOverLevel){
				exp -= baseValue.nextExp;
				lv ++;
				// Recursing lets baseValue reload for the new level, so a large gain can cross
				// several levels.
				AddExp(0,iOverLevel);
			}else{
				exp = baseValue.nextExp;
			}
		}
	}

    
    
    /// <summary>
    /// True only while lv is strictly below the data module's maxPartnerLevel.
    /// </summary>
    private bool CanLevelUp() {
		IDataForLogic dataM = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
        return lv < dataM.maxPartnerLevel;
	}

	/// <summary>
	/// Always false at max level, where nextExp is negative.
	/// </summary>
	public bool LevelTest(int iExp){
        if (baseValue.nextExp < 0) {
            return false;
        }
		return iExp >= baseValue.nextExp;
	}
	
	/// <summary>
	/// Units with partner_id of 0 or less score 0. Percent bonuses become fractions:
	/// cardAttIncrease 20 gives 0.2, whose x / (1 - x) term is 0.25.
	/// </summary>
	public int GetPower(){
        if (partner_id <= 0) {
            return 0;
        } else {
            double power;
            double CardAttAdd = this.cardAttIncrease / 100;
            double CardHurtSub = this.cardHarmReduce / 100;

            // Integer division: lv 30 gives factor 10 and efactor = e^0.081 ≈ 1.084, while lv 0–2
            // gives e^-0.009 ≈ 0.991.
            int factor = this.lv / 3;
            double efactor = Math.Pow(Math.E, (factor - 1) * 0.009);


            power = this.hp * 0.23
                         + this.attack * 0.65
                         + this.defense * 0.65
                         + 650 * efactor * (this.attSpeed - 1)
                         + 6.5 * efactor * (this.nativeHit + this.dodge)
                         + 6.5 * efactor * (this.crit * 0.5)
                         + 6.5 * efactor * (this.block * 0.333333)
                         + 650 * efactor * (CardAttAdd / (1 - CardAttAdd) + CardHurtSub / (1 - CardHurtSub));

            ComboSkillData comboSkillData = GetActiveComboSkill();
            // Read once because the getter walks the battle array and formation on every access.
            FormationSkillData formationSkillData_temp = formationSkillData; 
			// Needs at least one partnerSkill entry, since the first base skill's coefficient and
			// flat power are always added.
			float skillFgtPowCoef = baseSkill[0].skillFgtPowCoef;
			if(comboSkillData != null) skillFgtPowCoef += comboSkillData.skillID.skillFgtPowCoef;
            if (formationSkillData_temp != null) skillFgtPowCoef += formationSkillData_temp.skillID.skillFgtPowCoef;

			int skillFgtPower = baseSkill[0].skillFgtPower;
			if(comboSkillData != null) skillFgtPower += comboSkillData.skillID.skillFgtPower;
			if(formationSkillData_temp != null) skillFgtPower += formationSkillData_temp.skillID.skillFgtPower;

			// Skill coefficients scale the stat sum, then flat skill power is added. Math.Round
			// with 0 digits rounds halves to even.
			power = power * (1+ skillFgtPowCoef) + skillFgtPower;


			return (int) Math.Round(power, 0);
        }
	}

	/// <summary>
	/// An index outside the current card array gives 0. Each soulCard access here rebuilds the
	/// array.
	/// </summary>
	public int GetSoulCardHP(int n) {
		if(n < 0 || n >= soulCard.Length) return 0;

		double chk1 = Arith.div (Arith.mul(soulCard [n].HP , baseValue.card_scale) , 100);
		return Arith.round (chk1);
	}

	public int GetSoulCardATK(int n) {
		if(n < 0 || n >= soulCard.Length) return 0;
		double chk1 = Arith.div (Arith.mul(soulCard [n].ATK , baseValue.card_scale) , 100);
		return Arith.round (chk1);
	}

	public int GetSoulCardDEF(int n) {
		if(n < 0 || n >= soulCard.Length) return 0;
		double chk1 = Arith.div (Arith.mul(soulCard [n].DEF , baseValue.card_scale) , 100);
		return Arith.round (chk1);
	}

	/// <summary>
	/// Scales card HP by the level's card_scale over 100 through the Arith helpers, with no null
	/// check on sc.
	/// </summary>
	public int GetSoulCardHP(SoulCard sc) {
		double chk1 = Arith.div (Arith.mul(sc.HP , baseValue.card_scale) , 100);
		return Arith.round (chk1);
	}
	
	public int GetSoulCardATK(SoulCard sc) {
		double chk1 = Arith.div (Arith.mul(sc.ATK , baseValue.card_scale) , 100);
		return Arith.round (chk1);
	}
	
	public int GetSoulCardDEF(SoulCard sc) {
		double chk1 = Arith.div (Arith.mul(sc.DEF , baseValue.card_scale) , 100);
		return Arith.round (chk1);
	}
    
    /// <summary>
    /// 阵形技能
    /// </summary>
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public FormationSkillData formationSkillData {
        // For the player's own partner, its position in the battle array selects the front (0),
        // middle (1) or back (2) skill of the current formation. The last match wins, and no match
        // gives null.
        get {
            IDataForLogic dataM = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
			FormationSkillData fs = null;

            if (otherPlayerFormationSkillData == null) {
                FormationData formation = dataM.formationService.FormationDataNow;
                if (formation == null) {
                    return null;
                }

                int battleIndex = -1;
                int[] battleArray = dataM.battleArrayIDs;
                for (int i = 0; i < battleArray.Length; i++) {
                    if (battleArray[i] == pack_id) {
                        battleIndex = i;
                    }
                }
                switch (battleIndex) {
                    case 0://前排
                    fs = formation.frontSkillID;
                    break;
                    case 1://中排
                    fs = formation.middleSkillID;
                    break;
                    case 2://后排
                    fs = formation.backSkillID;
                    break;
                }
            }else{
                // For an opponent, only the first entry is used, and an empty array gives null.
                if (otherPlayerFormationSkillData.Length > 0) {
                    fs = otherPlayerFormationSkillData[0];
                }
            }

			return fs;
        }
    }

    /// <summary>
    /// Fills the opponent-side fields, so equips, soulCard and formationSkillData read the given
    /// data instead of pack IDs or the current formation. pack_equip_id and pack_card_id stay
    /// unset.
    /// </summary>
    public static explicit operator Partner(WuYingPartnerData _WYPD) {

        Partner pa = new Partner();
        pa.pack_id = -1;//从竞技场进入的 packID为-1
        pa.partner_id = _WYPD.partnerID;
        pa.lv = (short)_WYPD.partnerLevel;
        pa.otherPlayerEquips = _WYPD.equips_data;
        pa.otherPlayerSoulCards = _WYPD.soulCard_data;
        pa.partnerSkill = _WYPD.partnerSkill;
        pa.otherPlayerFormationSkillData = _WYPD.formationSkillData;


        return pa;
    }
}
