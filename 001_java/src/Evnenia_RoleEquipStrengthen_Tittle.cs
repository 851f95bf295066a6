/*
 * Drives a four-tab filter bar (all, weapon, armor, blood jade) for the equipment list on role
 * pages. DoStart binds the button objects, subscribes to DC messages and, on the sell, strengthen
 * and battle-array pages, labels the tabs, attaches click handlers and reopens the tab saved for
 * that page; on any other page it hides the bar. A tab click in OnClickHandler queries DC for
 * matching equips, sorts them by the global order setting and publishes the result through
 * SafeManager under "BE_Strengthens_List", remembering the tab in m_checkType. DoGetMethod and DC
 * messages later resend ButtonUp to that remembered tab, and DoDestroy removes the DC subscription
 * added in DoStart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Evnenia_RoleEquipStrengthen_Tittle : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Set only at the end of DoStart, so DoGetMethod does nothing until setup has finished.
    /// </summary>
    private bool isStarted = false;

    public enum eObjName
    {
        None = -1,
        btn_all = 0,
        btn_weapon = 1,
        btn_armor = 2,
        btn_bloodjade = 3,
        MAX
    }

    /// <summary>
    /// Indexed by eObjName, so each slot holds one tab button; MAX sizes the array to four.
    /// </summary>
    protected GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];

    /// <summary>
    /// Maps child object names to eObjName slots for GetEnumFromString; a name missing here gives
    /// -1.
    /// </summary>
    private static Dictionary<string, int> s_objNameMap = new Dictionary<string, int>()
	{
		{"btn_all", (int)eObjName.btn_all},
		{"btn_weapon", (int)eObjName.btn_weapon},
		{"btn_armor", (int)eObjName.btn_armor},
		{"btn_bloodjade", (int)eObjName.btn_bloodjade},
	};

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, iAttentionData, iTargetObject);

        // m_objectList must be filled here before any code below indexes a button slot.
        FindGameObject(ref m_objectList, iTargetObject);

        // This subscription is removed in DoDestroy; without that call the handler stays attached
        // to DC.
        DC.OnMessageHandle += new DataModuleMsgHandle(OnDCMessageHandler);

        //允许修改强化的中装备
        eRolePageType lmsg = (eRolePageType)SafeManager.Instance.Get("Role_Page_Type");
        if (lmsg == eRolePageType.SellEquip 
            || lmsg == eRolePageType.StrengthenEquip
            || lmsg == eRolePageType.BattleArray)
        {
            // Tab labels come from DC game text, so they are set only on the pages that show the
            // bar.
            SetupEquipWord();

            EventHandlerBtnLogic lHandler = m_objectList[(int)eObjName.btn_weapon].AddComponent<EventHandlerBtnLogic>();
            lHandler.EnterValue = (int)eRoleSelectedType.Weapon;
            lHandler.OnClickHandler = OnClickHandler;

            lHandler = m_objectList[(int)eObjName.btn_armor].AddComponent<EventHandlerBtnLogic>();
            lHandler.EnterValue = (int)eRoleSelectedType.Armour;
            lHandler.OnClickHandler = OnClickHandler;

            lHandler = m_objectList[(int)eObjName.btn_bloodjade].AddComponent<EventHandlerBtnLogic>();
            lHandler.EnterValue = (int)eRoleSelectedType.Jade;
            lHandler.OnClickHandler = OnClickHandler;

            lHandler = m_objectList[(int)eObjName.btn_all].AddComponent<EventHandlerBtnLogic>();
            lHandler.EnterValue = (int)eRoleSelectedType.All;
            lHandler.OnClickHandler = OnClickHandler;

            // Picks the tab to open first from the key the current page saved on an earlier click;
            // strengthen and sell fall back to All when no key exists, while battle-array stays
            // None.
            eRoleEquipSelectedType lFirstClickType = eRoleEquipSelectedType.None;
            if (lmsg == eRolePageType.StrengthenEquip)
            {
                if (SafeManager.Instance.ContainsKey("BE_Strengthens_Type"))
                {
                    lFirstClickType = (eRoleEquipSelectedType)SafeManager.Instance.Get("BE_Strengthens_Type");
                }
                else
                {
                    lFirstClickType = eRoleEquipSelectedType.All;
                }
            }
            else if (lmsg == eRolePageType.BattleArray)
            {
                if (SafeManager.Instance.ContainsKey("BE_EvoMake_Type"))
                {
                    lFirstClickType = (eRoleEquipSelectedType)SafeManager.Instance.Get("BE_EvoMake_Type");
                }
            }
            else if (lmsg == eRolePageType.SellEquip)
            {
                if (SafeManager.Instance.ContainsKey("BE_SellEquip_Type"))
                {
                    lFirstClickType = (eRoleEquipSelectedType)SafeManager.Instance.Get("BE_SellEquip_Type");
                }
                else
                {
                    lFirstClickType = eRoleEquipSelectedType.All;
                }
            }

            // None only clears every highlight, so a battle-array page with no saved type opens
            // with no tab selected and no list built.
            if (lFirstClickType == eRoleEquipSelectedType.None)
            {
                UpdateCheck(eRoleEquipSelectedType.None);
            }
            else if (lFirstClickType == eRoleEquipSelectedType.Weapon)
            {
                // Sending ButtonUp to the saved button reopens the tab through the same message a
                // press would produce, rather than calling OnClickHandler directly.
                m_objectList[(int)eObjName.btn_weapon].SendMessage(EffectStatus.ButtonUp.ToString());
            }
            else if (lFirstClickType == eRoleEquipSelectedType.Armor)
            {
                m_objectList[(int)eObjName.btn_armor].SendMessage(EffectStatus.ButtonUp.ToString());
            }
            else if (lFirstClickType == eRoleEquipSelectedType.BloodJade)
            {
                m_objectList[(int)eObjName.btn_bloodjade].SendMessage(EffectStatus.ButtonUp.ToString());
            }
            else if (lFirstClickType == eRoleEquipSelectedType.All)
            {
                m_objectList[(int)eObjName.btn_all].SendMessage(EffectStatus.ButtonUp.ToString());
            }
        
        }
        else
        {
            // Pages other than the three above get no handlers and no labels, and the whole bar is
            // hidden.
            TargetObject.SetActive(false);
        }
        isStarted = true;
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        if (!isStarted)
            return;

        // Refreshes only when the flag is present and true; removing it first makes each true
        // setting cause a single refresh, and OnClickHandler writes it back as false.
        if (SafeManager.Instance.ContainsKey("Role_EquipList_Update") && (bool)SafeManager.Instance.Get("Role_EquipList_Update"))
        {
            SafeManager.Instance.Remove("Role_EquipList_Update");
            // None has no case, so nothing is resent before any tab has been chosen.
            switch (m_checkType)
            {
                case eRoleEquipSelectedType.All: m_objectList[(int)eObjName.btn_all].SendMessage(EffectStatus.ButtonUp.ToString()); break;
                case eRoleEquipSelectedType.Weapon: m_objectList[(int)eObjName.btn_weapon].SendMessage(EffectStatus.ButtonUp.ToString()); break;
                case eRoleEquipSelectedType.Armor: m_objectList[(int)eObjName.btn_armor].SendMessage(EffectStatus.ButtonUp.ToString()); break;
                case eRoleEquipSelectedType.BloodJade: m_objectList[(int)eObjName.btn_bloodjade].SendMessage(EffectStatus.ButtonUp.ToString()); break;
            }
        }
    }

    /// <summary>
    /// Must pair with DoStart's subscription to DC.OnMessageHandle.
    /// </summary>
    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnDCMessageHandler;
    }

    private void SetupEquipWord()
    {
        // Writes the same text into every TeldatiaUIText under the given button, so a button with
        // several labels shows the text on all of them.
        Action<string, int> lDisplay = (iString, iEnum) =>
        {
            TeldatiaUIText[] lTxts = m_objectList[iEnum].GetComponentsInChildren<TeldatiaUIText>();
            foreach (TeldatiaUIText disText in lTxts)
            {
                GameObject lLabelObj = disText.gameObject;
                ChangeText(iString, ref lLabelObj);
            }
        };

        lDisplay(DC.GetGameText(eGameText.WEAPON), (int)eObjName.btn_weapon);
        lDisplay(DC.GetGameText(eGameText.ARMOR), (int)eObjName.btn_armor);
        lDisplay(DC.GetGameText(eGameText.BLOOD_JADE), (int)eObjName.btn_bloodjade);
        lDisplay(DC.GetGameText(eGameText.ALL), (int)eObjName.btn_all);
        
    }

    /// <summary>
    /// Turns on the "selected" child of the matching button and turns off the other three; passing
    /// None hides all four highlights.
    /// </summary>
    private void UpdateCheck(eRoleEquipSelectedType newType)
    {
        m_objectList[(int)eObjName.btn_all].transform.FindChild("selected").gameObject.SetActive(
            newType == eRoleEquipSelectedType.All ? true : false);
        m_objectList[(int)eObjName.btn_weapon].transform.FindChild("selected").gameObject.SetActive(
            newType == eRoleEquipSelectedType.Weapon ? true : false);
        m_objectList[(int)eObjName.btn_armor].transform.FindChild("selected").gameObject.SetActive(
            newType == eRoleEquipSelectedType.Armor ? true : false);
        m_objectList[(int)eObjName.btn_bloodjade].transform.FindChild("selected").gameObject.SetActive(
            newType == eRoleEquipSelectedType.BloodJade ? true : false);
    }

    /// <summary>
    /// Reads the shared sort settings, defaulting to GetOrder and ascending; a stored
    /// Global_Order_UpDown of 1 means descending, and any other value means ascending.
    /// </summary>
    private Equip[] ReSortEquipList(Equip[] iEquipList)
    {
        Enum_Equip_Order sortType = (Enum_Equip_Order)SafeManager.Instance.Get("Global_Order_Index", Enum_Equip_Order.GetOrder);
        int isDescend = (int)SafeManager.Instance.Get("Global_Order_UpDown", 0);

        Equip[] lEquipElementTy = null;
        // Each order option maps to one eEquipSort key handed to DC.equipService.SortEquip with
        // the same direction flag.
        switch (sortType)
        {
            case Enum_Equip_Order.MainType:
                lEquipElementTy = DC.equipService.SortEquip(iEquipList, eEquipSort.Main, isDescend == 1);
                break;
            case Enum_Equip_Order.GetOrder:
                lEquipElementTy = DC.equipService.SortEquip(iEquipList, eEquipSort.CreateTime, isDescend == 1);
                break;
            case Enum_Equip_Order.Quality:
                lEquipElementTy = DC.equipService.SortEquip(iEquipList, eEquipSort.Quality, isDescend == 1);
                break;
            case Enum_Equip_Order.Hit:
                lEquipElementTy = DC.equipService.SortEquip(iEquipList, eEquipSort.Hit, isDescend == 1);
                break;
            case Enum_Equip_Order.Critical:
                lEquipElementTy = DC.equipService.SortEquip(iEquipList, eEquipSort.Crit, isDescend == 1);
                break;
            case Enum_Equip_Order.Dodge:
                lEquipElementTy = DC.equipService.SortEquip(iEquipList, eEquipSort.Dodge, isDescend == 1);
                break;
            case Enum_Equip_Order.Block:
                lEquipElementTy = DC.equipService.SortEquip(iEquipList, eEquipSort.Block, isDescend == 1);
                break;
            case Enum_Equip_Order.StrengthenLV:
                lEquipElementTy = DC.equipService.SortEquip(iEquipList, eEquipSort.EnchLevel, isDescend == 1);
                break;
        }
        return lEquipElementTy;
    }

    public void OnClickHandler(int iValue)
    {
        // The clicked button's EnterValue arrives here and is read as the selected tab type.
        eRoleEquipSelectedType lType = (eRoleEquipSelectedType)iValue;
        eDataTypeFlags lEquipType = eDataTypeFlags.Weapon;
        Equip[] lEquipElementTy = new Equip[0];
        // The page type decides which equips are eligible: strengthen takes both unused and in-use
        // items, sell takes only unused ones, and any other page gets an empty list.
        eRolePageType lmsg = (eRolePageType)SafeManager.Instance.Get("Role_Page_Type");
        // For All, each equipment kind is fetched and sorted on its own and the results are joined
        // in the fixed order weapon, armor, blood jade.
        if (lType == eRoleEquipSelectedType.All)
        {
            Equip[] lEquipWeapon, lEquipArmor, lEquipBloodJade;
            if (lmsg == eRolePageType.StrengthenEquip)
            {
                //未穿戴和二穿的装备
                lEquipWeapon = DC.GetEquips(eDataTypeFlags.Weapon | eDataTypeFlags.Unused | eDataTypeFlags.Useing);
                lEquipArmor = DC.GetEquips(eDataTypeFlags.Armor | eDataTypeFlags.Unused | eDataTypeFlags.Useing);
                lEquipBloodJade = DC.GetEquips(eDataTypeFlags.BloodJade | eDataTypeFlags.Unused | eDataTypeFlags.Useing);
            }
            else if (lmsg == eRolePageType.SellEquip)
            {
                //只取未穿戴的装备
                lEquipWeapon = DC.GetEquips(eDataTypeFlags.Weapon | eDataTypeFlags.Unused);
                lEquipArmor = DC.GetEquips(eDataTypeFlags.Armor | eDataTypeFlags.Unused);
                lEquipBloodJade = DC.GetEquips(eDataTypeFlags.BloodJade | eDataTypeFlags.Unused);
            }
            else
            {
                lEquipWeapon = new Equip[0];
                lEquipArmor = new Equip[0];
                lEquipBloodJade = new Equip[0];
            }

            int lIndex = 0;
            // Example: 3 weapons, 2 armors and 1 jade give a 6-slot array, with weapons in 0–2,
            // armors in 3–4 and the jade in 5; the sort order applies within each group and never
            // mixes kinds.
            lEquipElementTy = new Equip[lEquipWeapon.Length + lEquipArmor.Length + lEquipBloodJade.Length];
            {
                lEquipWeapon = ReSortEquipList(lEquipWeapon);
                lEquipWeapon.CopyTo(lEquipElementTy, lIndex);
                lIndex += lEquipWeapon.Length;
            }

            {
                lEquipArmor = ReSortEquipList(lEquipArmor);
                lEquipArmor.CopyTo(lEquipElementTy, lIndex);
                lIndex += lEquipArmor.Length;
            }

            {
                lEquipBloodJade = ReSortEquipList(lEquipBloodJade);
                lEquipBloodJade.CopyTo(lEquipElementTy, lIndex);
            }
        }
        else
        {
            // Maps the tab to its data flag; with no match the flag keeps its Weapon default.
            switch (lType)
            {
                case eRoleEquipSelectedType.Weapon:
                    lEquipType = eDataTypeFlags.Weapon;
                    break;
                case eRoleEquipSelectedType.Armor:
                    lEquipType = eDataTypeFlags.Armor;
                    break;
                case eRoleEquipSelectedType.BloodJade:
                    lEquipType = eDataTypeFlags.BloodJade;
                    break;
                default:
                    break;
            }

            // On a page other than strengthen or sell, neither branch runs, so the empty array
            // from above is what gets sorted and published.
            if (lmsg == eRolePageType.StrengthenEquip)
            {
                //未穿戴和二穿的装备
                lEquipElementTy = DC.GetEquips(lEquipType | eDataTypeFlags.Unused | eDataTypeFlags.Useing);
            }
            else if (lmsg == eRolePageType.SellEquip)
            {
                //只取未穿戴的装备
                lEquipElementTy = DC.GetEquips(lEquipType | eDataTypeFlags.Unused);
            }

            lEquipElementTy = ReSortEquipList(lEquipElementTy);
        }

        // Every page publishes the list under "BE_Strengthens_List", including the sell page.
        SafeManager.Instance.Set("BE_Strengthens_List", lEquipElementTy);
        switch (lmsg)
        {
            case eRolePageType.StrengthenEquip:
                // Saving the tab per page lets DoStart reopen the same tab the next time the page
                // starts.
                SafeManager.Instance.Set("BE_Strengthens_Type", lType);
                break;
            case eRolePageType.SellEquip:
                SafeManager.Instance.Set("BE_SellEquip_Type", lType);
                // Changing tabs on the sell page empties the stored sell-count list, so counts
                // picked under the old tab do not carry over.
                ArrayList lSellItemCount = (ArrayList)SafeManager.Instance.Get("Role_SellItem_Count");
                lSellItemCount.Clear();
                SafeManager.Instance.Set("Role_SellItem_Count", lSellItemCount);
                break;
        }

        UpdateCheck(lType);
        // Remembered so that DoGetMethod and OnDCMessageHandler can replay this tab when the list
        // must be rebuilt.
        m_checkType = lType;

        // Clears the item selection, because the selected item may be absent from the new list.
        SafeManager.Instance.Remove("Role_Equip_ItemSelected_PackID");
        SafeManager.Instance.Remove("Role_Selected_Equip");
        // Resets the refresh flag, so a pending refresh request is treated as handled by this
        // rebuild.
        SafeManager.Instance.Set("Role_EquipList_Update", false);
    }

    /// <summary>
    /// Starts as None, so refresh requests before the first click do nothing.
    /// </summary>
    private eRoleEquipSelectedType m_checkType = eRoleEquipSelectedType.None;
    /// <summary>
    /// Both handled message codes rebuild the list by resending ButtonUp to the current tab; any
    /// other code is ignored.
    /// </summary>
    private void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        //装备强化刷新列表通知
        if (iMsgCode == 151)
        {
            switch (m_checkType)
            {
                case eRoleEquipSelectedType.Weapon: m_objectList[(int)eObjName.btn_weapon].SendMessage(EffectStatus.ButtonUp.ToString()); break;
                case eRoleEquipSelectedType.Armor: m_objectList[(int)eObjName.btn_armor].SendMessage(EffectStatus.ButtonUp.ToString()); ; break;
                case eRoleEquipSelectedType.BloodJade: m_objectList[(int)eObjName.btn_bloodjade].SendMessage(EffectStatus.ButtonUp.ToString()); ; break;
                case eRoleEquipSelectedType.All: m_objectList[(int)eObjName.btn_all].SendMessage(EffectStatus.ButtonUp.ToString()); ; break;
            }
        }

        //有新装备到达刷新
        if (iMsgCode == 87 && (sbyte)iObject[0] == 0)
        {
            switch (m_checkType)
            {
                case eRoleEquipSelectedType.Weapon: m_objectList[(int)eObjName.btn_weapon].SendMessage(EffectStatus.ButtonUp.ToString()); break;
                case eRoleEquipSelectedType.Armor: m_objectList[(int)eObjName.btn_armor].SendMessage(EffectStatus.ButtonUp.ToString()); ; break;
                case eRoleEquipSelectedType.BloodJade: m_objectList[(int)eObjName.btn_bloodjade].SendMessage(EffectStatus.ButtonUp.ToString()); ; break;
                case eRoleEquipSelectedType.All: m_objectList[(int)eObjName.btn_all].SendMessage(EffectStatus.ButtonUp.ToString()); ; break;
            }
        }
    }

    /// <summary>
    /// Lookup the base class uses to turn a child object name into a slot index; -1 for unknown
    /// names matches eObjName.None.
    /// </summary>
    protected override int GetEnumFromString(string inStr)
    {
        int ReturnValue = -1;
        if (s_objNameMap.ContainsKey(inStr) == true)
            ReturnValue = s_objNameMap[inStr];
        else
            ReturnValue = -1;

        return ReturnValue;
    }
}
