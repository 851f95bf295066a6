/*
 * Drives the soul card list screen, which serves three modes (equip, sell, and strengthen) chosen
 * by a page type kept in SafeManager. DoStart reads the mode, finds the scene objects and wires
 * the buttons, then sends ButtonUp to the saved quality tab so that OnQualityClick builds the
 * list. UpdateSoulCardList(int) turns the recorded or default sort and the quality filter into
 * eSoulCardDataTypeFlags, asks DC for the matching cards, and pages them 15 per page. Card taps go
 * to a mode-specific handler, which writes the selected pack ID to SafeManager before
 * UpdateDetailData reads it back. Equip and sell results come back through OnDCMessageHandler.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using P31RestKit;

public class Evnenia_Soul_SoulCardList : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Slot positions in m_objectList, filled by FindGameObject through GetEnumFromString; the bare
    /// indices 15, 43, 50–53 used in SetupStaticData are chooseNum, soulNum, bg1, bg2,
    /// SpecialFunctionBackBtn and SpecialFunctionBackBtnText.
    /// </summary>
    public enum eObjName
    {
        None = -1,
        backBtn = 0,
        backBtnText,
        leftArrow,
        rightArrow,
        btn_quality1,
        btn_quality2,
        btn_quality3,
        btn_quality4,
        btn_quality5,
        btn_quality6,
        chooseListContentLayer,
        pageLayer,
        prePageBtn,
        nextPageBtn,
        progressPage,
        chooseNum,
        numText,
        num,
        listBtn,
        listText,
        listTextShadow,
        soulCard,
        card,
        hpText,
        hpValue,
        hpValue2,
        atkText,
        atkValue,
        atkValue2,
        defText,
        defValue,
        defValue2,
        propertyText,
        propertyValue,
        equipBtn,
        equipBtnText,
        equipBtnTextShadow,
        sellBtn,
        sellBtnText,
        sellBtnTextShadow,
        startBtn,
        startBtnText,
        startBtnTextShadow,
        soulNum,
        soulNumName,
        soulNumText,
        titleName,
        titleNameShadow,
        peopleName,
        people,
        bg1,
        bg2,

        SpecialFunctionBackBtn,
        SpecialFunctionBackBtnText,

        /// <summary>
        /// Gives the length of m_objectList, so a new slot must go before it.
        /// </summary>
        MAX,
    }

    /// <summary>
    /// Slots of the four-element child array kept per quality button in m_qualitySelectedList,
    /// filled through GetQualityButtonObjFromString.
    /// </summary>
    private enum Quality_Button_ObjName
    {
        None = -1,
        iconON = 0,
        iconOFF,
        iconText,
        iconTextShadow,

        MAX,
    }

    /// <summary>
    /// 預設升冪
    /// </summary>
    public const byte DEFAULT_ORDER_UP = 0x00;

    /// <summary>
    /// Cards per page, so the page count is the list length divided by 15, rounded up.
    /// </summary>
    private const int PAGE_ITEM_AMOUNT = 15;
    /// <summary>
    /// Upper limit on cards chosen for one sale; the counter turns red and every icon is darkened
    /// once it is reached.
    /// </summary>
    private const int MAX_SELECTED_COUNT = 15;
    /// <summary>
    /// Must equal the six entries of qualityBtnString and the six btn_quality slots.
    /// </summary>
    private const int QUALITY_BUTTON_COUNT = 6;

    private const string Soul_Card_List_Layer = "V_Soul_ChooseListContent2";
    private const string Soul_Card_Strengthen_TagName = "TInfo1";
    private const string Soul_Card_Strengthen_SceneName = "Soul";
    private const string Soul_Card_Strengthen_View = "V_Soul_StartWake_TInfo1";

    /// <summary>
    /// SafeManager keys shared with other screens; this class both reads and writes several of
    /// them, so renaming one breaks the other side.
    /// </summary>
    private const string Soul_Quality_Selected_Key = "Soul_Quality_Selected";
    private const string Soul_Page_Type_Key = "Soul_Page_Type";
    private const string Soul_List_Update_Key = "Soul_SoulCardList_Update";
    private const string Soul_Select_Card_PackID_Key = "Soul_SelectCard_PackID";
    private const string Soul_Sell_Card_Key = "Soul_SellCard_Count";
    private const string Role_List_PackID_Key = "Role_List_PackID";
    private const string Soul_Change_Index_Key = "Soul_Change_Index";
    private const string Soul_Card_Changed_Key = "Soul_Card_Changed_Ok";
    private const string Soul_Card_Change_Skill_Key = "Soul_Card_Change_Skill";
    /// <summary>
    /// Appended to the page type name to form the PlayerPrefs key for the saved sort, so each mode
    /// keeps its own sort.
    /// </summary>
    private const string Sort_Order_Suffix = "_Order";
    private const string Soul_3D_Layer = "L_Soul_3D";
    private const string Back_Btn_TagName = "TView";
    private const string Equip_Card_Set_View = "V_Soul_Equip_CardSet_TView";
    private const string Soul_Menu_View = "V_Soul_Menu_TView";
    private const string Soul_Card_Icon_Group = "global_goods_prefab";
    private const string Soul_Card_Icon_Name = "icon";
    /// <summary>
    /// Item looked up only to name the currency in the sell confirmation dialog.
    /// </summary>
    private const int Sell_Currency_Item_ID = 500024;
    /// <summary>
    /// Passed to ChangeEquip as the location byte.
    /// </summary>
    private const byte Soul_Card_Equip_Location = 1;

    /// <summary>
    /// Zero-based current page; UpdateArrow refreshes it, and the page buttons step it by one.
    /// </summary>
    private int nowPageIndex = 0;
    private int nowPageCount = 0;

    private TeldatiaLayerSlideAndExtern item_list;
    /// <summary>
    /// The array currently shown; SetAssIdToItem indexes it as page * 15 + slot, so it must match
    /// the layout built by UpdateSoulCardList(SoulCard[]).
    /// </summary>
    private SoulCard[] soul_card_list;
    private Evnenia_Soul_3DBackground InstanceOf3DController;
    private eSoulPageType eSoulViewTypeNow;
    private Enum_SoulCard_Order order;
    private string[] qualityBtnString;

    /// <summary>
    /// Low and high nibbles of the saved sort byte, split by setSortType.
    /// </summary>
    private byte IndexOfSortUpOrDown;
    private byte IndexOfSortType;

    /// <summary>
    /// Set only when a saved sort exists; otherwise UpdateSoulCardList uses
    /// Soul_Card_Default_Order.
    /// </summary>
    private bool isRecordSortIndex;
    /// <summary>
    /// Indexed by (int)eSoulViewTypeNow, giving one default sort per page type value.
    /// </summary>
    private Enum_SoulCard_Order[] Soul_Card_Default_Order = { Enum_SoulCard_Order.None, Enum_SoulCard_Order.ID, Enum_SoulCard_Order.ID, Enum_SoulCard_Order.ID, Enum_SoulCard_Order.None };

    protected GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];
    
    /// <summary>
    /// Per quality button, its four child objects in Quality_Button_ObjName order.
    /// </summary>
    private GameObject[][] m_qualitySelectedList = new GameObject[QUALITY_BUTTON_COUNT][];
    /// <summary>
    /// Cache of the icon settings made by SetAssIdToItem, returned by GetItemSettings while it is
    /// non-empty.
    /// </summary>
    private ArrayList mSoulCardItemArrayList = new ArrayList();
    /// <summary>
    /// Two quality button indices, the new one and the previous one, so OnQualityClick repaints
    /// only those two tabs.
    /// </summary>
    private int[] indices = new int[2];

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData) //開始點
    {
        // The order below matters: SetAttribute must run before setSortType, initialSetup and
        // SetupStaticData, since all three branch on eSoulViewTypeNow and some throw when it is
        // None.
        setPlayInfoAndGlobalButtonOpenOrClose(Switch.Close);
        this.SetUpData(iDataCenter, iAttentionData, iTargetObject);
        FindGameObject(ref m_objectList, iTargetObject);
        // Subscribes for the equip and sell replies; DoDestroy removes it, which works with a new
        // delegate because delegates compare by target and method.
        DC.OnMessageHandle += new DataModuleMsgHandle(OnDCMessageHandler);        
        
        SetAttribute();
        setSortType();// 重新檢測有無記錄排序方式
        initialSetup();
        SetStaticTextAndBtnInitialState();
        setInstanceToReference();
        SetupStaticData();
        // Starts the sale counter at 0/15.
        SetupSellCount(0); //重置出售卡片數     

        //選擇卡片種類作為初始化
        int nowSelectQualityBtn = (int)SafeManager.Instance.Get(Soul_Quality_Selected_Key, eCardQuality.All);
        // The saved quality value is also the button offset; the ButtonUp message reaches the
        // EventHandlerBtnLogic that initialSetup wired to OnQualityClick, which builds the first
        // list.
        m_objectList[(int)eObjName.btn_quality1 + nowSelectQualityBtn].SendMessage(EffectStatus.ButtonUp.ToString());

        // 載入時檢查是否有激活教學，並且檢查是否要移除教學
        if (DC.IsFunctionNew(eSubFunction.CardActiveTutorial))
        {
            if ((int)SafeManager.Instance.Get(Soul_Page_Type_Key, eSoulPageType.None) == (int)eSoulPageType.StrengthenSoulCard)
            {
                ExceCommand(typeof(GameFunctionTutorialFinishedCommand).ToString(), new object[] { (int)Soul_Data_Setting.BLOCK_TUTORIAL.CardActiveTutorial });
                DC.RemoveFunctionNew(eSubFunction.CardActiveTutorial);
            }
        }
    }

    /// <summary>
    /// Runs when the view regains focus. It always refreshes the arrows, and it rebuilds the list
    /// only when another screen has left the update key behind.
    /// </summary>
    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        UpdateArrow();
        if (SafeManager.Instance.ContainsKey(Soul_List_Update_Key))
        {
            // The key is removed before the rebuild, so one request triggers one refresh.
            SafeManager.Instance.Remove(Soul_List_Update_Key);
            // Re-reads the saved sort, because another screen may have changed it.
            setSortType();
            UpdateSoulCardList();
        }
    }

    public void DoDestroy()
    {
        // Leaving the screen also closes the activation tutorial if it is still flagged as new,
        // whatever the mode.
        if (DC.IsFunctionNew(eSubFunction.CardActiveTutorial))
        {
            ExceCommand(typeof(GameFunctionTutorialFinishedCommand).ToString(), new object[] { (int)Soul_Data_Setting.BLOCK_TUTORIAL.CardActiveTutorial });
            DC.RemoveFunctionNew(eSubFunction.CardActiveTutorial);
            TeldatiaDebug.Log("關閉激活教學");
        }
        DC.OnMessageHandle -= new DataModuleMsgHandle(OnDCMessageHandler);
    }

    private void initialSetup()
    {
        item_list = m_objectList[(int)eObjName.chooseListContentLayer].GetComponent<TeldatiaLayerSlideAndExtern>();
        //設定質種按鈕        
        QualityTypeData[] qualityTypeData = DC.LoadSourceData<QualityTypeData>();
        // Six tab labels: index 0 is the "all" text, and indices 1–5 are quality names D to S read
        // from QualityTypeData by Soul_Card_Quality.
        qualityBtnString = new string[]
        {
            DC.GetGameText(eGameText.ALL),
            qualityTypeData[(int)Soul_Card_Quality.D].type,
            qualityTypeData[(int)Soul_Card_Quality.C].type,
            qualityTypeData[(int)Soul_Card_Quality.B].type,
            qualityTypeData[(int)Soul_Card_Quality.A].type,
            qualityTypeData[(int)Soul_Card_Quality.S].type
        };

        // The back button's target view depends on the mode; sell mode gets a null view name.
        ButtonChangeView changeBtn = m_objectList[(int)eObjName.backBtn].GetComponent<ButtonChangeView>();
        changeBtn.tagName = Back_Btn_TagName;
        changeBtn.changingXml = Soul_Card_Strengthen_SceneName;
        changeBtn.changingView = returnChangeViewName();

        for (int i = 0; i < QUALITY_BUTTON_COUNT; i++)
        {
            // Four children, matching Quality_Button_ObjName.MAX.
            GameObject[] nowQualitySelectedObj = new GameObject[4];
            FindGameObject(ref nowQualitySelectedObj, m_objectList[(int)eObjName.btn_quality1 + i], GetQualityButtonObjFromString);
            //旗下IconText轉換語言
            ChangeText(qualityBtnString[i], ref nowQualitySelectedObj[(int)Quality_Button_ObjName.iconText], false);
            ChangeText(qualityBtnString[i], ref nowQualitySelectedObj[(int)Quality_Button_ObjName.iconTextShadow], false);
            m_qualitySelectedList[i] = nowQualitySelectedObj;
            //新增點擊事件
            EventHandlerBtnLogic tempBtnLogic = AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.btn_quality1 + i]);
            // The value handed to OnQualityClick, which uses it both as an eCardQuality and as an
            // index into m_qualitySelectedList and qualityBtnString.
            tempBtnLogic.EnterValue = (int)eCardQuality.NULL + i;
            tempBtnLogic.OnClickHandler = OnQualityClick;
        }
    }

    private void setSortType()
    {
        // 0xff marks "no saved sort". A saved byte keeps the sort type in the high nibble and the
        // direction in the low nibble; for example, 0x31 gives type 3 and direction 1, which is
        // descending because it is not DEFAULT_ORDER_UP.
        byte nowOrder = (byte)DC.PlayerPrefsGetInt(eSoulViewTypeNow.ToString() + Sort_Order_Suffix, 0xff);
        // With no record, the fields keep their previous values, isRecordSortIndex included.
        if (nowOrder != 0xff)
        {
            IndexOfSortType = (byte)((nowOrder & 0xf0) >> 4);
            IndexOfSortUpOrDown = (byte)(nowOrder & 0x0f);
            isRecordSortIndex = true;
        }
    }

    private void SetStaticTextAndBtnInitialState()
    {
        ChangeText(DC.GetGameText(eGameText.SELECT_COUNT), ref m_objectList[(int)eObjName.numText]);
        ChangeText(DC.GetGameText(eGameText.SORT_TYPE), ref m_objectList[(int)eObjName.listText]);
        ChangeText(DC.GetGameText(eGameText.SORT_TYPE), ref m_objectList[(int)eObjName.listTextShadow]);
        ChangeText(DC.GetGameText(eGameText.SELL), ref m_objectList[(int)eObjName.sellBtnText]);
        ChangeText(DC.GetGameText(eGameText.SELL), ref m_objectList[(int)eObjName.sellBtnTextShadow]);
        ChangeText(DC.GetGameText(eGameText.EQUIP), ref m_objectList[(int)eObjName.equipBtnText]);
        ChangeText(DC.GetGameText(eGameText.EQUIP), ref m_objectList[(int)eObjName.equipBtnTextShadow]);
        ChangeText(DC.GetGameText(eGameText.GO_TO_ACTIVITY_CARD), ref m_objectList[(int)eObjName.startBtnText]);
        ChangeText(DC.GetGameText(eGameText.GO_TO_ACTIVITY_CARD), ref m_objectList[(int)eObjName.startBtnTextShadow]);
        ChangeText(DC.GetGameText(eGameText.BACK), ref m_objectList[(int)eObjName.backBtnText]);
        ChangeText(DC.GetGameText(eGameText.HP), ref m_objectList[(int)eObjName.hpText]);
        ChangeText(DC.GetGameText(eGameText.ATK), ref m_objectList[(int)eObjName.atkText]);
        ChangeText(DC.GetGameText(eGameText.DEF), ref m_objectList[(int)eObjName.defText]);
        ChangeText(DC.GetGameText(eGameText.SPECIAL), ref m_objectList[(int)eObjName.propertyText]);

        // The action buttons stay hidden until a card is chosen in the mode that uses them.
        m_objectList[(int)eObjName.sellBtn].SetActive(false);
        m_objectList[(int)eObjName.equipBtn].SetActive(false);
        m_objectList[(int)eObjName.startBtn].SetActive(false);
        AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.sellBtn]).OnClickHandler = OnSellClick;
        AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.equipBtn]).OnClickHandler = OnEquipClick;
        AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.startBtn]).OnClickHandler = OnStrengthenClick;

        AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.prePageBtn]).OnClickHandler = OnPrePageClick;
        AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.nextPageBtn]).OnClickHandler = OnNextPageClick;
    }

    private void SetAttribute()
    {
        // SafeManager stores the page type as an enum or byte, so it is cast through int.
        eSoulViewTypeNow = (eSoulPageType)(int)SafeManager.Instance.Get(Soul_Page_Type_Key, eSoulPageType.None);
    }

    private void SetupStaticData()
    {
        string pageType = returnTitleName(eSoulPageType.None);
        ChangeText(pageType, ref m_objectList[(int)eObjName.titleName]);
        ChangeText(pageType, ref m_objectList[(int)eObjName.titleNameShadow]);

        // Slot 52 is SpecialFunctionBackBtn, the button that toggles between sell mode and the
        // mode the user came from.
        AddComponent<OnButtonUpDelegateBtnLogic>(m_objectList[52]).OnButtonUpHandle = OnSpecialFunctionBtnClick;

        string specialHandText = string.Empty;
        bool specialFunctionBtnOPenSwitch;

        // Sell mode offers a way back; equip and strengthen offer a way to the sale and hide that
        // button. Any other page type throws.
        switch (eSoulViewTypeNow)
        {
            case eSoulPageType.SellSoulCard:
                specialHandText = DC.GetGameText(eGameText.RETURN_EQUIPMENT);
                specialFunctionBtnOPenSwitch = false;
                break;

            case eSoulPageType.EquipSoulCard:
            case eSoulPageType.StrengthenSoulCard:
                specialHandText = DC.GetGameText(eGameText.GO_TO_THE_SALE);
                specialFunctionBtnOPenSwitch = true;
                m_objectList[52].SetActive(Switch.Close);
                break;

            default:
                throw new ArgumentException("It's not default logic for the enum : " + eSoulViewTypeNow.ToString());
        }

        ChangeText(specialHandText, ref m_objectList[53], true);
        // bg1 appears outside sell mode; bg2, the chooseNum counter and the soulNum bag counter
        // appear only in sell mode.
        m_objectList[50].SetActive(specialFunctionBtnOPenSwitch);
        m_objectList[51].SetActive(!specialFunctionBtnOPenSwitch);
        m_objectList[15].SetActive(!specialFunctionBtnOPenSwitch);
        m_objectList[43].SetActive(!specialFunctionBtnOPenSwitch);
    }

    private string returnTitleName(eSoulPageType iPageType = eSoulPageType.None)
    {
        // None means "use the current mode", which lets callers pass no argument.
        if (iPageType == eSoulPageType.None)
        {
            iPageType = eSoulViewTypeNow;
        }

        string titleName;
        switch (iPageType)
        {
            case eSoulPageType.SellSoulCard:
                titleName = DC.GetSubFunctionData(eSubFunction.CardSell).name;
                break;

            case eSoulPageType.EquipSoulCard:
                titleName = DC.GetSubFunctionData(eSubFunction.CardEquip).name;
                break;

            case eSoulPageType.StrengthenSoulCard:
                titleName = DC.GetSubFunctionData(eSubFunction.CardActive).name;
                break;

            default:
                throw new ArgumentException("It's not default logic for the enum : " + eSoulViewTypeNow.ToString());
        }

        return titleName;
    }

    private string returnChangeViewName()
    {
        string viewName;
        switch (eSoulViewTypeNow)
        {
            case eSoulPageType.SellSoulCard:
                viewName = null;
                break;

            case eSoulPageType.EquipSoulCard:
                viewName = Equip_Card_Set_View;
                break;

            case eSoulPageType.StrengthenSoulCard:
                viewName = Soul_Menu_View;
                break;

            default:
                throw new ArgumentException("It's not default logic for the enum : " + eSoulViewTypeNow.ToString());
        }

        return viewName;
    }

    /// <summary>
    /// Switches in place between sell mode and the previous mode. The previous mode is kept as a
    /// byte on the 3D background controller, so setInstanceToReference must have run first.
    /// </summary>
    private void OnSpecialFunctionBtnClick()
    {
        switch (eSoulViewTypeNow)
        {
            case eSoulPageType.SellSoulCard:
                SafeManager.Instance.Set(
                    Soul_Page_Type_Key,
                    InstanceOf3DController.lastOfeSoulPageType);
                break;

            case eSoulPageType.EquipSoulCard:
            case eSoulPageType.StrengthenSoulCard:
                // Records the mode being left before sell mode is entered, so the return click in
                // sell mode can restore it.
                InstanceOf3DController.lastOfeSoulPageType = (byte)eSoulViewTypeNow;
                SafeManager.Instance.Set(
                    Soul_Page_Type_Key,
                    eSoulPageType.SellSoulCard);
                break;

            default:
                throw new ArgumentException("It's not default logic for the enum : " + eSoulViewTypeNow.ToString());
        }

        // Repeats DoStart's mode-dependent setup for the new mode and then rebuilds the list by
        // replaying the saved quality tab.
        SetAttribute();
        setSortType();// 重新檢測有record資料的話，依舊使用上次的排序方法          
        SetupStaticData();
        SetupSellCount(0); //重置出售卡片數     

        //選擇卡片種類作為初始化
        int nowSelectQualityBtn = (int)SafeManager.Instance.Get(Soul_Quality_Selected_Key, eCardQuality.All);
        m_objectList[(int)eObjName.btn_quality1 + nowSelectQualityBtn].SendMessage(EffectStatus.ButtonUp.ToString());
    }

    private void setInstanceToReference()
    {
        //設定Reference物件
        InstanceOf3DController = gameObject.transform.parent.transform.Find(Soul_3D_Layer).GetComponent<TeldatiaAdhesives>()._IDataCenterAdhesives as Evnenia_Soul_3DBackground;
    }

    private void SetupSellCount(int nowSelectCount)
    {
        // Shows "n/15" through the DIVIDE text, coloured red only at exactly 15.
        if (nowSelectCount == MAX_SELECTED_COUNT)
        {
            ChangeText(DC.GetGameText(eGameText.COLOR_RED, DC.GetGameText(eGameText.DIVIDE, nowSelectCount, MAX_SELECTED_COUNT)), ref m_objectList[(int)eObjName.num]);
        }
        else
        {
            ChangeText(DC.GetGameText(eGameText.DIVIDE, nowSelectCount, MAX_SELECTED_COUNT), ref m_objectList[(int)eObjName.num]);
        }
    }

    // 更新左右鍵資訊
    protected void UpdateArrow(int newPageIndex = -1)
    {
        // Does nothing before initialSetup has assigned item_list.
        if (item_list != null)
        {
            // A value of -1 means "ask the slide layer for its current page"; UpdateSoulCardList
            // passes 0 after a rebuild.
            nowPageIndex = newPageIndex == -1 ? (int)item_list.SendReviceObjectSlidePage() : newPageIndex;
            nowPageCount = item_list.extrenPage;
            // The pager appears only with two or more pages. For example, with 3 pages and index 2
            // the text reads "3/3", the previous arrow shows and the next arrow hides, because 2 <
            // 2 is false.
            if (nowPageCount > 1)
            {
                m_objectList[(int)eObjName.pageLayer].SetActive(true);
                ChangeText(DC.GetGameText(eGameText.DIVIDE, (nowPageIndex + 1).ToString(), nowPageCount.ToString()), ref m_objectList[(int)eObjName.progressPage]);

                bool isOpenStart = nowPageIndex > 0;
                m_objectList[(int)eObjName.prePageBtn].SetActive(isOpenStart);
                m_objectList[(int)eObjName.leftArrow].SetActive(isOpenStart);

                bool isOpenEnd = nowPageIndex < nowPageCount - 1;
                m_objectList[(int)eObjName.nextPageBtn].SetActive(isOpenEnd);
                m_objectList[(int)eObjName.rightArrow].SetActive(isOpenEnd);
            }
            else
            {
                m_objectList[(int)eObjName.pageLayer].SetActive(false);
                m_objectList[(int)eObjName.leftArrow].SetActive(false);
                m_objectList[(int)eObjName.rightArrow].SetActive(false);
            }
        }
    }

    public void OnQualityClick(int nowIndex)
    {
        // Saves the tab so DoStart, the special button and the sell reply all rebuild with the
        // same filter.
        SafeManager.Instance.Set(Soul_Quality_Selected_Key, (eCardQuality)nowIndex);
        // The loop sees the new index and the last index. The last tab gets white text and its off
        // icon, and the new one gets yellow and its on icon. When the same tab is clicked twice,
        // both entries are equal and it stays on.
        indices[(int)Index.OfNowIndex] = nowIndex;
        bool isOpen;
        eGameText eGameTextSwitch;
        foreach (int iQualityButtonValue in indices)
        {
            isOpen = Switch.Close;
            eGameTextSwitch = eGameText.COLOR_WRITE;

            if (iQualityButtonValue == nowIndex)
            {
                isOpen = Switch.Open;
                eGameTextSwitch = eGameText.COLOR_YELLOW;
            }

            m_qualitySelectedList[iQualityButtonValue][(int)Index.OfOnStatus].SetActive(isOpen);
            m_qualitySelectedList[iQualityButtonValue][(int)Index.OfOffStatus].SetActive(!isOpen);
            ChangeText(DC.GetGameText(eGameTextSwitch, qualityBtnString[iQualityButtonValue]), ref m_qualitySelectedList[iQualityButtonValue][(int)Index.OfIconTextObj]);
        }
        indices[(int)Index.OfLastIndex] = nowIndex;
        // Passes the index directly, so the rebuild does not depend on reading back the value just
        // saved.
        UpdateSoulCardList(nowIndex);
    }

    /// <summary>
    /// 依據3個初始化條件 (Enum_SoulCard_EnterType)、(Enum_SoulCard_Order)、 (Enum_SoulCard_Type)更新列表
    /// </summary>
    protected void UpdateSoulCardList(int iValue = -1)
    {
        //如果有記錄，就讀取記錄之；如果沒有，就使用預設
        order = isRecordSortIndex ? (Enum_SoulCard_Order)IndexOfSortType : Soul_Card_Default_Order[(int)eSoulViewTypeNow];

        eSoulCardDataTypeFlags dataType;

        //order,(Enum_SoulCard_Order)IndexOfSortType ==> 作為 UpdateSoulCardList(...)中取出排序方式
        switch (order)
        {
            case Enum_SoulCard_Order.InHand:
                dataType = eSoulCardDataTypeFlags.CreateTime;
                break;

            case Enum_SoulCard_Order.ID:
                dataType = eSoulCardDataTypeFlags.SoulCardID;
                break;

            case Enum_SoulCard_Order.Hp:
                dataType = eSoulCardDataTypeFlags.HP;
                break;

            case Enum_SoulCard_Order.Atk:
                dataType = eSoulCardDataTypeFlags.ATK;
                break;

            case Enum_SoulCard_Order.Def:
                dataType = eSoulCardDataTypeFlags.DEF;
                break;

            case Enum_SoulCard_Order.MaxHp:
                dataType = eSoulCardDataTypeFlags.MaxHP;
                break;

            case Enum_SoulCard_Order.MaxAtk:
                dataType = eSoulCardDataTypeFlags.MaxATK;
                break;

            case Enum_SoulCard_Order.MaxDef:
                dataType = eSoulCardDataTypeFlags.MaxDEF;
                break;

            // Any order without a case falls back to sorting by card ID.
            default:
                dataType = eSoulCardDataTypeFlags.SoulCardID;
                break;
        }

        //升冪或降冪紀錄
        if (!isRecordSortIndex || IndexOfSortUpOrDown == DEFAULT_ORDER_UP)
        {
            dataType |= eSoulCardDataTypeFlags.Ascending;
        }

        eCardQuality eqType = eCardQuality.All;
        // -1 reads the saved tab; otherwise the caller's value is used. "All", or any value
        // without a case, adds no quality flag, so no quality filter is applied.
        if (iValue == -1)     //依記錄取出資料
        {
            eqType = (eCardQuality)(Int32)SafeManager.Instance.Get(Soul_Quality_Selected_Key);
        }
        else    //試用於排序方式改變時
        {
            eqType = (eCardQuality)iValue;
        }

        switch (eqType)
        {
            case eCardQuality.D:
                dataType |= eSoulCardDataTypeFlags.D;
                break;

            case eCardQuality.C:
                dataType |= eSoulCardDataTypeFlags.C;
                break;

            case eCardQuality.B:
                dataType |= eSoulCardDataTypeFlags.B;
                break;

            case eCardQuality.A:
                dataType |= eSoulCardDataTypeFlags.A;
                break;

            case eCardQuality.S:
                dataType |= eSoulCardDataTypeFlags.S;
                break;
        }

        // Each mode fetches and pages its own cards through UpdateSoulCardList(SoulCard[]); other
        // page types rebuild nothing.
        switch (eSoulViewTypeNow)
        {
            //0.一般裝備流程==============================
            case eSoulPageType.EquipSoulCard:
                UpdateEquipList(dataType);
                break;

            //1.賣出魂魄流程==============================
            case eSoulPageType.SellSoulCard:
                UpdateSellList(dataType);
                break;

            //2.強化魂魄流程==============================
            case eSoulPageType.StrengthenSoulCard:
                UpdateStrengthList(dataType);
                break;
        }

        UpdateArrow(0);
        // Set after the per-mode rebuild, which removes this key, so UpdateDetailData below reads
        // -1 and clears the detail panel.
        SafeManager.Instance.Set(Soul_Select_Card_PackID_Key, -1);
        //功能按鈕 關閉
        m_objectList[(int)eObjName.sellBtn].SetActive(false);
        m_objectList[(int)eObjName.equipBtn].SetActive(false);
        m_objectList[(int)eObjName.startBtn].SetActive(false);

        UpdateDetailData();

        //更新靈魂卡數量
        if (m_objectList[(int)eObjName.soulNum].activeInHierarchy)
        {
            ChangeText(DC.GetGameText(eGameText.ITEM_AMOUNT, DC.GetGameText(eGameText.SOUL_CARD), string.Empty), ref m_objectList[(int)eObjName.soulNumName]);
            ChangeText(DC.GetGameText(eGameText.DIVIDE, DC.bagService.GetSoulCardCount(), DC.bagService.GetSoulCardMaxSpace()), ref m_objectList[(int)eObjName.soulNumText]);
        }

        //更新排序方式資訊
        ChangeText(DC.GetGameText(Evnenia_Data_Setting.Soul_List_Name[(int)order]), ref m_objectList[(int)eObjName.listText]);
        ChangeText(DC.GetGameText(Evnenia_Data_Setting.Soul_List_Name[(int)order]), ref m_objectList[(int)eObjName.listTextShadow]);
    }

    protected void UpdateEquipList(eSoulCardDataTypeFlags iQualityType)
    {
        // The partner and slot come from the team screen; the card already in that slot is removed
        // from the candidates.
        int partnerPackID = (int)SafeManager.Instance.Get(Role_List_PackID_Key);
        Partner rolePartner = DC.GetPartner(partnerPackID);
        int nowChangeIndex = (int)SafeManager.Instance.Get(Soul_Change_Index_Key);
        soul_card_list = DC.GetSoulCards(iQualityType);

        ArrayList tempSoulCardList = new ArrayList(soul_card_list);
        if (rolePartner.soulCard[nowChangeIndex] != null)//當前卡組非空
        {
            tempSoulCardList.Remove(rolePartner.soulCard[nowChangeIndex]);
        }

        soul_card_list = tempSoulCardList.ToArray(typeof(SoulCard)) as SoulCard[];
        UpdateSoulCardList(soul_card_list);
    }

    protected void UpdateSellList(eSoulCardDataTypeFlags iQualityType)
    {
        // Fetches the sellable cards; the data type flags decide the sort, the direction and the
        // quality filter.
        soul_card_list = DC.GetSoulCards(iQualityType);      //根據時間更新魂魄列表

        UpdateSoulCardList(soul_card_list);

        //設定出售列表
        ArrayList sellCard = (ArrayList)SafeManager.Instance.Get(Soul_Sell_Card_Key, new ArrayList());

        // When the key already holds a list, clearing it in place empties the stored sale
        // selection after every rebuild.
        sellCard.Clear();

        SafeManager.Instance.Get(Soul_Sell_Card_Key, sellCard);

        SetupSellCount(0);
    }

    protected void UpdateStrengthList(eSoulCardDataTypeFlags iQualityType)
    {
        // Strengthen mode shows every matching card, with no exclusions.
        soul_card_list = DC.GetSoulCards(iQualityType);// 取得雜魚切換完卡牌

        //設定魂魄列表
        UpdateSoulCardList(soul_card_list);
    }

    protected void UpdateSoulCardList(SoulCard[] iList)
    {
        // Empties the outer pager first, so an empty result leaves no pages behind.
        item_list.MovingToStart(true);
        item_list.exampleExternObjectCount = 0;
        item_list.SetExternObjectPosition();

        if (iList != null && iList.Length > 0)
        {
            // Rounds up. For example, 32 cards give 32 / 15 = 2 with 2 left over, so 3 pages, and
            // the last page holds 32 − 30 = 2 cards.
            int pageNum = iList.Length / PAGE_ITEM_AMOUNT;
            if (iList.Length - PAGE_ITEM_AMOUNT * pageNum > 0)
            {
                pageNum++;
            }
            nowPageCount = pageNum;
            item_list.MovingToStart(true);
            item_list.exampleExternObjectCount = pageNum;
            item_list.SetExternObjectPosition();

            string[] icons = new string[iList.Length];
            GameObject[] iconList = new GameObject[iList.Length];
            for (int pageIndex = 0; pageIndex < pageNum; pageIndex++)
            {
                int cardsInPageNum = (pageIndex == pageNum - 1) ? iList.Length - PAGE_ITEM_AMOUNT * pageIndex : PAGE_ITEM_AMOUNT;

                // Each page holds an inner slide layer sized to the number of cards on it; a page
                // without that child gets no buttons and no icon entries.
                Transform cardContent = item_list.externObjects[pageIndex].transform.FindChild(Soul_Card_List_Layer);
                TeldatiaLayerSlideAndExtern cardList = null;
                if (cardContent != null)
                {
                    cardList = cardContent.gameObject.GetComponent<TeldatiaLayerSlideAndExtern>();
                    cardList.exampleExternObjectCount = cardsInPageNum;
                    cardList.SetExternObjectPosition();

                    int cardListIndex = pageIndex * PAGE_ITEM_AMOUNT;
                    for (int cardIndex = 0; cardIndex < cardsInPageNum; cardIndex++)
                    {
                        SoulCardItemBtnLogic logic = AddComponent<SoulCardItemBtnLogic>(cardList.externObjects[cardIndex]);
                        logic.OnClickHandler = OnSoulCardIconClick;
                        // Each slot carries the card's pack ID, which later identifies the card
                        // for every click handler.
                        logic.EnterValue = iList[cardIndex + cardListIndex].pack_id;
                        
                        AddComponent<Evnenia_Global_Tutorial_Btn>(cardList.externObjects[cardIndex]);
                        
                        icons[cardIndex + cardListIndex] = Soul_Card_Icon_Group;
                        iconList[cardIndex + cardListIndex] = cardList.externObjects[cardIndex].transform.FindChild(Soul_Card_Icon_Name).gameObject;
                    }
                }
            }
            // Loads all icons asynchronously; SetAssIdToItem then fills in each slot's data once
            // loading completes.
            TeldatiaThread.Start(ChangeIconList(
                icons,
                iconList,
                false,
                SetAssIdToItem));
        }

        // Drops any old selection so it cannot point to a card that has left the list.
        SafeManager.Instance.Remove(Soul_Select_Card_PackID_Key);
    }

    // 更新卡片Icon（如有選中，則是寫入SafeManager中資訊
    // 更新下方數據
    private void UpdateDetailData()
    {
        // 先取出來寫入Icon與更改下方卡片資訊
        int nowSelectCardPackID = (int)SafeManager.Instance.Get(Soul_Select_Card_PackID_Key, -1);
        // -1 means no selection, and the else branch clears the panel.
        if (nowSelectCardPackID != -1)
        {
            SoulCard selectCardInfo = (SoulCard)DC.GetSoulCard(nowSelectCardPackID);

            // Equip mode shows each stat against the card in the target slot. For example, HP 120
            // against an equipped 100 gives a difference of +20, which uses the "good" format.
            if (eSoulViewTypeNow == eSoulPageType.EquipSoulCard)
            {
                int partnerPackID = (int)SafeManager.Instance.Get(Role_List_PackID_Key);
                Partner rolePartner = DC.GetPartner(partnerPackID);
                int nowChangeIndex = (int)SafeManager.Instance.Get(Soul_Change_Index_Key);
                SoulCard originalSoulCard = rolePartner.soulCard[nowChangeIndex];
                //有卡
                if (originalSoulCard != null)
                {
                    SetHpAtkDefText(
                        CompareGoodOrBad(selectCardInfo.HP, selectCardInfo.HP - originalSoulCard.HP),
                        CompareGoodOrBad(selectCardInfo.ATK, selectCardInfo.ATK - originalSoulCard.ATK),
                        CompareGoodOrBad(selectCardInfo.DEF, selectCardInfo.DEF - originalSoulCard.DEF));
                }
                //無卡
                else
                {
                    // With the slot empty, the difference is the value itself, so any positive
                    // stat shows as a gain.
                    SetHpAtkDefText(
                        CompareGoodOrBad(selectCardInfo.HP, selectCardInfo.HP),
                        CompareGoodOrBad(selectCardInfo.ATK, selectCardInfo.ATK),
                        CompareGoodOrBad(selectCardInfo.DEF, selectCardInfo.DEF));
                }
            }
            else
            {
                // The other modes colour each stat by where it falls between 0 and the card's
                // maximum, through GetValueColor.
                SetHpAtkDefText(
                    GetValueColor(selectCardInfo.HP, selectCardInfo.detail.maxHP),
                    GetValueColor(selectCardInfo.ATK, selectCardInfo.detail.maxATK),
                    GetValueColor(selectCardInfo.DEF, selectCardInfo.detail.maxDEF));
            }

            //特性
            if (selectCardInfo.detail.propertyType1 != null)
                ChangeText(selectCardInfo.detail.propertyType1.Name + DC.GetGameText(eGameText.PLUS, selectCardInfo.detail.propertyValue1 * 1.0f), ref m_objectList[(int)eObjName.propertyValue]);
            else
                ChangeText(string.Empty, ref m_objectList[(int)eObjName.propertyValue]);

            //更改卡片Icon

            GameObject[] iconList = new GameObject[] { m_objectList[(int)eObjName.card] };
            TeldatiaThread.Start(ChangeIconList(
                new string[] { selectCardInfo.detail.assetPic },
                iconList,
                true,
                () =>
                {
                    // After loading, the callback stores back whatever object is in iconList[0],
                    // so later code reaches the current card object.
                    m_objectList[(int)eObjName.card] = iconList[0];
                }));

            Func<int, int, int, string> compareValueR18 =
                (int iValue, int iMax, int iMin) =>
                {
                    // A stat at or above its maximum shows the bracketed MAX text; below that it
                    // shows the card's min–max range.
                    if (iValue >= iMax)
                    {
                        return DC.GetGameText(eGameText.BRACKETS, DC.GetGameText(eGameText.MAX));
                    }
                    return DC.GetGameText(eGameText.CARD_VALUE_RANGE, iMin, iMax);
                };

            ChangeText(compareValueR18(selectCardInfo.HP, selectCardInfo.detail.maxHP, selectCardInfo.detail.minHP), ref m_objectList[(int)eObjName.hpValue2]);
            ChangeText(compareValueR18(selectCardInfo.ATK, selectCardInfo.detail.maxATK, selectCardInfo.detail.minATK), ref m_objectList[(int)eObjName.atkValue2]);
            ChangeText(compareValueR18(selectCardInfo.DEF, selectCardInfo.detail.maxDEF, selectCardInfo.detail.minDEF), ref m_objectList[(int)eObjName.defValue2]);

            m_objectList[(int)eObjName.soulCard].SetActive(true);
            // Tapping the large card opens a review of the selected card.
            OpenReviewBtnLogic soulCardBtn = AddComponent<OpenReviewBtnLogic>(m_objectList[(int)eObjName.soulCard]);
            soulCardBtn.Target = OpenReviewBtnLogic.eTarget.GoToSoulCardReview;
            soulCardBtn.SetObjects(selectCardInfo);

            // 魂魄被使用
            if (selectCardInfo.user != null)
            {
                m_objectList[(int)eObjName.peopleName].SetActive(true);
                ChangeText(DC.GetGameText(eGameText.EQUIP_USING, selectCardInfo.user.detail.name), ref m_objectList[(int)eObjName.people]);
            }
            else
            {
                m_objectList[(int)eObjName.peopleName].SetActive(false);
            }
        }
        else
        {
            SetHpAtkDefText(string.Empty, string.Empty, string.Empty);
            ChangeText(string.Empty, ref m_objectList[(int)eObjName.propertyValue]);
            ChangeText(string.Empty, ref m_objectList[(int)eObjName.hpValue2]);
            ChangeText(string.Empty, ref m_objectList[(int)eObjName.atkValue2]);
            ChangeText(string.Empty, ref m_objectList[(int)eObjName.defValue2]);

            m_objectList[(int)eObjName.card].SetActive(false);
            m_objectList[(int)eObjName.soulCard].SetActive(false);
            m_objectList[(int)eObjName.peopleName].SetActive(false);
        }
    }

    private void SetHpAtkDefText(string iHp, string iAtk, string iDef)
    {
        ChangeText(iHp, ref m_objectList[(int)eObjName.hpValue]);
        ChangeText(iAtk, ref m_objectList[(int)eObjName.atkValue]);
        ChangeText(iDef, ref m_objectList[(int)eObjName.defValue]);
    }

    /// <summary>
    /// 將背包裡卡片依據 SoulCard[] soul_card_list（由時間排序） and Enum_SoulCard_Order（依照所傳入的Item排序方式）重新排序
    /// 其中排序方式不會影響現有排序陣列(目前有ID、HP、ATK、DEF四種)，所以最後重新建構
    /// </summary>
    private void SetAssIdToItem()
    {
        // Rebuilds the settings cache from scratch, so GetItemSettings and the click handlers see
        // only the current slots.
        mSoulCardItemArrayList.Clear();

        for (int pageIndex = 0; pageIndex < item_list.exampleExternObjectCount; pageIndex++)
        {
            TeldatiaLayerSlideAndExtern cardList = item_list.externObjects[pageIndex].GetComponentInChildren<TeldatiaLayerSlideAndExtern>();
            for (int cardListIndex = 0; cardListIndex < cardList.externObjects.Length; cardListIndex++)
            {
                //page's number index
                SoulCard temp = soul_card_list[cardListIndex + pageIndex * PAGE_ITEM_AMOUNT];
                EquipIconSetting setting = AddComponent<EquipIconSetting>(cardList.externObjects[cardListIndex]);
                mSoulCardItemArrayList.Add(setting);
                TeldatiaThread.Start(SetAssIdToItem(cardList.externObjects[cardListIndex], temp, order, setting));
            }
        }
    }

    // 卡片Icon進行排列顯示
    private IEnumerator SetAssIdToItem(GameObject iObj, SoulCard iSoulCard, Enum_SoulCard_Order iOrder, EquipIconSetting iSetting)
    {
        // Waits one frame so the new EquipIconSetting starts before IsCreateOK is polled; a
        // destroyed setting skips the fill.
        yield return null;
        if (iSetting != null)
        {
            while (!iSetting.IsCreateOK)
            {
                yield return null;
            }
            iSetting.SetEquipData(
                iSoulCard.detail.assetLittleIcon,
                iSoulCard.detail.quality.assetQualitySoulBack,
                DC.GetGameText(eGameText.ALREADY_EQUIP),
                string.Empty);
            iSetting.SetSelected(false);
            iSetting.SetName(iSoulCard.detail.name);
            // The amount line shows the stat being sorted by; ID and in-hand orders show nothing.
            iSetting.SetAmount(GetOrderString(iSoulCard, iOrder));
            // Marks cards that have a user as in use.
            iSetting.SetIsDrive(!(iSoulCard.user == null));
        }
    }

    /// <summary>
    /// Routes a slot tap by mode; iValue is the pack ID stored on the slot.
    /// </summary>
    public void OnSoulCardIconClick(GameObject clickObj, int iValue)
    {
        switch (eSoulViewTypeNow)
        {
            case eSoulPageType.SellSoulCard:
                OnSellItemClick(clickObj, iValue);
                break;

            case eSoulPageType.EquipSoulCard:
                OnEquipSoulCardItemClick(clickObj, iValue);
                break;

            case eSoulPageType.StrengthenSoulCard:
                OnStrengthItemClick(clickObj, iValue);
                break;

            default:
                throw new ArgumentException("It's not default logic for the enum : " + eSoulViewTypeNow.ToString());
        }
    }

    public void OnSellItemClick(GameObject clickObj, int iValue)
    {
        // Clears the highlight on all slots before the tapped slot is highlighted again.
        EquipIconSetting[] settings = GetItemSettings();
        foreach (EquipIconSetting setting in settings)
        {
            setting.SetSelected(false);
        }
        ArrayList sellCard = (ArrayList)SafeManager.Instance.Get(Soul_Sell_Card_Key, new ArrayList());
        SoulCard nowClickedSoulCard = DC.GetSoulCard(iValue);
        if (clickObj != null)
        {
            EquipIconSetting setting = clickObj.GetComponent<EquipIconSetting>();
            // A tap on a card already chosen takes it out of the sale; otherwise it is added only
            // while fewer than 15 are chosen. At the limit, the tap only selects the card for the
            // detail panel.
            if (sellCard.Contains(nowClickedSoulCard))
            {
                setting.SetChoose(false);
                setting.SetDarkState(false);
                setting.SetSelected(true);
                sellCard.Remove(nowClickedSoulCard);
                SafeManager.Instance.Set(Soul_Sell_Card_Key, sellCard);
                SetupSellCount(sellCard.Count);
            }
            else
            {
                if (sellCard.Count < MAX_SELECTED_COUNT)
                {
                    setting.SetChoose(true);
                    setting.SetDarkState(true);
                    setting.SetSelected(true);
                    sellCard.Add(nowClickedSoulCard);
                    SafeManager.Instance.Set(Soul_Sell_Card_Key, sellCard);
                    SetupSellCount(sellCard.Count);
                }
            }
        }
        // At the limit, every slot is darkened to block more choices; below it, only the chosen
        // cards are darkened.
        if (sellCard.Count >= MAX_SELECTED_COUNT)
        {
            foreach (EquipIconSetting setting in settings)
            {
                setting.SetDarkState(true);
            }
        }
        else
        {
            foreach (EquipIconSetting setting in settings)
            {
                // Reads the pack ID from the slot's button logic to decide whether that slot's
                // card is in the sale list.
                int packID = setting.gameObject.GetComponentInChildren<SoulCardItemBtnLogic>().EnterValue;
                SoulCard soulCard = DC.GetSoulCard(packID);
                setting.SetDarkState(sellCard.Contains(soulCard));
            }
        }
        // The sell button shows only while at least one card is chosen.
        m_objectList[(int)eObjName.sellBtn].SetActive(sellCard.Count > 0);
        // Every tap, even one refused at the limit, updates the detail panel for that card.
        SafeManager.Instance.Set(Soul_Select_Card_PackID_Key, iValue);
        UpdateDetailData();
    }

    public void OnStrengthItemClick(GameObject clickObj, int iValue)
    {
        EquipIconSetting[] settings = GetItemSettings();
        bool isDone = false;
        foreach (EquipIconSetting setting in settings)
        {
            if (clickObj == setting.gameObject)
            {
                setting.SetSelected(true);
                isDone = true;
            }
            else
            {
                setting.SetSelected(false);
            }
        }
        // Acts only when the tapped object is one of the known slots.
        if (isDone)
        {
            SafeManager.Instance.Set(Soul_Select_Card_PackID_Key, iValue);
            UpdateDetailData();

            SoulCard nowClickedSoulCard = DC.GetSoulCard(iValue);
            string show = string.Empty;
            // Awakening takes priority over activation for the button label, and the button hides
            // when neither applies.
            if (nowClickedSoulCard.canWakeUp)
            {
                show = DC.GetGameText(eGameText.GO_TO_WAKE_UP);
            }
            else if (nowClickedSoulCard.canActivity)
            {
                show = DC.GetGameText(eGameText.GO_TO_ACTIVITY_CARD);
            }
            ChangeText(show, ref m_objectList[(int)eObjName.startBtnText]);
            ChangeText(show, ref m_objectList[(int)eObjName.startBtnTextShadow]);
            m_objectList[(int)eObjName.startBtn].SetActive(nowClickedSoulCard.canWakeUp || nowClickedSoulCard.canActivity);
        }
    }

    public void OnEquipSoulCardItemClick(GameObject clickObj, int iValue)
    {
        EquipIconSetting[] settings = GetItemSettings();
        bool isDone = false;
        foreach (EquipIconSetting setting in settings)
        {
            if (clickObj == setting.gameObject)
            {
                setting.SetSelected(true);
                isDone = true;
            }
            else
            {
                setting.SetSelected(false);
            }
        }
        if (isDone)
        {
            SafeManager.Instance.Set(Soul_Select_Card_PackID_Key, iValue);
            AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.equipBtn]);
            UpdateDetailData();
            // The key was just set to iValue, so the equip button shows unless that pack ID is -1.
            if (SafeManager.Instance.ContainsKey(Soul_Select_Card_PackID_Key) &&
                (int)SafeManager.Instance.Get(Soul_Select_Card_PackID_Key) != -1)
            {
                m_objectList[(int)eObjName.equipBtn].SetActive(true);
            }
            else
            {
                m_objectList[(int)eObjName.equipBtn].SetActive(false);
            }
        }
    }

    private EquipIconSetting[] GetItemSettings()
    {
        // Prefers the cache built by SetAssIdToItem; otherwise it collects settings from the live
        // slots and skips empty entries.
        if (mSoulCardItemArrayList != null && mSoulCardItemArrayList.Count > 0)
        {
            return (EquipIconSetting[])mSoulCardItemArrayList.ToArray(typeof(EquipIconSetting));
        }

        ArrayList settingList = new ArrayList();
        for (int pageIndex = 0; pageIndex < item_list.exampleExternObjectCount; pageIndex++)
        {
            TeldatiaLayerSlideAndExtern cardList = item_list.externObjects[pageIndex].GetComponentInChildren<TeldatiaLayerSlideAndExtern>();
            for (int cardListIndex = 0; cardListIndex < cardList.externObjects.Length; cardListIndex++)
            {
                if (cardList.externObjects[cardListIndex] == null)
                {
                    continue;
                }

                settingList.Add(cardList.externObjects[cardListIndex].GetComponent<EquipIconSetting>());
            }
        }
        return (EquipIconSetting[])settingList.ToArray(typeof(EquipIconSetting));
    }

    public void OnSellClick(int iValue)
    {
        int sellPrice = 0;

        // 計算賣出價格
        ArrayList sellCard = (ArrayList)SafeManager.Instance.Get(Soul_Sell_Card_Key);
        foreach (SoulCard iSoulCardDetail in sellCard)
        {
            sellPrice += iSoulCardDetail.detail.sellPrice;
        }
        ItemData item = DC.GetItemFormSoureData(Sell_Currency_Item_ID);

        DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.SELL) + DC.GetGameText(eGameText.CONFIRM),
            DC.GetGameText(eGameText.MSG_C_SELL_CARD_MESSAGE, sellPrice, item.name),
            DC.GetGameText(eGameText.CLOSE), string.Empty, DC.GetGameText(eGameText.CONFIRM),
            typeof(SellSoulCardCommand).ToString(), string.Empty, 0);
    }

    public void OnEquipClick(int iValue)
    {
        // Equipping from this screen ends the equip tutorial.
        if (DC.IsFunctionNew(eSubFunction.CardEquip))
        {
            ExceCommand(typeof(GameFunctionTutorialFinishedCommand).ToString(), new object[] { (int)Soul_Data_Setting.BLOCK_TUTORIAL.CardEquipTutorial });
            DC.RemoveFunctionNew(eSubFunction.CardEquip);
        }

        int partnerPackID = (int)SafeManager.Instance.Get(Role_List_PackID_Key);
        int nowChangeIndex = (int)SafeManager.Instance.Get(Soul_Change_Index_Key);
        int selectCardID = (int)SafeManager.Instance.Get(Soul_Select_Card_PackID_Key);
        NpcChatData tempNpcChatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)eNPCchat.CardSymbol);
        // An NPC tip, when one is found, becomes the loading text.
        string tempString = tempNpcChatData != null ? tempNpcChatData.context : string.Empty;

        DC.GetDialogController().ShowLoading(tempString);
        Partner rolePartner = DC.GetPartner(partnerPackID);
        // Sends the partner, location 1, the slot as a byte, the old card's pack ID (or -1 for an
        // empty slot) and the new card's pack ID.
        ExceCommand(typeof(ChangeEquip).ToString(), partnerPackID, Soul_Card_Equip_Location, (byte)nowChangeIndex,
                        (rolePartner.soulCard[nowChangeIndex] == null ? -1 : rolePartner.soulCard[nowChangeIndex].pack_id), selectCardID);

    }

    /// <summary>
    /// 強化或覺醒武器
    /// </summary>
    /// <param name="iValue"></param>
    public void OnStrengthenClick(int iValue)
    {
        TeldatiaGUIManager.Instance.ChangeView(Soul_Card_Strengthen_TagName, string.Empty, string.Empty, Soul_Card_Strengthen_SceneName, Soul_Card_Strengthen_View);
    }

    public void OnPrePageClick(int iValue)
    {
        if (item_list == null)
        {
            return;
        }
        // The index changes before the move. Bounds depend on UpdateArrow hiding the buttons on
        // the first and last pages.
        item_list.MovingToTargetPage(nowPageIndex -= 1);
    }

    public void OnNextPageClick(int iValue)
    {
        if (item_list == null)
        {
            return;
        }
        item_list.MovingToTargetPage(nowPageIndex += 1);
    }

    /// <summary>
    /// DataCenter體系Message Handler
    /// </summary>
    /// <param name="iMsgCode"></param>
    /// <param name="iSender"></param>
    /// <param name="iObject"></param>
    private void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        // 卡片切換成功
        if (iMsgCode == 136)
        {
            DC.GetDialogController().CloseLoading();
            // The first payload element is a result byte, where 0 means success, and the second is
            // the combo skill data.
            byte result = (byte)iObject[0];
            if (result == 0)
            {
                ComboSkillData csData = (ComboSkillData)iObject[1];
                SafeManager.Instance.Set(Soul_Card_Changed_Key, true);
                SafeManager.Instance.Set(Soul_Card_Change_Skill_Key, csData);

                // 回到隊伍畫面
                m_objectList[(int)eObjName.backBtn].SendMessage(EffectStatus.ButtonUp.ToString(), SendMessageOptions.RequireReceiver);
            }
        }

        // 出售卡片成功
        if (iMsgCode == 137)
        {
            DC.GetDialogController().CloseLoading();
            byte error_code = (byte)iObject[0];
            if (error_code == (byte)eSoulCardError_Code.NO_ERROR)
            {
                // Rebuilds with the saved quality tab, which also empties the stored sale
                // selection.
                UpdateSoulCardList();
            }
            else
            {
                DC.GetDialogController().ShowDialog(string.Empty,
                    DC.GetGameText(eGameText.MSG_C_ERROR_CODE, string.Empty),
                    DC.GetGameText(eGameText.CONFIRM));
            }
        }
    }

    private string GetOrderString(SoulCard isoulcard, Enum_SoulCard_Order iorder)
    {
        switch (iorder)
        {
            case Enum_SoulCard_Order.Hp:
                return isoulcard.HP.ToString();

            case Enum_SoulCard_Order.Atk:
                return isoulcard.ATK.ToString();

            case Enum_SoulCard_Order.Def:
                return isoulcard.DEF.ToString();

            case Enum_SoulCard_Order.MaxHp:
                return isoulcard.detail.maxHP.ToString();

            case Enum_SoulCard_Order.MaxAtk:
                return isoulcard.detail.maxATK.ToString();

            case Enum_SoulCard_Order.MaxDef:
                return isoulcard.detail.maxDEF.ToString();

            default:
                return string.Empty;
        }
    }

    private string GetValueColor(int iValue, int iMaxValue)
    {
        // Thresholds are 33% and 66% of the maximum. For example, with a maximum of 300, values
        // below 99 are green, below 198 blue, other values except 300 purple, and exactly 300
        // yellow; a value above the maximum is purple.
        if (iValue < iMaxValue * 0.33f)
        {
            return DC.GetGameText(eGameText.COLOR_GREEN2, iValue);
        }
        else if (iValue < iMaxValue * 0.66f)
        {
            return DC.GetGameText(eGameText.COLOR_BULE, iValue);
        }
        else if (iValue != iMaxValue)
        {
            return DC.GetGameText(eGameText.COLOR_PURPLE2, iValue);
        }
        else
        {
            return DC.GetGameText(eGameText.COLOR_YELLOW, iValue);
        }
    }

    protected string CompareGoodOrBad(int defaultValue, int compareValue)
    {
        // A positive difference uses the "good" format, zero shows the bare value, and a negative
        // difference uses the "bad" format.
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

    #region interfaceFunction    
    /// <summary>
    /// Maps a quality button's child name to its slot; unknown names give None (-1).
    /// </summary>
    public int GetQualityButtonObjFromString(string inStr)
    {
        switch (inStr)
        {
            case "iconOff":
                return (int)Quality_Button_ObjName.iconOFF;

            case "iconOn":
                return (int)Quality_Button_ObjName.iconON;

            case "iconText":
                return (int)Quality_Button_ObjName.iconText;

            case "iconTextShadow":
                return (int)Quality_Button_ObjName.iconTextShadow;

            default:
                return (int)Quality_Button_ObjName.None;
        }
    }

    /// <summary>
    /// Maps scene object names to eObjName slots. Several names differ from the enum, such as "hp"
    /// for hpValue and "sellbackBtn" for SpecialFunctionBackBtn, and unknown names give None.
    /// </summary>
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "backBtn":
                return (int)eObjName.backBtn;

            case "backBtnText":
                return (int)eObjName.backBtnText;

            case "leftArrow":
                return (int)eObjName.leftArrow;

            case "rightArrow":
                return (int)eObjName.rightArrow;

            case "btn_quality1":
                return (int)eObjName.btn_quality1;

            case "btn_quality2":
                return (int)eObjName.btn_quality2;

            case "btn_quality3":
                return (int)eObjName.btn_quality3;

            case "btn_quality4":
                return (int)eObjName.btn_quality4;

            case "btn_quality5":
                return (int)eObjName.btn_quality5;

            case "btn_quality6":
                return (int)eObjName.btn_quality6;

            case "V_Soul_ChooseListContentTop":
                return (int)eObjName.chooseListContentLayer;

            case "pageLayer":
                return (int)eObjName.pageLayer;

            case "prePageBtn":
                return (int)eObjName.prePageBtn;

            case "nextPageBtn":
                return (int)eObjName.nextPageBtn;

            case "progressPage":
                return (int)eObjName.progressPage;

            case "chooseNum":
                return (int)eObjName.chooseNum;

            case "numText":
                return (int)eObjName.numText;

            case "num":
                return (int)eObjName.num;

            case "listBtn":
                return (int)eObjName.listBtn;

            case "listText":
                return (int)eObjName.listText;

            case "listTextShadow":
                return (int)eObjName.listTextShadow;

            case "soulCard":
                return (int)eObjName.soulCard;

            case "card":
                return (int)eObjName.card;

            case "hpText":
                return (int)eObjName.hpText;

            case "hp":
                return (int)eObjName.hpValue;

            case "hp2":
                return (int)eObjName.hpValue2;

            case "atkText":
                return (int)eObjName.atkText;

            case "atk":
                return (int)eObjName.atkValue;

            case "atk2":
                return (int)eObjName.atkValue2;

            case "defText":
                return (int)eObjName.defText;

            case "def":
                return (int)eObjName.defValue;

            case "def2":
                return (int)eObjName.defValue2;

            case "propertieText":
                return (int)eObjName.propertyText;

            case "propertie":
                return (int)eObjName.propertyValue;

            case "equipBtn":
                return (int)eObjName.equipBtn;

            case "equipBtnText":
                return (int)eObjName.equipBtnText;

            case "equipBtnTextShadow":
                return (int)eObjName.equipBtnTextShadow;

            case "sellBtn":
                return (int)eObjName.sellBtn;

            case "sellBtnText":
                return (int)eObjName.sellBtnText;

            case "sellBtnTextShadow":
                return (int)eObjName.sellBtnTextShadow;

            case "startBtn":
                return (int)eObjName.startBtn;

            case "startBtnText":
                return (int)eObjName.startBtnText;

            case "startBtnTextShadow":
                return (int)eObjName.startBtnTextShadow;

            case "soulNum":
                return (int)eObjName.soulNum;

            case "soulNumName":
                return (int)eObjName.soulNumName;

            case "soulNumText":
                return (int)eObjName.soulNumText;

            case "titleName":
                return (int)eObjName.titleName;

            case "titleNameShadow":
                return (int)eObjName.titleNameShadow;

            case "peopleName":
                return (int)eObjName.peopleName;

            case "people":
                return (int)eObjName.people;

            case "bg1":
                return (int)eObjName.bg1;

            case "bg2":
                return (int)eObjName.bg2;

            case "sellbackBtn":
                return (int)eObjName.SpecialFunctionBackBtn;

            case "sellbackBtnText":
                return (int)eObjName.SpecialFunctionBackBtnText;

            default:
                return (int)eObjName.None;
        }
    }
    #endregion
}
