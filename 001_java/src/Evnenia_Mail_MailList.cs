/*
 * Shows one page of up to four mails in a sliding list and claims their attachments one mail at a
 * time. DoStart wires the list layer and subscribes OnMessageHandler to DC. DoGetMethod redraws
 * the page when the shared "Mail_IsSlide" flag is set. OnAllMailAcceptBtnClick queues the
 * claimable mails of the page, and checkMailAcceptIDList sends one open-parcel command per call.
 * Each receive result, or the delete that follows a success, calls it again until the queue is
 * empty. Then the page is redrawn, and the rewards that addGoodsToList gathered into shared lists
 * are shown together in one box and cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Evnenia_Mail_MailList : Evnenia_Base_Display, IDataCenterAdhesives {
    /// <summary>
    /// Cleared by any parcel receive result, so IsCompleteExtern skips the moving-in sequence after
    /// a claim. DoGetMethod sets it back to true before its redraw.
    /// </summary>
    private bool isPlayAnimation = true;

    /// <summary>
    /// Sized to ObjectNameType.MAX in DoStart. Slot 0 holds the mail list layer.
    /// </summary>
    public GameObject[] ObjectList;

    /// <summary>
    /// Slot indices for ObjectList. GetEnumFromString maps scene names to them, and MAX gives the
    /// array size, which is 1.
    /// </summary>
    public enum ObjectNameType {
        None = -1,

        MailList,                   //信件清單
                                        
        MAX
    }

    private eMailType nowType;
    /// <summary>
    /// Mail serial IDs waiting to be claimed. OnAllMailAcceptBtnClick fills it, and each
    /// checkMailAcceptIDList call removes and sends one of them.
    /// </summary>
    private Queue<int> mailAcceptIDList = new Queue<int>();
    private TeldatiaLayerSlideAndExtern slideList;
    /// <summary>
    /// Rewards collected across a whole claim batch. checkMailAcceptIDList shows them in one box
    /// once the queue is empty, then clears them together with goodsCount.
    /// </summary>
    private List<Item> itemList;
    private List<Equip> equipList;
    private List<SoulCard> soulCardList;
    private List<Formation> formationList;
    /// <summary>
    /// Quality 4 and 5 equipment and soul cards from the batch. They are rebuilt after every
    /// successful receive, and one entry is taken from the end of each list per preview-close
    /// message.
    /// </summary>
    private List<Equip> equipShowOffList = new List<Equip>();
    private List<SoulCard> soulcardShowOffList = new List<SoulCard>();
    /// <summary>
    /// Remaining show-off entries. They are copied from the list counts at the end of every
    /// checkMailAcceptIDList call and decremented on each preview close.
    /// </summary>
    private int _equipShowListCount = 0;
    private int _soulcardShowListCount = 0;
    /// <summary>
    /// Number of rewards added in the current batch; while it is 0 the reward box is skipped.
    /// </summary>
    private int goodsCount;
    /// <summary>
    /// Set when a soul card was turned into fragments. It makes the reward box carry the
    /// DialogMsg_ChangeToItem command name and the amount text.
    /// </summary>
    private bool bShowSoulCommand = false;
    private int SoulCardChangeToItemAmount = 0;

    public Evnenia_Mail_MailList() { }

    public void IsCompleteIn() {
        // 可以操作
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
    }

    public void IsCompleteOut() {

    }

    /// <summary>
    /// Runs the list layer's moving-in sequence only when animation is on. Its completion calls
    /// IsCompleteIn, which turns touch back on.
    /// </summary>
    public void IsCompleteExtern(bool s) {
        if (isPlayAnimation && slideList != null) {
            ObjectList[0].GetComponent<TeldatiaLayerSequence>().SequenceMovingIn(new TeldatiaLayerSequence.isComplete(IsCompleteIn));
        }
    }

    /// <summary>
    /// Sets up the layer for the system tab with an empty page: the example object count is 0 here,
    /// and UpdateList sets the real count later. DoDestroy removes the message subscription made
    /// here.
    /// </summary>
    public void DoStart(GameObject targetObject, object datacenter, string attentionData) {
        ObjectList = new GameObject[(int)ObjectNameType.MAX];

        SetUpData(datacenter, attentionData, targetObject);

        // 註冊資料變動
        DC.OnMessageHandle += OnMessageHandler;

        FindGameObject(ref ObjectList, targetObject);
        nowType = eMailType.System;
        slideList = ObjectList[(int)ObjectNameType.MailList].GetComponent<TeldatiaLayerSlideAndExtern>();           // 抓到ListLayer物件
        slideList.exampleExternObjectCount = 0;
        slideList.SetExternObjectPosition();                //把範本物件一個一個放到對的位置，滑動清單的關鍵
        slideList.MovingToStart(true);
        //Sequence做完全部的動畫後會接著做MovingIn的動畫，然後會呼叫一次IsCompleteExtern讓沒有Sequence的物件知道已經做完MovingIn的動畫了，可以開始允許玩家操作了
        slideList.AddCompleteListener(IsCompleteExtern);          

        // Fresh reward lists with zero goods, so a batch with no rewards shows no reward box.
        itemList = new List<Item>();
        equipList = new List<Equip>();
        soulCardList = new List<SoulCard>();
        formationList = new List<Formation>();
        goodsCount = 0;

        SoulCardChangeToItemAmount = 0;
        bShowSoulCommand = false;
    }

    /// <summary>
    /// Redraws only when "Mail_IsSlide" is present and true, and resetting it to false at the end
    /// makes each set trigger a single redraw. isPlayAnimation is forced on so the redraw
    /// repositions the slots and plays the moving-in sequence.
    /// </summary>
    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData) {
        if (SafeManager.Instance.ContainsKey("Mail_IsSlide") && (bool)SafeManager.Instance.Get("Mail_IsSlide")) {
            isPlayAnimation = true;
            TeldatiaModuleManager.Instance.SendMessage(Evnenia_MailFunctionType.Evnenia_Mail_Homepage.ToString(), (int)Enum_MailMsgDef.eMAIL_QUEST_MESSAGE_MSG_FORCE);
            UpdateList();
            SafeManager.Instance.Set("Mail_IsSlide", false);
        }
    }

    public void DoDestroy() {
        if (DC != null) {
            // 去除資料變動
            DC.OnMessageHandle -= OnMessageHandler;
        }
    }

    /// <summary>
    /// 資料有變動時執行此處
    /// </summary>
    /// <param name="iMsgCode"></param>    iMsgCode 代碼
    /// <param name="iSender"></param>     iSender  通常是哪個模組發送此更新
    /// <param name="iObject"></param>
    private void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject) {
        // A successful receive message still carries the packet's own error_code, and
        // addGoodsToList branches on that code to either add rewards or show a dialog.
        if (iMsgCode == (int)(Enum_MailMsgDef.eMAIL_RECEIVE_PARCEL_MSG_RECEIVE_SUC)) {
            // 成功
            isPlayAnimation = false;

            addGoodsToList(iObject);

            // The show-off lists are rebuilt from the whole batch each time, because equipList and
            // soulCardList keep growing until the queue ends. A quality 5 item from the first mail
            // therefore stays listed on later results.
            equipShowOffList.Clear();
            soulcardShowOffList.Clear();
            foreach (Equip element in equipList) {
                if (element.Quality == 5 || element.Quality == 4) {
                    equipShowOffList.Add(element);
                }
            }
            SafeManager.Instance.Set("Mail_Equip_ShowOffList", equipShowOffList);
            foreach (SoulCard element in soulCardList) {
                if (element.detail.quality.qualityTypeID == 5 || element.detail.quality.qualityTypeID == 4) {
                    soulcardShowOffList.Add(element);
                }
            }
            SafeManager.Instance.Set("Mail_SoulCard_ShowOffList", soulcardShowOffList);


            // iObject holds the mail serial ID at index 0 and the response packet at index 1. Only
            // the three listed success codes delete the mail, and the delete result message then
            // continues the queue. Any other code, such as RECEIVE_SUC_SOUL or a failure code,
            // moves on to the next mail at once.
            MailOpenParcelResPacket tIO = iObject[1] as MailOpenParcelResPacket;
            if (tIO.error_code == (sbyte)MailError.RECEIVE_SUC ||
                tIO.error_code == (sbyte)MailError.RECEIVE_SUC_ERN ||
                tIO.error_code == (sbyte)MailError.RECEIVE_SUC_LVMAX) {

                int tMailID = (int)iObject[0];
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(MailDeleteCommand).ToString(), new object[] { tMailID });
                SafeManager.Instance.Set("isShowLoading", true);
            } else {
                checkMailAcceptIDList();
            }
        } else if (iMsgCode == (int)(Enum_MailMsgDef.eMAIL_RECEIVE_PARCEL_MSG_RECEIVE_FAIL)) {
            // 失敗
            isPlayAnimation = false;
            checkMailAcceptIDList();
        } else if (iMsgCode == (int)eMessageCode.MAIL_DELETE_RESULT) {
            checkMailAcceptIDList();
        }



        // Each closed preview shows the next entry from the end of each show-off list, so one
        // equipment and one soul card can appear per close. E.g. with counts 2 and 1, the first
        // close shows equipment index 1 and soul card index 0. The second close shows equipment
        // index 0 and, with both counts now 0, removes the shared keys.
        if (iMsgCode == (int)(Enum_UIDef.eUI_DEF_COMMAND_CLOSE_PREVIEW_UI_MSG)) {
            if (_equipShowListCount > 0) {
                _equipShowListCount--;
                ExceCommand(typeof(UI_LineShowOffMessage).ToString(), new object[] { equipShowOffList[_equipShowListCount] });
                equipShowOffList.RemoveAt(_equipShowListCount);
            }
            if (_soulcardShowListCount > 0) {
                _soulcardShowListCount--;
                ExceCommand(typeof(UI_LineShowOffMessage).ToString(), new object[] { soulcardShowOffList[_soulcardShowListCount] });
                soulcardShowOffList.RemoveAt(_soulcardShowListCount);
            }
            if (_equipShowListCount == 0 && _soulcardShowListCount == 0) {
                SafeManager.Instance.Remove("Mail_Equip_ShowOffList");
                SafeManager.Instance.Remove("Mail_SoulCard_ShowOffList");
                _equipShowListCount = 0;
                _soulcardShowListCount = 0;
            }
        }

        // Recovering a preview drops any pending show-off entries by removing the shared keys and
        // zeroing the counters. The local lists keep their items until the next successful receive
        // rebuilds them.
        if (iMsgCode == (int)(Enum_UIDef.eUI_DEF_COMMAND_RECOVER_PREVIEW_UI_MSG)) {
            SafeManager.Instance.Remove("Mail_Equip_ShowOffList");
            SafeManager.Instance.Remove("Mail_SoulCard_ShowOffList");
            _equipShowListCount = 0;
            _soulcardShowListCount = 0;
        }
    }

    /// <summary>
    /// Rebuilds the visible page from DC's mails for the tab stored in "Mail_Switch_Tab". It uses
    /// the 1-based "Mail_Page", with four mails per page, and always returns true.
    /// </summary>
    private bool UpdateList() {
        nowType = (eMailType)SafeManager.Instance.Get("Mail_Switch_Tab");
        slideList.exampleExternObjectCount = 0;

        // With animation on, the slots are first laid out with zero objects. After a claim that
        // layout step is skipped, and only the count below is applied.
        if (isPlayAnimation) {
            slideList.SetExternObjectPosition();                            //把範本物件一個一個放到對的位置，滑動清單的關鍵
        }
        slideList.MovingToStart(true);

        // Copies DC's mails for the tab into an array. tMails stays null when DC has none, which
        // gives zero slots.
        List<MailStruct> tList = new List<MailStruct>();
        MailStruct[] tMails = null;
        if (DC.GetMail(nowType) != null) {
            tList.AddRange(DC.GetMail(nowType));
            tMails = tList.ToArray();
        }

        int exampleCount = 0;
        if (tMails != null) {
            exampleCount = tMails.Length;
        }
        int Page = (int)SafeManager.Instance.Get("Mail_Page");
        // Slot count for the page is a full page of 4 when the mail total reaches Page times 4,
        // otherwise the remainder. E.g. 6 mails give 4 on page 1 and 6 % 4 = 2 on page 2, while 8
        // mails on page 2 give 4.
        if (exampleCount >= Page * 4) {
            exampleCount = 4;
        } else {
            exampleCount = exampleCount % 4;
        }

        slideList.exampleExternObjectCount = exampleCount;                // 總共要有幾個範本物件，要放幾個物件
        slideList.SetExternObjectPosition();

        // Slot i shows mail (Page - 1) * 4 + i, so slot 0 of page 2 shows the fifth mail.
        for (int i = 0; i < exampleCount; i++) {
            GameObject mailObj = slideList.externObjects[i].transform.FindChild("L_Mail_ListBtn2").gameObject;

            // The new marker is shown only for mails whose isRead is 0.
            mailObj.transform.FindChild("new").gameObject.SetActive(tMails[(Page - 1) * 4 + i].isRead == 0);

            GameObject tempObj = mailObj.transform.FindChild("time").gameObject;
            ChangeText(tMails[(Page - 1) * 4 + i].GetSendTime(), ref tempObj);

            tempObj = mailObj.transform.FindChild("mailTitle").gameObject;
            string Str_Mail_context;
            // GetNewString cuts titles at a weighted length of 16 and bodies at 32.
            Str_Mail_context = GetNewString(tMails[(Page - 1) * 4 + i].title, 16);  //彈出窗口多加入信件處理
            ChangeText(Str_Mail_context, ref tempObj);

            // 2 marks an unclaimed mail (mailState 0), which gets the receive button. 1 gets the
            // delete button and the received label.
            int showGoodsButton = 0;
            if (tMails[(Page - 1) * 4 + i].mailState == 0) {
                showGoodsButton = 2;
            } else {
                showGoodsButton = 1;
            }

            // An iconID of -1 marks a mail without an attachment. The plain body object is shown,
            // the goods field is hidden, and the delete button is forced even when mailState is 0.
            if (tMails[(Page - 1) * 4 + i].iconID == -1) {
                tempObj = mailObj.transform.FindChild("mailContent2").gameObject;
                string Str_Mail_context_tmp1;
                Str_Mail_context_tmp1 = GetNewString(tMails[(Page - 1) * 4 + i].context, 32);    //彈出窗口多加入信件處理
                ChangeText(Str_Mail_context_tmp1, ref tempObj);

                mailObj.transform.FindChild("goodsField").gameObject.SetActive(false);
                mailObj.transform.FindChild("mailContent2").gameObject.SetActive(true);//顯示無附件的信件正文物件
                mailObj.transform.FindChild("mailContent").gameObject.SetActive(false);//隱藏有附件的信件正文物件
                showGoodsButton = 1;
            } else {
                tempObj = mailObj.transform.FindChild("mailContent").gameObject;
                string Str_Mail_context_tmp2;
                Str_Mail_context_tmp2 = GetNewString(tMails[(Page - 1) * 4 + i].context, 32);    //彈出窗口多加入信件處理
                ChangeText(Str_Mail_context_tmp2, ref tempObj);

                mailObj.transform.FindChild("goodsField").gameObject.SetActive(true);
                mailObj.transform.FindChild("mailContent").gameObject.SetActive(true);//顯示有附件的信件正文物件
                mailObj.transform.FindChild("mailContent2").gameObject.SetActive(false);//隱藏無附件的信件正文物件

                tempObj = mailObj.transform.FindChild("goodsField").FindChild("goods").gameObject;
                string assetID = tMails[(Page - 1) * 4 + i].GetIconAssetID();
                // The icon loads on a TeldatiaThread coroutine, so it can appear after this method
                // returns. A null asset ID leaves the goods image as it was.
                if (assetID != null) {
                    TeldatiaThread.Start(ChangeIconList(new string[] { assetID }, new GameObject[] { tempObj }, false));
                }
            }

            if (showGoodsButton == 2) {
                // 信件沒被開啟過
                tempObj = mailObj.transform.FindChild("receiveBtn").gameObject;
                tempObj.SetActive(true);
                string tText = DC.GetGameText(eGameText.RECEIVE);
                GameObject child = tempObj.transform.FindChild("btnTitle").gameObject;
                ChangeText(tText, ref child);
                child = tempObj.transform.FindChild("btnTitleShadow").gameObject;
                ChangeText(tText, ref child);

                MailAcceptBtnLogic temBtn = tempObj.GetComponent<MailAcceptBtnLogic>();
                // The receive button carries the mail's serial ID, not its position in the list.
                temBtn.MAIL_ID = tMails[(Page - 1) * 4 + i].mailSerialID;//把ID設定給按鈕們

                // The received label and its shadow stay hidden for unclaimed mails.
                tempObj = mailObj.transform.FindChild("goodsField").FindChild("isReceive").gameObject;
                tempObj.SetActive(false);
                tempObj.transform.FindChild("isReceiveShadow").gameObject.SetActive(false);

                mailObj.transform.FindChild("deleteBtn").gameObject.SetActive(false);
            } else {
                // 信件開啟過，且已領取
                tempObj = mailObj.transform.FindChild("deleteBtn").gameObject;
                tempObj.SetActive(true);
                string tText = DC.GetGameText(eGameText.FRIEND_DELETE);
                GameObject child = tempObj.transform.FindChild("btnTitle").gameObject;
                ChangeText(tText, ref child);
                child = tempObj.transform.FindChild("btnTitleShadow").gameObject;
                ChangeText(tText, ref child);

                MailDeleteBtnLogic temBtn = tempObj.GetComponent<MailDeleteBtnLogic>();
                temBtn.MAIL_ID = tMails[(Page - 1) * 4 + i].mailSerialID;//把ID設定給按鈕們

                tempObj = mailObj.transform.FindChild("goodsField").gameObject;
                tText = DC.GetGameText(eGameText.ALREADY_RECEIVING);
                child = tempObj.transform.FindChild("isReceive").gameObject;
                child.SetActive(true);
                ChangeText(tText, ref child);

                child = tempObj.transform.FindChild("isReceive").FindChild("isReceiveShadow").gameObject;
                ChangeText(tText, ref child);
                child.SetActive(true);

                tempObj = mailObj.transform.FindChild("receiveBtn").gameObject;
                tempObj.SetActive(false);
            }

            // Each slot's Mail_SystemButtonCustomLogic is handed the whole mail struct shown in
            // it.
            Mail_SystemButtonCustomLogic customData = slideList.externObjects[i].GetComponent<Mail_SystemButtonCustomLogic>();
            customData.mailStruct = tMails[(Page - 1) * 4 + i];
        }

        return true;
    }

    /// <summary>
    /// Cuts text to a weighted length and inserts a '#' marker every 18 weight units; characters
    /// below 128 weigh 1 and all others weigh 2. The limit is checked before each character is
    /// added, so one character past the limit is kept before the '…'. E.g. a 20-letter ASCII text
    /// with limit 16 keeps 17 letters, no '#', then '…', while a 17-letter text comes back
    /// unchanged.
    /// </summary>
    public string GetNewString(string text, int LineMaxWordCount) { //文字超過設定值累加#
        int tempWordCount = 0;
        int tempLineWordCount = 0;
        string tempString = string.Empty;
        char tempChar;

        foreach (char t in text) {//檢測每個字數量
            tempChar = t;

            if (tempWordCount > LineMaxWordCount) { //超過總文字，直接結束迴圈
                tempString += "…";
                break;
            }

            tempWordCount += tempChar < 128 ? 1 : 2;
            tempLineWordCount += tempChar < 128 ? 1 : 2;

            tempString += tempChar; //累加文字

            // The line counter restarts at 0 instead of carrying the overshoot, so a wide
            // character that takes it from 17 to 19 still begins the next line at 0.
            if (tempLineWordCount >= 18) {
                tempString += "#";
                tempLineWordCount = 0;
            }

        }

        return tempString;
    }

    /// <summary>
    /// Claims every attachment on the current page. Only the slots counted in
    /// slideList.exampleExternObjectCount are checked, and only mails with mailState 0 and an
    /// iconID other than -1 are queued. The loading dialog stays open until checkMailAcceptIDList
    /// finds the queue empty.
    /// </summary>
    public void OnAllMailAcceptBtnClick(int iValue) {
        int page = (int)SafeManager.Instance.Get("Mail_Page");
        List<MailStruct> tList = new List<MailStruct>();
        MailStruct[] tMails = null;
        if (DC.GetMail(nowType) != null) {
            tList.AddRange(DC.GetMail(nowType));
            tMails = tList.ToArray();

        }
        for (int num = 0; num < slideList.exampleExternObjectCount; num++) {
            MailStruct tMailStruct = tMails[(page - 1) * 4 + num];
            if (tMailStruct.mailState == 0 && tMailStruct.iconID != -1) {
                mailAcceptIDList.Enqueue(tMailStruct.mailSerialID);
            }
        }

        NpcChatData tNpcChatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
        string npcText = null == tNpcChatData ? string.Empty : tNpcChatData.context;

        DC.GetDialogController().ShowLoading(npcText);

        TeldatiaGUIManager.Instance.SetTouchStatus(false); //接收時讓玩家不能滑動頁面和再次按接收
        // Sends the first claim; with no mail on the page qualifying it closes the loading again.
        checkMailAcceptIDList();
    }

    /// <summary>
    /// Either sends the next open-parcel command or, when the queue is empty, ends the batch.
    /// Ending closes loading, restores touch, redraws the page and, if any rewards were collected,
    /// opens the six-frame box with items, equipment, soul cards, the optional command name and
    /// formations. The batch lists and flags are then reset for the next claim.
    /// </summary>
    private void checkMailAcceptIDList() {
        if (mailAcceptIDList.Count > 0) {
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(MailOpenParcelCommand).ToString(), new object[] { mailAcceptIDList.Dequeue() });
        } else {
            DC.GetDialogController().CloseLoading();

            // 可以操作
            TeldatiaGUIManager.Instance.SetTouchStatus(true);

            UpdateList();
            if (goodsCount <= 0) {
                return;
            }
            string fn = string.Empty;
            // With a converted soul card, the amount text is stored under "Command_Use_Str" and fn
            // names DialogMsg_ChangeToItem. Otherwise fn stays empty.
            if (bShowSoulCommand) {
                SafeManager.Instance.Set("Command_Use_Str", DC.GetGameText(eGameText.CHANGE_TO_PIECE, SoulCardChangeToItemAmount));
                fn = typeof(DialogMsg_ChangeToItem).ToString();
            }
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUI_Global_SixFrameBox).ToString(), new object[] { itemList.ToArray(), equipList.ToArray(), soulCardList.ToArray(), fn, formationList.ToArray(), null });

            if (equipShowOffList != null || soulcardShowOffList != null) {
                SafeManager.Instance.Set("Mail_ShowOffList_Flag", true);
            }

            itemList.Clear();
            equipList.Clear();
            soulCardList.Clear();
            formationList.Clear();
            goodsCount = 0;
            SoulCardChangeToItemAmount = 0;
            bShowSoulCommand = false;
        }


        // Runs on every call, including each dequeue, so the show-off counters always follow the
        // current list sizes for the preview-close handling.
        _equipShowListCount = equipShowOffList.Count;
        _soulcardShowListCount = soulcardShowOffList.Count;
    }

    /// <summary>
    /// Sorts one parcel result by the packet's error_code. Rewards go into the batch lists and
    /// raise goodsCount, while formation results and failures only show a dialog.
    /// </summary>
    private void addGoodsToList(params object[] iObject) {
        MailOpenParcelResPacket tIO = iObject[1] as MailOpenParcelResPacket;
        switch (tIO.error_code) {
            case (sbyte)MailError.RECEIVE_SUC_SOUL:
                SoulCard soulCard = tIO.soulCard;
                if (soulCard != null) {
                    // Soul card results become a fragment item worth the card's sellPrice. Each
                    // card overwrites the previous amount.
                    itemList.Add(new Item() { id = 500024, amount = DC.GetSoulCardFormSoureData(soulCard.id).sellPrice });      // 傳送靈魂卡碎片
                    SoulCardChangeToItemAmount = DC.GetSoulCardFormSoureData(soulCard.id).sellPrice;
                    goodsCount++;
                    bShowSoulCommand = true;
                }
                break;
            // Both formation cases show a confirm dialog with the formation's icon and quality
            // frame, and LVMAX also names the returned study item and the formation's
            // returnAmount. Neither case adds to goodsCount.
            case (sbyte)MailError.RECEIVE_SUC_LVMAX:
                FormationData tFormationData = DC.formationService.GetFormationData(tIO.formation.id);
                DC.GetDialogController().ShowDialog(string.Empty                                           
                        , DC.GetGameText(eGameText.FORMATION_LVMAX_RETURN
                        , tFormationData.name
                        , DC.GetGameText(eGameText.COLOR_YELLOW
                                        , DC.formationService.GetStudyReturnItemData().name 
                                        + DC.GetGameText(eGameText.CROSS , tFormationData.returnAmount.ToString())
                                        )
                           )
                        , DC.GetGameText(eGameText.CONFIRM)
                        , string.Empty
                        , string.Empty
                        , string.Empty
                        , string.Empty
                        ,0
                        ,false
                        , tFormationData.assetLittleIcon
                        , tFormationData.quality.assetQualityFormation
                        , tFormationData.name
                        , " ", string.Empty);
               break;
            case (sbyte)MailError.RECEIVE_SUC_ERN:         
                FormationData tFormationUpgradeData = DC.formationService.GetFormationData(tIO.formation.id);
                DC.GetDialogController().ShowDialog(string.Empty
                        , DC.GetGameText(eGameText.FORMATION_UPGRADE_FORMAIL
                                        , DC.GetGameText(eGameText.COLOR_YELLOW, tFormationUpgradeData.name)
                         )
                        , DC.GetGameText(eGameText.CONFIRM)
                        , string.Empty
                        , string.Empty
                        , string.Empty
                        , string.Empty
                        , 0
                        , false
                        , tFormationUpgradeData.assetLittleIcon
                        , tFormationUpgradeData.quality.assetQualityFormation
                        , tFormationUpgradeData.name
                        , " ", string.Empty);
                break;
            // A plain success carries one reward. Item, equipment, soul card and formation are
            // checked in that order, and the first with a positive id is added; when none
            // qualifies, nothing is counted.
            case (sbyte)MailError.RECEIVE_SUC:
                if (tIO.item.id > 0) {
                    itemList.Add(tIO.item);
                    goodsCount++;
                } else if (tIO.equip.id > 0) {
                    equipList.Add(tIO.equip);
                    goodsCount++;
                } else if (tIO.soulCard.id > 0) {
                    soulCardList.Add(tIO.soulCard);
                    goodsCount++;
                } else if (tIO.formation.id > 0) {
                    formationList.Add(tIO.formation);
                    goodsCount++;
                } else {
                }
                break;
            // Failure codes only show a confirm dialog with the matching game text, and
            // OnMessageHandler then moves on to the next queued mail.
            case (sbyte)MailError.RECEIVE_FAIL_NOT_ITEM_ID:           //信件不存在(使用ErrorCode)
                DC.GetDialogController().ShowDialog(string.Empty, DC.GetGameText(eGameText.MSG_C_RECEIVE_FAILED), DC.GetGameText(eGameText.CONFIRM)
                    , string.Empty, string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);

                break;
            case (sbyte)MailError.RECEIVE_FAIL_NOT_MONEY:              //背包已滿
                DC.GetDialogController().ShowDialog(string.Empty, DC.GetGameText(eGameText.MSG_T_PACK_FULL_MSG)
                    , DC.GetGameText(eGameText.CONFIRM)
                    , string.Empty, string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);

                break;
            case (sbyte)MailError.RECEIVE_FAIL_ALREADY:         //已領取
                DC.GetDialogController().ShowDialog(string.Empty, DC.GetGameText(eGameText.ALREADY_RECEIVING)
                    , DC.GetGameText(eGameText.CONFIRM)
                    , string.Empty, string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);

                break;
            case (sbyte)MailError.RECEIVE_FAIL_GOODS_FULL_CARD:   // <-- 卡牌背包滿了
                DC.GetDialogController().ShowDialog(string.Empty, DC.GetGameText(eGameText.CARD_PACK_SPACE_FULL)
                    , DC.GetGameText(eGameText.CONFIRM)
                    , string.Empty, string.Empty, string.Empty, string.Empty, 0, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);
                break;
        }
    }

    /// <summary>
    /// 將輸入的字串轉換成ENUM
    /// </summary>
    /// <param name="inStr"></param>
    /// <returns></returns>
    protected override int GetEnumFromString(string inStr) {
        // 注意這裡ENUM不能亂取
        int inInt = -1;
        // Maps the scene object name "V_Mail_TList" to the MailList slot; any other name gives -1.
        switch (inStr) {
            case "V_Mail_TList":
                inInt = (int)ObjectNameType.MailList;
                break;
            default:
                inInt = -1;
                break;
        }
        return inInt;
    }
}
