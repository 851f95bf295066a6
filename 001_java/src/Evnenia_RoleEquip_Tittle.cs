/*
 * Drives the weapon, armor and blood jade slot buttons of the role equipment page and publishes,
 * through SafeManager, the list of swappable equipment for the chosen slot. DoStart runs only when
 * Role_Page_Type is Equip: it labels the buttons, routes their clicks to OnEquipClick, draws the
 * worn equipment icons and opens with the weapon slot highlighted. OnEquipClick moves the
 * highlight and calls SaveEquipOrderList, which filters the candidates, removes the worn item and
 * sorts the rest before storing them. DoGetMethod and the partner-refresh handler replay a slot
 * selection when shared flags or partner data change; DoDestroy unsubscribes that handler.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// 替換道具用的外貼
/// </summary>
public class Evnenia_RoleEquip_Tittle : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Positions of the slot buttons in m_objectList, which FindGameObject fills through
    /// GetEnumFromString. The class also indexes m_objectList with eEquipSortType values, so
    /// Weapon, Armor and Shield must equal btn_weapon, btn_armor and btn_bloodjade for the right
    /// buttons to be touched.
    /// </summary>
    public enum eObjName
    {
        None = -1,
        btn_weapon,
        btn_armor,
        btn_bloodjade,

        MAX,
    }

    /// <summary>
    /// Set once DoStart has lit the weapon button's selected marker, so that OnEquipClick can clear
    /// that marker when another slot value is clicked.
    /// </summary>
    public bool IsOpenFirst = false;

    protected GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];
    /// <summary>
    /// Slot value of the last handled click. It starts at eEquipSortType.None, so the first click
    /// on a real slot passes OnEquipClick's change check.
    /// </summary>
    public int eEquipType = (int)eEquipSortType.None;
    private const string BACKGROUND_NAME = "iconText";
    private const string EQUIP_PLUS_NAME = "plus";
    private const string SELECTED_NAME = "selected";
    /// <summary>
    /// Passing this value to SaveEquipOrderList skips building a list, so null is stored as
    /// Role_Equip_EquipList.
    /// </summary>
    private const int SELECTED_ALL = 999;

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // Reads the page type without a default, so Role_Page_Type must already be stored. Any
        // page other than Equip hides this whole object and returns before subscribing, and
        // DoDestroy uses the same check before unsubscribing.
        eRolePageType iRolePageType = (eRolePageType)(int)SafeManager.Instance.Get("Role_Page_Type", null);
        if (iRolePageType != eRolePageType.Equip)
        {
            iTargetObject.SetActive(false);
            return;
        }
        // Hides the global player info panel and the global button strip while this page is shown.
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(), new object[] { false });
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(), new object[] { false });

        SetUpData(iDataCenter, iAttentionData, iTargetObject);

        // Fills m_objectList by child name. The FindChild calls below assume that all three
        // buttons and their iconText and selected children exist.
        FindGameObject(ref m_objectList, iTargetObject, null);

        DC.OnMessageHandle += OnDCMessageHandler;
        //武器、護甲、血玉標準化
        GameObject btn_array = m_objectList[(int)eObjName.btn_weapon].transform.FindChild(BACKGROUND_NAME).gameObject;
        ChangeText(DC.GetGameText(eGameText.WEAPON), ref btn_array, false);
        btn_array = m_objectList[(int)eObjName.btn_armor].transform.FindChild(BACKGROUND_NAME).gameObject;
        ChangeText(DC.GetGameText(eGameText.ARMOR), ref btn_array, false);
        btn_array = m_objectList[(int)eObjName.btn_bloodjade].transform.FindChild(BACKGROUND_NAME).gameObject;
        ChangeText(DC.GetGameText(eGameText.BLOOD_JADE), ref btn_array, false);
        // 用來輔助畫面一開始不要選中道具
        m_objectList[(int)eObjName.btn_weapon].transform.FindChild(SELECTED_NAME).gameObject.SetActive(false);
        m_objectList[(int)eObjName.btn_armor].transform.FindChild(SELECTED_NAME).gameObject.SetActive(false);
        m_objectList[(int)eObjName.btn_bloodjade].transform.FindChild(SELECTED_NAME).gameObject.SetActive(false);

        // Each button gets a click component that carries its slot value. The blood jade button
        // carries eEquipSortType.Shield, which is the value used for that slot throughout this
        // class.
        EventHandlerBtnLogic ebtn_weapon = m_objectList[(int)eObjName.btn_weapon].AddComponent<EventHandlerBtnLogic>();
        ebtn_weapon.EnterValue = (int)eEquipSortType.Weapon;
        ebtn_weapon.OnClickHandler = OnEquipClick;

        EventHandlerBtnLogic ebtn_armor = m_objectList[(int)eObjName.btn_armor].AddComponent<EventHandlerBtnLogic>();
        ebtn_armor.EnterValue = (int)eEquipSortType.Armor;
        ebtn_armor.OnClickHandler = OnEquipClick;

        EventHandlerBtnLogic ebtn_bloodjade = m_objectList[(int)eObjName.btn_bloodjade].AddComponent<EventHandlerBtnLogic>();
        ebtn_bloodjade.EnterValue = (int)eEquipSortType.Shield;
        ebtn_bloodjade.OnClickHandler = OnEquipClick;

        // The tutorial button hook is attached to the weapon button only.
        this.AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[0]);

        // 顯示道具
        UpdateEquipIcons();
        //取消道具名單刷新用的旗標
        if (SafeManager.Instance.ContainsKey("BE_ChangeEquip_Type"))
        {
            // Clears any refresh slot left from an earlier visit; OnEquipClick sets it again when
            // a slot changes.
            SafeManager.Instance.Remove("BE_ChangeEquip_Type");
        }
        // Other pages returned earlier, so this branch runs unless one of the steps above changed
        // Role_Page_Type.
        eRolePageType iPageType = (eRolePageType)(int)SafeManager.Instance.Get("Role_Page_Type", null);
        if (iPageType == eRolePageType.Equip)
        {
            // Sends the ButtonUp effect message to the weapon button. It then lights that button's
            // selected marker directly and sets IsOpenFirst, so OnEquipClick can turn the marker
            // off later.
            m_objectList[(int)eEquipSortType.Weapon].SendMessage(EffectStatus.ButtonUp.ToString());

            m_objectList[0].transform.FindChild(SELECTED_NAME).gameObject.SetActive(true);
            IsOpenFirst = true;
        }
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // While Role_EquipList_Update is true, this replays the slot stored in BE_ChangeEquip_Type
        // by sending ButtonUp to that slot's button. OnEquipClick writes the flag back to false.
        if (SafeManager.Instance.ContainsKey("Role_EquipList_Update") && (bool)SafeManager.Instance.Get("Role_EquipList_Update", null) == true)
        {
            int iRefershEquipType = (int)SafeManager.Instance.Get("BE_ChangeEquip_Type", null);
            // Slot values other than the three slot types send nothing.
            switch (iRefershEquipType)
            {
                case (int)eEquipSortType.Weapon:
                    m_objectList[(int)eEquipSortType.Weapon].SendMessage(EffectStatus.ButtonUp.ToString());
                    break;

                case (int)eEquipSortType.Armor:
                    m_objectList[(int)eEquipSortType.Armor].SendMessage(EffectStatus.ButtonUp.ToString());
                    break;

                case (int)eEquipSortType.Shield:
                    m_objectList[(int)eEquipSortType.Shield].SendMessage(EffectStatus.ButtonUp.ToString());
                    break;
            }
        }
    }

    public void DoDestroy()
    {
        // Unsubscribes under the same page check that DoStart used before subscribing.
        eRolePageType iRolePageType = (eRolePageType)(int)SafeManager.Instance.Get("Role_Page_Type", null);
        if (iRolePageType == eRolePageType.Equip)
        {
            DC.OnMessageHandle -= OnDCMessageHandler;
        }
    }

    /// <summary>
    /// Draws the worn item of each slot for the given partner pack id, or for Role_List_PackID when
    /// the argument is 0. An id of 0 from either source draws nothing, and an unknown partner also
    /// returns early.
    /// </summary>
    private void UpdateEquipIcons(int ipack_id = 0)
    {
        int _pack_id = ipack_id == 0 ? (int)SafeManager.Instance.Get("Role_List_PackID", 0) : ipack_id;
        if (_pack_id != 0)
        {
            Partner _partner = DC.GetPartner(_pack_id);

            if (_partner == null)
            {
                return;
            }

            // The two lists run in parallel: entry i of assList is the equipment pack id for
            // button i of targetList.
            ArrayList assList = new ArrayList();
            ArrayList targetList = new ArrayList();

            // Slot equIndex of pack_equip_id feeds button objIndex, and empty slots (id 0 or
            // below) are left untouched. A button without an EquipIconSetting child has its
            // default children hidden and is queued for AddEquipPrefab. A button that already has
            // one is reset and repainted at once from the equipment's little icon and quality
            // background.
            Action<int, int> _update_equip_image_action = (equIndex, objIndex) =>
            {
                if (_partner.pack_equip_id[equIndex] > 0)
                {
                    EquipIconSetting _icon_setting = m_objectList[objIndex].GetComponentInChildren<EquipIconSetting>();

                    if (_icon_setting == null)
                    {
                        // 如果尚未顯示武器、防具或寶玉的icon，取得圖檔來顯示
                        assList.Add(_partner.pack_equip_id[equIndex]);
                        targetList.Add(m_objectList[objIndex]);
                        UpdateEquipState(m_objectList[objIndex], false);
                    }
                    else
                    {
                        // icon圖檔還原成預設狀態
                        UpdateEquipState(m_objectList[objIndex], false);

                        // 更新icon為武將裝備道具
                        Equip _equip = DC.GetEquip(_partner.pack_equip_id[equIndex]);
                        _icon_setting.SetEquipData(_equip.detail.assetLittleIcon, _equip.detail.quality.assetQualityBack, string.Empty, string.Empty);
                    }
                }
            };

            // Slot positions 0, 1 and 2 map to the weapon, armor and blood jade buttons.
            _update_equip_image_action(0, (int)eEquipSortType.Weapon);
            _update_equip_image_action(1, (int)eEquipSortType.Armor);
            _update_equip_image_action(2, (int)eEquipSortType.Shield);

            // One coroutine handles every queued button; for example, queued weapon and blood jade
            // slots give ids [w, b] and targets [weaponBtn, jadeBtn].
            if (assList.Count > 0)
            {
                TeldatiaThread.Start(this.AddEquipPrefab((int[])(assList.ToArray(typeof(int))), (GameObject[])(targetList.ToArray(typeof(GameObject)))));
            }
        }
    }

    /// <summary>
    /// Loads the global_goods_prefab asset and waits frame by frame until its task list is empty.
    /// It then parents one new icon under each target and paints it, unselected, from the pack id
    /// at the same index.
    /// </summary>
    private IEnumerator AddEquipPrefab(int[] pack_id_list, GameObject[] target_list)
    {
        ITeldatiaAssetModule aam = (ITeldatiaAssetModule)TeldatiaModuleManager.Instance.FindModule("TeldatiaAssetModule");
        var _all_task = aam.LoadMany(new string[] { "global_goods_prefab" });

        while (_all_task.Count > 0)
        {
            yield return null;
        }

        for (int i = 0; i < target_list.Length; i++)
        {
            // Checked for each target; if the asset never reached the pool, every target is
            // skipped and no icon is created.
            if (aam.pool.ContainsKey("global_goods_prefab") && aam["global_goods_prefab"] != null)
            {
                GameObject obj = target_list[i];

                if (obj != null)
                {
                    // 道具處理
                    Equip _equip = DC.GetEquip(pack_id_list[i]);
                    TeldatiaDebug.LogWarning(TeldatiaDebug.ToString(_equip));

                    GameObject _iconObj = null;
                    // _iconObj stays null if no icon could be added, and that button then keeps
                    // only its hidden default children.
                    AddIconWithParent("global_goods_prefab", obj, out _iconObj);

                    if (_iconObj != null)
                    {
                        EquipIconSetting _setting = this.AddComponent<EquipIconSetting>(_iconObj);
                        _setting.SetEquipData(_equip.detail.assetLittleIcon, _equip.detail.quality.assetQualityBack, string.Empty, string.Empty);
                        TeldatiaDebug.LogWarning(TeldatiaDebug.ToString(_equip));
                        _setting.SetSelected(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// With bNoEquip true, an empty slot shows its iconText label, plus sign and selected marker;
    /// false hides all three so an item icon can take their place. The shown callers only pass
    /// false.
    /// </summary>
    private void UpdateEquipState(GameObject iButton, bool bNoEquip)
    {
        iButton.transform.FindChild(BACKGROUND_NAME).gameObject.SetActive(bNoEquip);
        iButton.transform.FindChild(EQUIP_PLUS_NAME).gameObject.SetActive(bNoEquip);
        iButton.transform.FindChild(SELECTED_NAME).gameObject.SetActive(bNoEquip);
    }

    /// <summary>
    /// Stores the chosen slot as ChangeEquipPage and builds the swap candidates for it. For Weapon,
    /// Armor or Shield it asks DC for wearable items of that type, ordered for the partner, then
    /// drops the item the partner wears in that slot and sorts the rest. For example, candidates
    /// [A, W, B] with W worn become [A, B] before sorting. SELECTED_ALL skips all of this and
    /// leaves the list null.
    /// </summary>
    public void SaveEquipOrderList(int iValue)
    {
        // Role_List_PackID is read without a default, so a partner must already be chosen.
        Partner _partner = DC.GetPartner((int)SafeManager.Instance.Get("Role_List_PackID", null));
        SafeManager.Instance.Set("ChangeEquipPage", iValue);
        Equip[] _equipList = null;
        if (iValue != SELECTED_ALL)
        {
            // Get first
            if (iValue == (int)eEquipSortType.Weapon)
            {
                _equipList = DC.GetEquips((eDataTypeFlags)(eDataTypeFlags.IsWearable | eDataTypeFlags.OrderPartner | eDataTypeFlags.IsWeapon), _partner);
            }
            else if (iValue == (int)eEquipSortType.Armor)
            {
                _equipList = DC.GetEquips((eDataTypeFlags)(eDataTypeFlags.IsWearable | eDataTypeFlags.OrderPartner | eDataTypeFlags.IsArmor), _partner);
            }
            else if (iValue == (int)eEquipSortType.Shield)
            {
                _equipList = DC.GetEquips((eDataTypeFlags)(eDataTypeFlags.IsWearable | eDataTypeFlags.OrderPartner | eDataTypeFlags.IsShield), _partner);
            }
            // Take current select out
            Equip m_Selected = _partner.equips[iValue];
            if (m_Selected != null)
            {
                ArrayList _list = new ArrayList(_equipList);
                _list.Remove(m_Selected);
                _equipList = _list.ToArray(typeof(Equip)) as Equip[];
            }
            // Then Sort
            _equipList = ReSortEquipList(_equipList);
        }
        // 異動完成後立即寫入
        eRolePageType rpType = (eRolePageType)(int)SafeManager.Instance.Get("Role_Page_Type", null);
        // The list is written only while the equipment page is active, so calls made from another
        // page only update ChangeEquipPage.
        if (rpType == eRolePageType.Equip)
        {
            SafeManager.Instance.Set("Role_Equip_EquipList", _equipList);
        }
    }

    /// <summary>
    /// Picks the sort key from Global_Order_Index, which defaults to GetOrder and so sorts by
    /// creation time. Global_Order_UpDown equal to 1 reverses the order, and any other value keeps
    /// it. An order value with no case returns null.
    /// </summary>
    private Equip[] ReSortEquipList(Equip[] iEquipList)
    {
        //Sorted
        Enum_Equip_Order sortType = (Enum_Equip_Order)(int)SafeManager.Instance.Get("Global_Order_Index", Enum_Equip_Order.GetOrder);
        int isReverse = (int)SafeManager.Instance.Get("Global_Order_UpDown", 0);
        Equip[] _sortedEquip = null;
        switch (sortType)
        {
            case Enum_Equip_Order.MainType:
                _sortedEquip = DC.equipService.SortEquip(iEquipList, eEquipSort.Main, isReverse == 1);
                break;

            case Enum_Equip_Order.GetOrder:
                _sortedEquip = DC.equipService.SortEquip(iEquipList, eEquipSort.CreateTime, isReverse == 1);
                break;

            case Enum_Equip_Order.Quality:
                _sortedEquip = DC.equipService.SortEquip(iEquipList, eEquipSort.Quality, isReverse == 1);
                break;

            case Enum_Equip_Order.Hit:
                _sortedEquip = DC.equipService.SortEquip(iEquipList, eEquipSort.Hit, isReverse == 1);
                break;

            case Enum_Equip_Order.Critical:
                _sortedEquip = DC.equipService.SortEquip(iEquipList, eEquipSort.Crit, isReverse == 1);
                break;

            case Enum_Equip_Order.Dodge:
                _sortedEquip = DC.equipService.SortEquip(iEquipList, eEquipSort.Dodge, isReverse == 1);
                break;

            case Enum_Equip_Order.Block:
                _sortedEquip = DC.equipService.SortEquip(iEquipList, eEquipSort.Block, isReverse == 1);
                break;

            case Enum_Equip_Order.StrengthenLV:
                _sortedEquip = DC.equipService.SortEquip(iEquipList, eEquipSort.EnchLevel, isReverse == 1);
                break;
        }
        return _sortedEquip;
    }

    /// <summary>
    /// Handles a slot click with its slot value. Only a change of slot stores BE_ChangeEquip_Type
    /// and ChangeEquipPage, clears the selected item keys and moves the highlight. The candidate
    /// list is rebuilt, and Role_EquipList_Update cleared, on every call, even a repeat click.
    /// </summary>
    public void OnEquipClick(int iValue)
    {
        if (eEquipType != iValue)
        {
            eEquipType = iValue;
            //更新用的旗標
            SafeManager.Instance.Set("BE_ChangeEquip_Type", eEquipType);
            SafeManager.Instance.Set("ChangeEquipPage", eEquipType);

            SafeManager.Instance.Remove("Role_Equip_ItemSelected_PackID");
            SafeManager.Instance.Remove("Role_Selected_Equip");

            // 設定道具仔框
            Partner m_Partner = DC.GetPartner((int)SafeManager.Instance.Get("Role_List_PackID", null));

            #region 武器
            if (m_Partner.pack_equip_id[(int)eEquipSortType.Weapon] != -1)
            {
                EquipIconSetting m_Setting = m_objectList[(int)eEquipSortType.Weapon].GetComponentInChildren<EquipIconSetting>();
                if (m_Setting != null)
                {
                    m_Setting.SetSelected(eEquipType == (int)eEquipSortType.Weapon);
                }
            }
            else
            {
                m_objectList[(int)eEquipSortType.Weapon].transform.FindChild(SELECTED_NAME).gameObject.SetActive(eEquipType == (int)eEquipSortType.Weapon);
            }
            #endregion
            #region 防具
            if (m_Partner.pack_equip_id[(int)eEquipSortType.Armor] != -1)
            {
                EquipIconSetting m_Setting = m_objectList[(int)eEquipSortType.Armor].GetComponentInChildren<EquipIconSetting>();
                if (m_Setting != null)
                {
                    m_Setting.SetSelected(eEquipType == (int)eEquipSortType.Armor);
                }
            }
            else
            {
                m_objectList[(int)eEquipSortType.Armor].transform.FindChild(SELECTED_NAME).gameObject.SetActive(eEquipType == (int)eEquipSortType.Armor);
            }
            #endregion
            #region 寶玉
            if (m_Partner.pack_equip_id[(int)eEquipSortType.Shield] != -1)
            {
                EquipIconSetting m_Setting = m_objectList[(int)eEquipSortType.Shield].GetComponentInChildren<EquipIconSetting>();
                if (m_Setting != null)
                {
                    m_Setting.SetSelected(eEquipType == (int)eEquipSortType.Shield);
                }
            }
            else
            {
                m_objectList[(int)eEquipSortType.Shield].transform.FindChild(SELECTED_NAME).gameObject.SetActive(eEquipType == (int)eEquipSortType.Shield);
            }
            #endregion
        }

        // Runs even when the slot did not change, so a partner refresh rebuilds the list for the
        // current slot.
        SaveEquipOrderList(iValue);
        {
            // Lowering the flag stops DoGetMethod from replaying the slot again.
            SafeManager.Instance.Set("Role_EquipList_Update", false);
        }
        // The weapon marker lit in DoStart is separate from the highlight above, so it is cleared
        // here once a value other than 0 is clicked.
        if (IsOpenFirst && iValue != 0)
            m_objectList[0].transform.FindChild(SELECTED_NAME).gameObject.SetActive(false);
    }

    /// <summary>
    /// On a partner refresh, redraws the slot icons and replays the current slot. Because
    /// eEquipType already equals that value, OnEquipClick only rebuilds the list and clears the
    /// update flag. While eEquipType is still None, nothing is replayed.
    /// </summary>
    private void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        if (iMsgCode == (int)eDataCenterMessage.ePartnerRefresh)
        {
            UpdateEquipIcons();
            switch (eEquipType)
            {
                case (int)eEquipSortType.Weapon:
                    OnEquipClick((int)eEquipSortType.Weapon);
                    break;
                case (int)eEquipSortType.Armor:
                    OnEquipClick((int)eEquipSortType.Armor);
                    break;
                case (int)eEquipSortType.Shield:
                    OnEquipClick((int)eEquipSortType.Shield);
                    break;
            }
        }
    }

    /// <summary>
    /// Maps child object names to eObjName positions for FindGameObject; any other name gives -1.
    /// </summary>
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "btn_weapon":
                return (int)eObjName.btn_weapon;
            case "btn_armor":
                return (int)eObjName.btn_armor;
            case "btn_bloodjade":
                return (int)eObjName.btn_bloodjade;

            default:
                return -1;
        }
    }
}
