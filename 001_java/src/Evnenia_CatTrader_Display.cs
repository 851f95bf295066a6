/*
 * Runs the cat trader shop screen. DoStart wires the scene objects, the buttons and the DC message
 * handler, then starts the 3D cat's entrance; DoGetMethod runs the close countdown on every second
 * call; DoDestroy unhooks the handler and restores the background music. Buy and refresh clicks
 * send commands through ExceCommand and raise guard flags (mBuying, bIsRefreshing, bIsClosing),
 * which the replies in OnDCMessageHandler clear. An affinity gain plays a digit popup and fills
 * the level bar through SetChangeValue, UpgradeEvent and UpgradeEventDelay, and RunBar and
 * ReflashingFlag hold the follow-up dialog or refresh command until that animation is done.
 * Closing goes through CloseTraderDialog, which waits for the cat to leave before switching the
 * view.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Catttrader Controller
/// </summary>
public class Evnenia_CatTrader_Display : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Slot indices into m_objectList. GetEnumFromString maps scene child names onto these values,
    /// MAX sizes the array, and None (-1) is returned for names that match no case.
    /// </summary>
    public enum eObjName
    {
        None = -1,
        gotoshopBtn,
        /// <summary>
        /// UI實際操作畫面最上層  L_CatTrader_Dialogue
        /// </summary>
        contentTop,
        /// <summary>
        /// item外框         L_CatTrader_Shop
        /// </summary>
        shopTopLayer,
        /// <summary>
        /// item顯示層  V_CatTrader_ProductList
        /// </summary>
        itemLayerSlide,
        infoText1,
        infoText2,
        /// <summary>
        /// 換東西所需icon
        /// </summary>
        eCostIcon,
        /// <summary>
        /// 換東西所需Text
        /// </summary>
        eCostNumText,
        reflashBtn,
        timeText,
        exitBtn,
        ecoinIcon, ecoinText,
        moneyIcon, moneyText,
        equipIcon, equipText,
        soulIcon, soulText,

        reflashIcon, reflashText,
        reflashnumberText,
        titleText, dialogText,
        itemBuyIcon, iText, econBuyIcon, eText, 
        buyBtn, buyBtnText,buyBtnTextShadow,
        thinkBtn, thinkBtnText,thinkBtnTextShadow,
        /// <summary>
        /// 和猫館长的对话框
        /// </summary>
        V_CatTrader_TMDialog,
        ///<summary>
        ///猫商城
        ///</summary>
        catgoodBtn,
        ///<summary>
        ///好感度bar
        ///</summary>
        smart2Bar,
        ///<summary>
        ///友好讯文字
        ///</summary>
        friendlyText,
        ///<summary>
        ///lv
        ///</summary>
        lvText,
        ///<summary>
        ///好感度数值
        ///</summary>
        friendlynumText,
        ///<summary>
        ///折扣文字
        ///</summary>
        offerText,
        text_root,
        ///<summary>
        ///点数
        ///</summary>
        add_a,
        LvNum2,
        LvNum1,
        LvNum3,
        addFriends2Text,

        addFriendsText,

        resumeText,
        ///<summary>
        ///貓金
        ///</summary>

        cat_gold,
        ///<summary>
        ///GUI
        ///</summary>
        L_CatTrader_2DGUI,

        ///<summary>
        ///心跳
        ///</summary>
        L_CatTrader_2DAnim,
        bar,
        MAX,
    }

    /// <summary>
    /// Slot indices for the parts of a button (text, shadow text and the two backgrounds). They are
    /// used for mRefreshBtn and for the go-to-shop button in ShowTraderMessageDelay, and
    /// GetEnumFormBtn resolves child names to them.
    /// </summary>
    public enum eBtnText
    {
        None = -1,
        btnText,
        btnTextShadow,
        noBg,
        yesBg,
        MAX,
    }

    /// <summary>
    /// UpdateCloseTimer keeps the normal colour while TotalSeconds is at least 30, so 30.0 seconds
    /// left still shows normally and 29.9 seconds turns red.
    /// </summary>
    private const int COUNT_DOWN_RED_SECOND = 30; //試算秒數小於30秒，秒數顯示的字變成紅色

    /// <summary>
    /// Filled by FindGameObject in DoStart. The icon slots can be overwritten later by the
    /// ChangeIconList callbacks in SetStaticIcon and UpdateRemainingNumber, so code should re-read
    /// a slot rather than cache an entry.
    /// </summary>
    protected GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];

    /// <summary>
    /// Lazily looks up the 3D controller in SafeManager under "CatTrade_Evnenia" and caches it once
    /// it is non-null; while nothing is registered it returns null and tries again on the next
    /// read. Several lines use m_3DCat_Evnenia directly, and those rely on this getter having
    /// already been read.
    /// </summary>
    public Evnenia_CatTrader_3DController Cat_Evnenia
    {
        get
        {
            if (m_3DCat_Evnenia == null)
            {
                m_3DCat_Evnenia = (Evnenia_CatTrader_3DController)SafeManager.Instance.Get("CatTrade_Evnenia", null);
            }
            return m_3DCat_Evnenia;
        }
    }

    /// <summary>
    /// Set only by TimeIsUp. Once true, buy and refresh results are dropped in OnDCMessageHandler,
    /// a CatTradeEvent message closes the dialog, and CloseTraderDialog's exit callback shows the
    /// store-closed dialog.
    /// </summary>
    public bool IsTimeOut { get; set; }

    /// <summary>
    /// Seconds between sending ButtonDown to the dialogue layer and switching the cat to idle in
    /// ShowTraderMessageDelay.
    /// </summary>
    private const float Cat_Move_In_Delay_Time = 0.1f;

    private const int Trader_Waiting_SE_Index = 1; // enum eCatSound tradeLoopSound
    private const int Trader_Buying_SE_Index = 2; // enum eCatSound buySound

    /// <summary>
    /// Parts of the refresh button, resolved in DoStart. UpdateRemainingNumber toggles yesBg and
    /// noBg to show whether a refresh is affordable, and SetStaticIcon writes the label into both
    /// text parts.
    /// </summary>
    private GameObject[] mRefreshBtn = new GameObject[(int)eBtnText.MAX];

    /// <summary>
    /// Flipped on each DoGetMethod call, so UpdateCloseTimer runs on calls 1, 3, 5 and so on.
    /// </summary>
    private bool bDelayUpdate = false;
    /// <summary>
    /// Becomes true the first time the item list is shown. CatUpdateItemList uses it to tell a
    /// first show from a later refresh, TraderMoveInEvent and AutoTraderMoveInShowItem skip work
    /// once it is set, and DoDestroy sends a refresh command when it is still false and the service
    /// reports IsNew.
    /// </summary>
    private bool bIsTraderIn = false;
    /// <summary>
    /// Once set, clicks, DoGetMethod updates, a second CloseTraderDialog and a repeated TimeIsUp
    /// all return early.
    /// </summary>
    private bool bIsClosing = false;
    /// <summary>
    /// True once the greeting and go-to-shop button are ready. CatMoveIn clears it when a new cat
    /// object is created, OnShowItemsClick ignores clicks while it is false, and DoDestroy sets it
    /// so a pending TimeOutMessageIn does nothing.
    /// </summary>
    private bool bIsMsgIn = false;
    /// <summary>
    /// Set by ReflashStart before the refresh command goes out and cleared by the refresh reply, so
    /// OnRefreshClick ignores repeat clicks while a refresh is in flight.
    /// </summary>
    private bool bIsRefreshing = false;

    private Evnenia_CatTrader_3DController m_3DCat_Evnenia;

    /// <summary>
    /// Seconds of accumulated PlayTime before the next random idle chat sound. It starts at 2 and
    /// is re-rolled between 7 and 10 after each chat.
    /// </summary>
    private float mCatTalkDelay = 2f;

    const string REFLASH_OBJ_NAME = "reflash_effect";
    /// <summary>
    /// Child of shopTopLayer, found the first time the list is shown and hidden then. It is shown
    /// after each later successful refresh and hidden again when the next refresh command is sent.
    /// </summary>
    GameObject mReflashEffect = null;
    const string REFLASH_EFFECT_STATE = "catmall_effect";
    /// <summary>
    /// Accumulates Time.deltaTime inside UpdateCloseTimer. It is reset when a chat sound plays and
    /// when BuyAnimFinished runs.
    /// </summary>
    float PlayTime = 0;
    /// <summary>
    /// Raised by Trading and cleared by every buy reply except a timed-out one, as well as by the
    /// ColoseGUI and BuyAnimFinished messages. It blocks overlapping purchases and pauses the idle
    /// chat.
    /// </summary>
    bool mBuying = false;
    /// <summary>
    /// Key passed to GetRewardRange; id - 1 and id - 2 are read as the earlier levels' ranges.
    /// UpdateItemList loads it from the service, and UpgradeEvent and one branch of
    /// CaculateCatTraderLvAndExp advance it.
    /// </summary>
    int nowSpecialStoreLevelID;
    /// <summary>
    /// Total affinity. UpdateItemList loads it from the service, and a successful buy adds
    /// Add_Affinity to it locally before the next reload.
    /// </summary>
    int CatAffinity;
    /// <summary>
    /// Progress inside the current level as computed by CaculateCatTraderLvAndExp. SetChangeValue
    /// compares it with maxValue to detect a full bar at the top level.
    /// </summary>
    int Current_Affinity = 0;
    /// <summary>
    /// Pending gain from the last buy or refresh. CaculateCatTraderLvAndExp subtracts it to find
    /// where the bar starts, and AddExpFinishedEvent resets it to 0.
    /// </summary>
    int Add_Affinity;
    int nowlv = 0;
    int addAffinityState = 0;
    int _templv = 0;
    /// <summary>
    /// Affinity shown on the bar within the current level. It starts where
    /// CaculateCatTraderLvAndExp puts it, is moved by the bar coroutine and drops to 0 on a level
    /// up.
    /// </summary>
    int _currenty_affinity = 0; //當前好感度
    /// <summary>
    /// True while the affinity bar animation runs. AfterRunBar and AfterrReflash wait for it to
    /// drop before showing the purchase dialog or sending the refresh.
    /// </summary>
    bool RunBar = false;
    /// <summary>
    /// True for the 0.6 second digit popup in ShowExpTextAndSound; ReflashStart waits on it before
    /// sending the refresh command.
    /// </summary>
    bool ReflashingFlag = false;
    /// <summary>
    /// True from the moment CatMoveIn asks for the cat until its creation callback finishes;
    /// CatUpdateItemList waits on it.
    /// </summary>
    bool isCatAnimationPlaying = false; //是否正在播猫放动画中
    /// <summary>
    /// Width of the current level's range, set by UpdateLvAndExp. For example, with levels ending
    /// at 100 and 250, level 2 has a width of 150. SetChangeValue uses it as the bar maximum.
    /// </summary>
    int _CatAffinityRange = 0;
    string mWindowsCommand = string.Empty;
    /// <summary>
    /// Bar maximum for the running animation, copied from _CatAffinityRange or, at the top level,
    /// the previous level's width.
    /// </summary>
    int maxValue; //猫好感度最大值
    /// <summary>
    /// Unclamped target (current plus gain). Each level up subtracts maxValue from it, and the rest
    /// is carried into the next level.
    /// </summary>
    int _changeValue = -1;
    /// <summary>
    /// Target clamped to maxValue for the current level; -1 when no bar animation is pending.
    /// </summary>
    int changeValue = -1;
    /// <summary>
    /// Child names searched under L_CatTrader_2DAnim in ShowExpTextAndSound to find the three digit
    /// planes.
    /// </summary>
    const string ExpOneName = "LvNum1";
     const string ExpTwoName = "LvNum2";
     const string ExpThrName = "LvNum3";
    /// <summary>
    /// Animator state played on L_CatTrader_2DAnim to run the affinity popup.
    /// </summary>
    const string AnimNormal = "normal";

    /// <summary>
    /// 資料初始化事件
    /// </summary>
    /// <param name="iTargetObject"></param>
    /// <param name="iDataCenter"></param>
    /// <param name="iAttentionData"></param>
	public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // Runs before any use of DC and before the lookups below, since the handler subscription
        // and every service call go through DC.
        SetUpData(iDataCenter, iAttentionData, iTargetObject);

        FindGameObject(ref m_objectList, iTargetObject);

        IsTimeOut = false;
        bIsTraderIn = false;
        bIsClosing = false;
        // Removed again in DoDestroy. Without that removal the handler would keep receiving
        // messages after this screen is gone.
        DC.OnMessageHandle += OnDCMessageHandler;

        // Resolves the refresh button's children into mRefreshBtn with the button-part mapping,
        // not the screen-level one.
        FindGameObject(ref mRefreshBtn, m_objectList[(int)eObjName.reflashBtn], GetEnumFormBtn);
        EventHandlerBtnLogic mBtnLogic = AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.reflashBtn]);
        mBtnLogic.OnClickHandler = OnRefreshClick;

        mBtnLogic = AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.exitBtn]);
        // OnBackClick only marks the screen as closing and may show a tip dialog; the cat exit
        // itself is started through CloseTraderDialog.
        mBtnLogic.OnClickHandler = OnBackClick;

        //BGM
        PlayBGM(DC.catTraderService.TraderStoreData.openBgm);

        //通貨アイコン変更
        SetStaticIcon();

        //出品項目所需項目的數量
        UpdateNeedItemCount();

        //猫出場動畫
        if (SafeManager.Instance.ContainsKey("isVIPCatFirstMoveIn")) //是否加载完毕
        {
            if ((bool)SafeManager.Instance.Get("isVIPCatFirstMoveIn"))
            {
                AutoCatIn();
            }
        }
        else
        {
            TeldatiaThread.Start(CatMoveIn(DC.catTraderService.CatAssetID, TraderMoveInEvent));
        }
        //bug_#5077
        m_objectList[(int)eObjName.catgoodBtn].SetActive(false);
    }

    /// <summary>
    /// 資料取得事件
    /// </summary>
    /// <param name="iTargetObject"></param>
    /// <param name="iDataCenter"></param>
    /// <param name="iAttentionData"></param>
    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // Returns while the service reports IsNew, so the countdown is not run for a store the
        // server has reopened.
        if (DC.catTraderService.IsNew) //伺服器如果告你重新開的話，你沒關掉之前也不能再看
        {
            return;
        }
        if (bIsClosing)
        {
            return;
        }

        // When the key holds 0, the dialogue layer is hidden and the key removed, so this happens
        // once. After the removal, OnShowItemsClick no longer sees the key and takes its default
        // refresh branch.
        if (SafeManager.Instance.ContainsKey("isVipCatCalled_Key"))
        {
            // #4722
            if ((int)SafeManager.Instance.Get("isVipCatCalled_Key") == 0)
            {
                m_objectList[(int)eObjName.contentTop].SetActive(false);
                SafeManager.Instance.Remove("isVipCatCalled_Key");
            }
        }

        // Throttle: only every second call reaches UpdateCloseTimer.
        bDelayUpdate = !bDelayUpdate;
        if (bDelayUpdate)
        {
            UpdateCloseTimer();
        }
    }

    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnDCMessageHandler;
        // If the list was never shown and the service reports IsNew, a type-0 refresh command is
        // sent on the way out.
        if (!bIsTraderIn && DC.catTraderService.IsNew)
        {
            ExceCommand(typeof(CatTradeRefreshCommand).ToString(), (byte)0, 0);
        }
        PlayBGM(AudioBGMType.bgm_01.ToString());

        // Unhooking comes first, so replies to the commands sent here no longer reach this object.
        DC.catTraderService.OnDialogClose();

        // Raising the flag makes a pending TimeOutMessageIn skip TraderMoveInEvent after the
        // screen is destroyed.
        this.bIsMsgIn = true;
    }

    private void SetStaticIcon()
    {
        ItemData lItemData_ecoin = DC.GetItemFormSoureData(500002);
        ItemData lItemData_coin = DC.GetItemFormSoureData(500001);
        ItemData lItemData_soul = DC.GetItemFormSoureData(500024);
        ItemData lItemData_equip = DC.GetItemFormSoureData(500025);
        ItemData lItemData_addEcoin = DC.GetItemFormSoureData(500026);


        // Order must match the asset name array below, because the completion callback copies
        // mIcons back into m_objectList by position.
        GameObject[] mIcons = new GameObject[]{
            m_objectList[(int)eObjName.ecoinIcon],
            m_objectList[(int)eObjName.moneyIcon],
            m_objectList[(int)eObjName.soulIcon],
            m_objectList[(int)eObjName.equipIcon],
            m_objectList[(int)eObjName.reflashIcon]
        };


        TeldatiaThread.Start(ChangeIconList(new string[] {
            lItemData_ecoin.assetLittleIcon,
            lItemData_coin.assetLittleIcon,
            lItemData_soul.assetLittleIcon,
            lItemData_equip.assetLittleIcon,
            lItemData_addEcoin.assetLittleIcon
        }, mIcons, true, () =>
        {

            // ChangeIconList may replace the GameObjects in mIcons, so the slots are refreshed
            // from the array once the icons are loaded.
            m_objectList[(int)eObjName.ecoinIcon] =
            mIcons[0];
            m_objectList[(int)eObjName.moneyIcon] =
            mIcons[1];
            m_objectList[(int)eObjName.soulIcon] =
            mIcons[2];
            m_objectList[(int)eObjName.equipIcon] =
            mIcons[3];
            m_objectList[(int)eObjName.reflashIcon] =
                        mIcons[4];

        }, false));


        //追加分項目ページ（LvNum2）
        m_objectList[(int)eObjName.LvNum2].gameObject.SetActive(true);
        //LvNum1
        m_objectList[(int)eObjName.LvNum1].gameObject.SetActive(true);
        // The third digit plane stays hidden until ShowExpTextAndSound shows a gain above 99.
        m_objectList[(int)eObjName.LvNum3].gameObject.SetActive(false);
        //以下、確定文言変更
        ChangeText(DC.GetGameText(eGameText.REFRESH_NOW), ref mRefreshBtn[(int)eBtnText.btnText]);
        ChangeText(DC.GetGameText(eGameText.REFRESH_NOW), ref mRefreshBtn[(int)eBtnText.btnTextShadow]);
        ChangeText(DC.GetGameText(eGameText.SURPLUS), ref m_objectList[(int)eObjName.reflashText]);
        ChangeText(DC.GetGameText(eGameText.CAT_AFFINITY_RESET_CYCLE), ref m_objectList[(int)eObjName.resumeText]);

    }

    /// <summary>
    /// 计算猫谈Lv和Exp,好感度所对应的value
    /// 依id找range和level
    ///     range內總值-目前拿到好感度
    /// </summary>
    private void CaculateCatTraderLvAndExp()
    {
        // Computes the level, the affinity within the level and the bar start point (the value
        // before Add_Affinity). Ranges are cumulative endRange values per level id, and a
        // non-positive endRange marks the top level. Example: level 1 ends at 100 and level 2 at
        // 250; CatAffinity 180 with the id on level 2 gives _affinity 80.
        int _affinity = 0;

        nowlv = DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID).Level; //最大 7

        if (DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID).endRange > 0)
        {
            // Level 1 starts from zero, so its progress is the whole total. Higher levels subtract
            // the previous level's end, for example 180 - 100 = 80.
            _affinity = (nowlv == 1) ? CatAffinity :
                CatAffinity - DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID - 1).endRange;

        }
        else
        {
            // At the top level the bar shows the previous level's full width, for example 250 -
            // 100 = 150.
            _affinity = (DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID - 1).endRange - DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID - 2).endRange);

        }

        Current_Affinity = _affinity;

        // Landing exactly on a level's end counts as the next level with an empty bar. For
        // example, 250 of 250 shows level 3 at 0.
        if (CatAffinity == DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID).endRange)
        {
            nowlv++;
            _affinity = 0;
        }

        if (nowlv != 1)
        {
            // The pending gain crossed into this level, so the bar start lies in the level below.
            // Example: level 1 ends at 100, CatAffinity 120, Add_Affinity 30 gives 20 - 30 < 0,
            // and the start becomes 120 - 30 = 90 in level 1 terms.
            if (_affinity - Add_Affinity < 0)
            {
                _templv = nowlv - 1;

                if (_templv == 1)
                {
                    _currenty_affinity = CatAffinity - Add_Affinity;
                }
                else
                {
                    if (_affinity == 0)
                    {
                        _currenty_affinity = CatAffinity - Add_Affinity - DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID - 1).endRange;
                    }
                    else
                    {

                        // The field itself is advanced here, so after the increment id - 3 refers
                        // to the level two below the original id. The advanced id is also what
                        // UpdateLvAndExp reads next.
                        nowSpecialStoreLevelID++;
                        _currenty_affinity = CatAffinity - Add_Affinity - DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID - 3).endRange;
                    }
                }
            }
            else
            {
                if (_affinity == 0)
                {
                    _templv = nowlv;
                    _currenty_affinity = _affinity;
                }
                else
                {
                    _templv = nowlv;
                    // The gain stays inside the current level, so the bar starts at the progress
                    // minus the gain, for example 80 - 30 = 50.
                    _currenty_affinity = _affinity - Add_Affinity;
                }

            }
        }
        else
        {
            if (_affinity != 0)
            {
                _templv = nowlv;
                _currenty_affinity = _affinity - Add_Affinity;
            }
            else
            {
                _templv = nowlv;
                _currenty_affinity = _affinity;
            }

        }
        // Passes the raw in-level value. UpdateLvAndExp chooses between it and _currenty_affinity
        // depending on whether the level has an end.
        UpdateLvAndExp(nowlv, _affinity);
    }

    /// <summary>
    /// 資料管理器事件
    /// </summary>
    /// <param name="iMsgCode"></param>
    /// <param name="iSender"></param>
    /// <param name="iObject"></param>
    private void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {

        // Buy replies carry a result byte in iObject[0] and, for success and exchange, a product
        // id in iObject[1]. A timed-out reply returns before mBuying is cleared and before the
        // loading overlay is closed.
        if (iMsgCode == (int)GameMsgCodeEnum.CatTradeBuyCommand)
        {//購入結果 交换

            if (IsTimeOut)
            {
                return;
            }
            DC.GetDialogController().CloseLoading();

            byte _getType = (byte)iObject[0];

            if (_getType == (byte)eTradeResult.Success)
            {//交換成功
                int _productID = (int)iObject[1];
                SpecialStoreItem _SpecialStoreItem = DC.catTraderService.GetProductItemFormID(_productID);
                UpdateRemainingNumber();

                // Gain is taken from the product's configuration, not from the reply, and added to
                // the local total ahead of the next reload.
                Add_Affinity = _SpecialStoreItem.catAffinity; //加了好感度

                CatAffinity = CatAffinity + Add_Affinity;

                // The popup raises RunBar and starts the bar fill; AfterRunBar then waits for
                // RunBar to drop before showing the purchase dialog, so the two coroutines run in
                // step.
                TeldatiaThread.Start(ShowExpTextAndSound(Add_Affinity));

                TeldatiaThread.Start(AfterRunBar(_productID));
            }
            else if (_getType == (byte)eTradeResult.SpecialStoreIsCloseFailed)
            {//特殊商店已经关闭
                Cat_Evnenia.ShowTrader(false);

                DC.GetDialogController().ShowDialog(
                        DC.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL_CLOSE_STORE),
                        DC.GetGameText(eGameText.MSG_C_EXCHANGE_FAIL_CLOSE_STORE),
                        DC.GetGameText(eGameText.CONFIRM),
                        typeof(CatTradeErrorMsgCloseCommand).ToString());

                TimeIsUp();

            }
            else if (_getType == (byte)eTradeResult.SpecialStoreIsChange)
            {//商品已更新
                Cat_Evnenia.ShowTrader(false);
                DC.GetDialogController().ShowDialog(
                        DC.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL_CLOSE_STORE),
                        DC.GetGameText(eGameText.MSG_C_EXCHANGE_FAIL_CLOSE_STORE),
                        DC.GetGameText(eGameText.CONFIRM),
                        typeof(CatTradeErrorMsgCloseCommand).ToString());

                TimeIsUp();
            }
            else if (_getType == (byte)eTradeResult.NotEnoughOrigSource4_Product)
            {//該商品的需求素材不足（有可能是發生於使用者不進行刷新商品下進行交換，因為一開始資訊未更新）
                Cat_Evnenia.ShowTrader(false);
                DC.GetDialogController().ShowDialog(
                        DC.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL_RESOURCE_NOT_ENOUGH),
                        DC.GetGameText(eGameText.MSG_C_EXCHANGE_FAIL_RESOURCE_NOT_ENOUGH),
                        DC.GetGameText(eGameText.CONFIRM),
                        typeof(CatTradeErrorMsgCloseCommand).ToString());

                // Redraws the list so the item states reflect the shortfall the server reported.
                UpdateItemList();

            }
            else if (_getType == (byte)eTradeResult.PeddlingNotEnoughSoul)
            {//叫賣殘存不足
                Cat_Evnenia.ShowTrader(false);
                DC.GetDialogController().ShowDialog(
                        DC.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL_RESOURCE_NOT_ENOUGH),
                        DC.GetGameText(eGameText.MSG_C_EXCHANGE_FAIL_RESOURCE_NOT_ENOUGH),
                        DC.GetGameText(eGameText.CONFIRM),
                        typeof(CatTradeErrorMsgCloseCommand).ToString());

                UpdateItemList();
                UpdateRemainingNumber();

            }
            else if (_getType == (byte)eTradeResult.NotEnoughOrigSource4_ProductAndCanGoExchange)
            {//該商品的需求素材不足（不足扣除角色該素材的剩餘部分給予進行交換）
                int _productID = (int)iObject[1];
                // Third payload entry: the currency amount that would cover the missing material.
                int _supplyEcoinPer = (int)iObject[2]; //不足的需求素材 會扣除玩家身上貪金
                SpecialStoreItem _SpecialStoreItem = DC.catTraderService.GetProductItemFormID(_productID);
                Item _OrigSource_Item = DC.GetItem(_SpecialStoreItem.exchangeItemID);
                int _OrigSourceNotEnoughNum = 0;
                // Discounted need is the ceiling of amount times discount/100. Example: amount 30
                // at discount 80 gives 24; holding 10 leaves a shortfall of 14, and holding none
                // leaves 24.
                int _OrigSource_Percent = DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID).discount;
                float _OrigSource_Total_Num = (float)Math.Ceiling(_SpecialStoreItem.exchangeItemAmount * (_OrigSource_Percent / 100f));
                if (_OrigSource_Item != null)
                {
                    _OrigSourceNotEnoughNum = (int)_OrigSource_Total_Num - _OrigSource_Item.amount;
                }
                else
                {
                    _OrigSourceNotEnoughNum = (int)_OrigSource_Total_Num;
                }

                ShowExchangeDialog(_productID, _SpecialStoreItem.exchangeItemID, _OrigSourceNotEnoughNum, _supplyEcoinPer);
            }

            // Reached for every buy result that got past the timeout check, so the buy buttons
            // work again.
            mBuying = false;
        }
        else if (iMsgCode == (int)GameMsgCodeEnum.CatTradeRefreshCommand)
        {
            // Cleared and the loading overlay closed before the timeout check, so a late reply
            // still unlocks the screen.
            bIsRefreshing = false;

            Cat_Evnenia.ShowTrader(true);
            DC.GetDialogController().CloseLoading();

            if (IsTimeOut)
            {
                return;
            }

            byte _getType = (byte)iObject[0];

            if (_getType == (byte)eRefreshResult.Success)
            {//交換成功
                // Waits for any cat entrance to finish before redrawing the list.
                TeldatiaThread.Start(CatUpdateItemList());
            }
            else if (_getType == (byte)eRefreshResult.SpecialStoreIsCloseFailed)
            {//特殊商店已经关闭
                Cat_Evnenia.ShowTrader(false);

                DC.GetDialogController().ShowDialog(
                    DC.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL_CLOSE_STORE),
                    DC.GetGameText(eGameText.MSG_C_EXCHANGE_FAIL_CLOSE_STORE),
                    DC.GetGameText(eGameText.CONFIRM),
                    typeof(CatTradeErrorMsgCloseCommand).ToString());

                TimeIsUp();
            }
            else if (_getType == (byte)eRefreshResult.NotEnoughItem)
            {//刷新所需要的物品不足
                Cat_Evnenia.ShowTrader(false);
                // An item id of 0 is displayed using item 500002's name.
                int _itemId = (int)iObject[1];
                ItemData _getItem;
                if (_itemId == 0)
                {//貪金
                    _getItem = DC.GetItemFormSoureData(500002);
                }
                else
                {
                    _getItem = DC.GetItemFormSoureData(_itemId);
                }
                DC.GetDialogController().ShowDialog(
                            DC.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL_RESOURCE_NOT_ENOUGH),
                            DC.GetGameText(eGameText.NOT_ENOUGH, _getItem.name),
                            DC.GetGameText(eGameText.CONFIRM),
                            typeof(CatTradeErrorMsgCloseCommand).ToString());
            }
            else if (_getType == (byte)eRefreshResult.SpecialStoreIsChange)
            {//商店在刷新時候 已經被修改加上移除的話
                Cat_Evnenia.ShowTrader(false);
                DC.GetDialogController().ShowDialog(
                    DC.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL_CLOSE_STORE),
                    DC.GetGameText(eGameText.MSG_C_EXCHANGE_FAIL_CLOSE_STORE),
                    DC.GetGameText(eGameText.CONFIRM),
                    typeof(CatTradeErrorMsgCloseCommand).ToString());


            }
        }
        else if (iMsgCode == (int)GameMsgCodeEnum.CatTradeEvent)
        {
            // Uses the cached field directly, so it assumes Cat_Evnenia was already read.
            m_3DCat_Evnenia.ShowTrader(true, IsTimeOut);
            if (IsTimeOut)
            {
                CloseTraderDialog();
            }
        }
        else if (iMsgCode == (int)GameMsgCodeEnum.ColoseGUI)
        {
            Cat_Evnenia.ShowTrader(true);
            mBuying = false;
        }
        else if (iMsgCode == (int)GameMsgCodeEnum.BuyAnimFinished)
        {
            BuyAnimFinished();
            mBuying = false;
        }
        else if (iMsgCode == (int)GameMsgCodeEnum.UpdateScheduleBulletin)
        {
            Cat_Evnenia.ShowTrader(false);
        }
    }

    /// <summary>
    /// Coroutine run after a successful refresh. It waits out the cat entrance, then either does
    /// the first-show setup (flag, ButtonOver on the visible layers, cat show pose, capturing the
    /// refresh effect) or, when the list is already up, just plays the refresh effect. Counts are
    /// updated in both cases.
    /// </summary>
    private IEnumerator CatUpdateItemList()
    {
        while (isCatAnimationPlaying) //若猫在动画播放中则等
        {
            yield return null;
        }
        if (!bIsTraderIn)
        {
            UpdateItemList(() =>
            {
                TeldatiaDebug.Log("UpdateItemList Started.");
                bIsTraderIn = true;
                // ButtonOver is sent only to active layers, since SendMessage is not needed on
                // hidden ones.
                if (m_objectList[(int)eObjName.contentTop].activeSelf)
                {
                    m_objectList[(int)eObjName.contentTop].SendMessage(EffectStatus.ButtonOver.ToString());
                }
                if (m_objectList[(int)eObjName.shopTopLayer].activeSelf)
                {
                    m_objectList[(int)eObjName.shopTopLayer].SendMessage(EffectStatus.ButtonOver.ToString());
                }

                m_3DCat_Evnenia.CatShowItems();

                Transform lTrans = m_objectList[(int)eObjName.shopTopLayer].transform.FindChild(REFLASH_OBJ_NAME);
                if (lTrans != null)
                {
                    mReflashEffect = lTrans.gameObject;
                    mReflashEffect.SetActive(false);
                }

                TeldatiaDebug.Log("UpdateItemList finished.");
            });
        }
        else
        {
            UpdateItemList(() =>
            {
                if (mReflashEffect != null)
                {
                    mReflashEffect.SetActive(true);
                }
            });
        }



        UpdateRemainingNumber();
        UpdateNeedItemCount();

    }

    /// <summary>
    /// Holds the purchase dialog until the affinity bar animation has cleared RunBar.
    /// </summary>
    private IEnumerator AfterRunBar(int _productID)
    {

        while (RunBar)
        {
            yield return null;
        }
        CatOut(_productID);
    }

    /// <summary>
    /// Shows the purchase result dialog and plays the cat's buy animation. The message joins the
    /// cat's line and the "got item" text with '#', for example "line#got Sword x1". The dialog's
    /// close command is CatTradeBuyMsgCloseCommand.
    /// </summary>
    public void CatOut(int _productID)
    {
        SpecialStoreItem _SpecialStoreItem = DC.catTraderService.GetProductItemFormID(_productID);
        BagGoods _getGoods = EquipItemProxy.GetGoods(_SpecialStoreItem.itemID);

        string _catMessage = _SpecialStoreItem.CatDialog + "#" + DC.GetGameText(eGameText.MSG_C_GOT_ITEM, _getGoods.GetDetailProxy().name, "x" + _SpecialStoreItem.itemAmount);

        DC.GetDialogController().ShowDialog(string.Empty,
                                            _catMessage,
                                            DC.GetGameText(eGameText.CONFIRM),
                                            typeof(CatTradeBuyMsgCloseCommand).ToString());
        m_3DCat_Evnenia.CatBuy();

        UpdateRemainingNumber();
        UpdateNeedItemCount();
    }

    #region CatMoveIn
    /// <summary>
    /// Entrance path that skips the greeting and opens the list directly when the animation event
    /// fires.
    /// </summary>
    public void AutoCatIn()
    {
        TeldatiaThread.Start(CatMoveIn(DC.catTraderService.CatAssetID, AutoTraderMoveInShowItem));
    }


    private IEnumerator CatMoveIn(string iCatAssetID, AnimationFinishedEvent.delEventHandler iAnimationEvent)
    {
        // Polls each frame until the controller is registered, since the getter returns null until
        // then.
        while (Cat_Evnenia == null)
        {
            yield return null;
        }
        TeldatiaDebug.Log("Set Up Animation Started");
        isCatAnimationPlaying = true; //猫开始进场了
        // Everything below runs only once the cat object is created and non-null.
        Cat_Evnenia.CreateCatTrader(iCatAssetID, (iObject) =>
        {
            if (iObject != null)
            {
                bIsMsgIn = false; //伺服器先收到接触到、再來才傳特殊商店物件內容
                AnimationFinishedEvent lEvent = iObject.GetComponent<AnimationFinishedEvent>();
                if (lEvent != null)
                {
                    lEvent.EventHandler = iAnimationEvent;
                    // #6932 猫动画会有乱入SE的问题  替换音效
                    SpecialStoreChance lData = DC.catTraderService.GetTraderData(); //替换音频
                    // Sound names are replaced with this trader's configured effects; the wants
                    // sound takes the text of a random NPC chat entry with condition 2.
                    lEvent.SoundList2[(int)AnimationFinishedEvent.eCatSound.Cat_appear] = lData.openEffect;
                    lEvent.SoundList2[(int)AnimationFinishedEvent.eCatSound.Cat_leave] = lData.endEffectNoBuy;
                    lEvent.SoundList2[(int)AnimationFinishedEvent.eCatSound.Cat_purchased] = lData.buyEffect;
                    lEvent.SoundList2[(int)AnimationFinishedEvent.eCatSound.Cat_wants] = DC.npcService.RandomNpcChatWithCondirion((eNPC)lData.npcID, 2).context;

                    // On the first auto entrance the items are shown at once and the key is
                    // removed, so later entrances go through the normal path.
                    if (SafeManager.Instance.ContainsKey("isVIPCatFirstMoveIn") && (bool)SafeManager.Instance.Get("isVIPCatFirstMoveIn")) //是否加载完毕
                    {
                        Cat_Evnenia.CatShowItems();
                        SafeManager.Instance.Remove("isVIPCatFirstMoveIn");
                    }
                }

                TeldatiaModuleManager.Instance.SendMessage(typeof(Evnenia_Home_HomePage).ToString(), (int)GameMsgCodeEnum.CatTradeStartMove);

                TeldatiaDebug.Log("Set Up Animation Finished");
                isCatAnimationPlaying = false; //猫进场动作结束

                // Starts the 3 second fallback in case the entrance animation event never calls
                // TraderMoveInEvent.
                TeldatiaThread.Start(TimeOutMessageIn());
                Cat_Evnenia.CatIn();
            }
        });
    }

    #region TraderMoveIn

    /// <summary>
    /// Animation-finished handler for the normal entrance. It runs the greeting once, clears the
    /// animation event so it cannot fire again, and blanks the move-in sound.
    /// </summary>
    public void TraderMoveInEvent()
    {
        if (!bIsTraderIn)
        {
            TeldatiaThread.Start(ShowTraderMessageDelay());
            Cat_Evnenia.AddAnimationEvent(null);
            Cat_Evnenia.ChangeAudioName(AnimationFinishedEvent.eCatSound.Cat_Move_In, string.Empty);
        }
    }

    /// <summary>
    /// When purchases remain, the cat goes back to idle; when none remain, the shop closes.
    /// PlayTime is reset so the idle chat timer starts over.
    /// </summary>
    public void BuyAnimFinished()
    {
        PlayTime = 0;
        if (DC.catTraderService.RemainingNumber > 0)
        {
            Cat_Evnenia.CatIdle();
        }
        else
        {
            CloseTraderDialog();
        }
    }

    /// <summary>
    /// Auto-entrance handler. It hides the dialogue layer and opens the list with the same
    /// first-show steps as CatUpdateItemList, except that ButtonOver goes only to the shop layer.
    /// </summary>
    public void AutoTraderMoveInShowItem()
    {
        if (!bIsTraderIn)
        {
            m_objectList[(int)eObjName.contentTop].SetActive(false);
            Cat_Evnenia.CatIdle();
            UpdateItemList(() =>
            {
                bIsTraderIn = true;
                m_objectList[(int)eObjName.shopTopLayer].SendMessage(EffectStatus.ButtonOver.ToString());
                Cat_Evnenia.CatShowItems();

                Transform lTrans = m_objectList[(int)eObjName.shopTopLayer].transform.FindChild(REFLASH_OBJ_NAME);
                if (lTrans != null)
                {
                    mReflashEffect = lTrans.gameObject;
                    mReflashEffect.SetActive(false);
                }

                UpdateRemainingNumber();

                Cat_Evnenia.AddAnimationEvent(null);
            });
        }
    }
    #endregion

    private IEnumerator ShowTraderMessageDelay()
    {
        // Runs only once per entrance, because bIsMsgIn is raised at the end.
        if (!bIsMsgIn)
        {
            m_objectList[(int)eObjName.contentTop].SendMessage(EffectStatus.ButtonDown.ToString());
            yield return new WaitForSeconds(Cat_Move_In_Delay_Time);
            Cat_Evnenia.CatIdle();

            SpecialStoreChance lCat = DC.catTraderService.GetTraderData(); //獲取猫館長資訊
            // Condition -1 is passed for the greeting line; a null result just skips the typed
            // text.
            NpcChatData catTalkData = DC.npcService.RandomNpcChatWithCondirion((eNPC)lCat.npcID, -1);

            // Unity's overloaded bool check makes this false for a destroyed object, which can
            // happen during the wait above.
            if (m_objectList[(int)eObjName.contentTop])
            {
                if (catTalkData != null && m_objectList[(int)eObjName.contentTop].activeInHierarchy)
                {

                    AutoTypeText _chat = m_objectList[(int)eObjName.contentTop].GetComponent<AutoTypeText>();
                    _chat.SetUIText();
                    _chat.SetTextContent(lCat.name, catTalkData.context);
                    _chat.StartAutoContent();
                }


                GameObject[] _btnObject = new GameObject[(int)eBtnText.MAX];
                FindGameObject(ref _btnObject, m_objectList[(int)eObjName.gotoshopBtn], GetEnumFormBtn);
                ChangeText(DC.GetGameText(eGameText.VISIT_SPECIAL_STORE), ref _btnObject[(int)eBtnText.btnText]);
                ChangeText(DC.GetGameText(eGameText.VISIT_SPECIAL_STORE), ref _btnObject[(int)eBtnText.btnTextShadow]);

                EventHandlerBtnLogic btnLogic = AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.gotoshopBtn]);
                // The go-to-shop handler ignores its argument, so -1 here is only a placeholder
                // value.
                btnLogic.EnterValue = -1;
                btnLogic.OnClickHandler = OnShowItemsClick;

                // Only after this does OnShowItemsClick accept clicks.
                bIsMsgIn = true;
            }

        }
    }

    private IEnumerator TimeOutMessageIn()
    {
        // Waits 3 seconds and then shows the greeting itself if the entrance event has not done
        // so.
        yield return new WaitForSeconds(3);

        if (!bIsMsgIn)
        {
            TraderMoveInEvent();
        }
    }

    #endregion

    /// <summary>
    /// 不增加角色顯示商品
    /// </summary>
    private void UpdateItemList(Action iFinishAction = null)
    {
        // Configures one trade slot per index, up to the shortest of the trade list, cost list and
        // slot array; 6 items and 4 slots configure 4. The affinity state is reloaded and
        // recalculated afterwards. iFinishAction runs right away, while the slot coroutines may
        // still be loading.
        m_objectList[(int)eObjName.shopTopLayer].SetActive(true);

        m_objectList[(int)eObjName.cat_gold].SetActive(true);
        GameObject[] _Objs = m_objectList[(int)eObjName.itemLayerSlide].GetComponent<TeldatiaLayerSlideAndExtern>().externObjects;
        System.Collections.ArrayList _lstTrade = DC.catTraderService.TradingItems;
        System.Collections.ArrayList _lstReq = DC.catTraderService.CostItems;
        for (int i = 0; i < _lstTrade.Count && i < _lstReq.Count && i < _Objs.Length; ++i)
        {
            // Index i is passed both to CanTrade and as the slot identity, and OnBuyItemClick
            // receives a slot index.
            TradingItemSetting _itemBll = AddComponent<TradingItemSetting>(_Objs[i]);
            TeldatiaThread.Start(_itemBll.SetTradeItem((BagGoods)_lstTrade[i], (BagGoods)_lstReq[i],
                DC.catTraderService.CanTrade(i), TeldatiaGUIManager.Instance.GetAssetModule(), DC, i, OnBuyItemClick));
        }

        // Reloaded here so every redraw starts from the service's totals.
        CatAffinity = DC.catTraderService.GetCatAffinity;
        nowSpecialStoreLevelID = DC.catTraderService.GetStoreSpecialStoreLevelID;
        ChangeText(DC.GetGameText(eGameText.PLUS, DC.GetOtherSettings(eOtherSettings.CATTRADER_REFLASH_AFFINITY).ToString()),
                        ref m_objectList[(int)eObjName.addFriends2Text]);

        ChangeText(DC.GetGameText(eGameText.CATTRADER_FRIENDLY_VALUE), ref m_objectList[(int)eObjName.friendlyText]);//接待度（好感度）

        CaculateCatTraderLvAndExp();

        if (iFinishAction != null)
        {
            iFinishAction();
        }
    }


    /// <summary>
    /// 更新可購入個數
    /// </summary>
    private void UpdateRemainingNumber()
    {
        // Shows the remaining purchase count and the refresh cost, then sets the refresh button's
        // background. With none remaining it shows noBg and leaves EnterValue unchanged. For item
        // 500002 it compares DC.ecoin with the cost, so a cost of 50 with 40 held shows noBg. Any
        // other item always shows yesBg.
        int _remaining = DC.catTraderService.RemainingNumber;
        ChangeText(DC.GetGameText(eGameText.U_CAN_EXCHANGE_ITEM_COUNT, DC.GetGameText(eGameText.COLOR_YELLOW, _remaining.ToString())),
            ref m_objectList[(int)eObjName.infoText1]);

        ChangeText(DC.GetGameText(eGameText.REFRESH_ITEM_COST),
            ref m_objectList[(int)eObjName.infoText2]);

        Item _refresh = DC.catTraderService.GetRefreshItem();


        GameObject[] _iconList = new GameObject[]{
            m_objectList[(int)eObjName.eCostIcon]
        };


        TeldatiaThread.Start(ChangeIconList(new string[]{ _refresh.detail.assetLittleIcon },
                            _iconList, true, () =>
                            {
                                m_objectList[(int)eObjName.eCostIcon] = _iconList[0];
                            }, false));


        ChangeText(DC.GetGameText(eGameText.COLOR_YELLOW, _refresh.amount.ToString()),
            ref m_objectList[(int)eObjName.eCostNumText]);

        EventHandlerBtnLogic btnLogic = m_objectList[(int)eObjName.reflashBtn].GetComponent<EventHandlerBtnLogic>();
        if (_remaining <= 0)
        {

            mRefreshBtn[(int)eBtnText.yesBg].SetActive(false);
            mRefreshBtn[(int)eBtnText.noBg].SetActive(true);
        }
        else if (_refresh.id == 500002)
        {
            bool bChange = DC.ecoin >= _refresh.amount;

            mRefreshBtn[(int)eBtnText.yesBg].SetActive(bChange);
            mRefreshBtn[(int)eBtnText.noBg].SetActive(!bChange);
            btnLogic.EnterValue = 500002;
        }
        else
        {
            mRefreshBtn[(int)eBtnText.yesBg].SetActive(true);
            mRefreshBtn[(int)eBtnText.noBg].SetActive(false);
            btnLogic.EnterValue = _refresh.id;
        }
    }

    /// <summary>
    /// 更新商店關閉的時間
    /// </summary>
    private void UpdateCloseTimer()
    {
        // A zero span ends the store through TimeIsUp. Otherwise the countdown text is drawn, red
        // under 30 seconds.
        TimeSpan leftTmepSpan = DC.catTraderService.GetCloseCountDown;
        if (leftTmepSpan == TimeSpan.Zero)
        {
            TeldatiaDebug.LogWarning("TimeOut");
            TimeIsUp();
        }
        else
        {

            //時限小於30秒，秒數變紅色
            if (leftTmepSpan.TotalSeconds >= COUNT_DOWN_RED_SECOND)
            {
                ChangeText(DC.GetGameText(eGameText.SPECIAL_MAN_COUNT_DOWN,
                           DC.GetGameText(eGameText.TIME_FORMAT_MINUTE, leftTmepSpan.Minutes.ToString("D2"), leftTmepSpan.Seconds.ToString("D2"))),
                           ref m_objectList[(int)eObjName.timeText]);
            }
            else
            {
                ChangeText(DC.GetGameText(eGameText.SPECIAL_MAN_COUNT_DOWN,
                                        DC.GetGameText(eGameText.COLOR_RED,
                                        DC.GetGameText(eGameText.TIME_FORMAT_MINUTE, leftTmepSpan.Minutes.ToString("D2"), leftTmepSpan.Seconds.ToString("D2")))),
                           ref m_objectList[(int)eObjName.timeText]);
            }


            // Idle chat runs only while the list is open, nothing is being bought or closed, and
            // more than 20 ms remain. PlayTime grows only on the calls that reach this method.
            if (!mBuying && !bIsClosing && bIsTraderIn && leftTmepSpan.TotalMilliseconds > 20)
            {
                PlayTime += Time.deltaTime;
                if (PlayTime > mCatTalkDelay)
                {
                    PlayTime = 0;
                    NpcChatData chatData = DC.npcService.RandomNpcChatWithCondirion((eNPC)DC.catTraderService.GetTraderData().npcID, 1);
                    if (chatData != null)
                    {
                        // The chat entry's text is played as a sound effect name.
                        PlaySE(chatData.context);
                    }
                    mCatTalkDelay = UnityEngine.Random.RandomRange(7f, 10f);
                }
            }
        }
    }

    private void TimeIsUp()
    {
        // Returns only when both flags are set; otherwise the timeout flag is raised and the close
        // is attempted, and CloseTraderDialog itself ignores a second close.
        if (IsTimeOut && bIsClosing)
        {
            return;
        }
        IsTimeOut = true;
        CloseTraderDialog();
    }

    /// <summary>
    /// 需求爪，只有貪金、爪幣
    /// </summary>
    private void UpdateNeedItemCount()
    {
        // Shows held amounts of items 500024 and 500025, showing "0" when the item is absent, plus
        // DC.ecoin and DC.money.
        Action<int, GameObject> refreshNum = (iItemId, iObj) =>
        {
            Item item = DC.GetItem(iItemId);
            if (item == null)
            {
                ChangeText("0", ref iObj);
            }
            else
            {
                ChangeText(item.amount.ToString(), ref iObj);
            }
        };

        refreshNum(500024, m_objectList[(int)eObjName.soulText]);
        refreshNum(500025, m_objectList[(int)eObjName.equipText]);

        ChangeText(DC.ecoin.ToString(), ref m_objectList[(int)eObjName.ecoinText]);
        ChangeText(DC.money.ToString(), ref m_objectList[(int)eObjName.moneyText]);

        SetCurrentExchangeToolItem_Num();
    }

    //貪ex交換共用アイテム所持数表示
    private void SetCurrentExchangeToolItem_Num()
    {

        // Item 500026's held count is shown red when 0 or below and yellow otherwise; a missing
        // item counts as 0.
        Item _item = DC.itemService.GetItem(500026);
        int _num = (_item == null) ? (0) : (_item.amount);
        string _num_txt = (_num <= 0) ? (string.Format("<color=#ff0000>{0}</color>", _num)) : string.Format("<color=#ffff00>{0}</color>", _num);
        ChangeText(_num_txt, ref m_objectList[(int)eObjName.reflashnumberText]);
    }

    /// <summary>
    /// 顯示項目
    /// </summary>
    /// <param name="iValue"></param>
    public void OnShowItemsClick(int iValue)
    {
        // Go-to-shop click. While the service reports the store open, it opens the list. Otherwise
        // it hides the cat, shows loading and sends a refresh command whose reply then opens the
        // list.
        if (bIsClosing)
        {
            return;
        }

        if (!bIsMsgIn)
        {
            return;
        }

        if (DC.catTraderService.IsOpening())
        {
            UpdateItemList(() =>
            {
                bIsTraderIn = true;
                m_objectList[(int)eObjName.contentTop].SendMessage(EffectStatus.ButtonOver.ToString());
                m_objectList[(int)eObjName.shopTopLayer].SendMessage(EffectStatus.ButtonOver.ToString());
                m_3DCat_Evnenia.CatShowItems();

                Transform lTrans = m_objectList[(int)eObjName.shopTopLayer].transform.FindChild(REFLASH_OBJ_NAME);
                if (lTrans != null)
                {
                    mReflashEffect = lTrans.gameObject;
                    mReflashEffect.SetActive(false);
                }

            });
            UpdateRemainingNumber();
            UpdateNeedItemCount();
        }
        else
        {
            Cat_Evnenia.ShowTrader(false);
            NpcChatData refreshTipsData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)eTipsTextType.ExceTrade);
            string loadingText = refreshTipsData == null ? string.Empty : refreshTipsData.context;
            DC.GetDialogController().ShowLoading(loadingText);

            if (SafeManager.Instance.ContainsKey("isVipCatCalled_Key"))
            {//無限回収指してつ確認ウィンドウ経由
                // A key value of 0 sends type 3 with item 500002's id, and any other value sends
                // type 0. The key is removed either way, so it applies to one click.
                if ((int)SafeManager.Instance.Get("isVipCatCalled_Key") == 0)
                {

                    ExceCommand(typeof(CatTradeRefreshCommand).ToString(), (byte)3, DC.GetItemFormSoureData(500002).itemID);
                }
                else
                {
                    ExceCommand(typeof(CatTradeRefreshCommand).ToString(), (byte)0, 0);

                }
                SafeManager.Instance.Remove("isVipCatCalled_Key");
            }
            else
            {
                ExceCommand(typeof(CatTradeRefreshCommand).ToString(), (byte)0, 0);
            }

        }
    }

    /// <summary>
    /// 購入項目
    /// </summary>
    /// <param name="iValue"></param>
    public void OnBuyItemClick(int iValue)
    {
        // Handles a slot click. CanTrade and Exchange both send a buy with the same trade type,
        // since the server reply decides whether the exchange dialog follows. Store opens the shop
        // view, and any other state does nothing.
        if (bIsClosing)
        {
            return;
        }
        if (mBuying)
        {
            return;
        }
        CatTraderService.RequestState reqStaat = DC.catTraderService.CanTrade(iValue);
        if (reqStaat == CatTraderService.RequestState.CanTrade)
        {
            Trading(DC.catTraderService.GetProductID(iValue), (byte)eTradeType.BuySituationDisplayedTradeButtonTwo);
        }
        else if (reqStaat == CatTraderService.RequestState.Store)
        {
            TeldatiaGUIManager.Instance.DoUWantToGoStore(typeof(UI_SpecialStore_Enter).ToString());
        }
        else if (reqStaat == CatTraderService.RequestState.Exchange)
        {
            Trading(DC.catTraderService.GetProductID(iValue), (byte)eTradeType.BuySituationDisplayedTradeButtonTwo);
        }
    }

    /// <summary>
    /// 發送交易訊息
    /// </summary>
    /// <param name="iProductId"></param>
    /// <param name="iType"></param>
    private void Trading(int iProductId, byte iType)
    {
        // Raises mBuying before sending so a second click cannot send another buy. The animation
        // callback returns the cat to idle after the next animation.
        if (mBuying)
        {
            return;
        }
        mBuying = true;
        Cat_Evnenia.AddAnimationEvent(() =>
        {
            Cat_Evnenia.CatIdle();
        });

        NpcChatData tipsData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)eTipsTextType.ExceTrade);
        string tipsText = tipsData == null ? string.Empty : tipsData.context;
        DC.GetDialogController().ShowLoading(tipsText);
        ExceCommand(typeof(CatTradeBuyCommand).ToString(), iProductId, iType);
    }

    /// <summary>
    /// 刷新物品
    /// </summary>
    /// <param name="iValue"></param>
    public void OnRefreshClick(int iValue)
    {
        // Refresh click. It is accepted only when CanTrade(-1) reports CanRefresh. Touch is
        // disabled, the configured refresh gain is animated, and the actual refresh waits in
        // AfterrReflash.
        if (bIsClosing)
        {
            return;
        }
        if (bIsRefreshing)
        {
            return;
        }
        if (DC.catTraderService.CanTrade(-1) == CatTraderService.RequestState.CanRefresh)
        {

            TeldatiaGUIManager.Instance.SetTouchStatus(false);

            Add_Affinity = DC.GetOtherSettings(eOtherSettings.CATTRADER_REFLASH_AFFINITY);

            TeldatiaThread.Start(ShowExpTextAndSound(Add_Affinity));

            TeldatiaThread.Start(AfterrReflash(iValue));

        }
    }

    /// <summary>
    /// Waits for the bar animation, then starts the refresh. Touch comes back here, before the
    /// refresh reply arrives.
    /// </summary>
    private IEnumerator AfterrReflash(int _iValue)
    {

        while (RunBar)
        {
            yield return null;
        }
        TeldatiaThread.Start(ReflashStart(_iValue));
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
    }


    private IEnumerator ReflashStart(int _ivalue)
    {
        // Raised before the wait, so clicks during the popup are already rejected.
        bIsRefreshing = true;
        Cat_Evnenia.ShowTrader(false);
        NpcChatData tipsData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)eTipsTextType.ExceTrade);
        string tipsText = tipsData == null ? string.Empty : tipsData.context;
        DC.GetDialogController().ShowLoading(tipsText);

        while (ReflashingFlag)
        {
            yield return null;
        }

        // Type 1 refresh with the click value. It runs only after the popup has finished.
        ExceCommand(typeof(CatTradeRefreshCommand).ToString(), (byte)1, _ivalue);
        if (mReflashEffect != null)
        {
            mReflashEffect.SetActive(false);
        }
    }

    /// <summary>
    /// 退出
    /// </summary>
    /// <param name="iValue"></param>
    public void OnBackClick(int iValue)
    {
        // Marks the screen as closing so further clicks are ignored. When the key is present, a
        // one-time tip dialog with CatTradeErrorMsgCloseCommand is shown and the key removed.
        if (Cat_Evnenia == null)
        {
            return;
        }
        if (bIsClosing)
        {
            return;
        }
        bIsClosing = true;
        //#0002821: [IN未サポート][bug]猫館長（新規）が11:59:56あたりに出場し、12:00:05あたりに消えます。	  
        if (SafeManager.Instance.ContainsKey("isNewCatTrade_Key"))
        {
            SafeManager.Instance.Remove("isNewCatTrade_Key");
            DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL_CLOSE_STORE),
                                                DC.GetGameText(eGameText.MSG_C_CAT_HOME_TIP),
                                                DC.GetGameText(eGameText.I_SEE),
                                                typeof(CatTradeErrorMsgCloseCommand).ToString());

        }


    }

    /// <summary>
    /// 關閉猫交易窗口
    /// </summary>
    public void CloseTraderDialog()
    {
        // Registers the exit callback (switch view, timeout dialog, restore touch, clear
        // SpecialStoreItemExtensions) and asks the cat to leave. Touch is disabled and bIsClosing
        // set only when CatOut reports that the exit started.
        if (Cat_Evnenia == null)
        {
            return;
        }
        if (bIsClosing)
        {
            return;
        }

        Cat_Evnenia.AddAnimationEvent(() =>
        {

            TeldatiaGUIManager.Instance.ChangeView("TInfo2", string.Empty, string.Empty, "Global", "V_Global__TInfo2", false, false);


            if (IsTimeOut)
            {
                DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL_CLOSE_STORE),
                                                    DC.GetGameText(eGameText.MSG_C_EXCHANGE_FAIL_CLOSE_STORE),
                                                    DC.GetGameText(eGameText.CONFIRM),
                                                    string.Empty);
            }
            TeldatiaGUIManager.Instance.SetTouchStatus(true);
            //清除自动再取
            SpecialStoreItemExtensions.Clear();
        });
        if (Cat_Evnenia.CatOut())
        {
            DC.GetDialogController().CloseLoading();
            TeldatiaGUIManager.Instance.SetTouchStatus(false);
            bIsClosing = true;
        }
    }

    #region Affinity
    #region 升級

    /// <summary>
    /// Raises RunBar and ReflashingFlag, starts the bar fill, then draws the gain as textured
    /// digits. Each digit d sets a horizontal texture offset of d/10, for example 7 gives 0.7.
    /// </summary>
    private IEnumerator ShowExpTextAndSound(int _add_Affinity)
    {
        RunBar = true;
        ReflashingFlag = true;
        yield return null;
        // The single yield before this lets the flags take effect first. The bar fill runs
        // alongside the popup and clears RunBar when it finishes.
        SetChangeValue(_add_Affinity, nowlv, UpgradeEvent, AddExpFinishedEvent); //替换好感度

        GameObject _root = m_objectList[(int)eObjName.text_root];//根节点
        // These are fallbacks; any child named LvNum1, LvNum2 or LvNum3 under the animation object
        // replaces them below.
        GameObject _one = m_objectList[(int)eObjName.LvNum2];
        GameObject _two = m_objectList[(int)eObjName.LvNum1];
        GameObject _thr = m_objectList[(int)eObjName.LvNum3];

        m_objectList[(int)eObjName.L_CatTrader_2DAnim].SetActive(true);

        ((m_objectList[(int)eObjName.L_CatTrader_2DAnim].transform.Find("text_root")).gameObject).SetActive(true);

        TeldatiaBasePlane[] _objList = m_objectList[(int)eObjName.L_CatTrader_2DAnim].GetComponentsInChildren<TeldatiaBasePlane>(true);
        foreach (TeldatiaBasePlane _obj in _objList)
        {
            switch (_obj.gameObject.name)
            {
                case ExpOneName: _one = _obj.gameObject; break;
                case ExpTwoName: _two = _obj.gameObject; break;
                case ExpThrName: _thr = _obj.gameObject; break;
            }
        }

        // Splits the gain into digits. For example, 125 gives normal 5, ten 2 and hum 1, and 37
        // gives normal 7 and ten 3.
        int temp = _add_Affinity;
        int normal = temp % 10;
        int ten = ((temp - normal) / 10) % 10;
        int hum = temp / 100;



        // Three digits: _two shows hundreds, _one tens and _thr units. The extra yield lets the
        // newly activated planes update before their materials change.
        if (_add_Affinity > 99)
        {

            _one.gameObject.SetActive(true);
            _two.gameObject.SetActive(true);
            _thr.gameObject.SetActive(true);
            yield return null;

            Vector2 offsetup = new Vector2(normal / 10f, 0);
            _thr.renderer.material.SetTextureOffset("_MainTex", offsetup);

            offsetup = new Vector2(hum / 10f, 0);
            _two.renderer.material.SetTextureOffset("_MainTex", offsetup);

            offsetup = new Vector2(ten / 10f, 0);
            _one.renderer.material.SetTextureOffset("_MainTex", offsetup);
        }
        else if (_add_Affinity > 9)
        {

            _one.gameObject.SetActive(true);
            _two.gameObject.SetActive(true);
            _thr.gameObject.SetActive(false);

            Vector2 offsetup = new Vector2(normal / 10f, 0);
            _one.renderer.material.SetTextureOffset("_MainTex", offsetup);

            offsetup = new Vector2(ten / 10f, 0);
            _two.renderer.material.SetTextureOffset("_MainTex", offsetup);
        }
        else
        {
            // One digit: only _two is shown, with the units digit.
            _one.gameObject.SetActive(false);
            _thr.gameObject.SetActive(false);
            _two.gameObject.SetActive(true);

            Vector2 offsetup = new Vector2(normal / 10f, 0);
            _two.renderer.material.SetTextureOffset("_MainTex", offsetup);
        }

        m_objectList[(int)eObjName.L_CatTrader_2DAnim].GetComponent<Animator>().Play(AnimNormal);

        yield return new WaitForSeconds(0.6f);

        // ReflashStart was waiting on this; clearing it lets the refresh command go out.
        ReflashingFlag = false;
    }


    /// <summary>
    /// 更新等級與好感度顯示
    /// </summary>
    /// <param name="_nowlv">Nowlv.</param>
    /// <param name="nowaffinity">Nowaffinity.</param>
    private void UpdateLvAndExp(int _nowlv, int nowaffinity)
    {
        // Draws the level and discount text and sets the bar. The discount text is set only when
        // the discount is not 100; 80 shows as 8. The range width uses the level id, and a
        // non-positive end falls back to the previous level's width.
        ChangeText(DC.GetGameText(eGameText.LEVEL, _nowlv), ref m_objectList[(int)eObjName.lvText]);//LV

        if (DC.catTraderService.GetRewardRange(_nowlv).discount != 100)
        {
            ChangeText(DC.GetGameText(eGameText.CATTRADER_DISCOUNT, (DC.catTraderService.GetRewardRange(_nowlv).discount / 10f).ToString()),
                   ref m_objectList[(int)eObjName.offerText]);

        }

        TeldatiaLayerDefaultBar _Bar = m_objectList[(int)eObjName.smart2Bar].GetComponent<TeldatiaLayerDefaultBar>();//長度

        int _range = nowSpecialStoreLevelID + 1;
        
        _CatAffinityRange = (nowlv == 1) ? DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID).endRange :
            DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID).endRange - DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID - 1).endRange;
        

        if (DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID).endRange < 0)
        {
            _CatAffinityRange = (int)DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID - 1).endRange - (int)DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID - 2).endRange;
            
        }
 
        // Here the range is looked up by level number, while the width above uses
        // nowSpecialStoreLevelID.
        if (DC.catTraderService.GetRewardRange(nowlv).endRange > 0)
        {
            if (nowaffinity == 0)
            {
                // An empty level shows 0 of the width. For example, 0 of 150 gives a bar fraction
                // of 0.
                _Bar.barThumb = (0 / (float)_CatAffinityRange);
                ChangeText(DC.GetGameText(eGameText.DIVIDE, 0, _CatAffinityRange), ref m_objectList[(int)eObjName.friendlynumText]);
            }
            else
            {


                ChangeText(DC.GetGameText(eGameText.DIVIDE, _currenty_affinity, _CatAffinityRange), ref m_objectList[(int)eObjName.friendlynumText]);
                // Uses the computed start point, for example 30 of 150 gives a bar fraction of
                // 0.2.
                _Bar.barThumb = ((float)_currenty_affinity / (float)_CatAffinityRange);

            }
        }
        else
        {

            // At the top level the raw in-level value is drawn, and the text is skipped when the
            // start point is negative.
            if (_currenty_affinity >= 0)
            {
                ChangeText(DC.GetGameText(eGameText.DIVIDE, nowaffinity, _CatAffinityRange), ref m_objectList[(int)eObjName.friendlynumText]);
            }
            _Bar.barThumb = ((float)nowaffinity / (float)_CatAffinityRange);

        }
    }

    /// <summary>
    /// 設定好感度
    /// </summary>
    /// <param name="iValue"></param>
    /// <param name="_nowlv"></param>
    /// <param name="iUpgradeAction"></param>
    /// <param name="iAddFinishedAction"></param>
    public void SetChangeValue(int iValue, int _nowlv, Action iUpgradeAction = null, Action iAddFinishedAction = null)
    {
        // Prepares the targets and starts the bar coroutine. Example: start 120, width 150, gain
        // 50 gives changeValue 150 (clamped) and _changeValue 170.
        maxValue = _CatAffinityRange;

        if (maxValue > 0)
        {
            changeValue = Math.Min(_currenty_affinity + iValue, maxValue);
        }
        else
        {
            maxValue = ((int)DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID - 1).endRange - (int)DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID - 2).endRange);
            changeValue = Math.Min(_currenty_affinity + iValue, maxValue);
        }

        _changeValue = _currenty_affinity + iValue;

        TeldatiaThread.Start(SetChangeValue(iUpgradeAction, iAddFinishedAction));

    }

    /// <summary>
    /// 依获得的exp更新好感度显示
    /// </summary>
    /// <param name="iUpgradeAction">升級時的動作</param>
    /// <param name="iAddFinishedAction">增加完成時的動作</param>
    private IEnumerator SetChangeValue(Action iUpgradeAction = null, Action iAddFinishedAction = null)
    {

        // Moves the bar straight to changeValue. On reaching maxValue it carries the remainder and
        // calls the upgrade action; otherwise it restarts, and the restarted run sees nothing left
        // and finishes by clearing RunBar. At the top level a full bar stops further filling.
        if (_currenty_affinity < changeValue &&
            (DC.catTraderService.GetRewardRange(nowlv).endRange != -1 || Current_Affinity != maxValue))
        {
            TeldatiaLayerDefaultBar _Bar = m_objectList[(int)eObjName.smart2Bar].GetComponent<TeldatiaLayerDefaultBar>();

            _currenty_affinity = changeValue;

            ChangeText(DC.GetGameText(eGameText.DIVIDE, changeValue, maxValue), ref m_objectList[(int)eObjName.friendlynumText]);
            _Bar.barThumb = ((float)changeValue / (float)maxValue);

            // Example: 170 - 150 leaves 20 to carry into the next level.
            if (_currenty_affinity == maxValue && iUpgradeAction != null)
            {
                changeValue = 0;
                _changeValue -= maxValue;
                iUpgradeAction();
            }
            else
            {
                TeldatiaThread.Start(SetChangeValue(iUpgradeAction, iAddFinishedAction));
            }
        }
        else
        {
            changeValue = -1;
            RunBar = false;
            if (iAddFinishedAction != null)
            {
                iAddFinishedAction();
            }
        }

        // Runs after the branch above, so the chained runs are started before this short wait.
        yield return new WaitForSeconds(0.002f);
    }

    /// <summary>
    /// Raises the upgrade event. 检测是否已获得最大好感度
    /// </summary>
    public void UpgradeEvent()
    {
        // Below the top level (endRange not -1), the level and the level id both advance and the
        // carried gain is applied; at the top level the fill simply finishes.
        if (DC.catTraderService.GetRewardRange(nowlv).endRange != -1)
        {
            nowlv++;
            nowSpecialStoreLevelID++;
            UpgradeEventDelay();
        }
        else
        {
            AddExpFinishedEvent();
        }
    }

    /// <summary>
    /// Raises the upgrade event delay. 重置所有数据
    /// </summary>
    public void UpgradeEventDelay()
    {
        // A level with an end resets the bar to 0 of the new width. The top level only updates the
        // level and discount text. Either way the carried remainder is animated next with the same
        // callbacks.
        if (DC.catTraderService.GetRewardRange(nowSpecialStoreLevelID).endRange > 0)
        {
            UpdateLvAndExp(nowlv, 0);
            _currenty_affinity = 0;
        }
        else
        {

            ChangeText(DC.GetGameText(eGameText.LEVEL, nowlv), ref m_objectList[(int)eObjName.lvText]);//LV

            ChangeText(DC.GetGameText(eGameText.CATTRADER_DISCOUNT, (DC.catTraderService.GetRewardRange(nowlv).discount / 10f).ToString()),
                  ref m_objectList[(int)eObjName.offerText]);
        }
        SetChangeValue(_changeValue, nowlv, UpgradeEvent, AddExpFinishedEvent);

    }

    /// <summary>
    /// Final callback of the fill. It releases the RunBar waiters and clears the pending gain so
    /// later recalculations do not subtract it again.
    /// </summary>
    private void AddExpFinishedEvent()
    {
        RunBar = false;
        Add_Affinity = 0;
    }

    #endregion

    #endregion

    #region MemberFunction

    /// <summary>
    /// Maps button child names to slots; both the "btnTextShadow" and "btnTextSoadow" spellings map
    /// to the shadow slot.
    /// </summary>
    private int GetEnumFormBtn(string inStr)
    {
        switch (inStr)
        {
            case "btnText": return (int)eBtnText.btnText;
            case "btnTextShadow":
            case "btnTextSoadow": return (int)eBtnText.btnTextShadow;
            case "noBg": return (int)eBtnText.noBg;
            case "yesBg": return (int)eBtnText.yesBg;
        }
        return (int)eBtnText.None;
    }

    /// <summary>
    /// Maps scene child names to slots. Several names differ from the slot they fill, for example
    /// "L_CatTrader_Dialogue" to contentTop, "coinItem" to ecoinIcon, "ecoinItem" to moneyIcon and
    /// "lv_Text" to lvText.
    /// </summary>
    protected override int GetEnumFromString(string inStr)
    {
        switch (inStr)
        {
            case "gotoshopBtn": return (int)eObjName.gotoshopBtn;
            case "L_CatTrader_Dialogue": return (int)eObjName.contentTop;
            case "L_CatTrader_Shop": return (int)eObjName.shopTopLayer;
            case "V_CatTrader_ProductList": return (int)eObjName.itemLayerSlide;
            case "infoText1": return (int)eObjName.infoText1;
            case "infoText2": return (int)eObjName.infoText2;
            case "econIcon": return (int)eObjName.eCostIcon;
            case "econNumText": return (int)eObjName.eCostNumText;
            case "reflashBtn": return (int)eObjName.reflashBtn;
            case "timeText": return (int)eObjName.timeText;
            case "Global_ExitBtn": return (int)eObjName.exitBtn;

            case "coinItem": return (int)eObjName.ecoinIcon;
            case "coinText": return (int)eObjName.ecoinText;
            case "ecoinItem": return (int)eObjName.moneyIcon;
            case "ecoinText": return (int)eObjName.moneyText;
            case "dressItem": return (int)eObjName.equipIcon;
            case "dressText": return (int)eObjName.equipText;
            case "soultem": return (int)eObjName.soulIcon;
            case "soulText": return (int)eObjName.soulText;
            case "reflashIcon": return (int)eObjName.reflashIcon;
            case "reflashText": return (int)eObjName.reflashText;
            case "reflashnumberText": return (int)eObjName.reflashnumberText;
            case "titleText": return (int)eObjName.titleText;
            case "dialogText": return (int)eObjName.dialogText;
            case "itemBuyIcon": return (int)eObjName.itemBuyIcon;
            case "iText": return (int)eObjName.iText;
            case "econBuyIcon": return (int)eObjName.econBuyIcon;
            case "eText": return (int)eObjName.eText;
            case "buyBtn": return (int)eObjName.buyBtn;
            case "buyBtnText": return (int)eObjName.buyBtnText;
            case "buyBtnTextShadow": return (int)eObjName.buyBtnTextShadow;
            case "thinkBtn": return (int)eObjName.thinkBtn;
            case "thinkBtnText": return (int)eObjName.thinkBtnText;
            case "thinkBtnTextShadow": return (int)eObjName.thinkBtnTextShadow;
            case "V_CatTrader_TMDialog": return (int)eObjName.V_CatTrader_TMDialog; //和猫館长的对话框
            case "catgoodBtn": return (int)eObjName.catgoodBtn; //猫商城
            case "smart2Bar": return (int)eObjName.smart2Bar; //好感度bar
            case "friendlyText": return (int)eObjName.friendlyText; //友好讯文字
            case "lv_Text": return (int)eObjName.lvText; //lv
            case "friendlynumText": return (int)eObjName.friendlynumText; //好感度数值
            case "offerText": return (int)eObjName.offerText; //折扣文字
            case "text_root": return (int)eObjName.text_root;
            case "add_a": return (int)eObjName.add_a; //点数
            case "LvNum2": return (int)eObjName.LvNum2; //点数
            case "LvNum1": return (int)eObjName.LvNum1; //点数
            case "LvNum3": return (int)eObjName.LvNum3; //点数
            case "addFriends2Text": return (int)eObjName.addFriends2Text;
            case "addFriendsText": return (int)eObjName.addFriendsText;  //增加朋友数值

            case "cat_gold": return (int)eObjName.cat_gold; //貪金
            case "L_CatTrader_2DGUI": return (int)eObjName.L_CatTrader_2DGUI; //GUI
                
            case "L_CatTrader_2DAnim": return (int)eObjName.L_CatTrader_2DAnim; //心跳
            case "bar": return (int)eObjName.bar;
                
              

            case "resumeText": return (int)eObjName.resumeText;
        }
        return (int)eObjName.None;
    }

    #endregion


    /// <summary>
    /// 顯示交換道具對話窗
    /// </summary>
    /// <param name="iWantBuyProduct_id">欲交換購買的商品id</param>
    /// <param name="iOrgSource_item_id">交換需求素材itemid</param>
    /// <param name="iOrgSourceNotEnoughNum">不足的素材數量</param>
    /// <param name="iSupplyEcoinNum">需要自動支付的貪金數量</param>
    private void ShowExchangeDialog(int iWantBuyProduct_id, int iOrgSource_item_id, int iOrgSourceNotEnoughNum, int iSupplyEcoinNum)
    {
        // Chooses between auto-pay and the billing store by comparing DC.ecoin with the supply
        // amount. Example: a supply of 120 with 100 held opens the store path. The chosen command
        // type name is stored in mWindowsCommand and passed to the dialog as its OK command.
        string iDialogText = string.Empty;
        string iOkBtnText = string.Empty;
        int needEcoin = iSupplyEcoinNum;

        if (DC.ecoin >= needEcoin)
        {//貪金足夠オートペィしに行けるしこちらへ

            int _WantBuyProduct_id = iWantBuyProduct_id;
            // Records the product for the auto-pay exchange before the dialog opens, so the
            // confirm step knows what to buy.
            GUI_EcoinEnough_SupplyPay.SetBuyProductInfo(_WantBuyProduct_id, (int)GUI_EcoinEnough_SupplyPay.eAutoPayType.Type_AutoPayExchange);
            mWindowsCommand = typeof(GUI_EcoinEnough_SupplyPay).ToString();
            iDialogText = DC.GetGameText(eGameText.MAG_C_CAT_RESOURCE_NOT_ENOUGHT);
            iOkBtnText = DC.GetGameText(eGameText.AGIO_TO_BUY);
        }
        else
        {//貪金不足課金へ追い込む
            mWindowsCommand = typeof(GUI_SpecialStoreEcoinNotEnoughThenGoToStore).ToString();
            iDialogText = DC.GetGameText(eGameText.MAG_C_CAT_ECOIN_NOT_ENOUGHT);
            iOkBtnText = DC.GetGameText(eGameText.MSG_C_GO_TO_BILLING);
        }


        DC.GetDialogController().ShowExchangePaymentDialog(
            DC.GetGameText(eGameText.MSG_T_EXCHANGE_FAIL_RESOURCE_NOT_ENOUGH),
            iDialogText,
            iOrgSource_item_id,
            iOrgSourceNotEnoughNum,
            iSupplyEcoinNum,
            iOkBtnText,
            mWindowsCommand,
           string.Empty);
    }
}
