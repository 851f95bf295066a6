/*
 * Runs the soul-card equip screen for one partner. DoStart binds scene objects by name into
 * enum-indexed arrays and subscribes to data-center messages. It then reads the selected partner's
 * pack ID from SafeManager and fills the three card slots, the stats, the combo-skill display and
 * the rank badge and digits. NowPartner doubles as a reload flag: OnMessageHandle and
 * RestComboSkill clear it, and DoGetMethod rebuilds the screen only while it is null. SafeManager
 * keys carry state in and out: the selected partner, the changed slot index, a pending combo to
 * animate from, and the 3D background object. DoDestroy removes the message subscription and some
 * of these keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every UI reference lives in arrays indexed by the enums below, so enum order, array sizes and
/// the name-mapping switches at the end of the class must stay in step.
/// </summary>
public class Evnenia_Soul_EquipState : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Partner currently shown. Null means the screen is stale, and DoGetMethod reloads it from the
    /// Role_List_PackID key. OnUnloadBtnClick and choseScaleState read it without a null check.
    /// </summary>
    public Partner NowPartner;

    #region Events
    /// <summary>
    /// Slots of m_objectList; MAX sizes the array. The values 1 to 6 (hitSoulCardEffect to
    /// minusSoulCardEffect) are also used directly as soul-card property type IDs in
    /// SetupPartnerData, so these six must keep their positions right after backBtn.
    /// </summary>
    public enum eObjName
    {
        None = -1,
        backBtn,
        hitSoulCardEffect,
        duckSoulCardEffect,
        shieldSoulCardEffect,
        critSoulCardEffect,
        addSoulCardEffect,
        minusSoulCardEffect,

        backBtnText,
        cardLayer1,
        cardLayer2,
        cardLayer3,
        title,
        iconFile,
        icon,
        comboSkillText,
        comboSkillName,

        hpText,
        hpValue,
        hpSoulCardEffect,
        atkText,
        atkValue,
        atkSoulCardEffect,
        defText,
        defValue,
        defSoulCardEffect,

        addText,
        addValue,
        minusText,
        minusValue,
        critText,
        critValue,
        hitText,
        hitValue,
        shieldText,
        shieldValue,
        duckText,
        duckValue,

        comboSkillAnim1,
        comboSkillAnim2,
        comboSkillAnim3,
        cardLv,
        soulLv_1,
        soulLv_2,
        soulLv_3,
        soul_lv1,
        soul_lv2,
        soul_lv3,
        soul_lv4,
        soul_lv5,
        soul_lv6,
        comboSkillAnim,
        fbBtnGroup,
        fbText,
        friendIcon,
        qualityIcon,
        partner_collider,
        chingskillBtn,
        skillText,
        skillText_Shadow,
        unloadBtn,
        unloadText,
        unloadText_Shadow,
        questBtn,
        MAX
    }
    private const string Card_Layer_Name = "SoulCard";
    /// <summary>
    /// One cover-animation object per card slot, indexed by slot 0 to 2. DoStart fills it and hides
    /// it. SetupCardAndButton shows the entry for a slot whose card has just changed.
    /// </summary>
    private GameObject[] SoulCard_AnimList = new GameObject[3];
    /// <summary>
    /// Child slots inside one card layer. GetSoulCardChildFromString maps scene child names to
    /// these, and MAX sizes the three m_SoulCard arrays.
    /// </summary>
    private enum eSoulCardButton
    {
        None = -1,
        btn_Card,
        SoulCard,
        card,
        btn_Act,
        btn_ActN,
        btnText,
        btnTextShadow,
        dark,      // for light  for each 
        lockIcon,  // for lock
        msgText,
        anim,
        MAX,
    }
    private const string Card_Changed_Name = "card";
    private const string Change_Button_Name = "btn_Act";
    private const string Change_Text_Name = "btnText";
    private const string Change_Text_Shadow_Name = "btnTextShadow";
    private const string Dark_Mask_Name = "dark";
    private const string Lock_Button_Name = "lockIcon";
    private const string Lock_Message_Name = "msgText";
    private const string Equip_SoulCard_Anim_Name = "soulcard_cover";
    private const float Change_Combo_Skill_Icon_Time = 1.3f;        //改變Combo技 等待時間
    private const int SoulScaleS = 100;
    private const int SoulScaleA = 80;
    private const int SoulScaleB = 60;
    private const int SoulScaleC = 40;
    private const int SoulScaleD = 20;
    private const int SoulScaleE = 0;
    /// <summary>
    /// Display state of a card slot: ChangeCard when the slot holds a card, EquipCard when it is
    /// empty but the partner's level reaches the slot's unlockLevel, and Lock when the level is
    /// below it.
    /// </summary>
    private enum eChangeCardState
    {
        None,
        ChangeCard,
        EquipCard,
        Lock
    }
    #endregion
    /// <summary>
    /// The byte cast means MAX must stay below 256, or the array size would wrap.
    /// </summary>
    protected GameObject[] m_objectList = new GameObject[(byte)eObjName.MAX];
    /// <summary>
    /// One child array per card layer, in slot order; SetupPartnerData walks them as slots 0, 1 and
    /// 2.
    /// </summary>
    protected GameObject[] m_SoulCard1 = new GameObject[(byte)eSoulCardButton.MAX];
    protected GameObject[] m_SoulCard2 = new GameObject[(byte)eSoulCardButton.MAX];
    protected GameObject[] m_SoulCard3 = new GameObject[(byte)eSoulCardButton.MAX];
    //---C# Method---
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        setPlayInfoAndGlobalButtonOpenOrClose(Switch.Close);
        // SetUpData runs before any lookup. The card-layer searches below start from objects the
        // first FindGameObject call fills in, so these calls must keep this order.
        this.SetUpData(iDataCenter, iAttentionData, iTargetObject);
        this.FindGameObject(ref m_objectList, iTargetObject);
        this.FindGameObject(ref m_SoulCard1, m_objectList[(int)eObjName.cardLayer1], GetSoulCardChildFromString);
        this.FindGameObject(ref m_SoulCard2, m_objectList[(int)eObjName.cardLayer2], GetSoulCardChildFromString);
        this.FindGameObject(ref m_SoulCard3, m_objectList[(int)eObjName.cardLayer3], GetSoulCardChildFromString);
        // Paired with the removal in DoDestroy; without it the handler stays on the data center's
        // delegate and keeps running after the screen closes.
        DC.OnMessageHandle += OnMessageHandle;
        // Searches the subtree, inactive objects included because of the true argument. It returns
        // the first Animation whose object name equals Equip_SoulCard_Anim_Name, or null if none
        // matches.
        System.Func<GameObject, string, GameObject> find_Anim = (iObj, iName) =>
            {
                Animation[] tObjectList = iObj.GetComponentsInChildren<Animation>(true);
                foreach (Animation tObj in tObjectList)
                {
                    if (tObj.gameObject.name == Equip_SoulCard_Anim_Name)
                    {
                        return tObj.gameObject;
                    }
                }
                return null;
            };
        //先自己根據SoulCard1-3 找anim拿來用
        SoulCard_AnimList[0] = find_Anim(m_SoulCard1[(int)eSoulCardButton.SoulCard], Equip_SoulCard_Anim_Name);
        SoulCard_AnimList[1] = find_Anim(m_SoulCard2[(int)eSoulCardButton.SoulCard], Equip_SoulCard_Anim_Name);
        SoulCard_AnimList[2] = find_Anim(m_SoulCard3[(int)eSoulCardButton.SoulCard], Equip_SoulCard_Anim_Name);
        //關掉
        SoulCard_AnimList[0].SetActive(false);
        SoulCard_AnimList[1].SetActive(false);
        SoulCard_AnimList[2].SetActive(false);
        
        m_objectList[(int)eObjName.comboSkillAnim].SetActive(false);

        // Tapping the partner area plays the click animation on the 3D background. EnterValue is
        // None because OnPartnerClick ignores its argument.
        EventHandlerBtnLogic tSoulEquipPartnerHandler = AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.partner_collider]);
        tSoulEquipPartnerHandler.EnterValue = (int)eObjName.None;
        tSoulEquipPartnerHandler.OnClickHandler = OnPartnerClick;

        

        //註冊卸下btn的點擊
        EventHandlerBtnLogic tEventHandler = AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.unloadBtn]);
        // This 3 reaches OnUnloadBtnClick as iValue and is sent as the position byte of the
        // ChangeEquip command.
        tEventHandler.EnterValue = 3;
        tEventHandler.OnClickHandler = OnUnloadBtnClick;
        SetupStaticData();
        //看之前是哪一隻隊員被選到
        int tSelectPackId = (int)SafeManager.Instance.Get("Role_List_PackID", -1);
        // On -1 the method logs and returns early, so the slide rotation and quest-button setup
        // below are skipped for this screen.
        if (tSelectPackId != -1)
        {
            NowPartner = DC.GetPartner(tSelectPackId);//取得隊員  
            SetupPartnerData(NowPartner);
            // choseScaleState reads NowPartner, so it must follow the assignment above.
            choseScaleState();
        }
        else
        {
            TeldatiaDebug.LogError("Select Partner ID is -1.");
            return;
        }
        // Drags on the partner collider are reported as a distance and turn the partner model
        // through OnParterRotation.
        var tSlideComponent = AddComponent<TeldatiaLayerGetSlideRotation>(this.m_objectList[(int)eObjName.partner_collider]);
        tSlideComponent.AddEvent(OnParterRotation);
        // The quest button is visible only while isAllWeb_Switch is true.
        this.m_objectList[(int)eObjName.questBtn].SetActive(DC.functionStateService.isAllWeb_Switch);
    }
    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        //再次回到AdhesiveDataList
        //需要判斷是否需要更新全部的資料
        //判斷的依據就是看傳回來的 Role_List_PackID是否不同於目前
        if (NowPartner == null)
        {
            // Reached only when NowPartner was cleared, either by a successful ChangeEquipRes or
            // by RestComboSkill. Otherwise the current display is kept as is.
            int tSelectPackId = (int)SafeManager.Instance.Get("Role_List_PackID", -1);
            if (tSelectPackId != -1)
            {
                // Cleared first because SetupPartnerData writes soul-card effect text only for
                // property types present on the cards. A "+N" from a removed card would otherwise
                // stay on screen.
                clearAttributeText();
                NowPartner = DC.GetPartner(tSelectPackId);//取得隊員  
                SetupPartnerData(NowPartner);
                choseScaleState();
            }
            else
            {
                return;
            }
        }
    }

    public void DoDestroy()
    {
        // The background may not be registered, hence the null check. Removing
        // Soul_Card_Change_Skill keeps a stale pending combo from being compared when this screen
        // is built again.
        DC.OnMessageHandle -= OnMessageHandle;
        var dc = (Evnenia_Soul_3DBackground)SafeManager.Instance.Get("Soul_3D_BackGround_Evnenia", null);
        if (dc != null)
        {
            dc.SetPartnerHide();
        }
        SafeManager.Instance.Remove("Soul_Card_Change_Skill");
        TeldatiaGUIManager.Instance.SetTutorials(false);
    }
    #region EventMethod
    /// <summary>
    /// 訊息監聽
    /// </summary>
    private void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        // Message codes arrive as int and are cast to eMsgCode. Only ChangeEquipRes is acted on.
        eMsgCode tMsg = (eMsgCode)iMsgCode;
        switch (tMsg)
        {
            case eMsgCode.ChangeEquipRes:
                // Loading closes before the result is checked, so it also disappears on failure.
                // iObject[0] must be a boxed byte for this unboxing cast to succeed; 0 means
                // success and anything else returns.
                DC.GetDialogController().CloseLoading();
                //參數過濾
                if ((byte)iObject[0] != 0)
                    return;
                // After a successful change the combo icons are hidden and the combo lines
                // redrawn. Clearing NowPartner then makes the next DoGetMethod rebuild the whole
                // screen.
                m_objectList[(int)eObjName.icon].SetActive(false);
                m_objectList[(int)eObjName.qualityIcon].SetActive(false);
                UpdateComboLine(NowPartner, NowPartner.GetActiveComboSkill());
                NowPartner = null;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 靈魂ball的點擊
    /// </summary>
    private void OnSoulCardClick(int iValue)
    {

    }
    public void OnPartnerClick(int iValue)
    {
        var dc = (Evnenia_Soul_3DBackground)SafeManager.Instance.Get("Soul_3D_BackGround_Evnenia", null);
        if (dc != null)
        {
            dc.PlayClickAnimation();
        }
    }
    public void OnParterRotation(float distance, bool EndTouch)
    {
        var dc = (Evnenia_Soul_3DBackground)SafeManager.Instance.Get("Soul_3D_BackGround_Evnenia", null);
        if (dc != null)
        {
            // The drag distance is negated before it is passed on, so the model turns with the
            // opposite sign to the reported drag.
            dc.PartnerRotation(-distance);
        }
    }
    /// <summary>
    /// Hides the combo effect and clears NowPartner, so the next DoGetMethod reloads the partner.
    /// </summary>
    public void RestComboSkill()
    {
        //關掉
        m_objectList[(int)eObjName.comboSkillAnim].SetActive(false);
        NowPartner = null;
    }
    #endregion
    #region Objects
    private void SetupStaticData()
    {
        #region DC.GetGameText
        // Fixed labels come from game text and do not depend on the partner. The unload and skill
        // labels are written twice, once for the text and once for its shadow.
        ChangeText(DC.GetGameText(eGameText.CARD_VALUE_AGGREGATE), ref m_objectList[(int)eObjName.title], false);
        ChangeText(DC.GetGameText(eGameText.SUPER_SKILL), ref m_objectList[(int)eObjName.comboSkillText], false);
        ChangeText(DC.GetGameText(eGameText.HP), ref m_objectList[(int)eObjName.hpText], false);
        ChangeText(DC.GetGameText(eGameText.ATK), ref m_objectList[(int)eObjName.atkText], false);
        ChangeText(DC.GetGameText(eGameText.DEF), ref m_objectList[(int)eObjName.defText], false);
        ChangeText(DC.GetGameText(eGameText.HIT), ref m_objectList[(int)eObjName.hitText], false);
        ChangeText(DC.GetGameText(eGameText.BLOCK), ref m_objectList[(int)eObjName.shieldText], false);
        ChangeText(DC.GetGameText(eGameText.DODGE), ref m_objectList[(int)eObjName.duckText], false);
        ChangeText(DC.GetGameText(eGameText.HURT), ref m_objectList[(int)eObjName.critText], false);
        ChangeText(DC.GetGameText(eGameText.ATKPERCENT), ref m_objectList[(int)eObjName.addText], false);
        ChangeText(DC.GetGameText(eGameText.DEFPERCENT), ref m_objectList[(int)eObjName.minusText], false);
        ChangeText(DC.GetGameText(eGameText.BACK), ref m_objectList[(int)eObjName.backBtnText], false);
        ChangeText(DC.GetGameText(eGameText.REMOVE_EQUIP), ref m_objectList[(int)eObjName.unloadText], false);
        ChangeText(DC.GetGameText(eGameText.REMOVE_EQUIP), ref m_objectList[(int)eObjName.unloadText_Shadow], false);
        ChangeText(DC.GetGameText(eGameText.COMBO_SKILL_EQUIP), ref m_objectList[(int)eObjName.skillText], false);
        ChangeText(DC.GetGameText(eGameText.COMBO_SKILL_EQUIP), ref m_objectList[(int)eObjName.skillText_Shadow], false);
        #endregion
    }
    /// <summary>
    /// Multiplying by one leaves the value unchanged, so the result is just its decimal string, for
    /// example 15 becomes "15".
    /// </summary>
    private string transferPartnerAttribute(int value)
    {
        int newValue = (value) * (1);
        return newValue.ToString();
    }
    private void SetupPartnerData(Partner iPartner)
    {
        // Running totals of what the equipped soul cards add to HP, ATK and DEF. They are
        // subtracted later so the base value and the card bonus show separately.
        int totalLvHP = 0, totalLvAtk = 0, totalLvDef = 0;
        GameObject[][] tCardButtonList = new GameObject[][] { m_SoulCard1, m_SoulCard2, m_SoulCard3 };
        // Exactly three slots are read, so iPartner.soulCard must hold at least three entries.
        for (int i = 0; i < 3; i++)
        {
            if (iPartner.soulCard[i] != null)
            {
                SetupCardAndButton(tCardButtonList[i], iPartner.soulCard[i].detail.assetPic, eChangeCardState.ChangeCard, i, iPartner.soulCard[i]);
                totalLvHP += iPartner.GetSoulCardHP(i);
                totalLvAtk += iPartner.GetSoulCardATK(i);
                totalLvDef += iPartner.GetSoulCardDEF(i);
            }
            else
            {
                //選擇的位置，將ball設定為Change/Equip
                if (iPartner.lv >= DC.GetSoulCardSpaceData(i).unlockLevel) //判斷這個位置的靈魂卡位，隊員的等級是否到達了
                {
                    // Example: with unlockLevel 20, a partner at level 25 gets an EquipCard slot,
                    // while one at level 10 gets a Lock slot showing the level 20 requirement.
                    SetupCardAndButton(tCardButtonList[i], string.Empty, eChangeCardState.EquipCard, i, iPartner.soulCard[i]);
                }
                else
                {
                    SetupCardAndButton(tCardButtonList[i], string.Empty, eChangeCardState.Lock, i, iPartner.soulCard[i]);
                }
            }
        }
        // SetupCardAndButton read these keys during the loop above. Removing them now makes the
        // change animation play only once.
        SafeManager.Instance.Remove("Soul_Card_Changed_Ok");
        SafeManager.Instance.Remove("Soul_Change_Index");
        // The review button on the combo icon frame is reused if present, and added otherwise.
        var btnScr = m_objectList[(int)eObjName.iconFile].GetComponent<OpenReviewBtnLogic>();
        if (btnScr == null)
        {
            btnScr = m_objectList[(int)eObjName.iconFile].AddComponent<OpenReviewBtnLogic>();
        }
        var tActiveCombo = iPartner.GetActiveComboSkill();
        if (tActiveCombo != null)
        {
            // A combo stored under Soul_Card_Change_Skill is consumed here, because the key is
            // removed right after it is read.
            if (SafeManager.Instance.ContainsKey("Soul_Card_Change_Skill"))
            {
                var tNowCombo = (ComboSkillData)SafeManager.Instance.Get("Soul_Card_Change_Skill", null);
                SafeManager.Instance.Remove("Soul_Card_Change_Skill");
                // A null stored combo (none before) or a different ID plays the animated swap from
                // old to new. The same ID just shows the current combo directly.
                if (tNowCombo == null)
                {
                    TeldatiaThread.Start(ShowComboAnimation(tNowCombo, tActiveCombo));
                }
                else if (tNowCombo.comboSkillID != tActiveCombo.comboSkillID)
                {
                    TeldatiaThread.Start(ShowComboAnimation(tNowCombo, tActiveCombo));
                }
                else
                {
                    ChangeText(tActiveCombo.name, ref m_objectList[(int)eObjName.comboSkillName], false);
                    // The callback copies iconList back into m_objectList, so the array keeps
                    // whatever objects ChangeIconList left in those slots.
                    GameObject[] iconList = new GameObject[] { m_objectList[(int)eObjName.icon], m_objectList[(int)eObjName.qualityIcon] };
                    TeldatiaThread.Start(ChangeIconList(new string[] { tActiveCombo.assetLittleIcon, tActiveCombo.quality.assetQualityComboSkill }, iconList, true,
                        () =>
                        {
                            m_objectList[(int)eObjName.icon] = iconList[0];
                            m_objectList[(int)eObjName.qualityIcon] = iconList[1];
                        }
                    , false));
                }
            }
            else
            {
                ChangeText(tActiveCombo.name, ref m_objectList[(int)eObjName.comboSkillName], false);
                GameObject[] iconList = new GameObject[] { m_objectList[(int)eObjName.icon], m_objectList[(int)eObjName.qualityIcon] };
                TeldatiaThread.Start(ChangeIconList(new string[] { tActiveCombo.assetLittleIcon, tActiveCombo.quality.assetQualityComboSkill }, iconList, true,
                        () =>
                        {
                            m_objectList[(int)eObjName.icon] = iconList[0];
                            m_objectList[(int)eObjName.qualityIcon] = iconList[1];
                        }
                    , false));
            }
            
            // The collider is on only when a combo is active. Tapping the frame then opens the
            // combo review with the combo and the partner.
            btnScr.gameObject.GetComponent<BoxCollider>().enabled = true;
            btnScr.Target = OpenReviewBtnLogic.eTarget.GoToComboSkillReview;
            btnScr.SetObjects(new object[] { tActiveCombo, iPartner });
            UpdateComboLine(iPartner, tActiveCombo);
        }
        else
        {
            // Without an active combo the frame cannot be tapped, and the name shows the NON text.
            btnScr.gameObject.GetComponent<BoxCollider>().enabled = false;
            btnScr.Target = OpenReviewBtnLogic.eTarget.None;
            ChangeText(DC.GetGameText(eGameText.NON), ref m_objectList[(int)eObjName.comboSkillName], false);
        }
        // Base values are the partner totals minus the card bonuses, cast to short, so values
        // outside the short range wrap. Example: hp 500 with cards adding 120 shows "380", and the
        // bonus shows the PLUS text with 120. A zero bonus leaves the bonus text empty.
        short[] iTotalAttrValue = new short[] { (short)(iPartner.hp - totalLvHP), (short)(iPartner.attack - totalLvAtk), (short)(iPartner.defense - totalLvDef) };
        string[] iPlusAttrValue = new string[] {totalLvHP == 0 ? string.Empty : DC.GetGameText(eGameText.PLUS, totalLvHP)
                                         , totalLvAtk == 0 ? string.Empty : DC.GetGameText(eGameText.PLUS, totalLvAtk)
                                         , totalLvDef == 0 ? string.Empty : DC.GetGameText(eGameText.PLUS, totalLvDef)};
        ChangeText(iTotalAttrValue[0].ToString(), ref m_objectList[(int)eObjName.hpValue], false);
        ChangeText(iTotalAttrValue[1].ToString(), ref m_objectList[(int)eObjName.atkValue], false);
        ChangeText(iTotalAttrValue[2].ToString(), ref m_objectList[(int)eObjName.defValue], false);
        ChangeText(iPlusAttrValue[0].ToString(), ref m_objectList[(int)eObjName.hpSoulCardEffect], false);
        ChangeText(iPlusAttrValue[1].ToString(), ref m_objectList[(int)eObjName.atkSoulCardEffect], false);
        ChangeText(iPlusAttrValue[2].ToString(), ref m_objectList[(int)eObjName.defSoulCardEffect], false);
        // Hit, block, dodge and crit are shown as plain integers, with no card split.
        ChangeText(transferPartnerAttribute(iPartner.hit), ref m_objectList[(int)eObjName.hitValue], false);
        ChangeText(transferPartnerAttribute(iPartner.block), ref m_objectList[(int)eObjName.shieldValue], false);
        ChangeText(transferPartnerAttribute(iPartner.dodge), ref m_objectList[(int)eObjName.duckValue], false);
        ChangeText(transferPartnerAttribute(iPartner.crit), ref m_objectList[(int)eObjName.critValue], false);

        //專屬裝備的%數屬性
        Equip[] iEquipments = iPartner.equips;
        float _hurtPercent = 0, _preventPercent = 0;
        foreach (Equip tEquip in iEquipments)
        {
            if (tEquip == null)
                continue;

            EquipBaseData iDetail = tEquip.detail;
            Queue<float> iPropertyList = new Queue<float>();
            iPropertyList.Enqueue(iDetail.propertyValue1);
            iPropertyList.Enqueue(iDetail.propertyValue2);
            PropertyTypeData[] tPropertyTypeList = new PropertyTypeData[] { iDetail.propertyType1, iDetail.propertyType2 };
            foreach (var tData in tPropertyTypeList)
            {
                if (tData != null)
                {
                    // The two values are queued in step with the two types and one is dequeued
                    // for every type, so each type takes its own value.
                    switch (tData.propertyTypeID)
                    {
                        case 5:
                            _hurtPercent += iPropertyList.Dequeue();
                            break;
                        case 6:
                            _preventPercent += iPropertyList.Dequeue();
                            break;
                        default:
                            iPropertyList.Dequeue();
                            break;
                    }
                }
                else
                {
                    // Any non-null equip whose propertyType1 or propertyType2 is null throws here,
                    // which aborts the rest of this method, including the model setup at its end.
                    throw new System.ArgumentException("There is not exit data to set!");
                }
            }

        }
        // The float sums are truncated by the int cast, so 2.5 + 1.8 = 4.3 shows "4".
        ChangeText(transferPartnerAttribute((int)_hurtPercent), ref m_objectList[(int)eObjName.addValue], false);
        ChangeText(transferPartnerAttribute((int)_preventPercent), ref m_objectList[(int)eObjName.minusValue], false);

        //靈魂卡的屬性
        float[] totalValue = new float[9];
        // Only each card's first property counts. A type ID below 7 indexes both totalValue and
        // m_objectList, so type 1 writes hitSoulCardEffect and type 6 writes minusSoulCardEffect.
        foreach (SoulCard tCard in iPartner.soulCard)
        {
            if (tCard == null)
                continue;
            var detail = tCard.detail;

            if (detail.propertyType1 != null)
            {
                byte tPropertyTypeID = (byte)detail.propertyType1.propertyTypeID;
                if (tPropertyTypeID < 7)
                {
                    // The text is rewritten after every card, so the last write holds the full
                    // sum. Example: two cards with type 4 and values 3 and 5 bring totalValue[4]
                    // to 3 and then 8, so critSoulCardEffect ends with the PLUS text of 8.
                    totalValue[tPropertyTypeID] += detail.propertyValue1;
                    //assign value into Ui board.
                    ChangeText(DC.GetGameText(eGameText.PLUS, transferPartnerAttribute((int)totalValue[tPropertyTypeID])), ref m_objectList[tPropertyTypeID], false);
                }
            }
        }
        // The 3D background must be registered under this key, since the result is used directly
        // to set the partner's model.
        var dc = (Evnenia_Soul_3DBackground)SafeManager.Instance.Get("Soul_3D_BackGround_Evnenia", null);
        dc.SetPartnerModel(iPartner, iPartner.detail.assetModel);
    }
    //設定靈魂卡位置的元件 and 連動change/equip 按鈕
    private void SetupCardAndButton(GameObject[] buttonObj, string pack_id, eChangeCardState eState, int iIndex, SoulCard _soulCard)
    {
        //註冊的底圖的觸控事件
        var dynamicBtnHandle = AddComponent<EventHandlerBtnLogic>(buttonObj[(int)eSoulCardButton.btn_Act]);
        // Both the slot's action button and its card background send the slot index to
        // OnChangeCardClick.
        dynamicBtnHandle.EnterValue = iIndex;
        dynamicBtnHandle.OnClickHandler = OnChangeCardClick;
        //註冊的選卡的圖片觸控事件
        dynamicBtnHandle = AddComponent<EventHandlerBtnLogic>(buttonObj[(int)eSoulCardButton.btn_Card]);
        dynamicBtnHandle.EnterValue = iIndex;
        dynamicBtnHandle.OnClickHandler = OnChangeCardClick;
        AddComponent<Evnenia_Global_Tutorial_Btn>(buttonObj[(int)eSoulCardButton.btn_Act]);
        AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.chingskillBtn]);

        // ChangeCard shows the card and hides the lock, dark mask and message. Here pack_id
        // carries the card's assetPic, which is loaded into the card object.
        if (eState == eChangeCardState.ChangeCard)
        {
            buttonObj[(int)eSoulCardButton.lockIcon].SetActive(false);
            buttonObj[(int)eSoulCardButton.msgText].SetActive(false);
            buttonObj[(int)eSoulCardButton.dark].SetActive(false);
            buttonObj[(int)eSoulCardButton.SoulCard].SetActive(true);
            buttonObj[(int)eSoulCardButton.btnText].SetActive(true);
            buttonObj[(int)eSoulCardButton.btnTextShadow].SetActive(true);
            //change button text
            ChangeText(DC.GetGameText(eGameText.CHANGE_CARD), ref buttonObj[(int)eSoulCardButton.btnText], false);
            ChangeText(DC.GetGameText(eGameText.CHANGE_CARD), ref buttonObj[(int)eSoulCardButton.btnTextShadow], false);
            GameObject[] iconList = new GameObject[] { buttonObj[(int)eSoulCardButton.card] };
            TeldatiaThread.Start(ChangeIconList(new string[] { pack_id }, iconList, true,
                () =>
                {
                    buttonObj[(int)eSoulCardButton.card] = iconList[0];
                }
            , false));
            // Tapping the card image opens the review for this slot's card.
            var btnScr = buttonObj[(int)eSoulCardButton.SoulCard].GetComponent<OpenReviewBtnLogic>();
            if (btnScr == null)
            {
                btnScr = buttonObj[(int)eSoulCardButton.SoulCard].AddComponent<OpenReviewBtnLogic>();
            }
            btnScr.Target = OpenReviewBtnLogic.eTarget.GoToSoulCardReview;
            btnScr.SetObjects(new object[] { _soulCard });
            // The action button takes touches and btn_ActN does not; the Lock state swaps these
            // two.
            buttonObj[(int)eSoulCardButton.btn_ActN].GetComponent<BoxCollider>().enabled = false;
            buttonObj[(int)eSoulCardButton.btn_Act].GetComponent<BoxCollider>().enabled = true;
            //Another Equip animation.
            if (SafeManager.Instance.ContainsKey("Soul_Card_Changed_Ok"))
            {
                //check if Change card?
                int nIndex = (int)SafeManager.Instance.Get("Soul_Change_Index", -1);
                if (nIndex != -1)
                {
                    if (iIndex != nIndex)
                        return;
                }

                //切換卡片後要秀一個看板動效
                SoulCard_AnimList[iIndex].SetActive(true);
                Animation[] tAnimationList = buttonObj[(int)eSoulCardButton.SoulCard].GetComponentsInChildren<Animation>();
                foreach (Animation tAnim in tAnimationList)
                    tAnim.Play();
                buttonObj[(int)eSoulCardButton.anim].SendMessage(EffectStatus.ButtonOver.ToString(),SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (eState == eChangeCardState.EquipCard)
        {
            // EquipCard hides the card image, because the slot has no card, and labels the action
            // button INSERT_CARD.
            buttonObj[(int)eSoulCardButton.msgText].SetActive(false);
            buttonObj[(int)eSoulCardButton.dark].SetActive(false);
            buttonObj[(int)eSoulCardButton.lockIcon].SetActive(false);
            //because no data
            buttonObj[(int)eSoulCardButton.SoulCard].SetActive(false);
            buttonObj[(int)eSoulCardButton.btnText].SetActive(true);
            buttonObj[(int)eSoulCardButton.btnTextShadow].SetActive(true);
            ChangeText(DC.GetGameText(eGameText.INSERT_CARD), ref buttonObj[(int)eSoulCardButton.btnText], false);
            ChangeText(DC.GetGameText(eGameText.INSERT_CARD), ref buttonObj[(int)eSoulCardButton.btnTextShadow], false);
            buttonObj[(int)eSoulCardButton.btn_ActN].GetComponent<BoxCollider>().enabled = false;
            buttonObj[(int)eSoulCardButton.btn_Act].GetComponent<BoxCollider>().enabled = true;
        }
        else if (eState == eChangeCardState.Lock)
        {
            // Lock shows the mask, the lock icon and the unlock level from the slot data. It also
            // makes btn_ActN the only collider left on, with btn_Act and btn_Card turned off.
            buttonObj[(int)eSoulCardButton.msgText].SetActive(true);
            buttonObj[(int)eSoulCardButton.dark].SetActive(true);
            buttonObj[(int)eSoulCardButton.lockIcon].SetActive(true);
            //because no data
            buttonObj[(int)eSoulCardButton.SoulCard].SetActive(false);
            buttonObj[(int)eSoulCardButton.btnText].SetActive(false);
            buttonObj[(int)eSoulCardButton.btnTextShadow].SetActive(false);
            ChangeText(DC.GetGameText(eGameText.OPEN_WITH_LEVEL, DC.GetSoulCardSpaceData(iIndex).unlockLevel), ref buttonObj[(int)eSoulCardButton.msgText], false);
            buttonObj[(int)eSoulCardButton.btn_ActN].GetComponent<BoxCollider>().enabled = true;
            buttonObj[(int)eSoulCardButton.btn_Act].GetComponent<BoxCollider>().enabled = false;
            buttonObj[(int)eSoulCardButton.btn_Card].GetComponent<BoxCollider>().enabled = false;
        }

    }
    private void OnChangeCardClick(int iValue)
    {
        // Records the tapped slot index. SetupCardAndButton later reads it to choose which slot
        // plays the change animation.
        SafeManager.Instance.Set("Soul_Change_Index", iValue);
        SafeManager.Instance.Set("Soul_Page_Type", 1);
    }

    private void OnUnloadBtnClick(int iValue)
    {
        // Requires NowPartner to be set. The partner is fetched again from DC by its pack ID
        // before its cards are checked.
        int iPackId = NowPartner.pack_id;
        byte iPosition = (byte)iValue;
        int iOldPackId = 0;
        int iNewPackId = 0;
        Partner tPartner = DC.GetPartner(iPackId);
        byte soulCardCount = 0;
        // Entries equal to -1 are counted as empty card slots.
        foreach(var pack_card_id in tPartner.pack_card_id)
        {
            if(pack_card_id == -1)
            {
                soulCardCount++;
            }
        }
        // When fewer than three entries are -1, it sends ChangeEquip with the pack ID, byte 1, the
        // position from EnterValue and zero pack IDs. It then shows loading until ChangeEquipRes
        // arrives and OnMessageHandle closes it.
        if(soulCardCount != 3)
        {
            ExceCommand(typeof(ChangeEquip).ToString(), iPackId, (byte)1, iPosition, iOldPackId, iNewPackId);
            DC.GetDialogController().ShowLoading(string.Empty);
        }
        else
        {
            // With all three slots empty, no command is sent and only a notice dialog is shown.
            DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.MAG_T_REMOVE_SOULCARD),
                DC.GetGameText(eGameText.MAG_C_WAGER_NO_EQUIP_SOULCARD),
                DC.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty
                , 0, false, string.Empty, string.Empty, string.Empty," ", string.Empty);
        }
    }

    private void UpdateComboLine(Partner iPartner, ComboSkillData iComboData)
    {
        // Collects the soul card IDs the combo requires, skipping any of its three card entries
        // that are null.
        System.Collections.ArrayList tOnSelectSoulCardIdList = new System.Collections.ArrayList();
        //有激活的combo的ID
        if (iComboData != null)
        {
            if (iComboData.soulCardID1 != null)
            {
                tOnSelectSoulCardIdList.Add(iComboData.soulCardID1.soulCardID);
            }

            if (iComboData.soulCardID2 != null)
            {
                tOnSelectSoulCardIdList.Add(iComboData.soulCardID2.soulCardID);
            }

            if (iComboData.soulCardID3 != null)
            {
                tOnSelectSoulCardIdList.Add(iComboData.soulCardID3.soulCardID);
            }
        }


        // No combo, or a combo with no card entries, turns all three link effects off.
        if (tOnSelectSoulCardIdList.Count <= 0)
        {
            //關掉所以的Animation
            SetActiveRecursively(m_objectList[(int)eObjName.comboSkillAnim1], false);
            SetActiveRecursively(m_objectList[(int)eObjName.comboSkillAnim2], false);
            SetActiveRecursively(m_objectList[(int)eObjName.comboSkillAnim3], false);
            return;
        }

        // Each slot's ID is its card's nativeCardID ID when present, else the card's own ID; 0
        // means an empty slot. Effect 1 links slots 0 and 1, effect 2 slots 1 and 2, and effect 3
        // slots 0 and 2. Example: combo IDs {10, 20} with slots 10, 30 and 20 lights only effect
        // 3.
        int iFirst = 0;
        if (iPartner.soulCard[0] != null)
        {
            iFirst = iPartner.soulCard[0].detail.nativeCardID != null ? iPartner.soulCard[0].detail.nativeCardID.soulCardID : iPartner.soulCard[0].detail.soulCardID;
        }
        int iSecond = 0;
        if (iPartner.soulCard[1] != null)
        {
            iSecond = iPartner.soulCard[1].detail.nativeCardID != null ? iPartner.soulCard[1].detail.nativeCardID.soulCardID : iPartner.soulCard[1].detail.soulCardID;
        }
        int iThird = 0;
        if (iPartner.soulCard[2] != null)
        {
            iThird = iPartner.soulCard[2].detail.nativeCardID != null ? iPartner.soulCard[2].detail.nativeCardID.soulCardID : iPartner.soulCard[2].detail.soulCardID;
        }
        //只要目前ID有一個是跟Combo連線的就顯示       
        if (iFirst != 0 && iSecond != 0 && iFirst != iSecond && tOnSelectSoulCardIdList.Contains(iFirst) && tOnSelectSoulCardIdList.Contains(iSecond))
        {
            SetActiveRecursively(m_objectList[(int)eObjName.comboSkillAnim1], true);
        }
        else
        {
            SetActiveRecursively(m_objectList[(int)eObjName.comboSkillAnim1], false);
        }

        // Both ends must be filled, hold different IDs and both belong to the combo, the same test
        // as the other two links.
        if (iSecond != 0 && iThird != 0 && iSecond != iThird && tOnSelectSoulCardIdList.Contains(iSecond) && tOnSelectSoulCardIdList.Contains(iThird))
        {
            SetActiveRecursively(m_objectList[(int)eObjName.comboSkillAnim2], true);
        }
        else
        {
            SetActiveRecursively(m_objectList[(int)eObjName.comboSkillAnim2], false);
        }

        if (iFirst != 0 && iThird != 0 && iFirst != iThird && tOnSelectSoulCardIdList.Contains(iFirst) && tOnSelectSoulCardIdList.Contains(iThird))
        {
            SetActiveRecursively(m_objectList[(int)eObjName.comboSkillAnim3], true);
        }
        else
        {
            SetActiveRecursively(m_objectList[(int)eObjName.comboSkillAnim3], false);
        }

    }

    private void clearAttributeText()
    {
        // Clears the card effect texts for eObjName slots 1 to 6, the same slots the soul-card
        // property loop in SetupPartnerData writes.
        ChangeText("", ref m_objectList[(int)eObjName.hitSoulCardEffect], false);
        ChangeText("", ref m_objectList[(int)eObjName.shieldSoulCardEffect], false);
        ChangeText("", ref m_objectList[(int)eObjName.duckSoulCardEffect], false);
        ChangeText("", ref m_objectList[(int)eObjName.critSoulCardEffect], false);
        ChangeText("", ref m_objectList[(int)eObjName.addSoulCardEffect], false);
        ChangeText("", ref m_objectList[(int)eObjName.minusSoulCardEffect], false);
    }

    public void choseScaleState()
    {
        // All six badges go off first, so exactly one of them shows after the chain below.
        m_objectList[(int)eObjName.soul_lv6].SetActive(false);
        m_objectList[(int)eObjName.soul_lv5].SetActive(false);
        m_objectList[(int)eObjName.soul_lv4].SetActive(false);
        m_objectList[(int)eObjName.soul_lv3].SetActive(false);
        m_objectList[(int)eObjName.soul_lv2].SetActive(false);
        m_objectList[(int)eObjName.soul_lv1].SetActive(false);

        // Thresholds: below 20 shows soul_lv6, below 40 soul_lv5, below 60 soul_lv4, below 80
        // soul_lv3, below 100 soul_lv2, and 100 or more soul_lv1. Example: 45 shows soul_lv4.
        if (NowPartner.baseValue.card_scale < 20)
        {
            m_objectList[(int)eObjName.soul_lv6].SetActive(true);
        }
        else if (NowPartner.baseValue.card_scale < 40)
        {
            m_objectList[(int)eObjName.soul_lv5].SetActive(true);
        }
        else if (NowPartner.baseValue.card_scale < 60)
        {
            m_objectList[(int)eObjName.soul_lv4].SetActive(true);
        }
        else if (NowPartner.baseValue.card_scale < 80)
        {
            m_objectList[(int)eObjName.soul_lv3].SetActive(true);
        }
        else if (NowPartner.baseValue.card_scale < 100)
        {
            m_objectList[(int)eObjName.soul_lv2].SetActive(true);
        }
        else if (NowPartner.baseValue.card_scale >= 100)
        {
            m_objectList[(int)eObjName.soul_lv1].SetActive(true);
        }

        // Digits by division: 123 gives ones 3, tens (123 − 3) / 10 % 10 = 2 and hundreds 123 /
        // 100 = 1.
        int tNumber = NowPartner.baseValue.card_scale;

        int m_iDigitsOnesNumberIndex = tNumber % 10;
        int m_iDigitsTensNumberIndex = ((tNumber - m_iDigitsOnesNumberIndex) / 10) % 10;
        int m_iDigitsHundredsNumberIndex = (tNumber / 100);

        // Below 10 uses cardLv, below 100 uses soulLv_2, and anything else soulLv_3. Each digit
        // moves its texture by digit / 10 of its width, so 7 gives an offset of 0.7.
        if (NowPartner.baseValue.card_scale < 10)
        {
            //1位數
            m_objectList[(int)eObjName.cardLv].SetActive(true);
            m_objectList[(int)eObjName.soulLv_2].SetActive(false);
            m_objectList[(int)eObjName.soulLv_3].SetActive(false);

            Vector2 tOffset = new Vector2(((float)m_iDigitsOnesNumberIndex / 10), 0.0f);

            m_objectList[(int)eObjName.cardLv].transform.FindChild("lvNum1").gameObject.renderer.material.SetTextureOffset("_MainTex", tOffset);

        }
        else if(NowPartner.baseValue.card_scale < 100)
        {
            //2位數
            m_objectList[(int)eObjName.cardLv].SetActive(false);
            m_objectList[(int)eObjName.soulLv_2].SetActive(true);
            m_objectList[(int)eObjName.soulLv_3].SetActive(false);

            Vector2 tOffset = new Vector2(((float)m_iDigitsOnesNumberIndex / 10), 0.0f);
            // In the two-digit layout lvNum2 holds the ones and lvNum1 the tens. The three-digit
            // layout uses lvNum3, lvNum2 and lvNum1 for ones, tens and hundreds.
            m_objectList[(int)eObjName.soulLv_2].transform.FindChild("lvNum2").gameObject.renderer.material.SetTextureOffset("_MainTex", tOffset);

            tOffset = new Vector2(((float)m_iDigitsTensNumberIndex / 10), 0.0f);
            m_objectList[(int)eObjName.soulLv_2].transform.FindChild("lvNum1").gameObject.renderer.material.SetTextureOffset("_MainTex", tOffset);
            
        }
        else 
        {
            //3位數
            m_objectList[(int)eObjName.cardLv].SetActive(false);
            m_objectList[(int)eObjName.soulLv_2].SetActive(false);
            m_objectList[(int)eObjName.soulLv_3].SetActive(true);

            Vector2 tOffset = new Vector2(((float)m_iDigitsOnesNumberIndex / 10), 0.0f);
            m_objectList[(int)eObjName.soulLv_3].transform.FindChild("lvNum3").gameObject.renderer.material.SetTextureOffset("_MainTex", tOffset);

            tOffset = new Vector2(((float)m_iDigitsTensNumberIndex / 10), 0.0f);
            m_objectList[(int)eObjName.soulLv_3].transform.FindChild("lvNum2").gameObject.renderer.material.SetTextureOffset("_MainTex", tOffset);

            tOffset = new Vector2(((float)m_iDigitsHundredsNumberIndex / 10), 0.0f);
            m_objectList[(int)eObjName.soulLv_3].transform.FindChild("lvNum1").gameObject.renderer.material.SetTextureOffset("_MainTex", tOffset);            
        }
    }
    /// <summary>
    /// 遞迴設定obj和child Active
    /// </summary>
    private void SetActiveRecursively(GameObject iObj, bool bActive)
    {
        // A null object is ignored. Every direct child is switched on, then the object itself is
        // set to bActive. An inactive parent hides its children in Unity, and the next true shows
        // them all.
        if (iObj == null)
            return;

        foreach (Transform child in iObj.transform)
        {
            child.gameObject.SetActive(true);
        }
        iObj.SetActive(bActive);
    }

    private IEnumerator ShowComboAnimation(ComboSkillData iOld, ComboSkillData iNew)
    {
        //---改圖,換文字
        if (iOld != null)
        {
            // The old combo's name and icons are shown first, or the NON text when there was none,
            // so the effect appears to swap from old to new.
            ChangeText(iOld.name, ref m_objectList[(int)eObjName.comboSkillName], false);
            GameObject[] iconList = new GameObject[] { m_objectList[(int)eObjName.icon], m_objectList[(int)eObjName.qualityIcon] };
            TeldatiaThread.Start(ChangeIconList(new string[] { iOld.assetLittleIcon, iOld.quality.assetQualityComboSkill }, iconList, true,
                        () =>
                        {
                            m_objectList[(int)eObjName.icon] = iconList[0];
                            m_objectList[(int)eObjName.qualityIcon] = iconList[1];
                        }
                    , false));
        }
        else
        {
            ChangeText(DC.GetGameText(eGameText.NON), ref m_objectList[(int)eObjName.comboSkillName], false);
        }



        //--啟動動畫
        m_objectList[(int)eObjName.comboSkillAnim].SetActive(true);
        m_objectList[(int)eObjName.comboSkillAnim].SendMessage(EffectStatus.ButtonOver.ToString());
        yield return new WaitForSeconds(Change_Combo_Skill_Icon_Time);
        // The screen can be torn down during the wait, and destroyed Unity objects compare equal
        // to null, so these checks skip the swap. A null iNew leaves the old combo shown.
        if (iNew != null && m_objectList != null && m_objectList[(int)eObjName.comboSkillName] != null)
        {
            ChangeText(iNew.name, ref m_objectList[(int)eObjName.comboSkillName], false);
            GameObject[] iconList = new GameObject[] { m_objectList[(int)eObjName.icon], m_objectList[(int)eObjName.qualityIcon] };
            TeldatiaThread.Start(ChangeIconList(new string[] { iNew.assetLittleIcon, iNew.quality.assetQualityComboSkill }, iconList, true,
                        () =>
                        {
                            m_objectList[(int)eObjName.icon] = iconList[0];
                            m_objectList[(int)eObjName.qualityIcon] = iconList[1];
                        }
                    , false));
        }


    }
    #endregion
    protected override int GetEnumFromString(string inStr)
    {
        // Maps scene child names to eObjName slots, and unknown names return -1. Several scene
        // names differ from the enum names, such as hp to hpValue, qualityFrame to qualityIcon,
        // soulAnim_lvN to soul_lvN and Global_QBtn to questBtn. Renaming a scene object means
        // updating this switch.
        switch (inStr)
        {
            case "backBtn": return (int)eObjName.backBtn;
            case "backBtnText": return (int)eObjName.backBtnText;
            case "cardLayer1": return (int)eObjName.cardLayer1;
            case "cardLayer2": return (int)eObjName.cardLayer2;
            case "cardLayer3": return (int)eObjName.cardLayer3;
            case "title": return (int)eObjName.title;
            case "iconFile": return (int)eObjName.iconFile;
            case "icon": return (int)eObjName.icon;
            case "comboSkillText": return (int)eObjName.comboSkillText;
            case "comboSkill": return (int)eObjName.comboSkillName;
            case "hpText": return (int)eObjName.hpText;
            case "hp": return (int)eObjName.hpValue;
            case "hp_add": return (int)eObjName.hpSoulCardEffect;
            case "atkText": return (int)eObjName.atkText;
            case "atk": return (int)eObjName.atkValue;
            case "atk_add": return (int)eObjName.atkSoulCardEffect;
            case "defText": return (int)eObjName.defText;
            case "def": return (int)eObjName.defValue;
            case "def_add": return (int)eObjName.defSoulCardEffect;
            case "addText": return (int)eObjName.addText;
            case "add": return (int)eObjName.addValue;
            case "add_add": return (int)eObjName.addSoulCardEffect;
            case "minusText": return (int)eObjName.minusText;
            case "minus": return (int)eObjName.minusValue;
            case "minus_add": return (int)eObjName.minusSoulCardEffect;
            case "critText": return (int)eObjName.critText;
            case "crit": return (int)eObjName.critValue;
            case "crit_add": return (int)eObjName.critSoulCardEffect;
            case "hitText": return (int)eObjName.hitText;
            case "hit": return (int)eObjName.hitValue;
            case "hit_add": return (int)eObjName.hitSoulCardEffect;
            case "shieldText": return (int)eObjName.shieldText;
            case "shield": return (int)eObjName.shieldValue;
            case "shield_add": return (int)eObjName.shieldSoulCardEffect;
            case "duckText": return (int)eObjName.duckText;
            case "duck": return (int)eObjName.duckValue;
            case "duck_add": return (int)eObjName.duckSoulCardEffect;
            case "comboSkillAnim1": return (int)eObjName.comboSkillAnim1;
            case "comboSkillAnim2": return (int)eObjName.comboSkillAnim2;
            case "comboSkillAnim3": return (int)eObjName.comboSkillAnim3;
            case "cardLv": return (int)eObjName.cardLv;
            case "soulLv_1": return (int)eObjName.soulLv_1;
            case "soulLv_2": return (int)eObjName.soulLv_2;
            case "soulLv_3": return (int)eObjName.soulLv_3;
            case "soulAnim_lv1": return (int)eObjName.soul_lv1;
            case "soulAnim_lv2": return (int)eObjName.soul_lv2;
            case "soulAnim_lv3": return (int)eObjName.soul_lv3;
            case "soulAnim_lv4": return (int)eObjName.soul_lv4;
            case "soulAnim_lv5": return (int)eObjName.soul_lv5;
            case "soulAnim_lv6": return (int)eObjName.soul_lv6;
            case "comboSkillAnim": return (int)eObjName.comboSkillAnim;
            case "fbBtnGroup": return (int)eObjName.fbBtnGroup;
            case "fbText": return (int)eObjName.fbText;
            case "friendIcon": return (int)eObjName.friendIcon;
            case "qualityFrame": return (int)eObjName.qualityIcon;
            case "L_Soul_Equip_Collider": return (int)eObjName.partner_collider;
            case "chingskillBtn": return (int)eObjName.chingskillBtn;
            case "skillText": return (int)eObjName.skillText;
            case "skillText_Shadow": return (int)eObjName.skillText_Shadow;
            case "unloadBtn": return (int)eObjName.unloadBtn;
            case "unloadText": return (int)eObjName.unloadText;
            case "unloadText_Shadow": return (int)eObjName.unloadText_Shadow;
            case "Global_QBtn": return (int)eObjName.questBtn;
            default: return -1;
        }

    }

    private int GetSoulCardChildFromString(string inStr)
    {
        // Maps each card layer's child names to eSoulCardButton slots, with -1 for anything else.
        // cardBg maps to btn_Card and lowercase soulCard to SoulCard, while several cases reuse
        // the name constants declared above.
        switch (inStr)
        {
            case "cardBg": return (int)eSoulCardButton.btn_Card;
            case "soulCard": return (int)eSoulCardButton.SoulCard;
            case Card_Changed_Name: return (int)eSoulCardButton.card;
            case Change_Button_Name: return (int)eSoulCardButton.btn_Act;
            case "btn_ActN": return (int)eSoulCardButton.btn_ActN;
            case Change_Text_Name: return (int)eSoulCardButton.btnText;
            case Change_Text_Shadow_Name: return (int)eSoulCardButton.btnTextShadow;
            case Dark_Mask_Name: return (int)eSoulCardButton.dark;
            case Lock_Button_Name: return (int)eSoulCardButton.lockIcon;
            case Lock_Message_Name: return (int)eSoulCardButton.msgText;
            case "anim": return (int)eSoulCardButton.anim;
            default: return -1;
        }
    }
}
