/*
 * Runs the home page of the FuMo list. DoStart fills ObjectList, subscribes to DC messages, picks
 * a random starting boss banner, and lays out either the open or the closed page. While open,
 * setHomePage sends the reward-status and self-ranking commands, shows a loading dialog and blocks
 * touch. The ON_FUMO_SingleRewardStatus_Received reply lifts both, and replies arriving through
 * OnMessageHandler fill in rank, reward-tier and claim results. DoGetMethod refreshes the reset
 * countdown on every call and rotates the boss banner. DoDestroy removes the message subscription.
 */
using LanriRen;
using System;
using System.Collections.Generic;
using UnityEngine;

using P31RestKit;

/// <summary>
/// 
/// <para>縮圖說明 : 伏魔榜的首頁總控界面，下分其他所有窗口的出入口</para>
/// 
/// 
/// \ingroup Menubar
/// \ingroup UIAdhesive
///
/// \brief 伏魔榜首頁
///
/// \version 0.0.0
/// \date 2014/8/14
/// 
/// 
/// </summary>
public class Evnenia_FuMo_Homepage : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Slots in ObjectList. The scene object named "boss" fills the bossIcon slot.
    /// </summary>
    public enum ObjectNameType
    {
        None = -1,
        L_FuMo_BonusBox0 = 0,
        L_FuMo_BonusBox1 = 1,

        overText = 2,
        overTextShadow = 3,
        rankText = 4,
        barHp = 5,
        bariconField0 = 6,
        bariconField1 = 7,
        qualityFrame = 8,
        barNameText = 9,
        barNumText = 10,
        barRankText = 11,
        barRankTextShadow = 12,
        BtnText = 13, 
        BtnTextshadow = 14,
        BonusText = 15,
        receiveBtn = 16,
        receiveBtnN = 17,
        spaceResetTime = 18,
        SkyText = 19,
        bossIcon = 20,
        bossText = 21,
        bossTextShadow = 22,
        mybossText = 23,
        mybossbtn = 24,
        L_FuMo_BonusBox2 = 25,
        otherbossbtn = 26,
        otherbossText = 27,

        MAX = 28,
    };

    // 操作項目清單
    public GameObject[] ObjectList;

    /// <summary>
    /// Seconds each boss banner stays on screen before the next one is loaded.
    /// </summary>
    private float bossIconChangeTime = 5.0f;

    /// <summary>
    /// A copy of DC.fuMoService.fuMoActive, taken at start and at each reset message. It decides
    /// whether checkFuMoTime writes the countdown.
    /// </summary>
    bool isFuMoOpen;
    long endTicks;
    
    /// <summary>
    /// Starts at 0, so the first UpdateData call advances the banner at once instead of waiting 5
    /// seconds.
    /// </summary>
    float bossIconCountDown;

    FuMoBossData[] fuMoBossData;
    int bossIconIndex;

    /// <summary>
    /// The reward tier chosen by setBonusInfomation. ON_FUMO_GET_REWARD writes its result into this
    /// slot.
    /// </summary>
    int statusIndex;

    FuMoRepRewardData[] fuMoRepRewardDatas;

    /// <summary>
    /// Yellow and red equips from the last successful claim, shown one at a time as the six-frame
    /// box closes. The counter below tracks how many are still queued.
    /// </summary>
    List<Equip> equipShowOffList = new List<Equip>();

    int _equipShowOffListCount = 0;

    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        // 建立操作項目清單
        ObjectList = new GameObject[(int)ObjectNameType.MAX];

        // 設置指定物件元件
        this.SetUpData(datacenter, attentionData, targetObject);

        // 監測事件
        DC.OnMessageHandle += new DataModuleMsgHandle(OnMessageHandler);

        // 設置指定物件
        this.FindGameObject(ref this.ObjectList, targetObject);

        // This is overwritten at once by the random pick in UpdateStaticData.
        bossIconIndex = 0;
        
        ObjectList[(int)ObjectNameType.mybossbtn].AddComponent<Evnenia_Global_Tutorial_Btn>();

        // setHomePage, called from here, only sends requests. setBonusInfomation, which needs
        // fuMoRepRewardDatas, runs only once the status reply arrives.
        UpdateStaticData();

        // Must be loaded before any reward-status reply is handled, because setBonusInfomation
        // indexes it by statusIndex.
        fuMoRepRewardDatas = DC.GetFuMoRepRewardData();
    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
        UpdateData();
    }

    public void DoDestroy()
    {
        if (DC != null)
        {
            // 清除監測事件
            DC.OnMessageHandle -= new DataModuleMsgHandle(OnMessageHandler);
        }
    }

    /// <summary>
    /// Payloads arrive boxed in iObject, and their types depend on the message code.
    /// </summary>
    private void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        switch (iMsgCode)
        {
            case (int)eGameMessage.ON_FUMO_SINGLE_RANK: //個人排名
                string sFumoSingleRanking = string.Empty;
                // A ranking of -1 means unranked. Otherwise the text is the rank followed by the
                // range in brackets: rank 12 with range 5 gives "…12(5%)".
                if (DC.fuMoService.fumoCollectRanking == -1)
                {
                    sFumoSingleRanking = DC.GetGameText(eGameText.FUMO_RANK_NOW) + DC.GetGameText(eGameText.FUMO_NO_RANK_NOW);
                }
                else
                {
                    sFumoSingleRanking = DC.GetGameText(eGameText.FUMO_RANK_NOW) + DC.fuMoService.fumoCollectRanking + "(" +
                    DC.fuMoService.fumoCollectRange + "%)";
                }

                ChangeText(sFumoSingleRanking, ref ObjectList[(int)ObjectNameType.barRankText]);
                ChangeText(sFumoSingleRanking, ref ObjectList[(int)ObjectNameType.barRankTextShadow]);
                break;

            // Re-reading the active flag and calling setHomePage sends the status and ranking
            // requests again when open, or switches to the closed layout.
            case (int)eGameMessage.ON_FUMO_SELF_RANK_RESET: //重置前先執行個人排名跟獎勵狀態
                isFuMoOpen = DC.fuMoService.fuMoActive;
                setHomePage(isFuMoOpen);                    //跟重置前的 isFuMoOpen作比較 開關首頁
                break;

            case (int)eGameMessage.ON_FUMO_SingleRewardStatus_Received:
                // These components are added on the first status reply only and reused after that.
                if (ObjectList[(int)ObjectNameType.bariconField1].GetComponent<OpenReviewBtnLogic>() == null)
                    ObjectList[(int)ObjectNameType.bariconField1].AddComponent<OpenReviewBtnLogic>();

                if (ObjectList[(int)ObjectNameType.receiveBtn].GetComponent<FuMoGetRepRewardButtonLogic>() == null)
                    ObjectList[(int)ObjectNameType.receiveBtn].AddComponent<FuMoGetRepRewardButtonLogic>();
                // Both components must exist before setBonusInfomation reads them. This reply also
                // lifts the loading dialog and touch lock set in setHomePage.
                setBonusInfomation();
                DC.GetDialogController().CloseLoading();
                TeldatiaGUIManager.Instance.SetTouchStatus(true);
                break;

            case (int)eGameMessage.ON_FUMO_GET_REWARD:      //領出獎勵結果
                FuMoRepRewardResPacket fuMoRepRewardResPacket;
                // The result comes from the packet stored on DC, not from iObject. Codes other
                // than -1, -2 and 0 only close the loading dialog.
                int result = DC.fuMoRepRewardResPacket.error_code;

                switch (result)
                {
                    case -1:    //伏魔獎勵請求失敗
                        DC.GetDialogController().ShowDialog(string.Empty, DC.GetGameText(eGameText.MSG_C_RECEIVE_FAILED),
                                                                     DC.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty);
                        break;
                    case -2:    //背包已滿
                        DC.GetDialogController().ShowDialog(string.Empty, DC.GetGameText(eGameText.MSG_T_PACK_FULL_MSG),
                                                                            DC.GetGameText(eGameText.CONFIRM), string.Empty, string.Empty, string.Empty, string.Empty);
                        break;
                    // On success, yellow and red equips are queued for show-off, the six-frame box
                    // opens with all items and equips, and 2 is written into the claimed tier's
                    // status slot. setBonusInfomation then picks the next tier whose status is
                    // below AlreadyGet.
                    case 0:
                        fuMoRepRewardResPacket = DC.fuMoRepRewardResPacket;
                        equipShowOffList.Clear();
                        foreach (Equip equip in fuMoRepRewardResPacket.equips_data)
                        {
                            if (equip.detail.quality.qualityTypeID == (int)eItemQuality.YELLOW
                                || equip.detail.quality.qualityTypeID == (int)eItemQuality.RED)
                                equipShowOffList.Add(equip);
                        }

                        SafeManager.Instance.Set("FuMo_ShowOffFlag", true);
                        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUI_Global_SixFrameBox).ToString(), fuMoRepRewardResPacket.items_data, fuMoRepRewardResPacket.equips_data, null);
                        DC.fuMoRepRewardStatusResPacket.status[statusIndex] = 2;
                        setBonusInfomation();
                        break;
                }
                
                // On an error code the list is not touched, so the counter takes whatever count
                // the list already holds.
                _equipShowOffListCount = equipShowOffList.Count;
                DC.GetDialogController().CloseLoading();
                TeldatiaGUIManager.Instance.SetTouchStatus(true);
                break;

            case (int)eGameMessage.SIX_FRAME_BOX_LIST_CLOSE:
                // Each close shows and removes the last queued equip, so the equips appear in
                // reverse order. With 2 queued, the first close shows index 1 and the second shows
                // index 0; a third close only clears the queue.
                if (_equipShowOffListCount > 0)
                {
                    --_equipShowOffListCount;
                    TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_LineShowOffMessage).ToString(), equipShowOffList[_equipShowOffListCount]);
                    equipShowOffList.RemoveAt(_equipShowOffListCount);
                }
                else
                {
                    _equipShowOffListCount = 0;
                    equipShowOffList.Clear();
                }
                break;

            case (int)eGameMessage.OPEN_LINE_INVITE_READY:
                TeldatiaDebug.Log("NOT Binding Line!");
                break;

            case (int)eGameMessage.CENTER_WARINING_MSG:
                // iObject[0] must be a boxed byte holding a broadcast type. Types other than
                // FuMoFriend and FuMoSelf change nothing.
                byte BroType = (byte)iObject[0];

                switch((eBroadcastType)BroType)
                {
                    case eBroadcastType.FuMoFriend:
                        ((Component)ObjectList[(int)ObjectNameType.L_FuMo_BonusBox2].transform.FindChild("tip")).gameObject.SetActive((DC.fuMoService.FuMoTipCount() > 0));      //+1才會顯示首頁紅點
                        break;
                    case eBroadcastType.FuMoSelf:
                        ((Component)ObjectList[(int)ObjectNameType.L_FuMo_BonusBox2].transform.FindChild("tip")).gameObject.SetActive(true);      //重置後紅點馬上出現
                        break;
                }
                break;

            default:
                break;
        }
    }

    #region 內部函數

    /// <summary>
    /// 靜態資料更新
    /// </summary>
    bool UpdateStaticData()
    {
        // 更新出現的Boss
        fuMoBossData = DC.fuMoService.GetBossReviewList();
        // Random.Range with int arguments excludes the upper bound, so the start index lies in
        // 0..Length-1. An empty list gives 0, and UpdateData then has no banner entry to read.
        bossIconIndex = UnityEngine.Random.Range(0, fuMoBossData.Length);

        //畫面開啟先執行獎勵狀態跟個人排名，再顯示首頁
        isFuMoOpen = DC.fuMoService.fuMoActive;
        // Depending on the active flag, this fires the status and ranking requests or sets up the
        // closed layout.
        setHomePage(isFuMoOpen);                       //設定首頁開關狀況
        ((Component)ObjectList[(int)ObjectNameType.L_FuMo_BonusBox2].transform.FindChild("tip")).gameObject.SetActive((DC.fuMoService.FuMoTipCount() > 0));
   
        setBossInfomation();    //設定B0ss顯示的字
        
        return true;
    }

    /// <summary>
    /// 資料更新
    /// </summary>
    void UpdateData()
    {
        // The countdown text is rewritten on every call.
        checkFuMoTime();
        
        bossIconCountDown -= Time.deltaTime;
        if (bossIconCountDown <= 0f)
        {
            bossIconCountDown = bossIconChangeTime;
            // The index wraps around. With 3 bosses it goes 2 → 3 → 0.
            bossIconIndex++;
            if (bossIconIndex >= fuMoBossData.Length)
                bossIconIndex = 0;

            //圖片
            GameObject[] bossIconObj = new GameObject[] { ObjectList[(int)ObjectNameType.bossIcon] };
            // The callback copies bossIconObj[0] back into the slot, so whatever object the icon
            // loader leaves in the array becomes the bossIcon entry.
            TeldatiaThread.Start(ChangeIconList(new string[] { fuMoBossData[bossIconIndex].assetBossBanner }, bossIconObj, false, () =>
            {
                ObjectList[(int)ObjectNameType.bossIcon] = bossIconObj[0];
            }));
        }
    }

    //時間歸零重置
    private void checkFuMoTime()
    {
        // The value is re-read on every call, even while closed, but it is shown only while open.
        endTicks = DC.fuMoNextResetTimer.Ticks;
        if (isFuMoOpen)
        {
            // The ticks of fuMoNextResetTimer become a TimeSpan, and days fold into hours. For
            // example, 2 days 5 h gives 53 in the hours argument.
            TimeSpan FMresetT = new TimeSpan(endTicks);
            string strFuMoTime =  DC.GetGameText(eGameText.STORE_ACTIVE_INTERVAL, FMresetT.Days * 24 + FMresetT.Hours, FMresetT.Minutes, FMresetT.Seconds);

            ChangeText(strFuMoTime, ref ObjectList[(int)ObjectNameType.spaceResetTime]);
        }
    }

    //顯示第一個獎勵
    private void setBonusBox1()
    {
        // The reward name and small icon both come from the source data of the same fixed item ID.
        string firstRewardName = DC.GetItemFormSoureData(500008).name;
        ChangeText(firstRewardName, ref ObjectList[(int)ObjectNameType.barNameText]);
        ChangeText(DC.GetGameText(eGameText.FUMO_REWARD_LIST), ref ObjectList[(int)ObjectNameType.BtnText]);
        ChangeText(DC.GetGameText(eGameText.FUMO_REWARD_LIST), ref ObjectList[(int)ObjectNameType.BtnTextshadow]);

        TeldatiaThread.Start(ChangeIconList(new string[]
        {
            DC.GetItemFormSoureData(500008).assetLittleIcon
        }, new GameObject[] { 
            ((Component)ObjectList[(int)ObjectNameType.bariconField0].transform.FindChild("icon")).gameObject
        }, true));
    }

    // 設定伏魔榜獎勵資訊
    private void setBonusInfomation()
    {
        // statusIndex becomes the first tier whose status is below AlreadyGet. If every tier has
        // reached AlreadyGet, it ends on the last tier. An empty array leaves it unchanged.
        byte[] status = DC.fuMoRepRewardStatusResPacket.status;
        for (int i = 0; i < status.Length; i++)
        {
            if (status[i] < (int)eFuMoAwardType.AlreadyGet)
            {
                this.statusIndex = i;
                break;
            }
            else
            {
                this.statusIndex = i;
            }
        }

        // Shows prestige over the tier's requirement. The bar gets the plain ratio, so 150 out of
        // 200 gives 0.75, and a ratio above 1 is not capped here.
        ChangeText(DC.GetGameText(eGameText.DIVIDE, DC.prestige.ToString(), fuMoRepRewardDatas[statusIndex].repRequire), ref ObjectList[(int)ObjectNameType.barNumText]);
        ObjectList[(int)ObjectNameType.barHp].GetComponent<TeldatiaLayerDefaultBar>().barThumb = (float)DC.prestige / (float)fuMoRepRewardDatas[statusIndex].repRequire;

        //連結頁面
        OpenReviewBtnLogic openReviewBtnLogic = ObjectList[(int)ObjectNameType.bariconField1].GetComponent<OpenReviewBtnLogic>();
        string iconURL = string.Empty;

        int itemID = 0; //for open review page, transmission
        // An item reward hides the quality frame. An equip reward loads the quality background and
        // shows the frame. If neither is set, the icon URL stays empty and itemID stays 0.
        if (fuMoRepRewardDatas[statusIndex].itemID != null)                     //道具ID
        {
            iconURL = EquipItemProxy.GetGoods(fuMoRepRewardDatas[statusIndex].itemID.itemID).GetDetailProxy().assetLittleIcon;
            itemID = fuMoRepRewardDatas[statusIndex].itemID.itemID;

            ((Component)ObjectList[(int)ObjectNameType.bariconField1].transform.FindChild("qualityFrame")).gameObject.SetActive(false);
        }
        else if (fuMoRepRewardDatas[statusIndex].equipID != null)               //角色ID
        {
            iconURL = EquipItemProxy.GetGoods(fuMoRepRewardDatas[statusIndex].equipID.equipID).GetDetailProxy().assetLittleIcon;
            itemID = fuMoRepRewardDatas[statusIndex].equipID.equipID;

            //設置品質底圖
            TeldatiaThread.Start(ChangeIconList(new string[] { fuMoRepRewardDatas[statusIndex].equipID.quality.assetQualityBack }, new GameObject[] { ObjectList[(int)ObjectNameType.qualityFrame] }, false));
            ((Component)ObjectList[(int)ObjectNameType.bariconField1].transform.FindChild("qualityFrame")).gameObject.SetActive(true);
        }

        // Points the review button at the goods review page for the chosen item or equip ID.
        openReviewBtnLogic.Target = OpenReviewBtnLogic.eTarget.GoToGoodsReview;
        openReviewBtnLogic.SetObjects(itemID);

        GameObject icon = ((Component)ObjectList[(int)ObjectNameType.bariconField1].transform.FindChild("icon")).gameObject;
        TeldatiaThread.Start(ChangeIconList(new string[] { iconURL }, new GameObject[] { icon }, false));

        //領取按鈕設置
        bool isReceive = status[statusIndex] == (int)eFuMoAwardType.HaveNotReceived ? true : false;
        ObjectList[(int)ObjectNameType.receiveBtn].SetActive(isReceive);
        ObjectList[(int)ObjectNameType.receiveBtnN].SetActive(!isReceive);

        FuMoGetRepRewardButtonLogic logic = ObjectList[(int)ObjectNameType.receiveBtn].GetComponent<FuMoGetRepRewardButtonLogic>();
        // Tells the claim button which tier it claims.
        logic.index = statusIndex;
    }

    void setBossInfomation()
    {
        ChangeText(DC.GetGameText(eGameText.FUMO_SPLIT), ref ObjectList[(int)ObjectNameType.SkyText]);

        ChangeText(DC.GetGameText(eGameText.FUMO_BOSS_BANNER_MESSAGE), ref ObjectList[(int)ObjectNameType.bossText]);
        ChangeText(DC.GetGameText(eGameText.FUMO_BOSS_BANNER_MESSAGE), ref ObjectList[(int)ObjectNameType.bossTextShadow]);

        ChangeText(DC.GetGameText(eGameText.FUMO_MYFRIEND_FUMO_LIST), ref ObjectList[(int)ObjectNameType.mybossText]);

        ChangeText(DC.GetGameText(eGameText.FUMO_CALL_FUMO_LIST), ref ObjectList[(int)ObjectNameType.otherbossText]);

    }

    /// <summary>
    /// Open: requests reward status and ranking and shows loading with a random NPC tip, which is
    /// empty if none is found. Touch is blocked until the status reply arrives. BonusBox1 is shown
    /// and the countdown is drawn.
    /// </summary>
    private void setHomePage(bool isOpen)
    {
        if(isOpen)
        {
            //公開
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoRepRewardStatusCommand).ToString());
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoSelfRaningCommand).ToString());
            NpcChatData npcData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)eNPCCondition.FUMO);
            string sMsg = npcData == null ? string.Empty : npcData.context;
            DC.GetDialogController().ShowLoading(sMsg);  //讀條
            TeldatiaGUIManager.Instance.SetTouchStatus(false);

            ObjectList[(int)ObjectNameType.L_FuMo_BonusBox0].SetActive(false);
            ObjectList[(int)ObjectNameType.L_FuMo_BonusBox1].SetActive(true);

            GameObject go_bonusText2 = ((Component)ObjectList[(int)ObjectNameType.L_FuMo_BonusBox1].transform.FindChild("BonusText")).gameObject;
            ChangeText(DC.GetGameText(eGameText.FUMO_REWARD), ref go_bonusText2);

            setBonusBox1();         //設定第一格獎勵
            checkFuMoTime();        //計算活動時間
        }
        else
        {
            //結束
            ObjectList[(int)ObjectNameType.L_FuMo_BonusBox0].SetActive(true);
            // Closed: shows BonusBox0 with the wait-for-wake text and the last-week rank label,
            // and hides BonusBox1.
            ObjectList[(int)ObjectNameType.L_FuMo_BonusBox1].SetActive(false);

            GameObject go_bonusText1 = ((Component)ObjectList[(int)ObjectNameType.L_FuMo_BonusBox0].transform.FindChild("BonusText")).gameObject;
            ChangeText(DC.GetGameText(eGameText.FUMO_REWARD), ref go_bonusText1);

            ChangeText(DC.GetGameText(eGameText.FUMO_GAMEOVER_WAIT_WAKEUP), ref ObjectList[(int)ObjectNameType.overText]);
            ChangeText(DC.GetGameText(eGameText.FUMO_GAMEOVER_WAIT_WAKEUP), ref ObjectList[(int)ObjectNameType.overTextShadow]);
            ChangeText(DC.GetGameText(eGameText.FUMO_LASTWEEK_RANK), ref ObjectList[(int)ObjectNameType.rankText]);
        }
    }
    #endregion

    #region GetEnumFromString
    /// <summary>
    /// Maps a scene object name to its ObjectList slot. Unknown names return None (-1).
    /// </summary>
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "L_FuMo_BonusBox0":
                return (int)ObjectNameType.L_FuMo_BonusBox0;

            case "L_FuMo_BonusBox1":
                return (int)ObjectNameType.L_FuMo_BonusBox1;

            case "overText":
                return (int)ObjectNameType.overText;

            case "overTextShadow":
                return (int)ObjectNameType.overTextShadow;

            case "rankText":
                return (int)ObjectNameType.rankText;

            case "barHp":
                return (int)ObjectNameType.barHp;

            case "bariconField0":
                return (int)ObjectNameType.bariconField0;

            case "bariconField1":
                return (int)ObjectNameType.bariconField1;

            case "qualityFrame":
                return (int)ObjectNameType.qualityFrame;

            case "barNameText":
                return (int)ObjectNameType.barNameText;

            case "barNumText":
                return (int)ObjectNameType.barNumText;

            case "barRankText":
                return (int)ObjectNameType.barRankText;

            case "barRankTextShadow":
                return (int)ObjectNameType.barRankTextShadow;

            case "BtnText":
                return (int)ObjectNameType.BtnText;

            case "BtnTextshadow":
                return (int)ObjectNameType.BtnTextshadow;

            case "BonusText":
                return (int)ObjectNameType.BonusText;

            case "receiveBtn":
                return (int)ObjectNameType.receiveBtn;

            case "receiveBtnN":
                return (int)ObjectNameType.receiveBtnN;

            case "spaceResetTime":
                return (int)ObjectNameType.spaceResetTime;

            case "SkyText":
                return (int)ObjectNameType.SkyText;

            // The scene object named "boss" is the one UpdateData swaps banner images into.
            case "boss":
                return (int)ObjectNameType.bossIcon;

            case "bossText":
                return (int)ObjectNameType.bossText;

            case "bossTextShadow":
                return (int)ObjectNameType.bossTextShadow;

            case "mybossText":
                return (int)ObjectNameType.mybossText;

            case "mybossbtn":
                return (int)ObjectNameType.mybossbtn;

            case "L_FuMo_BonusBox2":
                return (int)ObjectNameType.L_FuMo_BonusBox2;

            case "otherbossbtn":
                return (int)ObjectNameType.otherbossbtn;

            case "otherbossText":
                return (int)ObjectNameType.otherbossText;

        }

        return (int)ObjectNameType.None;
    }
    #endregion
}
