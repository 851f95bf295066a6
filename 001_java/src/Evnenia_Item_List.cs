/*
 * Runs the backpack list screen. SetObject copies the item list into nowItems and publishes it as
 * "BE_Items". It then sets the page buttons and page text, sizes the slot count for the current
 * page, and slides the list in. The page buttons only change "BE_ItemPage"; DoGetMethod notices
 * that this differs from nowPage and slides the list out. IsCompleteOut then rebuilds the list,
 * and IsCompleteExtern refreshes each Evnenia_Item_Info entry before sliding it back in.
 * DataModuleMsgHandle handles the results of using an item: it builds the reward text, plays the
 * box-opening sequence through a coroutine, and sends one show-off message per BindingLine message
 * from the lists and queue it fills.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Evnenia_Item_List : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum eObjName
    {
        None = -1,

        title,
        titleShadow,
        V_Bag_Content_ListBox,
        prePageBtn,
        nextPageBtn,
        progressPage,
        pageLayer,

        V_Bag_OpenBoxView,
        bag_over,
        close,
        L_Bag_OpenBox_lightBackBottom_ok,
        L_Bag_OpenBox_lightOpenLong_ok,
        L_Bag_OpenBox_lightOpenShort_ok,
        L_Bag_OpenBox_congratulations,

        MAX
    }
    /// <summary>
    /// Equipment rewards of FireSpirit or HolyGhost quality, kept until they are sent one per
    /// BindingLine message.
    /// </summary>
    private List<Equip> equipShowOffList = new List<Equip>();
    /// <summary>
    /// Soul card rewards of FireSpirit or HolyGhost quality, sent after the equipment in the same
    /// way.
    /// </summary>
    private List<SoulCard> soulcardShowOffList = new List<SoulCard>();
    /// <summary>
    /// Combo skill arrays in arrival order. It is created on the first GetComboSkill message.
    /// </summary>
    private Queue<ComboSkillData[]> queueOfNewComboData;
    /// <summary>
    /// The combo array being sent. countOfComposeComboData indexes into it.
    /// </summary>
    private ComboSkillData[] aryOfComboSkill;

    /// <summary>
    /// Copies of the list counts taken at the end of each BagChangeItemDone. BindingLine counts
    /// them down and uses them as indices.
    /// </summary>
    private int _equipShowOffListCount, _soulcardShowOffListCount;

    /// <summary>
    /// showOffComboSkillCount is the number of combo skills still to send, and
    /// countOfComposeComboData is the position in aryOfComboSkill. Both are bytes, so the counts
    /// wrap past 255.
    /// </summary>
    private byte showOffComboSkillCount, countOfComposeComboData;
    private static Dictionary<string, int> _stringToEnumObjName = null;

    public GameObject[] ObjectList = new GameObject[(int)eObjName.MAX];
    private TeldatiaLayerSlideAndExtern tempSlide;
    private Item[] nowItems;
    /// <summary>
    /// Local copy of "BE_ItemPage". A difference between the two is how a page change is detected.
    /// </summary>
    private int nowPage;

    /// <summary>
    /// The box animation waits this many seconds unless it is clicked away.
    /// </summary>
    private const float delayTime = 1.5f;
    /// <summary>
    /// Frames counted by the DelayPlayDialog wait loop. It is reset to 0 when the loop ends.
    /// </summary>
    private int tempCount;
    /// <summary>
    /// Set by the full-screen click to end the box animation wait early. It is cleared when the
    /// coroutine finishes.
    /// </summary>
    private bool Stopped;

    /// <summary>
    /// 取得GameObject Enum值
    /// </summary>
    /// <param name="iObjectName">遊戲物件名稱</param>
    protected override int GetEnumFromString(string iObjectName)
    {
        switch (iObjectName)
        {
            case "title":
                return (int)eObjName.title;
            case "titleShadow":
                return (int)eObjName.titleShadow;
            case "V_Bag_Content_ListBox":
                return (int)eObjName.V_Bag_Content_ListBox;
            case "prePageBtn":
                return (int)eObjName.prePageBtn;
            case "nextPageBtn":
                return (int)eObjName.nextPageBtn;
            case "progressPage":
                return (int)eObjName.progressPage;
            case "pageLayer":
                return (int)eObjName.pageLayer;
            case "V_Bag_OpenBoxView":
                return (int)eObjName.V_Bag_OpenBoxView;
            case "Bag_Over":
                return (int)eObjName.bag_over;
            case "close":
                return (int)eObjName.close;
            case "L_Bag_OpenBox_lightBackBottom_ok":
                return (int)eObjName.L_Bag_OpenBox_lightBackBottom_ok;
            case "L_Bag_OpenBox_lightOpenLong_ok":
                return (int)eObjName.L_Bag_OpenBox_lightOpenLong_ok;
            case "L_Bag_OpenBox_lightOpenShort_ok":
                return (int)eObjName.L_Bag_OpenBox_lightOpenShort_ok;
            case "L_Bag_OpenBox_congratulations":
                return (int)eObjName.L_Bag_OpenBox_congratulations;
        }

        return (int)eObjName.None;
    }

    #region GUIAdhesIn
    public void IsCompleteIn()
    {
        // Touch input is turned back on once the list has finished sliding in.
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
        this.tempSlide.CheckAllChildPosition();
    }
    #endregion

    #region GUIAdhesOut
    public void IsCompleteOut()
    {
        // After the slide-out, the slider is reset and the list is rebuilt for the new page from
        // the stored selection.
        this.tempSlide.MovingToStart(true);
        this.SetObject((object[])SafeManager.Instance.Get("BE_Selected_Item_List"));
    }
    #endregion

    #region GUIAdhesExtern
    public void IsCompleteExtern(bool s)
    {//當所有item創立完成時

        // Runs as the slider's completion listener. It does nothing when s is false or before
        // tempSlide is set.
        if (s && this.tempSlide != null)
        {
            foreach (GameObject g in this.tempSlide.externObjects)
            {
                if (g.GetComponent<TeldatiaAdhesives>())
                {
                    #region Check 是否是 Evnenia_Item_Info
                    // Only children whose adhesive is an Evnenia_Item_Info are refreshed; other
                    // slot objects are skipped.
                    if (g.GetComponent<TeldatiaAdhesives>()._IDataCenterAdhesives is Evnenia_Item_Info)
                    {
                        ((g.GetComponent<TeldatiaAdhesives>()._IDataCenterAdhesives) as Evnenia_Item_Info).ChangeIconAndData();
                    }
                    #endregion
                }
            }
            // The list slides in only after every entry has reloaded its item.
            this.ObjectList[(int)eObjName.V_Bag_Content_ListBox].GetComponent<TeldatiaLayerSequence>().SequenceMovingIn(this.IsCompleteIn);
        }
    }
    #endregion

    #region override
    /// IDataCenterAdhesive 實作
    public void DoStart(GameObject targetObject, System.Object datacenter, string attentionData)
    {
        // Stays true while no box animation runs. It is set to false when one starts, and
        // GUIItem_ShowBoxFinish sets it back to true.
        SafeManager.Instance.Set("BE_Items_ShowBox_OK", true);
        // Publishes the starting page, 0 on a new instance, so the entries and the page commands
        // read the same value.
        SafeManager.Instance.Set("BE_ItemPage", nowPage);

        base.SetUpData(datacenter, attentionData, targetObject);
        base.FindGameObject(ref this.ObjectList, TargetObject);
        // SetObject assigns tempSlide itself, so it can run before the listener is attached below.
        this.SetObject((object[])SafeManager.Instance.Get("BE_Selected_Item_List"));
        // A click anywhere on bag_over ends the box animation through OnFullScreenClick.
        EventHandlerBtnLogic _handleBtnLogic = this.ObjectList[(int)eObjName.bag_over].AddComponent<EventHandlerBtnLogic>();
        _handleBtnLogic.OnClickHandler = this.OnFullScreenClick;
        DC.OnMessageHandle += DataModuleMsgHandle;
        ShowBagBox(true);
        tempSlide = this.ObjectList[(int)eObjName.V_Bag_Content_ListBox].GetComponent<TeldatiaLayerSlideAndExtern>();
        tempSlide.AddCompleteListener(IsCompleteExtern);
        // The box light effects start hidden; DelayPlayDialog shows the box view when a box is
        // opened.
        this.ObjectList[(int)eObjName.L_Bag_OpenBox_lightBackBottom_ok].SetActive(false);
        this.ObjectList[(int)eObjName.L_Bag_OpenBox_lightOpenLong_ok].SetActive(false);
        this.ObjectList[(int)eObjName.L_Bag_OpenBox_lightOpenShort_ok].SetActive(false);
        this.ObjectList[(int)eObjName.L_Bag_OpenBox_congratulations].SetActive(false);
        
        OnButtonUpDelegateBtnLogic _Logic = this.ObjectList[(int)eObjName.close].AddComponent<OnButtonUpDelegateBtnLogic>();
        // Closing the screen asks the item service to check the displayed item count.
        _Logic.OnButtonUpHandle = () =>
        {
            DC.itemService.CheckDisplayItemCountOnOption();
        };
    }

    // 取得所需的外部值
    public void DoGetMethod(GameObject targetObject, System.Object datacenter, string attentionData)
    {
        // Polled on each call. A page change made by GUIItem_PrePage or GUIItem_NextPage is picked
        // up here.
        if (this.nowItems != null)
        {
            int _temp = (int)SafeManager.Instance.Get("BE_ItemPage");
            if (_temp != this.nowPage)
            {
                this.nowPage = _temp;
                // The rebuild for the new page happens in IsCompleteOut once the slide-out ends.
                this.ObjectList[(int)eObjName.V_Bag_Content_ListBox].GetComponent<TeldatiaLayerSequence>().SequenceMovingOut(this.IsCompleteOut);
            }
        }

        //這段拿掉的話卡片重疊會錯亂
        if (SafeManager.Instance.ContainsKey("Bag_ItemList_Update") &&
            !(bool)SafeManager.Instance.Get("Bag_ItemList_Update"))
        {
            // A false "Bag_ItemList_Update", set after a successful item change, sends the list
            // back to page 0 and rebuilds it once; removing the key keeps this from repeating.
            nowPage = 0;
            SafeManager.Instance.Set("BE_ItemPage", nowPage);
            SafeManager.Instance.Remove("Bag_ItemList_Update");
            object[] _selectcardList = (object[])SafeManager.Instance.Get("BE_Selected_Item_List");
            SetObject(_selectcardList);
            SafeManager.Instance.Remove("Bag_ItemList_Update");
        }
    }

    public void DoDestroy()
    {
        DC.OnMessageHandle -= DataModuleMsgHandle;
        DC.catTraderService.OnDialogClose();
    }
    #endregion Override
    
    /// <summary>
    /// A null argument falls back to the full bag from DC.GetBagItems. If both are null, nothing is
    /// changed.
    /// </summary>
    public void SetObject(object[] _ItemList)
    {
        this.tempSlide = this.ObjectList[(int)eObjName.V_Bag_Content_ListBox].GetComponent<TeldatiaLayerSlideAndExtern>();
        object[] _itemList = _ItemList;
        if (_ItemList == null)
        {
            _itemList = DC.GetBagItems();
        }
        if (_itemList != null)
        {
            this.nowItems = new Item[_itemList.Length];
            for (int i = 0; i < _itemList.Length; i++)
            {
                this.nowItems[i] = new Item();
                // The entries are the same Item objects as in the source list. Entries that are
                // not Item become null.
                this.nowItems[i] = _itemList[i] as Item;
            }
            if (this.nowItems != null)
            {
                this.ChangeText(DC.GetSubFunctionData(eSubFunction.Backpack).name, ref this.ObjectList[(int)eObjName.title], false);
                this.ChangeText(DC.GetSubFunctionData(eSubFunction.Backpack).name, ref this.ObjectList[(int)eObjName.titleShadow], false);//0526 標題外框
                // Shared with Evnenia_Item_Info and Evnenia_Item_InfoBtn, which index it as page
                // times 5 plus slot.
                SafeManager.Instance.Set("BE_Items", this.nowItems);
                // Runs before SetListCount because it can clamp nowPage, and SetListCount depends
                // on nowPage.
                CheckPageSetting();
                SetListCount();
            }
            this.ObjectList[(int)eObjName.V_Bag_Content_ListBox].GetComponent<TeldatiaLayerSequence>().SequenceMovingIn(this.IsCompleteIn);
        }
    }

    /// <summary>
    /// Sets how many entry slots the slider lays out on the current page: 5, or whatever is left on
    /// the last page.
    /// </summary>
    public void SetListCount()
    {
        if (this.tempSlide != null && this.nowItems != null)
        {
            // For example, with 12 items on page 2, 3 times 5 is 15, which is more than 12, so 12
            // minus 10 gives 2 slots.
            if ((this.nowPage + 1) * 5 > this.nowItems.Length)
            {
                this.tempSlide.exampleExternObjectCount = this.nowItems.Length - 5 * this.nowPage;
            }
            else
            {
                this.tempSlide.exampleExternObjectCount = 5;
            }
            this.tempSlide.SetExternObjectPosition();
        }
    }

    public void CheckPageSetting()
    {
        // The arrow buttons run the page commands, which only change "BE_ItemPage"; DoGetMethod
        // then reacts to the new value.
        this.ObjectList[(int)eObjName.prePageBtn].GetComponent<ButtonExternBase>().command = typeof(GUIItem_PrePage).ToString();
        this.ObjectList[(int)eObjName.nextPageBtn].GetComponent<ButtonExternBase>().command = typeof(GUIItem_NextPage).ToString();
        int maxPage = 0;
        if (this.nowItems != null)
        {
            // Whole pages needed at 5 items per page. For example, 12 items give 3 pages and 0
            // items give 0.
            maxPage = Mathf.CeilToInt(this.nowItems.Length / 5f);
        }
        else
        {
            maxPage = Mathf.CeilToInt(0);
        }
        // An out-of-range page is pulled back and written to "BE_ItemPage" so that every reader
        // agrees on it.
        if (this.nowPage > maxPage)
        {
            this.nowPage = maxPage;
            SafeManager.Instance.Set("BE_ItemPage", this.nowPage);
        }
        else if (this.nowPage < 0)
        {
            this.nowPage = 0;
            SafeManager.Instance.Set("BE_ItemPage", this.nowPage);
        }
        // With one page or none, both arrows are hidden. Otherwise the first page hides "previous"
        // and the last page hides "next".
        if (maxPage > 1)
        {
            if (this.nowPage == 0)
            {
                this.ObjectList[(int)eObjName.prePageBtn].SetActive(false);
                this.ObjectList[(int)eObjName.nextPageBtn].SetActive(true);
            }
            else if (this.nowPage >= maxPage - 1)
            {
                this.ObjectList[(int)eObjName.prePageBtn].SetActive(true);
                this.ObjectList[(int)eObjName.nextPageBtn].SetActive(false);
            }
            else
            {
                this.ObjectList[(int)eObjName.prePageBtn].SetActive(true);
                this.ObjectList[(int)eObjName.nextPageBtn].SetActive(true);
            }
        }
        else
        {
            this.ObjectList[(int)eObjName.prePageBtn].SetActive(false);
            this.ObjectList[(int)eObjName.nextPageBtn].SetActive(false);
        }
        // The page text gets nowPage plus 1 and maxPage through the DIVIDE text. For example, the
        // first of 3 pages passes 1 and 3.
        this.ChangeText(DC.GetGameText(eGameText.DIVIDE, (this.nowPage + 1), maxPage), ref this.ObjectList[(int)eObjName.progressPage]);
    }

    public void DataModuleMsgHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        //訊息碼150 改變道具類別數量完成
        if (iMsgCode == (int)eMsgMun.BagChangeItemDone)
        {
            // The payload is read by position through the Index constants. The result code arrives
            // boxed as a byte.
            int _id = (int)iObject[(int)Index.BagChangeItemDoneCount_ItemId];
            ChangeItemCountResultCode _code = (ChangeItemCountResultCode)(byte)iObject[(int)Index.BagChangeItemDoneCount_ResultCode];//0626
            Equip[] items = iObject[(int)Index.BagChangeItemDoneCount_ListOfNewEquipData] as Equip[];
            Item[] _itemsOfExchange = iObject[(int)Index.BagChangeItemDoneCount_ListOfOldItemData] as Item[];
            SoulCard[] _cards = iObject[(int)Index.BagChangeItemDonCount_ListOfNewSoulCardData] as SoulCard[];

            switch (_code)
            {
                // Both success codes build a reward message headed by the congratulation text.
                case ChangeItemCountResultCode.ChangeCount:
                case ChangeItemCountResultCode.ChangeMaxCount:
                    string _plusMessage = string.Empty;
                    _plusMessage += DC.GetGameText(eGameText.STRING_NEXT_LINE,
                        DC.GetGameText(eGameText.MSG_C_CONGRATULATION_GET));
                    
                    // This makes DoGetMethod send the list back to page 0 on its next call.
                    SafeManager.Instance.Set("Bag_ItemList_Update", false);
                    // Each new equipment adds a line coloured by its quality. FireSpirit and
                    // HolyGhost items are also queued for sharing.
                    foreach (Equip tempItem in items)
                    {
                        switch (tempItem.detail.quality.qualityTypeID)
                        {
                            case (int)CardQuality.EqualSoul:
                                _plusMessage += DC.GetGameText(eGameText.STRING_NEXT_LINE,
                                    DC.GetGameText(eGameText.COLOR_WRITE, tempItem.detail.name));
                                break;
                            case (int)CardQuality.FireSoul:
                                _plusMessage += DC.GetGameText(eGameText.STRING_NEXT_LINE,
                                DC.GetGameText(eGameText.COLOR_WRITE, tempItem.detail.name));

                                break;
                            case (int)CardQuality.WindSoul:
                                _plusMessage += DC.GetGameText(eGameText.STRING_NEXT_LINE,
                                    DC.GetGameText(eGameText.COLOR_GREEN, tempItem.detail.name));
                                break;
                            case (int)CardQuality.WaterSoul:
                                _plusMessage += DC.GetGameText(eGameText.STRING_NEXT_LINE,
                                    DC.GetGameText(eGameText.COLOR_BULE, tempItem.detail.name));
                                break;
                            case (int)CardQuality.FireSpirit:
                                _plusMessage += DC.GetGameText(eGameText.STRING_NEXT_LINE,
                                    DC.GetGameText(eGameText.COLOR_PURPLE3, tempItem.detail.name));
                                //添加顯示分享到跑馬燈
                                equipShowOffList.Add(tempItem);
                                break;
                            case (int)CardQuality.HolyGhost:
                                _plusMessage += DC.GetGameText(eGameText.STRING_NEXT_LINE,
                                    DC.GetGameText(eGameText.COLOR_ORANGE, tempItem.detail.name));
                                //添加顯示分享到跑馬燈
                                equipShowOffList.Add(tempItem);
                                break;
                        }
                    }
                    // Soul cards add no text. Only FireSpirit and HolyGhost cards are queued for
                    // sharing.
                    foreach (SoulCard tempCard in _cards)
                    {
                        switch (tempCard.detail.quality.qualityTypeID)
                        {
                            case (byte)SoulCardQuality.FireSpirit:
                            case (byte)SoulCardQuality.HolyGhost:
                                soulcardShowOffList.Add(tempCard);
                                break;
                        }
                    }
                    // Each exchanged item adds a line with its name and its amount.
                    foreach (Item _tempItem in _itemsOfExchange)
                    {
                        _plusMessage += DC.GetGameText(eGameText.STRING_NEXT_LINE,
                            DC.GetGameText(eGameText.COLOR_WRITE, _tempItem.detail.name) +
                            DC.GetGameText(eGameText.PLUS, _tempItem.amount));
                    }
                    //0603 修正道具文字
                    string _chageItemName = DC.GetGameText(eGameText.PACK);
                    // An id of -1 shows neither the box animation nor a dialog.
                    if (_id != -1)
                    {
                        // When openEffectType is 1, the box animation runs after delayTime. When
                        // it is 2, a dialog shows the reward text at once. Any other value shows
                        // nothing here.
                        if (DC.GetItemFormSoureData(_id).openEffectType == 1)
                        {
                            SafeManager.Instance.Set("BE_Items_ShowBox_OK", false);
                            TeldatiaThread.Start(DelayPlayDialog(delayTime, _itemsOfExchange, items, _cards));
                            _chageItemName = DC.GetGameText(eGameText.OPEN_BOX);
                        }
                        else if (DC.GetItemFormSoureData(_id).openEffectType == 2)
                        {
                            _chageItemName = DC.GetGameText(eGameText.USE_ITEM);
                            DC.GetDialogController().ShowDialog(_chageItemName, _plusMessage, DC.GetGameText(eGameText.CONFIRM),
                                                string.Empty, string.Empty, string.Empty, string.Empty, 0);
                        }
                    }
                    // When the bag size has changed, the page steps back if it now starts past the
                    // end. For example, 10 items that drop to 9 on page 2 give 10 >= 9, so the
                    // list moves to page 1.
                    if (nowItems.Length != DC.GetBagItems().Length)
                    {
                        if ((nowPage * 5) >= DC.GetBagItems().Length)
                        {
                            nowPage -= 1;
                            SafeManager.Instance.Set("BE_ItemPage", nowPage);
                        }
                        ObjectList[(int)eObjName.V_Bag_Content_ListBox].GetComponent<TeldatiaLayerSequence>().SequenceMovingOut(this.IsCompleteOut);
                    }
                    else
                    {
                        // When the size is the same, the pack_id values are compared slot by slot.
                        // nowItems is replaced and republished either way, but the list slides out
                        // only if some slot changed.
                        object[] tempObjcts = DC.GetBagItems();
                        bool _isChange = false;
                        if (tempObjcts != null)
                        {
                            for (int i = 0; i < tempObjcts.Length; i++)
                            {
                                if (nowItems[i].pack_id != (tempObjcts[i] as Item).pack_id)
                                {
                                    _isChange = true;
                                }
                            }
                            nowItems = new Item[tempObjcts.Length];
                            for (int i = 0; i < tempObjcts.Length; i++)
                            {
                                nowItems[i] = new Item();
                                nowItems[i] = tempObjcts[i] as Item;
                            }
                            if (nowItems != null)
                            {
                                SafeManager.Instance.Set("BE_Items", nowItems);
                            }
                            if (_isChange)
                            {
                                ObjectList[(int)eObjName.V_Bag_Content_ListBox].GetComponent<TeldatiaLayerSequence>().SequenceMovingOut(this.IsCompleteOut);
                            }
                        }
                    }
                    SafeManager.Instance.Set("Bag_ItemList_Update", false);
                    break;
                // Each failure code shows a dialog with the pack title and its own message.
                case ChangeItemCountResultCode.CountIsInvalid:
                    DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.PACK),
                    DC.GetGameText(eGameText.ITEM_AMOUNT_ERROR),
                    DC.GetGameText(eGameText.CONFIRM),
                    string.Empty, string.Empty, string.Empty, string.Empty,
                    0);
                    break;
                case ChangeItemCountResultCode.Invalid:
                    DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.PACK),
                    DC.GetGameText(eGameText.MSG_C_RECOVER_VALUE_FULL),
                    DC.GetGameText(eGameText.CONFIRM),
                    string.Empty, string.Empty, string.Empty, string.Empty,
                    0);
                    break;
                case ChangeItemCountResultCode.EquipmentIsFull:
                    DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.PACK),
                    DC.GetGameText(eGameText.MSG_C_EQUIP_SPACE_FULL),
                    DC.GetGameText(eGameText.CONFIRM),
                    string.Empty, string.Empty, string.Empty, string.Empty,
                    0);
                    break;
                case ChangeItemCountResultCode.TypeError:
                    DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.PACK),
                    DC.GetGameText(eGameText.MSG_C_CAN_NOT_FIND_ITEM_CHANGE),
                    DC.GetGameText(eGameText.CONFIRM),
                    string.Empty, string.Empty, string.Empty, string.Empty,
                    0);
                    break;
                case ChangeItemCountResultCode.SoulCardPackIsFull:
                    DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.PACK),
                    DC.GetGameText(eGameText.CARD_PACK_SPACE_FULL),
                    DC.GetGameText(eGameText.CONFIRM),
                    string.Empty, string.Empty, string.Empty, string.Empty,
                    0);
                    break;
                case ChangeItemCountResultCode.LevelRequirementError:
                    DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.PACK),
                    DC.GetGameText(eGameText.MSG_C_CHARACTER_LEVEL_NOT_ENOUGH),
                    DC.GetGameText(eGameText.CONFIRM),
                    string.Empty, string.Empty, string.Empty, string.Empty,
                    0);
                    break;               
            }
            // These snapshots are what BindingLine counts down. They include rewards left from
            // earlier uses that were not yet sent.
            this._equipShowOffListCount = equipShowOffList.Count;
            this._soulcardShowOffListCount = soulcardShowOffList.Count;
            // Closes the loading view that Evnenia_Item_InfoBtn shows before it sends the use
            // command.
            DC.GetDialogController().CloseLoading();//0627
        }
        else if (iMsgCode == (int)eMsgMun.GetComboSkill)
        {
            // The queue is created on the first combo message, which also marks that there is
            // something to show off.
            if (queueOfNewComboData == null)
            {
                queueOfNewComboData = new Queue<ComboSkillData[]>();
                SafeManager.Instance.Set("BE_Item_ShowBox_ShowOff", true);
            }
            aryOfComboSkill = (ComboSkillData[])iObject[(int)Index.OfFirstData];
            queueOfNewComboData.Enqueue(aryOfComboSkill);
            // Counts the combo skills in every queued array. HidePopup and BindingLine use this
            // total.
            this.showOffComboSkillCount += (byte)aryOfComboSkill.Length;
        }
        else if (iMsgCode == (int)eMsgMun.TakePictureCard)
        {
            DC.GetDialogController().ShowAnimaEffect(AnimationEffectType.NewCardTake);
        }
        else if (iMsgCode == (int)eMsgMun.HidePopup)
        {
            // Hides the box view and plays one combo effect for each combo skill still counted.
            ObjectList[(int)eObjName.V_Bag_OpenBoxView].SetActive(false);//0713
            for (byte _objCnt = showOffComboSkillCount; _objCnt > 0; _objCnt--)
            {
                DC.GetDialogController().ShowAnimaEffect(AnimationEffectType.NewComboSkillTake);
            }
        }
        else if (iMsgCode == (int)eMsgMun.BindingLine)
        {
            // Each BindingLine message sends one show-off, in this order: equipment from the end
            // of its list, then soul cards, then combo skills. Once all are sent, the lists are
            // cleared.
            if (_equipShowOffListCount > 0)
            {
                _equipShowOffListCount -=1;
                this.ExceCommand(typeof(UI_LineShowOffMessage).ToString(), equipShowOffList[_equipShowOffListCount]);
                equipShowOffList.RemoveAt(_equipShowOffListCount);
            }
            else if(_soulcardShowOffListCount>0)
            {
                _soulcardShowOffListCount -=1;
                this.ExceCommand(typeof(UI_LineShowOffMessage).ToString(), soulcardShowOffList[_soulcardShowOffListCount]);
                soulcardShowOffList.RemoveAt(_soulcardShowOffListCount);
            }
            else if(showOffComboSkillCount>0)
            {
                showOffComboSkillCount -= 1;
                // An index of 0 means the current array is used up or none has been taken yet, so
                // the next array is dequeued.
                if (countOfComposeComboData == 0)
                {
                    aryOfComboSkill = queueOfNewComboData.Dequeue();
                }
                this.ExceCommand(typeof(UI_LineShowOffMessage).ToString(), aryOfComboSkill[countOfComposeComboData]);
                // The index moves through the array and wraps to 0 after the last entry. For
                // example, with length 2 the index goes 0, then 1, then back to 0, which starts a
                // new array on the next call.
                countOfComposeComboData = (countOfComposeComboData == (aryOfComboSkill.Length - 1) ? (byte)0 : ++countOfComposeComboData);
            }
            else
            {
                equipShowOffList.Clear();
                soulcardShowOffList.Clear();
                _equipShowOffListCount = 0;
                _soulcardShowOffListCount = 0;
            }
        }
        else if (iMsgCode == (int)eMsgMun.NotBindingLine)
        {
            // Clears the pending equipment, soul cards and combo count without sending them.
            TeldatiaDebug.Log("NOT Binding Line!");
            equipShowOffList.Clear();
            soulcardShowOffList.Clear();
            _equipShowOffListCount = 0;
            _soulcardShowOffListCount = 0;
            showOffComboSkillCount = 0;
        }
    }

    public void ShowBagBox(bool iShow)
    {
        // The true argument also includes cameras on inactive children, so the cameras can be
        // switched while the view is hidden.
        Camera[] _childCameras = ObjectList[(int)eObjName.V_Bag_OpenBoxView].GetComponentsInChildren<Camera>(true);
        foreach (Camera camera in _childCameras)
        {
            camera.enabled = iShow;
        }
    }

    protected void OnFullScreenClick(int value)
    {
        // Hides the box view and ends the DelayPlayDialog wait early.
        ShowBagBox(false);
        Stopped = true;
    }

    private IEnumerator DelayPlayDialog(float delayTime, Item[] _item, Equip[] _equip, SoulCard[] _soulcard)
    {
        // A positive delay shows the box view with its lights off and sends ButtonOver to start
        // the effect.
        if (delayTime > 0)
        {
            ShowBagBox(true);
            ObjectList[(int)eObjName.V_Bag_OpenBoxView].SetActive(true);
            ObjectList[(int)eObjName.L_Bag_OpenBox_lightBackBottom_ok].SetActive(false);
            ObjectList[(int)eObjName.L_Bag_OpenBox_lightOpenLong_ok].SetActive(false);
            ObjectList[(int)eObjName.L_Bag_OpenBox_lightOpenShort_ok].SetActive(false);
            ObjectList[(int)eObjName.L_Bag_OpenBox_congratulations].SetActive(false);
            ObjectList[(int)eObjName.V_Bag_OpenBoxView].SendMessage(EffectStatus.ButtonOver.ToString());
        }
        else
        {
            yield return null;
        }
        // Waits one frame per pass until clicked or until the frame count reaches delayTime over
        // the current deltaTime. For example, 1.5 s at about 0.0167 s per frame is about 89
        // frames. deltaTime is read again on every pass.
        do
        {
            yield return null;
            tempCount++;
        }
        while (!Stopped && tempCount < (int)(delayTime / Time.deltaTime));
        // Marks the show-off as needed if any shareable rewards are pending.
        if ((equipShowOffList.Count > 0) || (soulcardShowOffList.Count > 0))
        {
            SafeManager.Instance.Set("BE_Item_ShowBox_ShowOff", true);
        }
        // Opens the six-frame reward box and passes the GUIItem_ShowBoxFinish command name, whose
        // command sets "BE_Items_ShowBox_OK" back to true.
        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUI_Global_SixFrameBox).ToString(),
            _item, _equip, _soulcard, typeof(GUIItem_ShowBoxFinish).ToString());
        // Reset so the next box opening waits the full delay again.
        Stopped = false;
        tempCount = 0;
        yield break;
    }
}
