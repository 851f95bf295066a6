/*
 * Drives an equipment list screen for the equip, strengthen and sell page types, chosen by the
 * shared SafeManager key "Role_Page_Type". DoStart caches the UI objects under the target, wires
 * the page and back buttons, restores the saved sort order and builds the paged icon grid through
 * UpdateItemList. DoGetMethod then runs repeatedly: it refreshes the page arrows every time, and
 * rebuilds the grid and the detail panel when "Role_EquipList_Update" is present and false. Icons
 * are filled in two stages: ChangeIconList loads the icon prefab, then SetAssIdToItem waits for
 * each icon to finish creating before writing its data. Nearly all cross-screen state moves
 * through SafeManager keys that this class reads, writes and removes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 整體架構 :
/// Template -> Refactor的頁面架構及邏輯
/// </summary>
public class Evnenia_RoleEquip_EquipList : Evnenia_Base_Display, IDataCenterAdhesives
{
  /// <summary>
  /// 1.V_Role_ChooseListContentTop
  /// 2.V_Role_ChooseListInfo
  /// 3.Text [chooseText]
  /// 4.pageLayer
  /// 5.prePageBtn
  /// 6.nextPageBtn
  /// 7.progressPage
  /// 8.backBtn
  /// 9.backBtnText
  /// 10.leftArrow
  /// 11.rightArrow
  ///12.chooseNum
  ///13.numText
  ///14.num
  /// 
  /// </summary>
  public enum eObjName
  {
    /// <summary>
    /// Each member's ordinal is its slot in m_objectList. GetEnumFromString returns the same
    /// numbers for the scene object names, so chooseListContentLayer pairs with
    /// "V_Role_ChooseListContentTop" and chooseListInfoLayer with "V_Role_ChooseListInfo". A new
    /// member needs a matching case there. MAX sizes the array to 22 slots, and None (-1) is never
    /// used as a slot.
    /// </summary>
    None = -1,
    chooseListContentLayer,
    chooseListInfoLayer,
    chooseText,
    pageLayer,
    prePageBtn,
    nextPageBtn,
    progressPage,
    backBtn,
    backBtnText,
    leftArrow,
    rightArrow,
    chooseNum,
    numText,
    num,
    listBtn,
    listText,
    listTextShadow,
    titleName,
    titleNameShadow,
    peopleName,
    people,
    L_Role_EquipTitle,
    MAX,
  };

  /// <summary>
  /// 子層葉數量
  /// </summary>
  private const int PAGE_ITEM_AMOUNT = 15;
  /// <summary>
  /// Caps the sell list built in OnItemClick. Once it holds this many pack ids, no more can be
  /// added and every icon is darkened.
  /// </summary>
  private const int MAX_SELECTED_COUNT = 15;
  /// <summary>
  /// Set to the computed page count in UpdateItemList, then overwritten with item_list.extrenPage
  /// on every UpdateArrow call.
  /// </summary>
  int nowPageCount = 1;
  /// <summary>
  /// 現在頁面類型。
  /// </summary>
  eRolePageType ePageType = eRolePageType.None;

  /// <summary>
  /// 子層物件名稱
  /// </summary>
  private const string ItemListContentName = "V_Role_ChooseListContent2";

  /// <summary>
  /// Filled once in DoStart by FindGameObject and indexed only by eObjName values.
  /// </summary>
  protected GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];
  #region about Action deal function
  /// <summary>
  /// detail_Setting is added in DoStart to the info layer. item_list is the outer paging container:
  /// each of its pages holds an inner container whose slots are the equipment icons.
  /// </summary>
  EquipDetailValueSetting2 detail_Setting;
  TeldatiaLayerSlideAndExtern item_list;
  /// <summary>
  /// Zero-based index of the visible page. The page buttons step it, and UpdateArrow resets it from
  /// the slider's actual page.
  /// </summary>
  int nowPageIndex;
  /// <summary>
  /// These are the low-nibble direction values stored in the saved sort order and in
  /// "Global_Order_UpDown".
  /// </summary>
  int Order_Up = 0;
  int Order_Down = 1;
  #endregion
  /// <summary>
  /// 判斷是否已經開始。
  /// </summary>
  bool bStarted = false;
  #region IAdhesives implementation
  /// <summary>
  /// 主要初始化。
  /// </summary>
  /// <param name="iTargetObject">偵測的物件</param>
  /// <param name="iDataCenter">資料中心</param>
  /// <param name="iAttentionData">注意的資料</param>
  public void DoStart(GameObject iTargetObject,
                      System.Object iDataCenter,
                      string iAttentionData)
  {
    //設置介面物件，只需要呼叫一次
    SetUpData(iDataCenter, iAttentionData, iTargetObject);

    #region Auto Code
    // Must run before any m_objectList entry is read. Every call below assumes the named objects
    // were found.
    FindGameObject(ref m_objectList, iTargetObject);
    ChangeText(DC.GetGameText(eGameText.BACK), ref m_objectList[(int)eObjName.backBtnText]);

    ChangeText(DC.GetGameText(eGameText.SORT_TYPE), ref m_objectList[(int)eObjName.listText]);
    ChangeText(DC.GetGameText(eGameText.SORT_TYPE), ref m_objectList[(int)eObjName.listTextShadow]);

    // The detail component is added here rather than looked up, while item_list must already exist
    // on the content layer.
    detail_Setting = m_objectList[(int)eObjName.chooseListInfoLayer].AddComponent<EquipDetailValueSetting2>();
    item_list = m_objectList[(int)eObjName.chooseListContentLayer].GetComponent<TeldatiaLayerSlideAndExtern>();

    // Hides the player info bar and the global buttons while this screen is open. OnBackClick
    // shows them again by passing true.
    TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(), new object[] { false });

    TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(), new object[] { false });

    //從外部設置目前的頁面型態
    ePageType = (eRolePageType)SafeManager.Instance.Get("Role_Page_Type", eRolePageType.None);

    // 顯示中文字類型
    if (ePageType == eRolePageType.Equip)
      ChangeText(DC.GetGameText(eGameText.SELECT_EQUIP_TYPE), ref m_objectList[(int)eObjName.chooseText]);
    else if (ePageType == eRolePageType.StrengthenEquip)
      ChangeText(DC.GetGameText(eGameText.SELECT_ENCH_TYPE), ref m_objectList[(int)eObjName.chooseText]);
    else if (ePageType == eRolePageType.SellEquip)
      ChangeText(DC.GetGameText(eGameText.SELECT_SELL_TYPE), ref m_objectList[(int)eObjName.chooseText]);

    // The title and its shadow both use the sub-function name. Page types that GetSubFunctionName
    // does not map get an empty title.
    ChangeText(GetSubFunctionName(ePageType), ref m_objectList[(int)eObjName.titleName]);
    ChangeText(GetSubFunctionName(ePageType), ref m_objectList[(int)eObjName.titleNameShadow]);

    EventHandlerBtnLogic tempELogic;
    // Each button gets a click handler. The int the handlers receive is ignored; the page buttons
    // act on nowPageIndex instead.
    tempELogic = m_objectList[(int)eObjName.prePageBtn].AddComponent<EventHandlerBtnLogic>();
    tempELogic.OnClickHandler = OnPrePageClick;

    tempELogic = m_objectList[(int)eObjName.nextPageBtn].AddComponent<EventHandlerBtnLogic>();
    tempELogic.OnClickHandler = OnNextPageClick;

    tempELogic = m_objectList[(int)eObjName.backBtn].AddComponent<EventHandlerBtnLogic>();
    tempELogic.OnClickHandler = OnBackClick;

    //清除之前存在的道具
    SafeManager.Instance.Remove("Role_Selected_Equip");

    // The back button also gets the tutorial button component. UpdateItemList does the same for
    // every item slot.
    this.AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.backBtn]);
    #endregion

    // 排序變數
    int order = DC.PlayerPrefsGetInt(ePageType.ToString() + "_Order", -1);

    // The saved order packs the sort index into bits 4–7 and the direction into bits 0–3. For
    // example, 0x21 (33) gives index 2 and direction 1. A stored -1 means nothing has been saved
    // for this page type.
    if (order != -1)
    {
      int order_index = (order & 0xF0) >> 4;
      int order_desc = order & 0xF;
      SafeManager.Instance.Set("Global_Order_Index", order_index);
      SafeManager.Instance.Set("Global_Order_UpDown", order_desc);
    }
    else
    {
      // With no saved order, sorting defaults to index 2 with Order_Down. SetAssIdToItem and
      // UpdateItemList read these shared keys later.
      SafeManager.Instance.Set("Global_Order_Index", 2);
      SafeManager.Instance.Set("Global_Order_UpDown", Order_Down);
    }

    // The wearer line stays hidden until UpdateEquipName finds an equip that has a user.
    m_objectList[(int)eObjName.peopleName].SetActive(false);

    // 更新道具列表
    UpdateItemList();

    // Set only after the first build, so DoGetMethod calls that arrive before this point do
    // nothing.
    bStarted = true;

    // The loading dialog closes only once the list has been built and the text set.
    DC.GetDialogController().CloseLoading();
  }

  /// <summary>
  /// Runs repeatedly after DoStart. A rebuild happens only when another module leaves
  /// "Role_EquipList_Update" set to false; this method removes the key so the rebuild happens once.
  /// </summary>
  public void DoGetMethod(GameObject targetObject,
                          System.Object datacenter,
                          string attentionData)
  {
    if ( !bStarted ) return;

    // Both checks are needed because the value is unboxed to bool. A missing key yields null, and
    // casting null to bool would throw.
    if ( SafeManager.Instance.ContainsKey("Role_EquipList_Update")
      && !( bool )SafeManager.Instance.Get( "Role_EquipList_Update", null ) )
    {
      SafeManager.Instance.Remove("Role_EquipList_Update");
      UpdateItemList();

      // With no stored selection, the panel shows the first entry of "BE_Strengthens_List", or
      // goes blank if that list is missing or empty.
      if (!SafeManager.Instance.ContainsKey("Role_Selected_Equip"))
      {
        Equip[] iEquipList = (Equip[])SafeManager.Instance.Get("BE_Strengthens_List", null);

        if (iEquipList != null && iEquipList.Length > 0)
        {
          UpdateDetailData(iEquipList[0]);
        }
        else
        {
          UpdateDetailData(null);
        }
      }
      else
      {
        UpdateDetailData((Equip)SafeManager.Instance.Get("Role_Selected_Equip", null));
      }
    }
    // Runs on every call, rebuild or not, so the page counter and arrows follow swipes made
    // directly on the slider.
    UpdateArrow();
  }
  #endregion

  #region Update List Functions
  /// <summary>
  /// [更新道具的邏輯]
  /// </summary>
  protected void UpdateItemList()
  {
    // With no page type, no list is built and every object keeps its prefab state.
    if (ePageType == eRolePageType.None) return;

    Equip[] iEquipList = null;

    // Strengthen and sell pages share "BE_Strengthens_List", while the equip page reads
    // "Role_Equip_EquipList". Any other page type leaves the list null and takes the empty branch.
    if (ePageType == eRolePageType.StrengthenEquip || ePageType == eRolePageType.SellEquip)
    {
      iEquipList = (Equip[])SafeManager.Instance.Get("BE_Strengthens_List", null);
    }
    else if (ePageType == eRolePageType.Equip)
    {
      iEquipList = (Equip[])SafeManager.Instance.Get("Role_Equip_EquipList", null);
    }

    // For an empty or missing list, the outer container is set to zero pages, paging and arrows
    // are hidden, and chooseText is shown as the prompt.
    if (iEquipList == null || iEquipList.Length <= 0)
    {
      //隱藏
      item_list.exampleExternObjectCount = 0;
      item_list.SetExternObjectPosition();

      m_objectList[(int)eObjName.pageLayer].SetActive(false);
      m_objectList[(int)eObjName.leftArrow].SetActive(false);
      m_objectList[(int)eObjName.rightArrow].SetActive(false);
      m_objectList[(int)eObjName.chooseText].SetActive(true);
    }
    else
    {
      //沒有道具時顯示無
      m_objectList[(int)eObjName.chooseText].SetActive(false);
      // The container is moved to its start and set to zero pages, and only then set to the new
      // page count.
      item_list.MovingToStart(true);

      item_list.exampleExternObjectCount = 0;
      item_list.SetExternObjectPosition();

      //生成結構初始化
      string[] ResourcesStrs = new string[iEquipList.Length];
      GameObject[] ResourcesObjs = new GameObject[iEquipList.Length];

      // This is a ceiling division by PAGE_ITEM_AMOUNT. With 32 items, 32 / 15 = 2 with a
      // remainder of 2, so Layout becomes 3 pages.
      int Layout = iEquipList.Length / PAGE_ITEM_AMOUNT;

      //多一層
      if ((int)(iEquipList.Length - (Layout * PAGE_ITEM_AMOUNT)) > 0)
        Layout++;

      nowPageCount = Layout;

      item_list.MovingToStart(true);

      item_list.exampleExternObjectCount = Layout;
      item_list.SetExternObjectPosition();

      for (int i = 0; i < Layout; i++)
      {
        // Only the last page can be partial. With 32 items, pages 0 and 1 get 15 each and page 2
        // gets 32 - 30 = 2.
        int AmountInLayout = (i == Layout - 1) ? iEquipList.Length - (i * PAGE_ITEM_AMOUNT) : PAGE_ITEM_AMOUNT;
        // The inner slot container is found by name. A page without it is skipped, and its entries
        // in ResourcesStrs and ResourcesObjs stay null.
        Transform tempTrans = item_list.externObjects[i].transform.FindChild(ItemListContentName);

        if (tempTrans != null)
        {
          TeldatiaLayerSlideAndExtern Layer_list = tempTrans.gameObject.GetComponent<TeldatiaLayerSlideAndExtern>();
          Layer_list.exampleExternObjectCount = AmountInLayout;
          Layer_list.SetExternObjectPosition();

          int pageIndex = i * PAGE_ITEM_AMOUNT;
          for (int t = 0; t < AmountInLayout; t++)
          {
            // The slot stores the equip's pack_id as EnterValue. OnItemClick later compares sell
            // list entries against this same value on each icon.
            SoulCardItemBtnLogic ItemLogicScript = this.AddComponent<SoulCardItemBtnLogic>(Layer_list.externObjects[t]);
            ItemLogicScript.OnClickHandler = OnItemClick;
            ItemLogicScript.EnterValue = iEquipList[t + pageIndex].pack_id;

            GameObject tempBackground = Layer_list.externObjects[t];
            // A clone of the slot object is placed at the slot's position, parented under it and
            // renamed "icon". ChangeIconList loads the prefab into this clone.
            GameObject tempObject = (GameObject)GameObject.Instantiate(tempBackground, tempBackground.transform.position, Quaternion.identity);

            tempObject.transform.parent = tempBackground.transform;
            tempObject.name = "icon";

            // Every icon uses the same prefab name. The t + pageIndex index keeps both arrays
            // aligned with iEquipList.
            ResourcesStrs[t + pageIndex] = @"global_goods_prefab";
            ResourcesObjs[t + pageIndex] = tempObject;

            this.AddComponent<Evnenia_Global_Tutorial_Btn>(Layer_list.externObjects[t]);
          }
        }
      }
      // ChangeIconList runs as a coroutine. The parameterless SetAssIdToItem overload is passed to
      // it as a delegate argument.
      TeldatiaThread.Start(ChangeIconList(ResourcesStrs, ResourcesObjs, false, SetAssIdToItem, false));
    }

    // Selects the first entry of the sort-label list. It stays None on page types that neither
    // branch below handles.
    eRoleEquipSelectedType ResultType = eRoleEquipSelectedType.None;

    if (ePageType == eRolePageType.Equip)
    {
      // On the equip page, listBtn is shown only when "ChangeEquipPage" exists and does not hold
      // 4. That value is then cast to eRoleEquipSelectedType.
      if (SafeManager.Instance.ContainsKey("ChangeEquipPage") && (int)SafeManager.Instance.Get("ChangeEquipPage", null) != 4)
      {
        m_objectList[(int)eObjName.listBtn].SetActive(true);
        ResultType = (eRoleEquipSelectedType)SafeManager.Instance.Get("ChangeEquipPage", eRoleEquipSelectedType.None);
      }
      else
      {
        m_objectList[(int)eObjName.listBtn].SetActive(false);
      }
    }
    else if (ePageType == eRolePageType.StrengthenEquip || ePageType == eRolePageType.SellEquip)
    {
      // On strengthen and sell pages, the type comes from the page's own key and defaults to
      // eItemType.Item. Item hides listBtn; any other value shows it and is cast to
      // eRoleEquipSelectedType.
      eItemType changeType = eItemType.Item;

      if (ePageType == eRolePageType.StrengthenEquip)
      {
        if (SafeManager.Instance.ContainsKey("BE_Strengthens_Type"))
          changeType = (eItemType)SafeManager.Instance.Get("BE_Strengthens_Type", eItemType.Item);
      }
      else if (ePageType == eRolePageType.SellEquip)
      {
        if (SafeManager.Instance.ContainsKey("BE_SellEquip_Type"))
          changeType = (eItemType)SafeManager.Instance.Get("BE_SellEquip_Type", eItemType.Item);
      }

      if (changeType != eItemType.Item)
      {
        m_objectList[(int)eObjName.listBtn].SetActive(true);
        ResultType = (eRoleEquipSelectedType)changeType;
      }
      else
      {
        m_objectList[(int)eObjName.listBtn].SetActive(false);
        ResultType = eRoleEquipSelectedType.None;
      }
    }

    if (ePageType == eRolePageType.SellEquip)
    {
      // The shared sell list is emptied in place on every rebuild. The key must already exist,
      // because the cast result is cleared without a null check.
      System.Collections.ArrayList tmpSellItemList = (System.Collections.ArrayList)SafeManager.Instance.Get("Role_SellItem_Count", null);
      tmpSellItemList.Clear();
      SafeManager.Instance.Set("Role_SellItem_Count", tmpSellItemList);
    }

    // Any earlier selection is dropped after each rebuild.
    SafeManager.Instance.Remove("Role_Selected_Equip");

    if (ResultType != eRoleEquipSelectedType.None)
    {
      // With no saved order for this page type, the button keeps the generic sort label.
      if (DC.PlayerPrefsGetInt(ePageType.ToString() + "_Order", -1) == -1)
      {
        ChangeText(DC.GetGameText(eGameText.SORT_TYPE), ref m_objectList[(int)eObjName.listText]);
        ChangeText(DC.GetGameText(eGameText.SORT_TYPE), ref m_objectList[(int)eObjName.listTextShadow]);
      }
      else
      {
        string[] orderNameList = (string[])SafeManager.Instance.Get("Role_Order_List_Name", null);
        Enum_Equip_Order orderIndex = (Enum_Equip_Order)SafeManager.Instance.Get("Global_Order_Index", Enum_Equip_Order.GetOrder);

        string sortWithTypeName = string.Empty;
        switch (ResultType)
        {
          case eRoleEquipSelectedType.Weapon: sortWithTypeName = DC.GetGameText(eGameText.ATK_VALUE); break;
          case eRoleEquipSelectedType.Armor: sortWithTypeName = DC.GetGameText(eGameText.DEF_VALUE); break;
          case eRoleEquipSelectedType.BloodJade: sortWithTypeName = DC.GetGameText(eGameText.HP_VALUE); break;
          case eRoleEquipSelectedType.All: sortWithTypeName = DC.GetGameText(eGameText.SORT_WITH_TYPE); break;
        }

        // Entry i is shown for the order whose ordinal is i. Only the first entry changes with
        // ResultType, and an ordinal above 7 would index past the end.
        orderNameList = new string[] {
        sortWithTypeName,
        DC.GetGameText(eGameText.GOT_TIME),
        DC.GetGameText(eGameText.QUALITY),
        DC.GetGameText(eGameText.HIT),
        DC.GetGameText(eGameText.HURT),
        DC.GetGameText(eGameText.DODGE),
        DC.GetGameText(eGameText.BLOCK),
        DC.GetGameText(eGameText.ENCH_LEVEL),
      };

        ChangeText(orderNameList[(int)orderIndex], ref m_objectList[(int)eObjName.listText]);
        ChangeText(orderNameList[(int)orderIndex], ref m_objectList[(int)eObjName.listTextShadow]);
      }
    }
  }

  /// <summary>
  /// 分配List。
  /// </summary>
  private void SetAssIdToItem()
  {
    // Reads the same order key and the same page-type-dependent list as UpdateItemList, so slot
    // indexes line up with the built grid.
    Enum_Equip_Order orderIndex = (Enum_Equip_Order)SafeManager.Instance.Get("Global_Order_Index", Enum_Equip_Order.GetOrder);
    Equip[] iEquipList = (ePageType == eRolePageType.StrengthenEquip || ePageType == eRolePageType.SellEquip) ? (Equip[])SafeManager.Instance.Get("BE_Strengthens_List", null) : (Equip[])SafeManager.Instance.Get("Role_Equip_EquipList", null);

    // item_list is fetched again from the content layer before the slots are walked.
    item_list = m_objectList[(int)eObjName.chooseListContentLayer].GetComponent<TeldatiaLayerSlideAndExtern>();

    // Every slot gets an EquipIconSetting before the coroutine starts. The coroutine polls
    // IsCreateOK on each one without a null check.
    for (int pageIndex = 0; pageIndex < item_list.exampleExternObjectCount; pageIndex++)
    {
      TeldatiaLayerSlideAndExtern iLayer_List = item_list.externObjects[pageIndex].GetComponentInChildren<TeldatiaLayerSlideAndExtern>();

      for (int iSlot = 0; iSlot < iLayer_List.externObjects.Length; iSlot++)
      {
        Equip iEquip = iEquipList[iSlot + pageIndex * PAGE_ITEM_AMOUNT];
        EquipIconSetting iconSetting = iLayer_List.externObjects[iSlot].GetComponent<EquipIconSetting>();

        if (iconSetting == null)
        {
          iconSetting = iLayer_List.externObjects[iSlot].AddComponent<EquipIconSetting>();
        }
      }
    }
    // The per-icon data fill runs as a coroutine because it has to wait on icon creation.
    TeldatiaThread.Start(SetAssIdToItem(orderIndex, iEquipList));
  }
  /// <summary>
  /// [更新道具圖示]
  /// </summary>
  /// <param name="order">排序類型</param>
  /// <param name="_equipList">裝備清單</param>
  private IEnumerator SetAssIdToItem(Enum_Equip_Order order, Equip[] _equipList)
  {
    // Walks pages, then slots, in the same order as the build. Slot s on page p maps to list index
    // s + p * 15.
    for (int pageIndex = 0; pageIndex < item_list.exampleExternObjectCount; pageIndex++)
    {
      TeldatiaLayerSlideAndExtern iLayer_List = item_list.externObjects[pageIndex].GetComponentInChildren<TeldatiaLayerSlideAndExtern>();

      for (int iSlot = 0; iSlot < iLayer_List.externObjects.Length; iSlot++)
      {
        Equip iEquip = _equipList[iSlot + pageIndex * PAGE_ITEM_AMOUNT];
        EquipIconSetting iconSetting = iLayer_List.externObjects[iSlot].GetComponent<EquipIconSetting>();

        // Yields one frame at a time until this icon reports that it was created. Later icons are
        // not touched until earlier ones are ready.
        while (!iconSetting.IsCreateOK)
        {
          yield return null;
        }

        //設置裝備基本資料
        int westValue = GetRankText(iEquip.detail.rank);

        // 增加第一排資訊
        if (iEquip.detail.rank != -1 && iEquip.detail.rank != 0)
          iconSetting.SetEquipData(iEquip.detail.assetLittleIcon, iEquip.detail.quality.assetQualityBack, DC.GetGameText(eGameText.ALREADY_EQUIP), DC.GetGameText((eGameText)westValue));
        else
          iconSetting.SetEquipData(iEquip.detail.assetLittleIcon, iEquip.detail.quality.assetQualityBack, DC.GetGameText(eGameText.ALREADY_EQUIP), string.Empty);

        //選定不會
        iconSetting.SetSelected(false);
        // The strengthen-level order shows the level in yellow once equip_lv reaches maxLV. Every
        // other order writes GetOrderString into the amount field.
        if (order == Enum_Equip_Order.StrengthenLV)
        {
          string value = GetOrderString(iEquip, order);

          // 增強等級LV資訊 if等級已滿=黃色，沒滿=白色。
          if (iEquip.equip_lv >= iEquip.detail.maxLV)
            iconSetting.SetLV(DC.GetGameText(eGameText.COLOR_YELLOW, value), value);
          else
            iconSetting.SetLV(value, value);
        }
        else
        {
          iconSetting.SetAmount(GetOrderString(iEquip, order), string.Empty);
        }

        // A non-null user marks the equip as worn. The up arrow appears only on the strengthen
        // page, and only when the enchant level limit is at or below the player's level.
        if (iEquip.user != null)
        {
          // 被穿戴
          iconSetting.SetIsDrive(true);

          // Reads the page type again from SafeManager rather than ePageType. Unboxing requires
          // the key to be set.
          eRolePageType tempRoleType = (eRolePageType)SafeManager.Instance.Get("Role_Page_Type", null);
          bool isUpArrow = false;

          if (tempRoleType == eRolePageType.StrengthenEquip && iEquip.enchData.roleLevelLimit <= DC.playerLevel)
          {
            isUpArrow = true;
          }

          iconSetting.SetUpArrow(isUpArrow);

        }
        else
        {
          // 為穿戴
          iconSetting.SetIsDrive(false);
        }
      }
    }
  }
  #endregion
  /// <summary>
  /// 上下頁更新。
  /// </summary>
  protected void UpdateArrow(int newPageIndex = -1)
  {
    // Nothing happens until DoStart has found item_list.
    if (item_list != null)
    {
      // The default of -1 means the page is read from the slider. Any other value is used as
      // given.
      nowPageIndex = newPageIndex == -1 ? (int)item_list.SendReviceObjectSlidePage() : newPageIndex;
      nowPageCount = item_list.extrenPage;

      //多餘兩頁以上的時候，才會有左右控制
      if (nowPageCount > 1)
      {
        // The page counter is one-based. With index 0 of 3 pages, DIVIDE receives "1" and "3".
        m_objectList[(int)eObjName.pageLayer].SetActive(true);

        //更新第幾頁，總共幾頁
        ChangeText(DC.GetGameText(eGameText.DIVIDE, (nowPageIndex + 1).ToString(), nowPageCount.ToString()), ref m_objectList[(int)eObjName.progressPage]);

        //上一頁，左方
        bool tempCanChangePre = nowPageIndex > 0;
        // Previous is shown on every page except the first.
        m_objectList[(int)eObjName.prePageBtn].SetActive(tempCanChangePre);
        m_objectList[(int)eObjName.leftArrow].SetActive(tempCanChangePre);

        //下一頁，右方
        bool tempCanChangeNext = nowPageIndex < nowPageCount - 1;
        // Next is hidden on the last page. With 3 pages, index 2 fails 2 < 2.
        m_objectList[(int)eObjName.nextPageBtn].SetActive(tempCanChangeNext);
        m_objectList[(int)eObjName.rightArrow].SetActive(tempCanChangeNext);
      }
      else
      {
        // A single page hides all paging controls.
        m_objectList[(int)eObjName.pageLayer].SetActive(false);
        m_objectList[(int)eObjName.leftArrow].SetActive(false);
        m_objectList[(int)eObjName.rightArrow].SetActive(false);
      }
    }
  }

  #region Detail Control Function
  /// <summary>
  /// [更新特殊處理詳細資料]
  /// </summary>
  /// <param name="NowEquip">目前道具</param>
  protected void UpdateDetailData(Equip NowEquip)
  {
    // On the equip page, a chosen equip is compared against what the partner wears in the same
    // part. With nothing chosen, the partner's current equip is shown instead. Other pages show
    // plain values.
    if (ePageType == eRolePageType.Equip)
    {
      if (NowEquip != null)
      {
        //靜態顯示
        detail_Setting.SetStaticData(
          DC.GetGameText(eGameText.EVO_LEVEL),
          DC.GetGameText(eGameText.HIT),
          DC.GetGameText(eGameText.BLOCK),
          DC.GetGameText(eGameText.ENCH_LEVEL),
          DC.GetGameText(eGameText.DODGE),
          DC.GetGameText(eGameText.HURT),
          DC.GetGameText(eGameText.TYPE),
          DC.GetGameText(eGameText.SPECIALIZATION)
        );

        // Parts 0, 1 and 2 label the main value as attack, defence or HP. Any other part leaves
        // the label empty.
        string tmpValue = string.Empty;
        switch (NowEquip.equip_parts)
        {
          case 0: tmpValue = DC.GetGameText(eGameText.ATK); break;
          case 1: tmpValue = DC.GetGameText(eGameText.DEF); break;
          case 2: tmpValue = DC.GetGameText(eGameText.HP); break;
        }

        // The partner comes from "Role_List_PackID". Its pack_equip_id is indexed by part, and -1
        // means the slot is empty.
        Partner i_Partner = DC.GetPartner((int)SafeManager.Instance.Get("Role_List_PackID", null));

        bool isExist = i_Partner.pack_equip_id[NowEquip.equip_parts] != -1;

        // With nothing worn in that part, each value is passed as both the shown value and the
        // difference. A positive value is therefore shown as a gain over the empty slot.
        if (isExist == false)
        {
          string name = DC.GetGameText(GetEquipQualityColor((eEquipQuality)NowEquip.detail.quality.qualityTypeID), NowEquip.detail.name);
          detail_Setting.SetEquipData(name, tmpValue, CompareGoodOrBad(NowEquip.equipValue, NowEquip.equipValue),
            CompareGoodOrBad(NowEquip.detail.rank, NowEquip.detail.rank), CompareGoodOrBad(NowEquip.equip_lv, NowEquip.equip_lv), "0", "0", "0", "0",
            NowEquip.detail.type.type, NowEquip.detail.assetLittleIcon, NowEquip.detail.quality.assetQualityBack, NowEquip);
          detail_Setting.SetPropertyValue(NowEquip.detail.propertyType1.propertyTypeID, CompareGoodOrBad((int)NowEquip.detail.propertyValue1, (
            int)NowEquip.detail.propertyValue1));
          detail_Setting.SetPropertyValue(NowEquip.detail.propertyType2.propertyTypeID, CompareGoodOrBad((int)NowEquip.detail.propertyValue2, (
            int)NowEquip.detail.propertyValue2));
          if (NowEquip.detail.tfxType != null)
          {
            string tagEffect = DC.GetGameText(eGameText.TAG_EFFECT, NowEquip.detail.tfxTagID.name, NowEquip.detail.tfxType.Name, NowEquip.detail.tfxValue);
            detail_Setting.SetSpecialValue(tagEffect);
          }
          else
          {
            detail_Setting.SetSpecialValue(string.Empty);
          }
        }
        else
        {
          // The worn equip is the comparison baseline. equipValue uses CompareEquip, while rank
          // and level use plain subtraction: level 5 against a worn level 3 gives +2, which is
          // formatted as good.
          Equip cmpEquip = DC.GetEquip(i_Partner.pack_equip_id[NowEquip.equip_parts]);

          EquipCom1pareResult ecResult = EquipExtensions.CompareEquip(NowEquip, cmpEquip);

          string name = DC.GetGameText(GetEquipQualityColor((eEquipQuality)NowEquip.detail.quality.qualityTypeID), NowEquip.detail.name);
          detail_Setting.SetEquipData(name, tmpValue, CompareGoodOrBad(NowEquip.equipValue, ecResult.equipValue),
            CompareGoodOrBad(NowEquip.detail.rank, NowEquip.detail.rank - cmpEquip.detail.rank),
            CompareGoodOrBad(NowEquip.equip_lv, NowEquip.equip_lv - cmpEquip.equip_lv), "0", "0", "0", "0",
            NowEquip.detail.type.type, NowEquip.detail.assetLittleIcon, NowEquip.detail.quality.assetQualityBack, NowEquip);
          if (NowEquip.detail.tfxType != null)
          {
            string tagEffect = DC.GetGameText(eGameText.TAG_EFFECT, NowEquip.detail.tfxTagID.name, NowEquip.detail.tfxType.Name, NowEquip.detail.tfxValue);
            detail_Setting.SetSpecialValue(tagEffect);
          }
          else
          {
            detail_Setting.SetSpecialValue(string.Empty);
          }

          // Property ids 1 to 4 are compared one by one, and each call writes its own row.
          SetPropertyCompareData(cmpEquip, NowEquip, 1);
          SetPropertyCompareData(cmpEquip, NowEquip, 2);
          SetPropertyCompareData(cmpEquip, NowEquip, 3);
          SetPropertyCompareData(cmpEquip, NowEquip, 4);
        }

        // The wearer line follows the chosen equip.
        UpdateEquipName(NowEquip);
      }
      else if (SafeManager.Instance.ContainsKey("BE_ChangeEquip_Type"))
      {
        // "BE_ChangeEquip_Type" is used as the part index into pack_equip_id, so it must be a
        // valid part and an int.
        int tempChineseWordIndex = (int)SafeManager.Instance.Get("BE_ChangeEquip_Type", null);
        Partner i_Partner = DC.GetPartner((int)SafeManager.Instance.Get("Role_List_PackID", null));

        if (i_Partner.pack_equip_id[tempChineseWordIndex] != -1)
        {
          //靜態顯示
          Equip equipData = DC.GetEquip(i_Partner.pack_equip_id[tempChineseWordIndex]);
          SetDetailData(equipData);
          UpdateEquipName(equipData);
        }
        else
        {
          SetDetailNoData();
          UpdateEquipName(null);
        }
      }
      else
      {
        SetDetailNoData();
        UpdateEquipName(null);
      }
    }
    else
    {
      // Strengthen and sell pages show uncompared values, or a blank panel for null.
      if (NowEquip != null)
        SetDetailData(NowEquip);
      else
        SetDetailNoData();

      UpdateEquipName(NowEquip);
    }
  }

  /// <summary>
  /// [設置裝備顯示空資訊]
  /// </summary>
  private void SetDetailNoData()
  {
    // Blanks every field. The two "-1" strings stand in the asset slots and the equip is null.
    detail_Setting.SetStaticData(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    detail_Setting.SetEquipData(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string
      .Empty, string.Empty, "-1", "-1", null);
  }

  /// <summary>
  /// [設置單一裝備資料]
  /// </summary>
  /// <param name="NowEquip">目前裝備</param>
  protected void SetDetailData(Equip NowEquip)
  {
    //傳入資料為取空，那麼顯示無資訊
    if (NowEquip == null)
    {
      // A null equip falls back to the blank panel rather than throwing.
      SetDetailNoData();
      return;
    }

    //靜態顯示
    detail_Setting.SetStaticData(
      DC.GetGameText(eGameText.EVO_LEVEL),
      DC.GetGameText(eGameText.HIT),
      DC.GetGameText(eGameText.BLOCK),
      DC.GetGameText(eGameText.ENCH_LEVEL),
      DC.GetGameText(eGameText.DODGE),
      DC.GetGameText(eGameText.HURT),
      DC.GetGameText(eGameText.TYPE),
      DC.GetGameText(eGameText.SPECIALIZATION)
      );

    //道具第一格為[攻擊、防禦、血量]的實際數值
    string tmpValue = string.Empty;
    // These are the same part-to-label rules as the compared display in UpdateDetailData.
    switch (NowEquip.equip_parts)
    {
      case 0: tmpValue = DC.GetGameText(eGameText.ATK); break;
      case 1: tmpValue = DC.GetGameText(eGameText.DEF); break;
      case 2: tmpValue = DC.GetGameText(eGameText.HP); break;
    }

    string name = DC.GetGameText(GetEquipQualityColor((eEquipQuality)NowEquip.detail.quality.qualityTypeID), NowEquip.detail.name);
    // Level is shown as current over maximum through DIVIDE, for example 3 and 10.
    detail_Setting.SetEquipData(name, tmpValue, NowEquip.equipValue.ToString(), NowEquip.detail.rank.ToString(), DC.GetGameText(eGameText.DIVIDE, NowEquip
      .equip_lv.ToString(), NowEquip.detail.maxLV.ToString()), "0", "0", "0", "0",
      NowEquip.detail.type.type, NowEquip.detail.assetLittleIcon, NowEquip.detail.quality.assetQualityBack, NowEquip);
    detail_Setting.SetPropertyValue(NowEquip.detail.propertyType1.propertyTypeID, NowEquip.detail.propertyValue1.ToString());
    detail_Setting.SetPropertyValue(NowEquip.detail.propertyType2.propertyTypeID, NowEquip.detail.propertyValue2.ToString());

    if (NowEquip.detail.tfxType != null)
    {
      string tagEffect = DC.GetGameText(eGameText.TAG_EFFECT, NowEquip.detail.tfxTagID.name, NowEquip.detail.tfxType.Name, NowEquip.detail.tfxValue);
      detail_Setting.SetSpecialValue(tagEffect);
    }
    else
    {
      detail_Setting.SetSpecialValue(string.Empty);
    }
  }

  /// <summary>
  /// [比較若有強化裝備資訊]
  /// </summary>
  /// <param name="oldEquip">當前抽出裝備</param>
  /// <param name="NowEquip">要比較的裝備</param>
  /// <param name="iProperty">第幾項屬性</param>
  protected void SetPropertyCompareData(Equip oldEquip, Equip NowEquip, int iProperty)
  {
    // prop is the new equip's value for the property, or 0 if neither of its two slots has it.
    // compareProp is prop minus the old equip's value when the old one has the property, otherwise
    // prop itself.
    int prop = 0;
    int compareProp = 0;
    if (NowEquip.detail.propertyType1.propertyTypeID == iProperty)
    {
      prop = (int)NowEquip.detail.propertyValue1;
    }
    else if (NowEquip.detail.propertyType2.propertyTypeID == iProperty)
    {
      prop = (int)NowEquip.detail.propertyValue2;
    }
    else
    {
      prop = 0;
    }


    // Example: new Hit 30 against old Hit 20 gives 10, formatted as good. An old-only property
    // gives 0 - value, formatted as bad.
    if (oldEquip.detail.propertyType1.propertyTypeID == iProperty)
    {
      compareProp = prop - (int)oldEquip.detail.propertyValue1;
    }
    else if (oldEquip.detail.propertyType2.propertyTypeID == iProperty)
    {
      compareProp = prop - (int)oldEquip.detail.propertyValue2;
    }
    else
    {
      compareProp = prop;
    }
    // The row shows the new value and is coloured by the difference.
    detail_Setting.SetPropertyValue(iProperty, CompareGoodOrBad(prop, compareProp));

  }

  /// <summary>
  /// [強化比較跟顯示色彩]
  /// </summary>
  /// <param name="defaultValue">預設值</param>
  /// <param name="compareValue">要比較的值</param>
  protected string CompareGoodOrBad(int defaultValue, int compareValue)
  {
    // A positive difference uses the good format and a negative one the bad format, both with the
    // value and the difference. Zero returns the bare value.
    if (compareValue > 0)
    {
      return DC.GetGameText(eGameText.COMPARE_EQUIP_GOOD, defaultValue, compareValue);
    }
    else if (compareValue == 0)
    {
      return defaultValue.ToString();
    }
    else
    {
      return DC.GetGameText(eGameText.COMPARE_EQUIP_BAD, defaultValue, compareValue);
    }
  }
  #endregion
  /// <summary>
  /// [顯示的文字，混和變更獲取的排序邏輯]
  /// </summary>
  /// <param name="iequip">道具資料</param>
  /// <param name="iorder">排序類型</param>
  /// <returns>排序文字</returns>
  private string GetOrderString(Equip iequip, Enum_Equip_Order iorder)
  {
    //fix equip None property bug 2014/10/08
    System.Func<ePropertyType, string> getProperty = (iProperty) =>
    {
      // Matches the property against the equip's two property slots. If neither matches, it
      // returns "0" rather than failing.
      int idx = (int)iProperty;
      if (iequip.detail.propertyType1.propertyTypeID == idx)
        return iequip.detail.propertyValue1.ToString();
      else if (iequip.detail.propertyType2.propertyTypeID == idx)
        return iequip.detail.propertyValue2.ToString();
      else
        return "0";
    };

    switch (iorder)
    {
      // 回傳：攻魔防
      case Enum_Equip_Order.MainType:
        // The main-type order shows the equip's main value.
        return iequip.equipValue.ToString();

      // 回傳：取得時間
      case Enum_Equip_Order.GetOrder:
        // Time-acquired and quality orders show no number on the icon.
        return string.Empty;

      // 回傳：品質
      case Enum_Equip_Order.Quality:
        return string.Empty;

      // 回傳：命中
      case Enum_Equip_Order.Hit:
        return getProperty(ePropertyType.Hit);

      // 回傳：爆擊
      case Enum_Equip_Order.Critical:
        return getProperty(ePropertyType.Crit);

      // 回傳：閃躲
      case Enum_Equip_Order.Dodge:
        return getProperty(ePropertyType.Dodge);

      // 回傳：格擋
      case Enum_Equip_Order.Block:
        return getProperty(ePropertyType.Block);

      // 回傳：強化等級。
      case Enum_Equip_Order.StrengthenLV:
        // A maxed equip shows the word MAX in place of its level number.
        if (iequip.equip_lv >= iequip.detail.maxLV)
          return DC.GetGameText(eGameText.LEVEL, DC.GetGameText(eGameText.MAX));

        return DC.GetGameText(eGameText.LEVEL, iequip.equip_lv);
    }

    // Any order not listed returns an empty string.
    return string.Empty;
  }

  #region Equip Name Control
  /// <summary>
  /// [更新當前的人]
  /// </summary>
  /// <param name="iEquip">道具類型</param>
  private void UpdateEquipName(Equip iEquip)
  {
    // Null hides the wearer line. A worn equip shows its user's name through EQUIP_USING.
    if (iEquip == null)
    {
      m_objectList[(int)eObjName.peopleName].SetActive(false);
      return;
    }

    if (iEquip.user == null)
    {
      m_objectList[(int)eObjName.peopleName].SetActive(false);
    }
    else
    {
      m_objectList[(int)eObjName.peopleName].SetActive(true);
      ChangeText(DC.GetGameText(eGameText.EQUIP_USING, iEquip.user.detail.name), ref m_objectList[(int)eObjName.people]);
    }
  }
  #endregion
  /// <summary>
  /// 上個頁面。
  /// </summary>
  /// <param name="iValue"></param>
  public void OnPrePageClick(int iValue)
  {
    // The index moves before the call. It stays in range only because UpdateArrow hides this
    // button on the first page.
    if (item_list == null) return;
    item_list.MovingToTargetPage(--nowPageIndex);
  }
  /// <summary>
  /// 下個頁面。
  /// </summary>
  /// <param name="iValue"></param>
  public void OnNextPageClick(int iValue)
  {
    // Likewise, UpdateArrow hides this button on the last page.
    if (item_list == null) return;
    item_list.MovingToTargetPage(++nowPageIndex);
  }
  /// <summary>
  /// 點選道具。
  /// </summary>
  /// <param name="clickObj"></param>
  /// <param name="iValue"></param>
  public void OnItemClick(GameObject clickObj, int iValue)
  {
    // 紀錄當前物件。
    SafeManager.Instance.Set("Role_Equip_ItemSelected_PackID", iValue);
    // Collects every icon across all pages so the selection and dark states can be reset together.
    System.Collections.ArrayList tmpList = new System.Collections.ArrayList();
    for (int pageIndex = 0; pageIndex < item_list.exampleExternObjectCount; pageIndex++)
    {
      TeldatiaLayerSlideAndExtern iLayer_List = item_list.externObjects[pageIndex].GetComponentInChildren<TeldatiaLayerSlideAndExtern>();

      for (int iSlot = 0; iSlot < iLayer_List.externObjects.Length; iSlot++)
      {
        tmpList.Add(iLayer_List.externObjects[iSlot].GetComponent<EquipIconSetting>());
      }
    }

    //do detail thing
    if (ePageType == eRolePageType.Equip || ePageType == eRolePageType.StrengthenEquip)
    {
      //更新細節資訊
      Equip tmp_packInfo = DC.GetEquip(iValue);
      // Equip and strengthen pages select a single item: the clicked icon is highlighted and every
      // other icon is cleared.
      SafeManager.Instance.Set("Role_Selected_Equip", tmp_packInfo);
      UpdateDetailData(tmp_packInfo);

      foreach (EquipIconSetting iEquipIconSetting in tmpList)
      {
        if (clickObj == iEquipIconSetting.gameObject)
          iEquipIconSetting.SetSelected(true);
        else
          iEquipIconSetting.SetSelected(false);
      }
    }
    else if (ePageType == eRolePageType.SellEquip)
    {
      // On the sell page, every highlight is cleared first, and the clicked icon is then set
      // according to its toggle below.
      foreach (EquipIconSetting iEquipIconSetting in tmpList)
      {
        iEquipIconSetting.SetSelected(false);
      }

      //更新細節資訊
      Equip tmp_packInfo = DC.GetEquip(iValue);
      SafeManager.Instance.Set("Role_Selected_Equip", tmp_packInfo);
      UpdateDetailData(tmp_packInfo);

      //目前的賣物清單
      System.Collections.ArrayList tmp_array = (System.Collections.ArrayList)SafeManager.Instance.Get("Role_SellItem_Count", null);
      EquipIconSetting tmp = clickObj.GetComponent<EquipIconSetting>();

      // Clicking an item that is already listed removes it. An unlisted item is added only while
      // the list holds fewer than 15, so a click on a full list changes nothing.
      if (tmp_array.Contains(iValue))
      {
        tmp_array.Remove(iValue);
        tmp.SetSelected(true);
        tmp.SetChoose(false);
        SafeManager.Instance.Set("Role_SellItem_Count", tmp_array);
      }
      else if (tmp_array.Count < MAX_SELECTED_COUNT)
      {
        tmp_array.Add(iValue);
        tmp.SetSelected(true);
        tmp.SetChoose(true);
        SafeManager.Instance.Set("Role_SellItem_Count", tmp_array);
      }

      //先假設不會是在裝備上
      if (tmp_array.Count >= MAX_SELECTED_COUNT)
      {
        // Once the list is full, every icon is darkened, listed or not.
        foreach (EquipIconSetting iEquipIconSetting in tmpList)
        {
          iEquipIconSetting.SetDarkState(true);
        }
      }
      else
      {
        foreach (EquipIconSetting iEquipIconSetting in tmpList)
        {
          // Below the cap, only the icons whose EnterValue pack id is in the sell list are
          // darkened.
          int cardId = iEquipIconSetting.gameObject.GetComponentInChildren<SoulCardItemBtnLogic>().EnterValue;

          if (tmp_array.Contains(cardId))
            iEquipIconSetting.SetDarkState(true);
          else
            iEquipIconSetting.SetDarkState(false);
        }
      }
    }
    // The temporary list is local and is emptied after use.
    tmpList.Clear();
    tmpList = null;
  }

  /// <summary>
  /// 點選關閉按鈕。
  /// </summary>
  /// <param name="iValue"></param>
  public void OnBackClick(int iValue)
  {
    // Clears the shared lists and page filter, so the next open starts from fresh data.
    SafeManager.Instance.Remove("ChangeEquipPage");
    SafeManager.Instance.Remove("BE_Strengthens_List");
    SafeManager.Instance.Remove("Role_Equip_EquipList");

    // Sends module message 92 with an empty target string before the global UI is shown again.
    TeldatiaModuleManager.Instance.SendMessage(string.Empty, 92, null);

    //只處理到這幾種頁面的開關顯示切換問題
    if (ePageType == eRolePageType.StrengthenEquip ||
      ePageType == eRolePageType.SellEquip ||
      ePageType == eRolePageType.Equip)
    {
      // Undoes the hiding done in DoStart, for the three page types this screen builds.
      TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(), new object[] { true });

      TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(), new object[] { true });
    }
  }

  #region IAdhesives implementation

  public void DoDestroy()
  {
    // Cleanup runs only when the strengthen return marker is present. It then drops the shared
    // list and the marker and sets "Role_Change_shell_Strengthens" to false.
    if (SafeManager.Instance.ContainsKey("Role_Change_shell_Strengthens_back"))
    {
      SafeManager.Instance.Remove("BE_Strengthens_List");
      SafeManager.Instance.Remove("Role_Change_shell_Strengthens_back");
      SafeManager.Instance.Set("Role_Change_shell_Strengthens", false);
    }
  }

  #endregion IAdhesives implementation

  #region Expanding Function

  /// <summary>
  /// [取得子功能專用]
  /// </summary>
  /// <param name="iPageType">頁面類型</param>
  /// <returns>特殊文字</returns>
  private string GetSubFunctionName(eRolePageType iPageType)
  {
    // Page types without a case here fall through to an empty name.
    switch (iPageType)
    {
      case eRolePageType.Review: return DC.GetSubFunctionData(eSubFunction.PartnerDisplay).name;
      case eRolePageType.Skill: return DC.GetSubFunctionData(eSubFunction.PartnerSkill).name;
      case eRolePageType.Equip: return DC.GetSubFunctionData(eSubFunction.PartnerEquip).name;
      case eRolePageType.SellEquip: return DC.GetSubFunctionData(eSubFunction.SellEquip).name;
      case eRolePageType.StrengthenEquip: return DC.GetSubFunctionData(eSubFunction.EquipEnch).name;
      case eRolePageType.BattleArray: return DC.GetSubFunctionData(eSubFunction.BattleArray).name;
    }
    return string.Empty;
  }

  /// <summary>
  /// Ranks 1 to 9 map to the consecutive numbers 155 to 163, which is rank + 154. Any other rank
  /// returns -1.
  /// </summary>
  public int GetRankText(int iRank)
  {
    switch (iRank)
    {
      case 1: return 155;
      case 2: return 156;
      case 3: return 157;
      case 4: return 158;
      case 5: return 159;
      case 6: return 160;
      case 7: return 161;
      case 8: return 162;
      case 9: return 163;
    }

    return -1;
  }

  /// <summary>
  /// Returns the eObjName ordinal for each scene object name, and -1 for names it does not know.
  /// </summary>
  protected override int GetEnumFromString(string inStr)
  {
    switch (inStr)
    {
      case "V_Role_ChooseListContentTop": return 0;
      case "V_Role_ChooseListInfo": return 1;
      case "chooseText": return 2;
      case "pageLayer": return 3;
      case "prePageBtn": return 4;
      case "nextPageBtn": return 5;
      case "progressPage": return 6;
      case "backBtn": return 7;
      case "backBtnText": return 8;
      case "leftArrow": return 9;
      case "rightArrow": return 10;
      case "chooseNum": return 11;
      case "numText": return 12;
      case "num": return 13;
      case "listBtn": return 14;
      case "listText": return 15;
      case "listTextShadow": return 16;
      case "titleName": return 17;
      case "titleNameShadow": return 18;
      case "peopleName": return 19;
      case "people": return 20;
      case "L_Role_EquipTitle": return 21;
    }
    return -1;
  }
  #endregion
}
