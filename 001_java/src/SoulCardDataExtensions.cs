/*
 * Builds and queries static lookup tables of combo skills. InitSoulCardComboSkillTable skips null
 * skills and skills with an invisible linked card. It files each remaining skill once by
 * activePassive in storageOfComboSkill, and once under each linked card's ID in
 * gSoulCardComboSkill. GetActiveSkill and GetPassiveSkill read gSoulCardComboSkill, so they find
 * nothing until it is filled. IsExist and IsUsing check the cards held by the data module.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class SoulCardDataExtensions
{
    /// <summary>
    /// Keyed by card ID, using the native card's ID when a card has one, so cards that share a
    /// native card share its skills. Each value holds two lists: index 0 for active skills and
    /// index 1 for passive.
    /// </summary>
    private static Dictionary<int, List<ComboSkillData>[]> gSoulCardComboSkill = new Dictionary<int, List<ComboSkillData>[]>();

    public static Dictionary<byte, List<ComboSkillData>> storageOfComboSkill =
        new Dictionary<byte, List<ComboSkillData>>();

    public static void InitSoulCardComboSkillTable(ComboSkillData[] iComboSkills)
    {
        foreach (var _Skill in iComboSkills)
        {
            if (_Skill == null || isComboSkillNotVisible(_Skill)) continue;

            //主动被动技能存储
            //如果不存在就加进去
            if (!storageOfComboSkill.ContainsKey((byte)_Skill.activePassive))
                storageOfComboSkill.Add((byte)_Skill.activePassive, new List<ComboSkillData>());
            //如果不存在技能条目，就加入
            if (!storageOfComboSkill[(byte)_Skill.activePassive].Exists(skillData => skillData.comboSkillID == _Skill.comboSkillID))
                storageOfComboSkill[(byte)_Skill.activePassive].Add(_Skill);


            //魂卡技能存储
            Action<SoulCardData> _AddCardComboSkill = iCard =>
            {
                if (iCard == null) return;

                int cardID = iCard.soulCardID;
                if (iCard.nativeCardID != null) cardID = iCard.nativeCardID.soulCardID;

                //加入存储容器
                AddSkillToCard(cardID, _Skill);
            };

            _AddCardComboSkill(_Skill.soulCardID1);
            _AddCardComboSkill(_Skill.soulCardID2);
            _AddCardComboSkill(_Skill.soulCardID3);
        }
    }

    static private void AddSkillToCard(int iCardID, ComboSkillData iSkill)
    {
        //如果不包含该卡，则添加并设置属性
        if (!gSoulCardComboSkill.ContainsKey(iCardID))
        {
            gSoulCardComboSkill.Add(iCardID,
                new List<ComboSkillData>[] {new List<ComboSkillData>(), new List<ComboSkillData>()});
        }

        //根据类型表存储技能
        int _Type = iSkill.activePassive;

        //如果不存在，就加入
        Predicate<ComboSkillData> _IsSkillExist = iComboSkill => iComboSkill.comboSkillID == iSkill.comboSkillID;
        // activePassive indexes the two-element array, so it must be 0 or 1. A skill with a
        // comboSkillID already filed under this card is not added again, so repeated
        // initialisation adds no duplicates.
        if(!gSoulCardComboSkill[iCardID][_Type].Exists(_IsSkillExist))
            gSoulCardComboSkill[iCardID][_Type].Add(iSkill);
    }

    /// <summary>
    /// 所有关联的魂卡都不可用，则该连携技能不可用
    /// </summary>
    /// <param name="skill"></param>
    /// <returns></returns>
    private static bool isComboSkillNotVisible(ComboSkillData skill)
    {
        // Starts true and is ANDed with isVisible of each non-null slot, and once false the later
        // slots are not read. The method returns true if any linked card is invisible, and false
        // when all slots are null.
        var _Result = true;

        var _Card = skill.soulCardID1;
        if (_Card != null) _Result &= _Card.isVisible;
        _Card = skill.soulCardID2;
        if (_Card != null && _Result) _Result &= _Card.isVisible;
        _Card = skill.soulCardID3;
        if (_Card != null && _Result) _Result &= _Card.isVisible;

        return !_Result;
    }

    public static bool IsUsing(this  SoulCardData SCD)
    {
        var _DataModule = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
        if (_DataModule == null)
            return false;

        SoulCard[] _Cards = _DataModule.GetSoulCardWithCardID(SCD.soulCardID);
        bool _IsUsed = false;
        if (_Cards != null)
        {
            // Any one copy with a non-null user makes the result true. No copies, or a null card
            // array, gives false.
            foreach (SoulCard card in _Cards)
            {
                if (card.user != null)
                    _IsUsed = true;
            }
        }
        return _IsUsed;
    }

    public static bool IsExist(this SoulCardData SCD, SoulCard[] iCardList = null)
    {
        var _DataModule = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;

        iCardList = iCardList == null ? _DataModule.soulCards : iCardList;

        //把多重模板数据调整为母模板数据
        List<SoulCard> _CardDetails = new List<SoulCard>();
        // A held card whose detail has a nativeCardID is replaced by a new SoulCard carrying only
        // the native ID, so holding such a card counts as holding its native card. SCD's own ID is
        // compared as given, without this mapping.
        foreach (var card in iCardList)
            if (card != null && card.detail.nativeCardID != null)
                _CardDetails.Add(new SoulCard() {id = card.detail.nativeCardID.soulCardID});
            else
                _CardDetails.Add(card);
        iCardList = _CardDetails.ToArray();



        //是否存在
        foreach (var card in iCardList)
        {
            if (card != null && card.id == SCD.soulCardID)
                return true;
        }

        return false;
    }

    public static ComboSkillData[] GetPassiveSkill(this SoulCardData SCD)
    {
        return GetComboSkillList(SCD, 1);
    }

    public static ComboSkillData[] GetActiveSkill(this SoulCardData SCD)
    {
        return GetComboSkillList(SCD, 0);
    }

    private static ComboSkillData[] GetComboSkillList(SoulCardData iCard, byte indexOfActivePassive)
    {
        int _CardID = iCard.soulCardID;
        if (iCard.nativeCardID != null) _CardID = iCard.nativeCardID.soulCardID;

        //判断魂卡是否在字典中
        if (gSoulCardComboSkill.ContainsKey(_CardID))
        {
            //根据本身类型（活跃和被动）获取技能集
            List<ComboSkillData> _SkillList = gSoulCardComboSkill[_CardID][indexOfActivePassive];
            // ToArray hands the caller a copy, so changes to the returned array leave the table
            // untouched. Unknown cards fall through to an empty array.
            if (_SkillList != null) return _SkillList.ToArray();
        }

        //返回空数组
        return new ComboSkillData[0];
    }
    
}
