/*
 * Fills one row of the partner list for a partner pack id that arrives as attention data. DoStart
 * locates the row's icon, name, level and new-tag children and hides the tag. On each new id,
 * DoGetMethod looks up the partner, writes the row with SetListContent, wires click behaviour with
 * SetBtnLogic and subscribes to data-center messages. SetListContent picks one of two card layouts
 * from Global_Order_Type and, for the equipment layout, one of three text sets from
 * Role_Page_Type, then marks lined-up partners with SetLineUp. An eNewPartner message naming this
 * row's partner hides the new tag.
 */
using UnityEngine;
using System;

public class Evnenia_RoleList_ListContent : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Positions of the row's fixed children, filled by FindGameObject through GetEnumFromString.
    /// </summary>
    public enum eObjName
    {
        None = -1,

        iconField,
        name,
        lv,
        newTag,

        MAX,
    }

    /// <summary>
    /// Children of the soul layout. playOn is the last entry, which SetLineUp receives as MAX - 1.
    /// </summary>
    public enum eSoulCardName
    {
        None = -1,
        soulPart1,
        soulPart2,
        soulPart3,
        text,
        playOn,
        MAX,
    }
    /// <summary>
    /// Children of the equipment layout. playOn sits at position 3, the same value as eObjName.MAX
    /// - 1, which SetListContent passes to SetLineUp.
    /// </summary>
    public enum eRoleCardName
    {
        None = -1,
        text1,
        text2,
        text3,
        playOn,
        tip,
        MAX,
    }

    private GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];

    const string playOnTextName = "text";

    /// <summary>
    /// Pack id of the partner shown in this row, compared against incoming eNewPartner messages.
    /// </summary>
    int partner_packid = 0;

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // Attention data is passed empty here; DoGetMethod sets the real partner id later.
        SetUpData(iDataCenter, string.Empty, null);
        FindGameObject(ref m_objectList, iTargetObject, null);
        if (m_objectList[(int)eObjName.newTag] != null)
        {
            m_objectList[(int)eObjName.newTag].SetActive(false);
        }

        this.AddComponent<Evnenia_Global_Tutorial_Btn>(iTargetObject);
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // Rebuilds only when the non-empty attention data differs from the stored value. The
        // string must be the decimal pack id, since int.Parse throws otherwise. A missing partner
        // returns before any content, button logic or subscription is set.
        if (iAttentionData != null && iAttentionData != string.Empty)
        {
            if (AttentionData != iAttentionData)
            {
                AttentionData = iAttentionData;
                DC = (IDataForGUI)iDataCenter;

                int iPartnerPackid = int.Parse(iAttentionData);
                partner_packid = iPartnerPackid;
                Partner m_Partner = ((IDataForGUI)iDataCenter).GetPartner(iPartnerPackid);

                if (m_Partner == null)
                {
                    return;
                }

                SetListContent(iTargetObject, m_Partner);
                SetBtnLogic(iTargetObject, (string)AttentionData, m_Partner);

                DC.OnMessageHandle += OnDCMessageHandler;
            }
        }
    }

    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnDCMessageHandler;
    }

    /// <summary>
    /// Writes the name and level, then the layout chosen by Global_Order_Type (Equip or Soul; other
    /// values fill neither). It finally starts loading the partner's little icon into the iconField
    /// child. The children are searched again into a local array rather than reusing m_objectList.
    /// </summary>
    private void SetListContent(GameObject iTargetObject, Partner iPartner)
    {
        //直接取出清單上所有欄位
        GameObject[] _object = new GameObject[(int)eObjName.MAX];
        FindGameObject(ref _object, iTargetObject, null);
        ChangeText(iPartner.detail.name, ref _object[(int)eObjName.name], false);
        ChangeText(DC.GetGameText(eGameText.LEVEL, iPartner.lv), ref _object[(int)eObjName.lv], false);

        enumOrderType _orderType = (enumOrderType)(int)SafeManager.Instance.Get("Global_Order_Type", enumOrderType.None);
        if (_orderType == enumOrderType.Equip)
        {
            GameObject[] _roleList = new GameObject[(int)eRoleCardName.MAX];
            FindGameObject(ref _roleList, iTargetObject, GetRoleCardEnumFromString);

            string text = string.Empty;
            int exp_percent = 0;
            // Role_Page_Type defaults to None here. None and any other unlisted page leave text1
            // to text3 as they were, but SetLineUp still runs.
            eRolePageType iPageType = (eRolePageType)(int)SafeManager.Instance.Get("Role_Page_Type", eRolePageType.None);
            switch (iPageType)
            {
                case eRolePageType.Review:
                    _roleList[(int)eRoleCardName.text1].SetActive(false);
                    _roleList[(int)eRoleCardName.text2].SetActive(true);
                    _roleList[(int)eRoleCardName.text3].SetActive(true);
                    // The Review page shows power in text2 and the description in text3 in
                    // peach-red, with each '#' turned into '/'; the new tag follows
                    // PartnerExtends.IsNew.
                    ChangeText(DC.GetGameText(eGameText.POWER, iPartner.GetPower().ToString()), ref _roleList[(int)eRoleCardName.text2], false);
                    if (_object[(int)eObjName.newTag] != null)
                    {
                        _object[(int)eObjName.newTag].SetActive(PartnerExtends.IsNew(iPartner));
                    }
                    string feeling = DC.GetGameText(eGameText.COLOR_PEACHRED, iPartner.detail.description.Replace('#', '/'));
                    ChangeText(feeling, ref _roleList[(int)eRoleCardName.text3], false);
                    break;

                case eRolePageType.Skill:
                    _roleList[(int)eRoleCardName.text1].SetActive(true);
                    _roleList[(int)eRoleCardName.text2].SetActive(true);
                    _roleList[(int)eRoleCardName.text3].SetActive(false);

                    // Percent of the first skill's experience, rounded down by integer division:
                    // 45 of 120 gives 4500 / 120 = 37. A max of 0 or less counts as 100, which
                    // avoids dividing by zero.
                    if (iPartner.baseSkill[0].maxEXP > 0)
                    {
                        exp_percent = iPartner.partnerSkill[0].skill_exp * 100 / iPartner.baseSkill[0].maxEXP;
                    }
                    else
                    {
                        exp_percent = 100;
                    }

                    text = DC.GetGameText(eGameText.SKILLNAME_AND_PERCENT, iPartner.baseSkill[0].name, iPartner.baseSkill[0].levelName, exp_percent);
                    ChangeText(text, ref _roleList[(int)eRoleCardName.text1], false);
                    ChangeText(iPartner.baseSkill[0].description, ref _roleList[(int)eRoleCardName.text2], false);

                    Func<int, int> getItemAmount = (iGiftID) =>
                    {
                        Item _item = DC.GetItem(iGiftID);
                        if (_item != null)
                        {
                            return _item.amount;
                        }
                        return 0;
                    };
                    // Sums the owned amounts of the partner's three gift items, counting missing
                    // items as 0. The tip shows only when some gift is owned and the first skill
                    // is below its max experience.
                    int iGiftsCount = getItemAmount(iPartner.detail.gift1.itemID);
                    iGiftsCount += getItemAmount(iPartner.detail.gift2.itemID);
                    iGiftsCount += getItemAmount(iPartner.detail.gift3.itemID);

                    if (iGiftsCount > 0 && iPartner.partnerSkill[0].skill_exp < iPartner.baseSkill[0].maxEXP)
                    {
                        _roleList[(int)eRoleCardName.tip].SetActive(true);
                    }
                    else
                    {
                        _roleList[(int)eRoleCardName.tip].SetActive(false);
                    }
                    break;

                case eRolePageType.Equip:
                    // Each worn item's name is shown in its quality color in the matching text
                    // field; an empty equipment slot hides that field.
                    Action<int, int> setText = (iType, iObj) =>
                    {
                        if (iPartner.equips[iType] != null)
                        {
                            _roleList[iObj].SetActive(true);
                            eGameText qColor = GetEquipQualityColor((eEquipQuality)iPartner.equips[iType].detail.quality.qualityTypeID);
                            ChangeText(DC.GetGameText(qColor, iPartner.equips[iType].detail.name), ref _roleList[iObj], false);
                        }
                        else
                        {
                            _roleList[iObj].SetActive(false);
                        }
                    };

                    setText(0, (int)eRoleCardName.text1);
                    setText(1, (int)eRoleCardName.text2);
                    setText(2, (int)eRoleCardName.text3);
                    break;
            }

            // eObjName.MAX - 1 is 3, which equals eRoleCardName.playOn.
            SetLineUp(iPartner, _roleList, (int)eObjName.MAX - 1);
        }
        else if (_orderType == enumOrderType.Soul)
        {
            GameObject[] _soulList = new GameObject[(int)eSoulCardName.MAX];
            FindGameObject(ref _soulList, iTargetObject, GetSoulCardEnumFromString);
            // Shows the quality soul icon for each filled soul card slot and hides empty ones. The
            // icon is loaded asynchronously into a one-element array, and the callback copies that
            // entry back into _soulList, so any object ChangeIconList puts in its place is kept.
            Action<SoulCard, int> setSoulIcon = (sc, iEnumObj) =>
            {
                if (sc != null)
                {
                    _soulList[iEnumObj].SetActive(true);
                    GameObject[] _tempObj = new GameObject[] { _soulList[iEnumObj] };
                    TeldatiaThread.Start(ChangeIconList(new[] { sc.detail.quality.assetQualitySoulIcon }, _tempObj, false, () =>
                        {
                            _soulList[iEnumObj] = _tempObj[0];
                        },false));
                }
                else
                {
                    _soulList[iEnumObj].SetActive(false);
                }
            };

            setSoulIcon(iPartner.soulCard[0], (int)eSoulCardName.soulPart1);
            setSoulIcon(iPartner.soulCard[1], (int)eSoulCardName.soulPart2);
            setSoulIcon(iPartner.soulCard[2], (int)eSoulCardName.soulPart3);

            // The text field shows the active combo skill's name, or is cleared when there is
            // none.
            ComboSkillData _comboSkill = iPartner.GetActiveComboSkill();
            if (_comboSkill != null)
            {
                ChangeText(_comboSkill.name, ref _soulList[(int)eSoulCardName.text], false);
            }
            else
            {
                ChangeText(string.Empty, ref _soulList[(int)eSoulCardName.text], false);
            }

            SetLineUp(iPartner, _soulList, (int)eSoulCardName.MAX - 1);
        }

        //role icon update
		TeldatiaThread.Start(ChangeIconList(new[] { iPartner.detail.assetLittleIcon }, new[] { _object[0] }, false, null,false));
    }


    /// <summary>
    /// Sets click behaviour from UI_Global_Back_Command. Under the role screen, the Review page
    /// reuses or adds an OpenReviewBtnLogic that opens the partner's review, and a partner still
    /// marked new also gets a handler that clears the mark on click. Other role pages destroy any
    /// review logic. Under the soul screen the review logic is disabled and destroyed, and any
    /// other command changes nothing.
    /// </summary>
    private void SetBtnLogic(GameObject iTargetObject, string iMessage, Partner iPartner)
    {
        string Back = (string)SafeManager.Instance.Get("UI_Global_Back_Command", null);
        if (Back == UI_CommandEnum.UI_Global_Role.ToString())
        {
            eRolePageType m_RolePageType = (eRolePageType)(int)SafeManager.Instance.Get("Role_Page_Type", null);
            if (m_RolePageType == eRolePageType.Review)
            {
                OpenReviewBtnLogic m_OpenReview = iTargetObject.GetComponent<OpenReviewBtnLogic>();
                if (m_OpenReview == null)
                {
                    m_OpenReview = iTargetObject.AddComponent<OpenReviewBtnLogic>();
                }
                m_OpenReview.Target = OpenReviewBtnLogic.eTarget.GoToRoleReview;
                m_OpenReview.SetObjects(iPartner, true);

                if (PartnerExtends.IsNew(iPartner))
                {
                    EventHandlerBtnLogic m_RemoveNewHandler = this.AddComponent<EventHandlerBtnLogic>(iTargetObject);
                    m_RemoveNewHandler.OnClickHandler = OnNewPartnerClick;
                    m_RemoveNewHandler.EnterValue = iPartner.pack_id;
                }
            }
            else
            {
                OpenReviewBtnLogic m_OpenReview = iTargetObject.GetComponent<OpenReviewBtnLogic>();
                if (m_OpenReview != null)
                {
                    UnityEngine.Object.DestroyImmediate(m_OpenReview);
                }
            }
            
        }
        else if (Back == UI_CommandEnum.UI_Global_Soul.ToString())
        {
            OpenReviewBtnLogic m_OpenReview = iTargetObject.GetComponent<OpenReviewBtnLogic>();
            if (m_OpenReview != null)
            {
                m_OpenReview.enabled = false;
                UnityEngine.Object.DestroyImmediate(m_OpenReview);
            }
        }
    }

    /// <summary>
    /// Clears the new flag of the clicked partner through partnerService, using the pack id carried
    /// as EnterValue. Unknown ids are ignored.
    /// </summary>
    public void OnNewPartnerClick(int iValue)
    {
        Partner m_Partner = DC.GetPartner(iValue);
        if(m_Partner != null)
            DC.partnerService.RemoveNewPartner(m_Partner);
    }

    /// <summary>
    /// index is the playOn slot of the given layout. A partner in the battle array shows that child
    /// and writes the ENABLE_PARTNER text into its text grandchild; otherwise the child is hidden.
    /// </summary>
    private void SetLineUp(Partner iPartner, GameObject[] _objList, int index)
    {
        if (iPartner.inBattleArray)
        {
            _objList[index].SetActive(true);
            Transform m_Obj = _objList[index].transform.FindChild(playOnTextName);
            if (m_Obj.gameObject != null)
            {
                GameObject m_Temp = m_Obj.gameObject;
                ChangeText(DC.GetGameText(eGameText.ENABLE_PARTNER), ref m_Temp, false);
            }
        }
        else
        {
            _objList[index].SetActive(false);
        }
    }

    /// <summary>
    /// An eNewPartner message carries the partner as its first argument, and only the row showing
    /// that pack id hides its new tag.
    /// </summary>
    private void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        if ((int)eDataCenterMessage.eNewPartner == iMsgCode)
        {
            Partner _partner = (iObject[0] as Partner);
            if (_partner.pack_id == this.partner_packid)
            {
                if (m_objectList[(int)eObjName.newTag] != null)
                {
                    m_objectList[(int)eObjName.newTag].SetActive(false);
                }
            }
        }
    }
	
    /// <summary>
    /// The child named new maps to newTag; unlisted names give -1.
    /// </summary>
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "iconField":
                return (int)eObjName.iconField;
            case "name":
                return (int)eObjName.name;
            case "lv":
                return (int)eObjName.lv;
            case "new":
                return (int)eObjName.newTag;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Lookup passed to FindGameObject for the soul layout's children; unknown names give -1.
    /// </summary>
    public int GetSoulCardEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "soulPart1":
                return (int)eSoulCardName.soulPart1;
            case "soulPart2":
                return (int)eSoulCardName.soulPart2;
            case "soulPart3":
                return (int)eSoulCardName.soulPart3;
            case "text":
                return (int)eSoulCardName.text;
            case "playOn":
                return (int)eSoulCardName.playOn;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Lookup passed to FindGameObject for the equipment layout's children; unknown names give -1.
    /// </summary>
    public int GetRoleCardEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "text1":
                return (int)eRoleCardName.text1;
            case "text2":
                return (int)eRoleCardName.text2;
            case "text3":
                return (int)eRoleCardName.text3;
            case "playOn":
                return (int)eRoleCardName.playOn;
            case "tip":
                return (int)eRoleCardName.tip;
            default:
                return -1;
        }
    }
}
