/*
 * Drives three views that share the Evnenia_Base_Display helpers: a reward list filled from a
 * module, one row of a player ranking list, and the ranking list screen that owns those rows. Each
 * class maps child object names to enum slots through GetEnumFromString, fills a GameObject array
 * sized by its MAX entry, then writes texts and icons into those slots. The list screen requests
 * the ranking through a GUI command. When the server answers, it sizes the slide and queues detail
 * downloads for players whose cache is missing or expired, sending one request per WuYing data
 * message. Each row polls in DoGetMethod until its player's detail is cached, then totals the
 * power once and wires its review button. While the SafeManager holds a ColosseumSelectTarget key,
 * both UpdateData methods return false and touch nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Shows the rewards returned by the training trip module as icon, amount and review-button slots
/// inside a slide list.
/// </summary>
public class Evnenia_TrainingTrip_PopViewDisplay : Evnenia_Base_Display ,IDataCenterAdhesives
{
    
    TrainingTripModule mTrainingTripModule;
    /// <summary>
    /// Looks up the TrainingTripModule by its type name on first access and caches it, so later
    /// reads skip the manager lookup; if the lookup fails, the next access tries again.
    /// </summary>
    private TrainingTripModule mM
    {
        get
        {
            if (mTrainingTripModule == null)
            {
                mTrainingTripModule = TeldatiaModuleManager.Instance.FindModule(typeof(TrainingTripModule).ToString()) as TrainingTripModule;
            }
            return mTrainingTripModule;
        }
    }
    enum eControlObjName
    {
        None = -1
        , productText
        ,V_TrainingTrip_ProductList
        , MAX
    }
    /// <summary>
    /// Holds one child object per eControlObjName entry, indexed by the enum value; None (-1) and
    /// MAX get no slot.
    /// </summary>
    GameObject[] mControlObjS = new GameObject[(int)eControlObjName.MAX];

    Item[] mAllRewardList;//獲取的獎勵物品
    #region iDataCenterAdhesives (interface) 實作
    /*-----------------------------------------
			 * 下方實作 interface 的方法
			 * ----------------------------------------*/

    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // SetUpData runs first because it takes the data center; it gets no target object here,
        // and the target is passed straight to FindGameObject instead.
        SetUpData(iDataCenter, string.Empty, null);
        FindGameObject(ref mControlObjS, iTargetObject);
        // The reward list must be read before SetItemList, which indexes it by slot position.
        mAllRewardList = mM.GetAllRewardList(1);
        ChangeText(DC.GetGameText(eGameText.PRACTICE_BOX_CAN_NOT_REPEAT_AND_SOME_CHANCE), ref mControlObjS[(int)eControlObjName.productText], false);
        SetItemList();
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
    }

    public void DoDestroy()
    {
    }
    #endregion
    /*==========================================
	 * 實作 abstract method
	 *==========================================*/
    #region implements abstract

    /// <summary>
    /// 列舉覆寫
    /// </summary>
    /// <param name="iStr"></param>
    /// <returns></returns>
    protected override int GetEnumFromString(string iStr)
    {
        if (System.Enum.IsDefined(typeof(eControlObjName), iStr))
        {
            return (int)System.Enum.Parse(typeof(eControlObjName), iStr);
        }
        return -1;
    }

    #endregion

    /// <summary>
    /// Fills each extern slot of the list's slide with reward i: the icon is loaded on a
    /// TeldatiaThread, the amount is written as "x" plus the count, and the icon's review button is
    /// set to open item review for that reward. The reward list must hold at least
    /// exampleExternObjectCount entries, because slot i reads reward i.
    /// </summary>
    private void SetItemList()
    {
        TeldatiaLayerSlideAndExtern item = (mControlObjS[(int)eControlObjName.V_TrainingTrip_ProductList].GetComponent<TeldatiaLayerSlideAndExtern>());
        for (int i = 0; i < item.exampleExternObjectCount; i++)
        {
            GameObject iconObj = item.externObjects[i].transform.Find("icon/itemIcon").gameObject;
            {
                TeldatiaThread.Start(ChangeIconList(new string[] { mAllRewardList[i].detail.assetLittleIcon }, new GameObject[] { iconObj }, true));//改為用AuerThread	
            }
            GameObject textObj = item.externObjects[i].transform.Find("icon/numberText").gameObject;
            // An amount of 3 is shown as "x3".
            ChangeText("x" + mAllRewardList[i].amount.ToString(), ref textObj, false);

            var itemReviewOpenBtnEvnenia = item.externObjects[i].transform.FindChild("icon").GetComponent<OpenReviewBtnLogic>();

            itemReviewOpenBtnEvnenia.Target = OpenReviewBtnLogic.eTarget.GoToItemReview;
            itemReviewOpenBtnEvnenia.SetObjects(new object[] { mAllRewardList[i] });
        }
    }
}

/// <summary>
/// 上方訊息顯示
/// [attentionData] = null
/// </summary>
public class Evnenia_Colosseum_Enemy : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum ObjectNameType
    {
        None = -1,
        rankBase,
        rankText,
        range1,
        range2,
        range3,
        playerIcon,
        plalyerName,
        playerPower,
        buttleBtn,
        buttleBtnTitle,
        buttleBtnTitleShadow,
        MAX
    }

    public GameObject[] ObjectList;
    TeldatiaExtenGameItemBase extItem;
    RankingStruct RankData;

    bool isLoading = true;
    int timer;

    /// <summary>
    /// 類別變更覆寫，需與上方列舉相對應
    /// </summary>
    /// <param name="inStr"></param>
    /// <returns></returns>
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "rankBase":
            { return (int)ObjectNameType.rankBase; }
            case "rankText":
            { return (int)ObjectNameType.rankText; }
            case "range1":
            { return (int)ObjectNameType.range1; }
            case "range2":
            { return (int)ObjectNameType.range2; }
            case "range3":
            { return (int)ObjectNameType.range3; }
            case "playerIcon":
            { return (int)ObjectNameType.playerIcon; }
            case "plalyerName":
            { return (int)ObjectNameType.plalyerName; }
            case "playerPower":
            { return (int)ObjectNameType.playerPower; }
            case "buttleBtn":
            { return (int)ObjectNameType.buttleBtn; }
            case "btnTitle":
            { return (int)ObjectNameType.buttleBtnTitle; }
            case "btnTitleShadow":
            { return (int)ObjectNameType.buttleBtnTitleShadow; }
            default:
                return (int)ObjectNameType.None;
        }
    }
    /// <summary>
    /// Stays -1 until the power total has been computed. UpdatePowerData uses a value of 0 or more
    /// as its sign that the work is done.
    /// </summary>
    int mPower = -1; // 防止重算

    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        ObjectList = new GameObject[(int)ObjectNameType.MAX];

        SetUpData(datacenter, attentionData, targetObject);

        FindGameObject(ref ObjectList, targetObject);

        // Only the static row data is written here; power is left to DoGetMethod, because the
        // player's detail may not be cached yet.
        UpdateData();
    }
    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
        // Called repeatedly, so each call either animates the loading text or finishes the power
        // total.
        UpdatePowerData();
    }

    public void DoDestroy()
    {
    }

    /// <summary>
    /// Returns true only on the call that computes the total power. It returns false when the row
    /// has no ranking data, while the detail is still missing, and after the total is already set.
    /// </summary>
    private bool UpdatePowerData()
    {
        if (RankData == null)
        {
            return false;
        }
        var chatData = DC.GetOtherPlayerDeital(RankData.playerID);
        if (chatData == null)
        {
            // While the detail is missing, the text switches between the loading message and an
            // empty string. The timer counts calls and flips isLoading every 31 calls, so the
            // first 30 calls show loading, and the next stretch of 31 calls shows blank.
            string tmpstr = string.Empty;
            timer++;
            if (timer > 30)
            {
                timer = 0;
                isLoading = !isLoading;
            }
            if (isLoading)
            {
                tmpstr = DC.GetGameText(eGameText.LOADING);
            }
            ChangeText(tmpstr, ref ObjectList[(int)ObjectNameType.playerPower], false);
        }

        // Runs once: when the detail exists and mPower is still negative.
        if (!(chatData == null || mPower >= 0))
        {
            var teams = chatData.wuYingPartnerData;
            // Partners with an ID of 0 or less are skipped.
            foreach (var tmpPar in teams.Where(x => x.partnerID > 0))
            {
                mPower += tmpPar.GetPower();
            }
            // Because mPower starts at -1, adding 1 after the loop leaves the plain sum. For
            // partner powers 100 and 200: -1 + 100 + 200 = 299, then 300. With no partners the
            // result is 0, which still marks the total as done.
            mPower++; // 先直接加1使其和原本算法一樣。原本算法為單隻逐次進位後再加總，使得下文老數據解壓相容性改算法會差1點。
            ChangeText(DC.GetGameText(eGameText.TOTAL_POWER, mPower), ref ObjectList[(int)ObjectNameType.playerPower], false);

            var reviewOpenBtnEvnenia = mTargetObject.GetComponent<OpenReviewBtnLogic>();
            reviewOpenBtnEvnenia.Target = OpenReviewBtnLogic.eTarget.GoToPlayerReview;
            // The review button receives the player's ID, a function value and two game text keys,
            // in this order.
            reviewOpenBtnEvnenia.SetObjects(new object[] { chatData.playerID, 
                (int)eFunctionName.N7,
                eGameText.CHALLENGE,
                eGameText.FRIEND_INVITE });
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads this row's entry from the ranking array using the slot number on the row's
    /// TeldatiaExtenGameItemBase, then writes rank, icon, name and challenge data. The power slot
    /// shows loading before the null check, so a row without data still shows loading.
    /// </summary>
    bool UpdateData()
    {
        if (SafeManager.Instance.ContainsKey(SafeDataEnum.ColosseumSelectTarget.ToString()))
        {
            return false;
        }
        if (extItem == null)
        {
            // The component is fetched once and reused on later calls.
            extItem = mTargetObject.GetComponent<TeldatiaExtenGameItemBase>();
        }
        RankData = DC.allWuYingRankingStruct[extItem.num];
        ChangeText(DC.GetGameText(eGameText.LOADING), ref ObjectList[(int)ObjectNameType.playerPower], false);

        if (RankData == null)
        {
            return false;
        }
        // The rank goes into one of three text slots by digit count: 57 goes to range1, 250 to
        // range2, 1200 to range3. Zero and negative ranks also land in range1.
        if (RankData.playerRanking <= 99)
        {
            ChangeText(RankData.playerRanking.ToString(), ref ObjectList[(int)ObjectNameType.range1], false);
        }
        else if (RankData.playerRanking <= 999)
        {
            ChangeText(RankData.playerRanking.ToString(), ref ObjectList[(int)ObjectNameType.range2], false);
        }
        else
        {
            ChangeText(RankData.playerRanking.ToString(), ref ObjectList[(int)ObjectNameType.range3], false);
        }
        ChangeText(DC.GetGameText(eGameText.RANKING), ref ObjectList[(int)ObjectNameType.rankText], false);

        int iconId = RankData.playerIconID;
        string iconUrl = "soulcard_icon_default"; //頭像底圖
        // An icon ID of -1 keeps the default icon name. Any other ID is resolved through
        // EquipItemProxy to its small icon asset.
        if (iconId != -1)
        {
            iconUrl = EquipItemProxy.GetGoods(iconId).GetDetailProxy().assetLittleIcon;
        }
        // The two icon names pair with the two target objects by position: the rank icon goes to
        // rankBase, the player icon to playerIcon.
        TeldatiaThread.Start(ChangeIconList(new string[] {
                RankData.WuYingRankingData.assetRankIcon,
                iconUrl }, new GameObject[] {
                ObjectList[(int)ObjectNameType.rankBase],
                ObjectList[(int)ObjectNameType.playerIcon]}, false));

        ChangeText(RankData.name.ToString(), ref ObjectList[(int)ObjectNameType.plalyerName], false);

        var colosseumChallengeBtn = ObjectList[(int)ObjectNameType.buttleBtn].GetComponent<ColosseumChallengeBtnLogic>();
        {
            // The challenge button keeps the target rank, so a challenge from this row refers to
            // the rank shown.
            colosseumChallengeBtn.targetRank = RankData.playerRanking;
            string gameText = DC.GetGameText(eGameText.CHALLENGE);
            ChangeText(gameText, ref ObjectList[(int)ObjectNameType.buttleBtnTitle], false);
            ChangeText(gameText, ref ObjectList[(int)ObjectNameType.buttleBtnTitleShadow], false);
        }
        return true;
    }
}
//=====================================================
/// <summary>
/// 上方訊息顯示
/// [attentionData] = null
/// </summary>
public class Evnenia_Colosseum_EnemyList : Evnenia_Base_Display, IDataCenterAdhesives
{
    public enum ObjectNameType
    {
        None = -1,
        title,
        titleShadow,
        buttleList,
        backBtnText,
        Global_BackBtn,
        rankBase,
        rankText,
        range1,
        range2,
        range3,
        playerIcon,
        plalyerName,
        playerPower,
        resetBut,
        resetText,
        resetTextShadow,
        MAX
    }
    /// <summary>
    /// 類別變更覆寫，需與上方列舉相對應
    /// </summary>
    /// <param name="inStr"></param>
    /// <returns></returns>
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "title":
                {
                    return (int)ObjectNameType.title;
                }
            case "titleShadow":
                {
                    return (int)ObjectNameType.titleShadow;
                }
            case "V_WuYing_ButtleList":
                {
                    return (int)ObjectNameType.buttleList;
                }
            case "backBtnText":
                {
                    return (int)ObjectNameType.backBtnText;
                }
            case "Global_BackBtn":
                {
                    return (int)ObjectNameType.Global_BackBtn;
                }
            case "rankBase":
                {
                    return (int)ObjectNameType.rankBase;
                }
            case "rankText":
                {
                    return (int)ObjectNameType.rankText;
                }
            case "range1":
                {
                    return (int)ObjectNameType.range1;
                }
            case "range2":
                {
                    return (int)ObjectNameType.range2;
                }
            case "range3":
                {
                    return (int)ObjectNameType.range3;
                }
            case "playerIcon":
                {
                    return (int)ObjectNameType.playerIcon;
                }
            case "plalyerName":
                {
                    return (int)ObjectNameType.plalyerName;
                }
            case "playerPower":
                {
                    return (int)ObjectNameType.playerPower;
                }
            case "yesBut":
                {
                    return (int)ObjectNameType.resetBut;
                }
            case "yesText":
                {
                    return (int)ObjectNameType.resetText;
                }
            case "yesTextShadow":
                {
                    return (int)ObjectNameType.resetTextShadow;
                }
            default:
                {
                    return (int)ObjectNameType.None;
                }
        }
    }
    public GameObject[] ObjectList;
    /// <summary>
    /// Player IDs still waiting for a detail download. They are dequeued one per WuYing data
    /// message, so only one request is sent at a time.
    /// </summary>
    Queue<int> PlayersIDs = new Queue<int>();
    int defaultBadgeAmount = 0;
    TeldatiaLayerSlideAndExtern slide;
    /// <summary>
    /// Set whenever the countdown text is shown, so that the challenge-count title is written only
    /// once after the timer runs out.
    /// </summary>
    bool isChangeTitleWord = true;
    bool isWuYingOpen = false;
    bool isFighting = false;
    /// <summary>
    /// Lets the "closed" dialog appear only once, even though DoGetMethod keeps being called.
    /// </summary>
    bool isMessageOpen = true;
    /// <summary>
    /// Runs after the list's sequence has finished moving in. It gives touch back, which
    /// resetEnemyList turned off, and moves the slide to its end.
    /// </summary>
    public void IsCompleteIn()
    {
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
        slide.MovingToEnd(false);
    }

    public void IsCompleteOut()
    {

    }

    /// <summary>
    /// Completion listener for the slide: once the rows are placed, it plays the list's move-in
    /// sequence, which ends in IsCompleteIn.
    /// </summary>
    public void IsCompleteExtern(bool s)
    {
        if (slide != null)
        {
            ObjectList[(int)ObjectNameType.buttleList].GetComponent<TeldatiaLayerSequence>().SequenceMovingIn(IsCompleteIn);
        }
    }

    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        ObjectList = new GameObject[(int)ObjectNameType.MAX];

        SetUpData(datacenter, attentionData, targetObject);
        // Subscribes before any request is sent, so the server's ranking reply is not missed;
        // DoDestroy removes this handler.
        DC.OnMessageHandle += OnMessageHandler;
        FindGameObject(ref ObjectList, targetObject);
        // Sets the ColosseumRankUpgrade flag to false each time the screen starts.
        SafeManager.Instance.Set(SafeDataEnum.ColosseumRankUpgrade.ToString(), false);

        slide = ObjectList[(int)ObjectNameType.buttleList].GetComponent<TeldatiaLayerSlideAndExtern>();
        // The slide must be cached before resetEnemyList and the reset button use it.
        slide.AddCompleteListener(IsCompleteExtern);
        isWuYingOpen = DC.wuYingService.wuYingActive;
        resetEnemyList();
        ChangeText(DC.GetGameText(eGameText.BACK), ref ObjectList[(int)ObjectNameType.backBtnText], false);

        SetSelfRankingStruct();
        this.AddComponent<Evnenia_Global_Tutorial_Btn>(ObjectList[(int)ObjectNameType.Global_BackBtn]);


        #region 新手教學-進入排名頁
        // Runs the tutorial-finished command and then clears the new flag, so this happens only on
        // the first visit.
        if (DC.IsFunctionNew(eSubFunction.WuYingChallenge))
        {
            ExceCommand(typeof(GameFunctionTutorialFinishedCommand).ToString(), 31);
            DC.RemoveFunctionNew(eSubFunction.WuYingChallenge);
        }
        #endregion

        var resetBtn = this.AddComponent<OnButtonUpDelegateBtnLogic>(ObjectList[(int)ObjectNameType.resetBut]);
        // Refresh empties the slide by setting its slot count to 0 and repositioning. It then asks
        // for the ranking again; the reply refills the slide in UpdateData.
        resetBtn.OnButtonUpHandle = () =>
        {
            slide.exampleExternObjectCount = 0;
            slide.SetExternObjectPosition();
            resetEnemyList();
        };

        string resetBtnText = DC.GetGameText(eGameText.REFRESH_LIST);
        ChangeText(resetBtnText, ref ObjectList[(int)ObjectNameType.resetText], false);
        ChangeText(resetBtnText, ref ObjectList[(int)ObjectNameType.resetTextShadow], false);
    }

    /// <summary>
    /// Requests the ranking list only when the sub-function is usable and WuYing is active. It
    /// shows a loading dialog with a random NPC tip, or empty text if there is none, and disables
    /// touch until the reply handling turns it back on.
    /// </summary>
    void resetEnemyList()
    {
        if (!DC.CanUseSubFunction(eSubFunction.WuYing))
        {
            TeldatiaDebug.LogError("can not use eSubFunction.WuYing");
            return;
        }

        if (isWuYingOpen)
        {
            GUICommandModule guiCommand = (GUICommandModule)TeldatiaModuleManager.Instance.FindModule<GUICommandModule>();
            guiCommand.ExecuteCommand(typeof(WuYingRankingList).ToString());

            var npcData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 4);
            string data = npcData == null ? string.Empty : npcData.context;

            DC.GetDialogController().ShowLoading(data);
            TeldatiaGUIManager.Instance.SetTouchStatus(false);
        }
    }


    /// <summary>
    /// Per-call update. While WuYing is closed, it shows the closed dialog once and stops.
    /// Otherwise it refreshes the title each call unless a challenge has begun.
    /// </summary>
    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
        if (!isWuYingOpen)
        {
            if (isMessageOpen)
            {
                DC.GetDialogController().ShowDialog(string.Empty
                , DC.GetGameText(eGameText.WUYING_CLOSED)
                , DC.GetGameText(eGameText.CONFIRM)
                , typeof(UI_WuYing_GoToHomePage).ToString()
                , string.Empty
                , string.Empty
                , string.Empty
                , 0
                , false
                , string.Empty
                , string.Empty
                , string.Empty
                , TeldatiaStringHelper.Space
                , string.Empty);

                isMessageOpen = false;
            }
            return;
        }
        if (!isFighting)
        {
            setTitleWord();
        }
    }
    public void DoDestroy()
    {
        // DC is checked first so that teardown does not fail when setup never completed.
        if (DC != null)
        {
            DC.OnMessageHandle -= OnMessageHandler;
        }
    }

    /// <summary>
    /// Routes server messages. Ranking data triggers UpdateData, each player-data reply triggers
    /// the next queued download, and a challenge success waits 0.5 seconds before the fight
    /// command. Error codes go to ShowErrorMassage. A first success freezes the title by setting
    /// isFighting. Player info updates refresh whether WuYing is active.
    /// </summary>
    private void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        switch (iMsgCode)
        {
            case (int)MessageCode.MSG_C_SERVER_WUYING_DATA:
                DownloadNextPlayerDeital();
                break;
            case (int)MessageCode.MSG_C_SERVER_WUYING_BUTTLE_DATA:
                UpdateData();
                break;
            case (int)MessageCode.MSG_C_SEVER_WUYING_CHALLENGE_SUCCEED:
                TeldatiaGUIManager.Instance.SetTouchStatus(true);
                GUICommandModule guiCommand = (GUICommandModule)TeldatiaModuleManager.Instance.FindModule<GUICommandModule>();
                guiCommand.DelayEvent(0.5f, SendCommandToFight);

                break;
            case (int)MessageCode.MSG_C_ERROR_CODE:
                // The error code is expected as an int in the first message argument.
                ShowErrorMassage((int)iObject[0]);
                break;
            case (int)MessageCode.MSG_C_SERVER_WUYING_CHALLENGE_FIRST_SUCCEED:
                isFighting = true;
                defaultBadgeAmount = DC.wuYingChallengeAmount;
                break;

            case (int)MessageCode.MSG_C_PLAYER_INFORMATION_UPDATE:
                isWuYingOpen = DC.wuYingService.wuYingActive;
                break;
        }
    }
    /// <summary>
    /// Resizes the slide to the number of ranking entries; the slide's placement then builds rows
    /// that read their own entries. Players whose detail is missing or expired are queued and the
    /// first download starts. Finally the loading dialog closes and touch returns.
    /// </summary>
    bool UpdateData()
    {
        if (SafeManager.Instance.ContainsKey(SafeDataEnum.ColosseumSelectTarget.ToString()))
        {
            return false;
        }
        setTitleWord();

        slide.exampleExternObjectCount = DC.allWuYingRankingStruct.Length;
        slide.SetExternObjectPosition();

        foreach (var item in DC.allWuYingRankingStruct)
        {
            var resPacket = DC.GetOtherPlayerDeital(item.playerID);
            if (resPacket == null || DC.CheckCacheIsExpired(resPacket))
            {
                PlayersIDs.Enqueue(item.playerID);
            }
        }

        DownloadNextPlayerDeital();
        DC.GetDialogController().CloseLoading();
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
        return true;
    }

    /// <summary>
    /// While the cooldown timer is positive, the title shows its minutes and seconds every call.
    /// For 1:05 this passes "1" and "5"; Minutes excludes whole hours. Once the timer reaches zero,
    /// the title and its shadow are written with the challenge count once, using separate colored
    /// and uncolored amount texts.
    /// </summary>
    void setTitleWord()
    {
        bool timerTime = DC.wuYingNextChallngeTimer.TotalMilliseconds > 0 ? true : false;
        string text = null;
        if (timerTime)
        {
            var time = DC.wuYingNextChallngeTimer;
            text = DC.GetGameText(eGameText.NEXT_CHANLLENGE_TIME
            , time.Minutes.ToString()
            , time.Seconds.ToString());

            isChangeTitleWord = true;
            ChangeText(text, ref ObjectList[(int)ObjectNameType.title], false);
            ChangeText(text, ref ObjectList[(int)ObjectNameType.titleShadow], false);
        }
        else
        {
            if (!isChangeTitleWord)
            {
                return;
            }
            defaultBadgeAmount = DC.wuYingChallengeAmount;
            text = DC.GetGameText(eGameText.WUYING_CHALLENGE_AMOUNT) + DC.GetGameText(eGameText.AMOUNT
            , defaultBadgeAmount.ToString());

            isChangeTitleWord = false;
            ChangeText(text, ref ObjectList[(int)ObjectNameType.title], false);

            text = DC.GetGameText(eGameText.WUYING_CHALLENGE_AMOUNT) + DC.GetGameText(eGameText.AMOUNT_NO_COLOR, defaultBadgeAmount.ToString());
            ChangeText(text, ref ObjectList[(int)ObjectNameType.titleShadow], false);
        }
    }

    /// <summary>
    /// Sends at most one detail request; an empty queue does nothing, which ends the download
    /// chain.
    /// </summary>
    void DownloadNextPlayerDeital()
    {
        if (PlayersIDs.Count != 0)
        {
            GUICommandModule guiCommand = (GUICommandModule)TeldatiaModuleManager.Instance.FindModule<GUICommandModule>();
            guiCommand.ExecuteCommand(typeof(WuYingPlayerDeital).ToString(), PlayersIDs.Dequeue());
        }
    }

    public void SendCommandToFight(params object[] eParams)
    {
        GUICommandModule guiCommand = (GUICommandModule)TeldatiaModuleManager.Instance.FindModule<GUICommandModule>();
        guiCommand.ExecuteCommand(UI_CommandEnum.UI_Global_Fighting_PVP.ToString());
    }

    /// <summary>
    /// Shows a dialog for each known error code: -2 and unknown codes show none. Every path then
    /// closes the loading dialog.
    /// </summary>
    void ShowErrorMassage(int errorCode)
    {
        switch (errorCode)
        {
            case -1:
                DC.GetDialogController().ShowDialog(string.Empty
                    , DC.GetGameText(eGameText.RANKING_UPDATA)
                    , DC.GetGameText(eGameText.CONFIRM)
                    , "WuYingRankingList"
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , 0
                    , false
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , TeldatiaStringHelper.Space
                    , string.Empty);
                break;
            case -2:
                break;
            case -3:
                DC.GetDialogController().ShowDialog(string.Empty
                    , DC.GetGameText(eGameText.MSG_C_IN_BATTLE_WAITING)
                    , DC.GetGameText(eGameText.CONFIRM)
                    , "WuYingRankingList"
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , 0
                    , false
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , TeldatiaStringHelper.Space
                    , string.Empty);
                break;
            case -4:
                // For -4, the dialog offers to clear the cooldown and shows the time left, an item
                // name and the cost. The ColosseumPayType value 1 is stored for the follow-up
                // command.
                var time = DC.wuYingNextChallngeTimer;
                DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.NEXT_CHANLLENGE_TIME
                    , time.Minutes.ToString()
                    , time.Seconds.ToString())
                    , DC.GetGameText(eGameText.CLEAR_COOL_DOWN)
                        + '#'
                        + DC.GetItemFormSoureData(500001).name + "-" + DC.wuYingCoolDownCost
                    , DC.GetGameText(eGameText.BACK)
                    , string.Empty
                    , DC.GetGameText(eGameText.CONFIRM)
                    , "ColosseumSendChallengeAndLoading"
                    , string.Empty
                    , 0
                    , false
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , TeldatiaStringHelper.Space
                    , string.Empty);
                SafeManager.Instance.Set(SafeDataEnum.ColosseumPayType.ToString(), (byte)1);
                break;
            case -5:
                DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.ECOIN_SHORT)
                    , DC.GetGameText(eGameText.MSG_C_GO_TO_BILLING_PAGE)
                    , DC.GetGameText(eGameText.BACK)
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , 0
                    , false
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , TeldatiaStringHelper.Space
                    , string.Empty);
                break;
            default:
                break;
        }
        DC.GetDialogController().CloseLoading();
    }

    /// <summary>
    /// Fills the header with the local player's own name, total power, rank and icons, using the
    /// same rank-slot and icon rules as the list rows. If there is no self ranking, the header is
    /// left as it is.
    /// </summary>
    void SetSelfRankingStruct()
    {
        RankingStruct rankData = DC.selfRankingStruct;
        if (rankData == null)
        {
            return;
        }
        ChangeText(rankData.name, ref ObjectList[(int)ObjectNameType.plalyerName], false);
        ChangeText(DC.GetGameText(eGameText.TOTAL_POWER, DC.TotalPower()), ref ObjectList[(int)ObjectNameType.playerPower], false);
        if (rankData.playerRanking <= 99)
        {
            ChangeText(rankData.playerRanking.ToString(), ref ObjectList[(int)ObjectNameType.range1], false);
        }
        else if (rankData.playerRanking <= 999)
        {
            ChangeText(rankData.playerRanking.ToString(), ref ObjectList[(int)ObjectNameType.range2], false);
        }
        else
        {
            ChangeText(rankData.playerRanking.ToString(), ref ObjectList[(int)ObjectNameType.range3], false);
        }
        ChangeText(DC.GetGameText(eGameText.RANKING), ref ObjectList[(int)ObjectNameType.rankText], false);

        int iconId = rankData.playerIconID;
        string iconUrl = "soulcard_icon_default"; //頭像底圖
        if (iconId != -1)
        {
            iconUrl = EquipItemProxy.GetGoods(iconId).GetDetailProxy().assetLittleIcon;
        }
        TeldatiaThread.Start(ChangeIconList(new string[] {
                rankData.WuYingRankingData.assetRankIcon,
                iconUrl }, new GameObject[] {
                ObjectList[(int)ObjectNameType.rankBase],
                ObjectList[(int)ObjectNameType.playerIcon]}, false));
    }
}
