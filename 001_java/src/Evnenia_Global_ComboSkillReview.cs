/*
 * Fills a combo skill review panel from the ComboSkillData stored under "Global_ComboSkillReview"
 * in SafeManager, optionally using the Partner stored under "Partner". DoStart maps child objects
 * to eObjName slots by name, then calls DisplayDetail. DisplayDetail builds the soul card list,
 * sums HP, ATK and DEF, writes the name, state text and frame, and fills up to three soul card
 * icon slots. Each icon load raises loadingCount and calls IsComplete when done, and the target
 * object gets ButtonOver once the count reaches zero. DoDestroy clears both SafeManager keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Evnenia_Global_ComboSkillReview : Evnenia_Base_Display, IDataCenterAdhesives
{
    #region [使用全域内部物件设置]
    /// <summary>
    /// Hint:由enum eObjName开始，进行对物件的对应路径设置
    /// Hint:开始递增，在没有遇到多层别指定时，可以使用递增物件数量设置，但若使用遇到子物件归类时，要在原先的物件数中减去并重新计算子系物件在父亲物件的数量并重新指定
    /// </summary>
    private enum eObjName
    {
        /// <summary>
        /// Values index m_objectList, and the code relies on their order. frame1 to frame3 and
        /// soulField1 to soulField3 are read as frame1 + i and soulField1 + i. add/addText,
        /// minus/minusText and crit/critText must stay adjacent pairs, because card n writes to add
        /// + 2n and addText + 2n. MAX (24) sizes the array.
        /// </summary>
        None = -1,
        icon = 0,
        comboSkillName,
        msgText,
        frame1,
        frame2,
        frame3,
        teamText,
        soulField1,
        soulField2,
        soulField3,
        skillQualityFrame,
        hp,
        hpText,
        atk,
        atkText,
        def,
        defText,
        add,
        addText,
        minus,
        minusText,
        crit,
        critText,
        additionText,
        MAX
    }

    /// <summary>
    /// Maps a child object name to its eObjName index. Names not listed give -1.
    /// </summary>
    protected override int GetEnumFromString(string iObjName)
    {
        switch (iObjName)
        {
            case "icon":
                return (int)eObjName.icon;
            case "comboSkillName":
                return (int)eObjName.comboSkillName;
            case "msgText":
                return (int)eObjName.msgText;
            case "frame1":
                return (int)eObjName.frame1;
            case "frame2":
                return (int)eObjName.frame2;
            case "frame3":
                return (int)eObjName.frame3;
            case "teamText":
                return (int)eObjName.teamText;
            case "soulField1":
                return (int)eObjName.soulField1;
            case "soulField2":
                return (int)eObjName.soulField2;
            case "soulField3":
                return (int)eObjName.soulField3;
            case "skillQualityFrame":
                return (int)eObjName.skillQualityFrame;
            case "hp":
                return (int)eObjName.hp;
            case "hpText":
                return (int)eObjName.hpText;
            case "atk":
                return (int)eObjName.atk;
            case "atkText":
                return (int)eObjName.atkText;
            case "def":
                return (int)eObjName.def;
            case "defText":
                return (int)eObjName.defText;
            case "add":
                return (int)eObjName.add;
            case "addText":
                return (int)eObjName.addText;
            case "minus":
                return (int)eObjName.minus;
            case "minusText":
                return (int)eObjName.minusText;
            case "crit":
                return (int)eObjName.crit;
            case "critText":
                return (int)eObjName.critText;
            case "additionText":
                return (int)eObjName.additionText;
            default:
                return -1;
        }
    }
    #endregion

    #region[子系本次事件设置]

    /// <summary>
    /// Indexes for the children of one soul card icon slot, resolved separately for each slot by
    /// SetSoulCardIconField through GetEnumIconFromString.
    /// </summary>
    private enum eObjIconName
    {
        None = -1,
        goods = 0,
        qualityFrame,
        goodsDark,
        isDrive,
        iconName,
        MAX
    }
    #endregion

    /// <summary>
    /// Sized by eObjName.MAX, so every value from icon to additionText has a slot.
    /// </summary>
    GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];
    private ComboSkillData m_comboSkill = null;
    /// <summary>
    /// Soul cards in display order. SetSoulCardOneByOneData rebuilds it, and the slot loop in
    /// DisplayDetail reads it.
    /// </summary>
    List<SoulCardData> lztOfComboSoulCards = null;
    private Partner partnerIsPick = null;
    bool _isPartnerPick;

    #region 数值加总区
    /// <summary>
    /// Running totals that SetSoulCardOneByOneDetail adds to for each card. They are displayed
    /// after the card loop finishes.
    /// </summary>
    int maxHp = 0, maxAtk = 0, maxDef = 0;

    /// <summary>
    /// Number of pending icon loads. It is incremented before each TeldatiaThread.Start and
    /// decremented in IsComplete.
    /// </summary>
    private int loadingCount = 0;

    #endregion

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, string.Empty, iTargetObject);

        // When no combo skill was stored, nothing is looked up or displayed.
        m_comboSkill = (ComboSkillData)SafeManager.Instance.Get("Global_ComboSkillReview");

        if (m_comboSkill == null)
            return;

        // The partner is optional. When present, its soul cards replace the matching cards of the
        // skill.
        partnerIsPick = (Partner)SafeManager.Instance.Get("Partner");
        _isPartnerPick = partnerIsPick != null;

        FindGameObject(ref m_objectList, iTargetObject);

        DisplayDetail();
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData) 
    {
    }

    public void DoDestroy() {
        // Clears both inputs that DoStart read from SafeManager.
        SafeManager.Instance.Remove( "Partner" );
        SafeManager.Instance.Remove("Global_ComboSkillReview");
    }

    private void IsComplete()
    {
        --loadingCount;
        // The test is <= 0, so the message is still sent if the counter was already at zero. With
        // one skill icon and three filled soul slots, it fires when the fourth load completes.
        if (loadingCount <= 0)
        {
            TargetObject.SendMessage(EffectStatus.ButtonOver.ToString());
        }
    }

    #region[Display Area逻辑区]
    private void DisplayDetail()
    {
        // Must run first: it builds lztOfComboSoulCards, which the slot loop below reads.
        SetSoulCardOneByOneData();
        ChangeText(m_comboSkill.name, ref m_objectList[(int)eObjName.comboSkillName]);
        ChangeText(m_comboSkill.description, ref m_objectList[(int)eObjName.msgText]);
        // All three frames are hidden, then the state picks one to show. A state outside the three
        // cases leaves all of them hidden and teamText unchanged.
        for (int iFrameIndex = 0; iFrameIndex <= 2; iFrameIndex++)
        {
            m_objectList[(int)eObjName.frame1 + iFrameIndex].SetActive(false);
        }
        switch (m_comboSkill.GetState())
        {
            case eComboSkillState.Non:
                ChangeText(DC.GetGameText(eGameText.COMBO_SKILL_NOTCOLLECTED), ref m_objectList[(int)eObjName.teamText]);
                m_objectList[(int)eObjName.frame1].SetActive(true);
                break;
            case eComboSkillState.Collection:
                ChangeText(DC.GetGameText(eGameText.COMBO_SKILL_COLLECTION), ref m_objectList[(int)eObjName.teamText]);
                m_objectList[(int)eObjName.frame2].SetActive(true);
                break;
            case eComboSkillState.Finish:
                ChangeText(DC.GetGameText(eGameText.COMBO_SKILL_FINISH), ref m_objectList[(int)eObjName.teamText]);
                m_objectList[(int)eObjName.frame3].SetActive(true);
                break;
        }

        // iSoulCardCount is soulField3 - soulField1 + 1 = 9 - 7 + 1 = 3 slots. Slots past the end
        // of the list get null and are hidden, so with two cards the third slot is hidden.
        for (int iSoulCardCount = (int)eObjName.soulField3 - (int)eObjName.soulField1 + 1,
            iSoulIndex = 0; iSoulIndex < iSoulCardCount; iSoulIndex++)
        {
            if(lztOfComboSoulCards.Count > iSoulIndex)
                SetSoulCardIconField(lztOfComboSoulCards[iSoulIndex], m_objectList[(int)eObjName.soulField1 + iSoulIndex]);
            else
                SetSoulCardIconField(null, m_objectList[(int)eObjName.soulField1 + iSoulIndex]);

        }
        //小圖icon與武魂卡框框

        var t_spriteNameResult = new string[]
            {
                m_comboSkill.assetLittleIcon,
                m_comboSkill.quality.assetQualitySoulBack
            };

        // Counts the skill icon and its quality frame as one pending load, completed through
        // IsComplete.
        loadingCount++;
                TeldatiaThread.Start(ChangeIconList(t_spriteNameResult, new GameObject[]{ m_objectList[(int)eObjName.icon], m_objectList[(int)eObjName.skillQualityFrame]}, false, IsComplete, false));
    }

    private void SetSoulCardOneByOneData()
    {
        string t_text_plus = DC.GetGameText(eGameText.PLUS);
        string t_text_percent = DC.GetGameText(eGameText.PERCEN);
        int t_tempSoulNum = 0;
        lztOfComboSoulCards = new List<SoulCardData>();
        // Null soul card ids are skipped, so later cards move up. With only soulCardID2 and
        // soulCardID3 set, they become cards 0 and 1 and fill the add and minus rows.
        if (m_comboSkill.soulCardID1 != null)
            lztOfComboSoulCards.Add(m_comboSkill.soulCardID1);
        if (m_comboSkill.soulCardID2 != null)
            lztOfComboSoulCards.Add(m_comboSkill.soulCardID2);
        if (m_comboSkill.soulCardID3 != null)
            lztOfComboSoulCards.Add(m_comboSkill.soulCardID3);
        foreach (var item in lztOfComboSoulCards.ToArray())
        {
            var soulDetail = item;
            // Every partner card whose native card id matches this skill card replaces it, both in
            // the list and in the stat sums. With several matches, the last one wins.
            if (_isPartnerPick)
            {
                foreach (var card in partnerIsPick.soulCard)
                {
                    var soulIsPickDetail = card == null ? null : card.detail;
                    if (soulIsPickDetail == null)
                        continue;
                    if (soulIsPickDetail.nativeCardID != null && soulIsPickDetail.nativeCardID.soulCardID == item.soulCardID)
                    {
                        // The list element is replaced; foreach runs over a copy of the
                        // list.
                        lztOfComboSoulCards[lztOfComboSoulCards.IndexOf(item)] = soulIsPickDetail;
                        soulDetail = soulIsPickDetail;
                    }
                }
            }

            // t_tempSoulNum counts cards in list order and picks the property row pair for each.
            SetSoulCardOneByOneDetail(soulDetail, t_tempSoulNum++, t_text_plus, t_text_percent);
        }
        ChangeText(DC.GetGameText(eGameText.TEAM_MAX_ADDITION), ref m_objectList[(int)eObjName.additionText]);

        ChangeText(DC.GetGameText(eGameText.HP), ref m_objectList[(int)eObjName.hpText]);
        // The totals are written only after every card has been summed.
        ChangeText(maxHp.ToString(), ref m_objectList[(int)eObjName.hp]);

        ChangeText(DC.GetGameText(eGameText.ATK), ref m_objectList[(int)eObjName.atkText]);
        ChangeText(maxAtk.ToString(), ref m_objectList[(int)eObjName.atk]);

        ChangeText(DC.GetGameText(eGameText.DEF), ref m_objectList[(int)eObjName.defText]);
        ChangeText(maxDef.ToString(), ref m_objectList[(int)eObjName.def]);
    }

    /// <summary>
    /// Adds the card's max HP, ATK and DEF to the totals. When the card has a first property, its
    /// name goes to addText + 2n and its formatted value to add + 2n; for card 1 that is indexes 20
    /// and 19 (minusText, minus). Returns false and adds nothing for a null card.
    /// </summary>
    public bool SetSoulCardOneByOneDetail(SoulCardData targetCard, int _cardNum, string _plus, string _percent)
    {
        if (targetCard != null)
        {
            maxHp += targetCard.maxHP;
            maxAtk += targetCard.maxATK;
            maxDef += targetCard.maxDEF;
            if (targetCard.propertyType1 != null)
            {
                ChangeText(targetCard.propertyType1.Name, ref m_objectList[(int)eObjName.addText + (_cardNum * 2)]);
                // The PLUS game text is used as a format string, with the property value as its
                // first argument.
                ChangeText(string.Format(_plus, ((targetCard.propertyValue1) * 1).ToString()), ref m_objectList[(int)eObjName.add + (_cardNum * 2)]);
            }
            return true;
        }
        else 
        {
            return false;
        }
    }

    private void SetSoulCardIconField(SoulCardData iSoulCard, GameObject iIconRootObj)
    {
        if (iSoulCard == null)
        {
            // Empty slots are hidden, not cleared.
            iIconRootObj.SetActive(false);
            return;
        }

        GameObject[] m_soulObjectList = new GameObject[(int)eObjIconName.MAX];
        // Each slot has its own child array, resolved with the icon name mapping instead of
        // GetEnumFromString.
        FindGameObject(ref m_soulObjectList, iIconRootObj, GetEnumIconFromString);

        ChangeText(iSoulCard.name, ref m_soulObjectList[(int)eObjIconName.iconName]);

        // A card with a native card id, as the partner cards substituted earlier have, never shows
        // the dark overlay. Other cards show it, plus the NOT_OBTAINED text, only when IsExist is
        // false.
        var t_nativeCheck = iSoulCard.nativeCardID != null;
        if (t_nativeCheck){
            m_soulObjectList[(int)eObjIconName.goodsDark].SetActive(!t_nativeCheck);
        } else {
            //this step: let sould not exist show the words of "未獲得"
            m_soulObjectList[(int)eObjIconName.goodsDark].SetActive(!iSoulCard.IsExist());
            if (!iSoulCard.IsExist()){
                ChangeText(DC.GetGameText(eGameText.NOT_OBTAINED), ref m_soulObjectList[(int)eObjIconName.isDrive]);
            }
        }

        var t_spriteNameResult = new string[]
            {
                iSoulCard.assetLittleIcon,
                iSoulCard.quality.assetQualitySoulBack
            };

        // Each visible slot adds one pending load for its icon and quality frame.
        loadingCount++;
		TeldatiaThread.Start( ChangeIconList(t_spriteNameResult, new GameObject[]{ m_soulObjectList[(int)eObjIconName.goods], m_soulObjectList[(int)eObjIconName.qualityFrame]}, false, IsComplete, false));
    }

    /// <summary>
    /// Unknown names map to None (-1).
    /// </summary>
    private int GetEnumIconFromString(string iObjName)
    {
        switch (iObjName)
        {
            case "goods":
                return (int)eObjIconName.goods;
            case "qualityFrame":
                return (int)eObjIconName.qualityFrame;
            case "goodsDark":
                return (int)eObjIconName.goodsDark;
            case "isDrive":
                return (int)eObjIconName.isDrive;
            case "iconName":
                return (int)eObjIconName.iconName;
            default:
                return (int)eObjIconName.None;
        }
    }
    #endregion
}
