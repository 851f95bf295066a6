/*
 * Drives the formation study room from setup to teardown. DoStart fills the UI slots and static
 * texts, takes the current teacher, wires the study button and subscribes to data-center messages;
 * DoDestroy unsubscribes. A study reply stores the gain and any gift results. ShowExpTextAndSound
 * then plays the gain digits, an optional study-gift animation and dialog, and the exp bar fill. A
 * full bar runs the teacher upgrade: effect, level-up animation and message, an optional level-up
 * gift, then a bar refill. mAddExpState records the current step so that each AddExpFinished
 * message resumes the matching branch, and mIsStuding blocks new requests until the round ends or
 * fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameStruct;
using UnityEngine;

/// <summary>
/// Evnenia_Formation_Room
/// 同僚研修Room Adh腳本
/// </summary>
internal partial class Evnenia_Formation_Room : Evnenia_Base_Display, IDataCenterAdhesives
{
    #region 變數

    /// <summary> 按鈕圖示的名稱，用來做更換材質用的</summary>
    private const string BtnIconName = "icon2";

    /// <summary> 等級數字的名稱，用來做更換材質用的</summary>
    private const string LvOneName = "lvNum1";

    /// <summary> 等級數字的名稱，用來做更換材質用的</summary>
    private const string LvTwoName = "lvNum2";

    /// <summary> 目標經驗值數字的名稱，用來做更換材質用的</summary>
    private const string ExpOneName = "LvNum1";

    /// <summary> 目標經驗值數字的名稱，用來做更換材質用的</summary>
    private const string ExpTwoName = "LvNum2";

    /// <summary> 動畫的名稱，顯示一般結果 </summary>
    private const string AnimNormal = "normal";

    /// <summary> 動畫的名稱，顯示增加的結果 </summary>
    private const string AnimCritical = "criticle";

    /// <summary> UI物件列表 </summary>
    private GameObject[] m_objectList = new GameObject[(int)eObjName.MAX];

    /// <summary> 研讀經驗條的方法 </summary>
    private FormationExpBarSetting expBarSetting;

    /// <summary> 事件Button Logic </summary>
    private EventHandlerBtnLogic _btnLogic;

    /// <summary> 教練現在的資料 </summary>
    private FormationTeacherData mTeacherNow;

    /// <summary> 增加的經驗值 </summary>
    private int mAddExpValue;

    /// <summary> 能不能研讀 </summary>
    private bool mCanStudy;

    /// <summary> 正在研讀中 </summary>
    private bool mIsStuding;

    /// <summary> 升級的獲得Gift </summary>
    private Formation mLevelUpFormationGift;

    /// <summary>
    /// The sign selects the level-up gift dialog. 0 means a new formation. A positive value is a
    /// formation data ID named in an upgrade message. A negative value means the gift was exchanged
    /// for return items.
    /// </summary>
    private int mLevelUpGiftState;

    /// <summary> 教練的Gift </summary>
    private Formation mStudyFormation;

    /// <summary> 研讀結果 </summary>
    private int mStudyID;

    /// <summary> 教學起手式 </summary>
    private bool mIsToturial;

    /// <summary> 是否開啟自動研習(記錄值) </summary>
    private bool isUseAutoRead = false;

    /// <summary> 是否開啟自動研習 </summary>
    private bool isContinueAutoRead = false;

    /// <summary> 3D動畫模組 </summary>
    private Evnenia_Formation_3DController m_3DFormation_Evnenia;

    /// <summary> 增加經驗狀態 </summary>
    private AddExpState mAddExpState = AddExpState.None;

    /// <summary> 看用幾本書過關-詢問是否超出當前面板所需的經驗值 </summary>
    private static Dictionary<string, int> alr;

    /// <summary> 看用幾本書過關-當每一次結算滿時觸發，以此來判斷，是否滿了又消耗書本 </summary>
    private static Dictionary<string, int> als;

    #endregion

    #region Evnenia_Formation_3DController

    /// <summary>
    /// Fetched from SafeManager under a fixed key on first use, then cached.
    /// LevelUpAnimationNoEvent reads the backing field directly; that works because
    /// ShowLevelUpAnimation always goes through this property first.
    /// </summary>
    private Evnenia_Formation_3DController Formation_3D_Evnenia
    {
        get
        {
            if (m_3DFormation_Evnenia == null)
            {
                m_3DFormation_Evnenia = (Evnenia_Formation_3DController)SafeManager.Instance.Get("Formation_3D_Evnenia");
            }
            return m_3DFormation_Evnenia;
        }
    }

    #endregion

    #region 建構 初始
    /// <summary>
    /// 初始
    /// </summary>
    /// <param name="iTargetObject">根物件</param>
    /// <param name="iDataCenter">資料中心</param>
    /// <param name="iAttentionData">其他資料</param>
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter, iAttentionData, iTargetObject);

        //建構
        FindGameObject(ref m_objectList, iTargetObject);

        // mTeacherNow must be set before SetupStaticData and UpdateTeacherData, because both read
        // its items, icon and level.
        mTeacherNow = DC.formationService.FormationTeacherNow;

        //資料設置
        SetupStaticData();
        UpdateTeacherData();

        // playInfo
        setPlayInfoAndGlobalButtonOpenOrClose(Switch.Close);

        // The back button's ButtonChangeView component is removed at once, and the button is
        // registered as the escape view instead, so escape goes through the GUI manager.
        var tButtonChangeView = m_objectList[(int)eObjName.backBtn].GetComponent<ButtonChangeView>();
        UnityEngine.Object.DestroyImmediate(tButtonChangeView);

        var changeView = new UIChangeViewMember
        {
            escapeObject = m_objectList[(int)eObjName.backBtn]
        };
        TeldatiaGUIManager.Instance.AddEscapeView(changeView);

        //buttonLogic設置
        _btnLogic = AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.studyBtn]);
        // The study button starts on OnStudyClick. Auto-read swaps this handler to OnStopClick,
        // and OnStopClick and OnAutoReadClick swap it back.
        _btnLogic.OnClickHandler = OnStudyClick;

        // Paired with the unsubscribe in DoDestroy. Without it the handler would keep running
        // after the room is gone, because the event keeps a reference to this instance.
        DC.OnMessageHandle += OnDCMessageHandler;

       var tGlobalTutorialBtn = AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.studyBtn]);
        tGlobalTutorialBtn.isPause = true;

        AddComponent<Evnenia_Global_Tutorial_Btn>(m_objectList[(int)eObjName.backBtn]);

        // A new-function flag puts the room in tutorial mode. In this mode the teacher picture is
        // hidden, the first study click sends the tutorial-finished command, and AddExpFinished
        // sends the tutorial-over message.
        if (DC.IsFunctionNew(eSubFunction.FormationTutorial))
        {
            mIsToturial = true;
            TeldatiaModuleManager.Instance.SendMessage(typeof(GUITutorialsModule).ToString(), (int)DialogMessageHandleType.DisplayFormationTutorial, new sbyte[] { (sbyte)eSubFunction.FormationTutorial }, null, null);
        }
        else
        {
            mIsToturial = false;
        }

        // Same web-switch rule as SetFormationInfo, applied at startup.
        m_objectList[(int)eObjName.webBtn].SetActive(DC.functionStateService.isAllWeb_Switch);
    }

    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {

    }

    /// <summary> 摧毀物件 </summary>
    public void DoDestroy()
    {
        DC.OnMessageHandle -= OnDCMessageHandler;
        // ShowFullScreenCollider does nothing while an auto-read loop is flagged, so the collider
        // is only hidden here when no loop is running.
        StopSE();
        ShowFullScreenCollider(false);

        TeldatiaGUIManager.Instance.SetTutorials(false);
    }

    /// <summary>
    /// 執行一次性教學
    /// </summary>
    private void OnTutorialFinished()
    {
        ExceCommand(typeof(GameFunctionTutorialFinishedCommand).ToString(), eSubFunction.FormationTutorial);
       
    }
    /// <summary> DC傳送的訊息處理 </summary>
    /// <param name="iMsgCode">代號</param>
    /// <param name="iSender">發送者</param>
    /// <param name="iObject">傳送的物件陣列</param>
    private void OnDCMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        //點學習研習有回來的時間
        if (iMsgCode == (int)DataCenterCommand.HomeFormationExercisePackage)
        {
            // The loading dialog opened by DoStudyFormation is closed for every reply, success or
            // error.
            DC.GetDialogController().CloseLoading();
            // The status arrives boxed as sbyte and has to be unboxed as exactly that type before
            // widening. Statuses 0 and 1 carry a payload in indices 1 to 5. Status -1 means not
            // supported, -2 means not enough books, and any other value shows the generic error.
            int tMsg = (sbyte)iObject[0];

            if (tMsg == 0 || tMsg == 1)
            {
                mAddExpValue = (int)iObject[1];
                mStudyFormation = (Formation)iObject[2];
                mStudyID = (int)iObject[3];
                mLevelUpFormationGift = (Formation)iObject[4];
                mLevelUpGiftState = (int)iObject[5];
                mAddExpState = AddExpState.Return;

                // A study gift or level-up gift stops the loop, so its dialogs are not overrun by
                // the next request.
                if (isContinueAutoRead)
                {
                    if (mStudyFormation != null || mLevelUpFormationGift != null)
                    {
                        OnStopClick(0);
                    }
                }

                if (expBarSetting != null)
                {
                    // AddExp marks that the gain display has started. The coroutine then decides
                    // between the gift path and the plain bar fill.
                    mAddExpState = AddExpState.AddExp;
                    TeldatiaThread.Start(ShowExpTextAndSound());
                }
            }
            else
            {
                // OnStopClick clears isContinueAutoRead before the collider is hidden below.
                // ShowFullScreenCollider ignores calls while the flag is set, so this order is
                // what lets the error path remove the overlay.
                if (isContinueAutoRead)
                {
                    OnStopClick(0);
                    SetFormationInfo(true);
                }

                ShowFullScreenCollider(false);
                switch (tMsg)
                {
                    case -1:    //not support                
                        DC.GetDialogController().ShowDialog(
                            DC.GetGameText(eGameText.FORMATION_STUDY_NAME),
                            DC.GetGameText(eGameText.FORMATION_NOT_SUPPORT),
                            DC.GetGameText(eGameText.CONFIRM),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            0,
                            false,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            " ",
                            string.Empty);

                        break;
                    case -2:
                        // The book item's name fills both the dialog title and the message.
                        var tItemName = DC.GetItemFormSoureData((int)eItem.Book).name;
                        var tMsg2 = DC.GetGameText(eGameText.MAG_C_CAT_ECOIN_NOT_ENOUGHT_GOTOGET, tItemName);
                        DC.GetDialogController().ShowDialog(
                            DC.GetGameText(eGameText.NOT_ENOUGH, tItemName),            //Title
                            tMsg2,                                                      //Msg
                            DC.GetGameText(eGameText.CONFIRM),                          //Btn0
                            string.Empty,                                               //Btn1
                            string.Empty,                                               //Btn2
                            string.Empty,                                               //Btn3
                            string.Empty,                                               //Btn4
                            0,                                                          //Type
                            false,                                                      //NPC繼續說
                            string.Empty,                                               //小顯示icon
                            string.Empty,                                               //大顯示icon
                            string.Empty,                                               //名稱
                            " ",                                                        //星級
                            string.Empty);
                        break;
                    default:    //Error
                        DC.GetDialogController().ShowDialog(
                            DC.GetGameText(eGameText.FORMATION_STUDY_NAME),
                            DC.GetGameText(eGameText.FORMATION_ERROR_DATA),
                            DC.GetGameText(eGameText.CONFIRM),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            0,
                            false,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            " ",
                            string.Empty);
                        break;
                }
                // Every error resets the state and clears mIsStuding, so the study button accepts
                // a new press.
                mAddExpState = AddExpState.None;
                mIsStuding = false;
            }
        }

        //增加經驗後停止
        if (iMsgCode == (int)DataCenterCommand.AddExpFinished)
        {
            // Each AddExpFinished is routed by the current step. Reward, set after the study-gift
            // dialog, starts the bar fill. LevelUpGiftMessage refills the bar for the new teacher.
            // LevelUpMessage hides the info panel and shows the level-up gift. In any other step
            // the message is ignored.
            if (mAddExpState == AddExpState.Reward)
            {
                if (expBarSetting != null)
                {
                    StartAddExpBar();
                }
            }
            else if (mAddExpState == AddExpState.LevelUpGiftMessage)
            {
                LevelUpAddExpAgainEvent();
            }
            else if (mAddExpState == AddExpState.LevelUpMessage)
            {
                m_objectList[(int)eObjName.L_Formation_Info].SetActive(false);
                ShowLevelUpGiftEffect();
            }
        }

        //道具更新
        if (iMsgCode == (int)DataCenterCommand.HomeFormationHMIsUpdated)
        {
            // An item update refreshes the counts, the backgrounds and mCanStudy.
            UpdateTeacherData();
        }
    }

    #endregion
}

/// <summary>
/// 狀態 有沒有累積經驗值 經驗值累積中 顯示教練升級動畫
/// </summary>
internal partial class Evnenia_Formation_Room
{
    #region 設定靜態資料部分

    /// <summary> 設定靜態資料 </summary>
    public void SetupStaticData()
    {
        //改變 返回鍵
        ChangeText(DC.GetGameText(eGameText.BACK), ref m_objectList[(int)eObjName.backBtnText], false);

        //改變 今日研習Title
        ChangeText(DC.GetGameText(eGameText.FORMATION_STUDY_NAME), ref m_objectList[(int)eObjName.studyBtnText], false);

        //改變 autoread
        var users = DC.LoadSourceData<VIPData>();
        // The VIP table is indexed by the player's VIP level. An autostudy value of 0 hides the
        // auto-read button and leaves both auto-read flags false.
        var count = users[(int)DC.vip].autostudy;
        if (count == 0)
        {
            m_objectList[(int)eObjName.Btn_AutoRead].SetActive(false);
        }
        else
        {
            // The saved preference is read with the current value (false) as the default. The loop
            // flag starts equal to it, and the toggle visuals are set to match.
            isUseAutoRead = DC.PlayerPrefsModule.GetBool(ValueSaveData.KeyAutoRead, isUseAutoRead);
            isContinueAutoRead = isUseAutoRead;
            SetAutoReadBtnState(isUseAutoRead);
            ChangeText(DC.GetGameText(eGameText.FORMATION_AUTO_READ), ref m_objectList[(int)eObjName.AutoReadText], false);
            ChangeText(DC.GetGameText(eGameText.FORMATION_AUTO_READ), ref m_objectList[(int)eObjName.AutoReadTextShadow], false);
            var _btnLogicAutoRead = AddComponent<EventHandlerBtnLogic>(m_objectList[(int)eObjName.Btn_AutoRead]);
            _btnLogicAutoRead.OnClickHandler = OnAutoReadClick;
        }

        //取得對話文字



        var tNpcData = DC.npcService.RandomNpcChatWithCondirion(eNPC.FormationTeacher, (int)eNPCSay.npcMyChat);
        // When no teacher chat line is found, the help text is set empty.
        if (tNpcData == null)
        {
            ChangeText(string.Empty, ref m_objectList[(int)eObjName.helpMsgText], false);
        }
        else
        {
            ChangeText(tNpcData.context, ref m_objectList[(int)eObjName.helpMsgText], false);
        }

        //經驗值文字
        ChangeText(DC.GetGameText(eGameText.FORMATION_EXP), ref m_objectList[(int)eObjName.IQText], false);

        //設定經驗條值
        expBarSetting = AddComponent<FormationExpBarSetting>(m_objectList[(int)eObjName.smartBar]);
        // The bar starts from the service's current exp, the current teacher's iQMax and its
        // reward percent.
        expBarSetting.SetDefaultValue(DC.GetGameText(eGameText.DIVIDE),
            DC.formationService.GetExp,
            DC.formationService.FormationTeacherNow.iQMax,
            DC.GetGameText(eGameText.FORMATION_STUDY_EFFECT),
            DC.formationService.FormationTeacherNow.rewardPercent,
            DC.GetGameText(eGameText.FORMATION_EXP));

        //改變使用的道具
        GameObject[] tIconList = { m_objectList[(int)eObjName.useBookIcon], m_objectList[(int)eObjName.studyBtn].transform.FindChild(BtnIconName).gameObject };
        // Both targets get the same book icon. The callback writes tIconList[0] back into the slot
        // so that later lookups use the object that ChangeIconList left there, and it shows the
        // button icon.
        TeldatiaThread.Start(ChangeIconList(
            new[] { mTeacherNow.useItem.assetLittleIcon, mTeacherNow.useItem.assetLittleIcon },
            tIconList,
            true,
            () =>
            {
                m_objectList[(int)eObjName.useBookIcon] = tIconList[0];
                tIconList[1].SetActive(true);
            }));
    }

    #endregion

    #region 更改資料 對應進度條

    /// <summary>
    /// 更新教練資料
    /// </summary>
    /// <param name="iUpdateNeedItem">Upgrade更新 無須更新剩餘道具</param>
    public void UpdateTeacherData(bool iUpdateNeedItem = true)
    {
        //教練名字
        ChangeText(mTeacherNow.name, ref m_objectList[(int)eObjName.formationName], false);

        //教練圖像
        GameObject[] tIconList = { m_objectList[(int)eObjName.formationNPC] };
        TeldatiaThread.Start(ChangeIconList(
            new[] { mTeacherNow.assetIcon },
            tIconList,
            true,
            () =>
            {
                // The tutorial flag is checked only when the icon finishes loading, so tutorial
                // mode hides the picture's parent after the load.
                m_objectList[(int)eObjName.formationNPC] = tIconList[0];
                if (mIsToturial == true)
                {
                    m_objectList[(int)eObjName.formationNPC].transform.parent.gameObject.SetActive(false);
                }
            }));

        //教練等級
        int tLv = mTeacherNow.Level;
        // For example, Level 37 gives tLvOne 7 and tLvTwo (37-7)/10%10 = 3. The offset digit/10
        // picks one tenth of the digit strip, so 7 becomes offset 0.7.
        int tLvOne = tLv % 10;
        int tLvTwo = (tLv - tLvOne) / 10 % 10;

        if (mTeacherNow.Level < 10)
        {
            m_objectList[(int)eObjName.LvTwoNumber].SetActive(false);
            m_objectList[(int)eObjName.LvOneNumber].SetActive(true);
            var tOffset = new Vector2(tLvOne / 10f, 0f);
            m_objectList[(int)eObjName.LvOneNumber].transform.FindChild(LvOneName).gameObject.renderer.material.SetTextureOffset("_MainTex", tOffset);
        }
        else if (mTeacherNow.Level < 100)
        {
            m_objectList[(int)eObjName.LvOneNumber].SetActive(false);
            m_objectList[(int)eObjName.LvTwoNumber].SetActive(true);
            var tOffset = new Vector2(tLvOne / 10f, 0f);
            // Inside the two-digit object, the LvTwoName child shows the units and the LvOneName
            // child shows the tens. With 37, the LvTwoName child gets 0.7 and the LvOneName child
            // gets 0.3.
            m_objectList[(int)eObjName.LvTwoNumber].transform.FindChild(LvTwoName).gameObject.renderer.material.SetTextureOffset("_MainTex", tOffset);
            tOffset = new Vector2(tLvTwo / 10f, 0f);
            m_objectList[(int)eObjName.LvTwoNumber].transform.FindChild(LvOneName).gameObject.renderer.material.SetTextureOffset("_MainTex", tOffset);
        }

        var tNeedItem = DC.formationService.GetNeedItem();
        // With no need-item record there is no lookup, and tItem stays null.
        var tItem = tNeedItem == null ? null : DC.GetItem(tNeedItem.itemID);

        // 假如道具是空道具，那給零，不然找不到物品資訊也會噴掉。
        if (tItem == null)
        {
            // The placeholder lets the amount and comparison lines below run without a null check.
            // It keeps the item ID when the need item is known.
            tItem = tNeedItem != null ? new Item { id = tNeedItem.itemID } : new Item();
        }

        // Owned books are compared with the service's current teacher's useItemCount. A shortfall
        // is shown in red text; otherwise the plain number is shown.
        var tGotEnough = tItem.amount >= DC.formationService.FormationTeacherNow.useItemCount;
        //剩餘的道具
        ChangeText(DC.GetGameText(eGameText.FORMATION_LEFT_ITEM, string.Empty), ref m_objectList[(int)eObjName.UseBookText], false);
        ChangeText(tGotEnough ? tItem.amount.ToString() : DC.GetGameText(eGameText.COLOR_RED, tItem.amount), ref m_objectList[(int)eObjName.hadBookAmount], false);
        // Passing false, as the post-level-up refill does, refreshes the name, icon, level and
        // owned count but leaves the free label, the backgrounds and mCanStudy unchanged.
        if (iUpdateNeedItem)
        {
            //剩餘次數
            if (DC.formationService.GetFreeStudyAmount() > 0)
            {
                m_objectList[(int)eObjName.canUseBackground].SetActive(true);
                m_objectList[(int)eObjName.noUseBackground].SetActive(false);
                ChangeText(DC.GetGameText(eGameText.FREE), ref m_objectList[(int)eObjName.NeedItemAmount], false);
                mCanStudy = true;
            }
            else
            {
                if (tNeedItem != null)
                {
                    // tItem is never null here because of the placeholder, so this reduces to
                    // owned amount >= mTeacherNow.useItemCount. For example, 2 owned against a
                    // cost of 3 gives false.
                    mCanStudy = !(tItem == null || tItem.amount < mTeacherNow.useItemCount);
                    m_objectList[(int)eObjName.canUseBackground].SetActive(mCanStudy);
                    m_objectList[(int)eObjName.noUseBackground].SetActive(!mCanStudy);
                    ChangeText(DC.GetGameText(eGameText.COLOR_YELLOW, mTeacherNow.useItemCount), ref m_objectList[(int)eObjName.NeedItemAmount], false);
                }
                else
                {
                    // Without need-item data the error is logged and shown, and studying is
                    // blocked.
                    TeldatiaDebug.LogError("無法取得研讀道具資料");
                    DC.GetDialogController().ShowDialog(DC.GetGameText(eGameText.FORMATION_STUDY_NAME),
                                                        DC.GetGameText(eGameText.FORMATION_ERROR_DATA),
                                                        DC.GetGameText(eGameText.CONFIRM),
                                                        string.Empty,
                                                        string.Empty,
                                                        string.Empty,
                                                        string.Empty,
                                                        0,
                                                        false,
                                                        string.Empty,
                                                        string.Empty,
                                                        string.Empty,
                                                        " ",
                                                        string.Empty);

                    m_objectList[(int)eObjName.canUseBackground].SetActive(false);
                    m_objectList[(int)eObjName.noUseBackground].SetActive(true);
                    mCanStudy = false;
                }
            }
        }
    }

    /// <summary> 顯示增加的經驗值bar條 </summary>
    /// <returns>yield</returns>
    private IEnumerator ShowExpTextAndSound()
    {
        // Waits one frame before searching the animation layer.
        yield return null;

        GameObject lvOne = null;
        GameObject lvTwo = null;

        // Inactive children are included because a previous round may have hidden a digit object.
        var tObjList = m_objectList[(int)eObjName.AnimationLayer].GetComponentsInChildren<TeldatiaBasePlane>(true);
        foreach (var tObj in tObjList)
        {
            switch (tObj.gameObject.name)
            {
                case ExpOneName:
                    lvOne = tObj.gameObject;
                    break;
                case ExpTwoName:
                    lvTwo = tObj.gameObject;
                    break;
            }
        }

        //切換材質
        if (mAddExpValue < 10)
        {
            var Offset = new Vector2(mAddExpValue / 10f, 0f);
            lvTwo.renderer.material.SetTextureOffset("_MainTex", Offset);
            lvOne.gameObject.SetActive(false);
        }
        else
        {
            var Offset = new Vector2(mAddExpValue % 10 / 10f, 0f);
            lvOne.gameObject.SetActive(true);
            lvOne.renderer.material.SetTextureOffset("_MainTex", Offset);
            Offset = new Vector2(mAddExpValue / 10 / 10f, 0f);
            lvTwo.gameObject.SetActive(true);
            lvTwo.renderer.material.SetTextureOffset("_MainTex", Offset);
        }
        //執行動畫
        if (mAddExpValue > 1)
        {
            m_objectList[(int)eObjName.AnimationLayer].GetComponent<Animator>().Play(AnimCritical);
        }
        else
        {
            m_objectList[(int)eObjName.AnimationLayer].GetComponent<Animator>().Play(AnimNormal);
        }

        yield return new WaitForSeconds(1);

        // After one second a study gift leads to its 3D effect and dialog, whose AddExpFinished
        // then fills the bar. Without a gift the bar fills directly.
        if (mStudyFormation != null)
        {
            ShowStudyGiftEffect();
        }
        else
        {
            StartAddExpBar();
        }

        // The next request is sent through DoStudyFormation, which skips OnStudyClick's mCanStudy
        // and mIsStuding checks. An error reply ends the loop in the message handler. A gift reply
        // has already cleared the flag, so it does not chain.
        if (isContinueAutoRead)
        {
            DoStudyFormation();
        }
    }

    /// <summary> 教練升級事件 </summary>
    public void UpgradeEvent()
    {
        // The bar calls this when it fills. An auto-read loop is stopped so the upgrade sequence
        // runs alone.
        if (isContinueAutoRead)
        {
            OnStopClick(0);
        }

        // nextTeacherID holds the next teacher object. Null means there is no higher teacher, so
        // the round ends at once with the gain zeroed.
        if (mTeacherNow.nextTeacherID != null)
        {
            TeldatiaThread.Start(UpgradeEventDelay());
        }
        else
        {
            mAddExpState = AddExpState.Finished;
            mAddExpValue = 0;
            AddExpFinished();
        }
    }

    /// <summary> 升級動畫 </summary>
    /// <returns>yield</returns>
    private IEnumerator UpgradeEventDelay()
    {
        DC.GetDialogController().ShowAnimaEffect(AnimationEffectType.FormationUpgrade);
        // Waits three seconds for the upgrade effect before the teacher is swapped.
        yield return new WaitForSeconds(3);
        mAddExpState = AddExpState.LevelUpMessage;
        ShowLevelUpAnimation();
    }

    #endregion

    #region 獲得新的同僚
    /// <summary> 送上新同僚動畫  </summary>
    private void ShowLevelUpGiftEffect()
    {
        // The state is set first so that an AddExpFinished arriving during the 3D gift animation
        // matches no branch.
        mAddExpState = AddExpState.LevelUpBattleEffect;
        if (mLevelUpFormationGift != null)
        {
            Formation_3D_Evnenia.ShowNewFormationAnimation(mLevelUpFormationGift.detail, ShowLevelUpGiftEffectFinishedEvent);
        }
        else
        {
            LevelUpAddExpAgainEvent();
        }
    }

    /// <summary> 送上新同僚動畫完成 </summary>
    public void ShowLevelUpGiftEffectFinishedEvent()
    {
        // The 3D controller calls this when the gift animation ends; it then starts the coroutine
        // that shows the gift message.
        TeldatiaThread.Start(ShowLevelUpGiftMessage());
    }

    /// <summary> 送上新同僚動畫完成 </summary>
    /// <returns>yield</returns>
    private IEnumerator ShowLevelUpGiftMessage()
    {
        yield return null;
        // The info panel is shown first, and a short wait follows before the dialog opens.
        m_objectList[(int)eObjName.L_Formation_Info].SetActive(true);
        yield return new WaitForSeconds(0.01f);

        // This state makes the dialog's AddExpFinished continue through LevelUpAddExpAgainEvent.
        mAddExpState = AddExpState.LevelUpGiftMessage;

        //顯示新的教練畫面
        if (mLevelUpFormationGift != null)
        {
            if (mLevelUpGiftState == 0)
            {
                DC.GetDialogController().ShowDialog(string.Empty,
                                                    DC.GetGameText(eGameText.FORMATION_GIFT_NEW, GetFormationName(mLevelUpFormationGift)),
                                                    DC.GetGameText(eGameText.CONFIRM),
                                                    typeof(FormationMsgCommand).ToString(),
                                                    string.Empty,
                                                    string.Empty,
                                                    string.Empty,
                                                    0,
                                                    false,
                                                    mLevelUpFormationGift.detail.assetLittleIcon,
                                                    mLevelUpFormationGift.detail.quality.assetQualityFormation,
                                                    GetFormationName(mLevelUpFormationGift),
                                                    " ", string.Empty);
            }
            else if (mLevelUpGiftState > 0)
            {
                DC.GetDialogController().ShowDialog(string.Empty,
                                                    DC.GetGameText(eGameText.FORMATION_GIFT_UPGRADE, GetFormationName(mLevelUpFormationGift), DC.formationService.GetFormationData(mLevelUpGiftState).name),
                                                    DC.GetGameText(eGameText.CONFIRM),
                                                    typeof(FormationMsgCommand).ToString(),
                                                    string.Empty,
                                                    string.Empty,
                                                    string.Empty,
                                                    0,
                                                    false,
                                                    mLevelUpFormationGift.detail.assetLittleIcon,
                                                    mLevelUpFormationGift.detail.quality.assetQualityFormation,
                                                    GetFormationName(mLevelUpFormationGift),
                                                    " ", string.Empty);
            }
            else if (mLevelUpGiftState < 0)
            {
                DC.GetDialogController().ShowDialog(string.Empty,
                                                    DC.GetGameText(eGameText.FORMATION_GIFT_EXCHANGE, GetFormationName(mLevelUpFormationGift),
                                                                   DC.GetGameText(eGameText.COLOR_YELLOW, DC.formationService.GetStudyReturnItemData().name + DC.GetGameText(eGameText.CROSS, mLevelUpFormationGift.detail.returnAmount))),
                                                    DC.GetGameText(eGameText.CONFIRM),
                                                    typeof(FormationMsgCommand).ToString(),
                                                    string.Empty,
                                                    string.Empty,
                                                    string.Empty,
                                                    0,
                                                    false,
                                                    mLevelUpFormationGift.detail.assetLittleIcon,
                                                    mLevelUpFormationGift.detail.quality.assetQualityFormation,
                                                    GetFormationName(mLevelUpFormationGift),
                                                    " ", string.Empty);
            }
        }
        else
        {
            // With no gift, the handler is called directly in the LevelUpGiftMessage state, which
            // leads to the bar refill. The handler ignores the sender string.
            OnDCMessageHandler((int)DataCenterCommand.AddExpFinished, "ShowLevelUpMessage");
        }
    }

    /// <summary> 增加經驗值結束事件 </summary>
    private void AddExpFinishedEvent()
    {
        AddExpFinished();
    }

    /// <summary> 送上上級資格後 送上同僚教課書 動畫 開始 </summary>
    private void ShowStudyGiftEffect()
    {
        // BattleEffect matches no AddExpFinished branch, so the 3D animation finishes before
        // ShowStudyGiftMessage moves on.
        mAddExpState = AddExpState.BattleEffect;
        m_objectList[(int)eObjName.L_Formation_Info].SetActive(false);

        Formation_3D_Evnenia.ShowNewFormationAnimation(mStudyFormation.detail, ShowStudyGiftMessage);
    }
    private void ShowStudyGiftMessage()
    {
        m_objectList[(int)eObjName.L_Formation_Info].SetActive(true);
        //送上同僚教課書 動畫 結束
        //顯示內容
        if (mStudyFormation != null)
        {
            mAddExpState = AddExpState.Reward;
            // mStudyID 0 means a new formation. A positive ID is an upgraded formation, named with
            // its level. A negative ID is a formation already at max: it is looked up by the
            // negated ID, and its return items are shown.
            if (mStudyID == 0)
            {
                DC.GetDialogController().ShowDialog(string.Empty, DC.GetGameText(eGameText.FORMATION_STUDY_GET_FORMATION, GetFormationName(mStudyFormation)), DC.GetGameText(eGameText.CONFIRM), typeof(FormationMsgCommand).ToString(), string.Empty, string.Empty, string.Empty, 0, false, mStudyFormation.detail.assetLittleIcon, mStudyFormation.detail.quality.assetQualityFormation, GetFormationName(mStudyFormation), " ", string.Empty);
            }
            else if (mStudyID > 0)
            {
                FormationData tFormationData = DC.formationService.GetFormationData(mStudyID);
                DC.GetDialogController().ShowDialog(string.Empty, DC.GetGameText(eGameText.FORMATION_UPGRADE, GetFormationName(tFormationData), DC.GetGameText(eGameText.COLOR_YELLOW, DC.GetGameText(eGameText.LEVEL, tFormationData.Level))), DC.GetGameText(eGameText.CONFIRM), typeof(FormationMsgCommand).ToString(), string.Empty, string.Empty, string.Empty, 0, false, mStudyFormation.detail.assetLittleIcon, mStudyFormation.detail.quality.assetQualityFormation, GetFormationName(mStudyFormation), " ", string.Empty);
            }
            else if (mStudyID < 0)
            {
                FormationData tFormationData = DC.formationService.GetFormationData(mStudyID * -1);
                TeldatiaDebug.LogWarning(TeldatiaDebug.ToString(tFormationData));
                DC.GetDialogController().ShowDialog(string.Empty, DC.GetGameText(eGameText.FORMATION_LVMAX_RETURN, GetFormationName(tFormationData), DC.GetGameText(eGameText.COLOR_YELLOW, DC.formationService.GetStudyReturnItemData().name + DC.GetGameText(eGameText.CROSS, tFormationData.returnAmount.ToString()))), DC.GetGameText(eGameText.CONFIRM), typeof(FormationMsgCommand).ToString(), string.Empty, string.Empty, string.Empty, 0, false, mStudyFormation.detail.assetLittleIcon, mStudyFormation.detail.quality.assetQualityFormation, GetFormationName(mStudyFormation), " ", string.Empty);
            }
        }
        else
        {
            // Without a study gift the bar fill starts directly.
            StartAddExpBar();
        }
    }

    #endregion

    #region 增加經驗值和對應進度條

    /// <summary> 開始增加經驗值的motion </summary>
    private void StartAddExpBar()
    {
        // The bar animates mAddExpValue and receives UpgradeEvent and AddExpFinishedEvent as
        // callbacks.
        expBarSetting.SetChangeValue(mAddExpValue, UpgradeEvent, AddExpFinishedEvent);
    }
    #endregion

    #region 升級演講部分

    /// <summary> 顯示升級動畫 </summary>
    private void ShowLevelUpAnimation()
    {
        // The gain is zeroed before the swap, so the refill in LevelUpAddExpAgain starts from 0
        // and adds 0.
        mAddExpValue = 0;
        // mTeacherNow moves to the next teacher object. Later reads of its level, iQMax and items
        // refer to the new teacher.
        mTeacherNow = mTeacherNow.nextTeacherID;

        m_objectList[(int)eObjName.L_Formation_Info].SetActive(false);
        mAddExpState = AddExpState.LevelUpAnimation;
        // The animation callback and the fallback coroutine can both finish this step. Only the
        // first one to run sees the LevelUpAnimation state and moves the chain on.
        Formation_3D_Evnenia.PlayAnimationLevelUp(mTeacherNow.Level, LevelUpAnimationFinishedEvent);
        TeldatiaThread.Start(LevelUpAnimationNoEvent());
    }

    /// <summary> 增加經驗結束 </summary>
    public void AddExpFinished()
    {
        // Ends a round: the UI is refreshed, the overlay is removed if no loop is flagged, and
        // mIsStuding is released. The buttons come back only when no auto-read loop is running.
        UpdateTeacherData();
        ShowFullScreenCollider(false);
        mIsStuding = false;

        if (!isContinueAutoRead)
        {
            SetFormationInfo(true);
        }

        if (mIsToturial == true)
        {
            TeldatiaModuleManager.Instance.SendMessage(typeof(GUITutorialsModule).ToString(), (int)DialogMessageHandleType.FormationTutorialOver);
        }
    }

    /// <summary> 顯示升級後 新教練情報 </summary>
    public void ShowLevelUpMessage()
    {
        // The dialog's AddExpFinished in this state leads to ShowLevelUpGiftEffect. The text takes
        // its name and level from the service's current teacher.
        mAddExpState = AddExpState.LevelUpMessage;

        DC.GetDialogController().ShowDialog(string.Empty,
                                            DC.GetGameText(eGameText.FORMATION_TEACHER_UPGRADE, DC.formationService.FormationTeacherNow.name, DC.GetGameText(eGameText.LEVEL, DC.formationService.FormationTeacherNow.Level)),
                                            DC.GetGameText(eGameText.CONFIRM),
                                            typeof(FormationMsgCommand).ToString(),
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            0,
                                            false,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            " ",
                                            string.Empty);
    }

    /// <summary> 升級動畫 [沒事件 有事件 的不執行 ] </summary>
    /// <returns>yield</returns>
    private IEnumerator LevelUpAnimationNoEvent()
    {
        yield return new WaitForSeconds(3);
        // After three seconds it polls every 0.1 s until the controller reports a looping state or
        // the state changes, which means the callback already ran.
        while (!m_3DFormation_Evnenia.IsAnimationStateLoop() && mAddExpState == AddExpState.LevelUpAnimation)
        {
            yield return new WaitForSeconds(0.1f);
        }

        if (mAddExpState == AddExpState.LevelUpAnimation)
        {
            LevelUpAnimationFinishedEvent();
        }
    }

    /// <summary> 升級動畫結束事件 </summary>
    public void LevelUpAnimationFinishedEvent()
    {
        ShowLevelUpMessage();
    }

    /// <summary> 升級動畫再次增加經驗值事件 </summary>
    public void LevelUpAddExpAgainEvent()
    {
        m_objectList[(int)eObjName.L_Formation_Info].SetActive(true);
        // LevelUpAnimationFinished matches no AddExpFinished branch, so messages arriving during
        // the refill are ignored.
        mAddExpState = AddExpState.LevelUpAnimationFinished;
        TeldatiaThread.Start(LevelUpAddExpAgain());
    }

    /// <summary> 升級後，再度增加經驗值 </summary>
    /// <returns>yield</returns>
    private IEnumerator LevelUpAddExpAgain()
    {
        yield return new WaitForSeconds(0.1f);
        // Passing false leaves mCanStudy and the free label as they were.
        UpdateTeacherData(false);
        // The bar is reset for the new teacher's iQMax and reward percent, starting at
        // mAddExpValue (0 after ShowLevelUpAnimation), and replayed with the same value.
        expBarSetting.SetDefaultValue(DC.GetGameText(eGameText.DIVIDE),
                mAddExpValue,
                mTeacherNow.iQMax,
                DC.GetGameText(eGameText.FORMATION_STUDY_EFFECT),
                mTeacherNow.rewardPercent,
                DC.GetGameText(eGameText.FORMATION_EXP));
        expBarSetting.SetChangeValue(mAddExpValue, UpgradeEvent, AddExpFinishedEvent);
    }

    #endregion

    #region Others

    /// <summary> 顯示/關閉 全螢幕碰撞器 </summary>
    /// <param name="bShow">true to show 碰撞器 false to not show 碰撞器</param>
    private void ShowFullScreenCollider(bool bShow)
    {
        // The overlay and the tutorial stop button are only changed when no auto-read loop is
        // flagged, so during a loop they stay as they were. Showing and hiding pass different view
        // names to the same ChangeView call.
        if (!isContinueAutoRead)
        {
            if (bShow)
            {
                TeldatiaGUIManager.Instance.ChangeView("TCollider", string.Empty, string.Empty, "Global", "V_Global_TCollider", false, false);
            }
            else
            {
                TeldatiaGUIManager.Instance.ChangeView("TCollider", string.Empty, string.Empty, "Global", "V_Global__TCollider", false, false);
            }
            TeldatiaGUIManager.Instance.SetTutorials(bShow); // 假如有設置教學的話，這邊也會跳出Tutorial的StopBtn
        }
    }

    /// <summary>
    ///  取得同僚有星號與加成的名稱
    /// </summary>
    /// <param name="iFormation">同僚資料</param>
    /// <returns>有星號與加成的名稱</returns>
    private string GetFormationName(Formation iFormation)
    {
        return GetFormationName(iFormation.detail);
    }

    /// <summary>
    ///  取得同僚有星號與加成的名稱
    /// </summary>
    /// <param name="iFormationData">同僚資料</param>
    /// <returns>有星號與加成的名稱</returns>
    private string GetFormationName(FormationData iFormationData)
    {
        // The quality type ID is cast to eEquipQuality, and the matching color text wraps the
        // name.
        return DC.GetGameText(GetEquipQualityColor((eEquipQuality)iFormationData.quality.qualityTypeID), iFormationData.name);
    }

    #endregion

    #region 接收

    /// <summary>
    /// 將字串轉為物件Enum
    /// </summary>
    /// <param name="inStr"> 字串 </param>
    /// <returns> 物件Enum </returns>
    protected override int GetEnumFromString(string inStr)
    {
        // Maps child object names to slots in m_objectList, and unknown names give None (-1). Some
        // child names differ from their slot names: "lvText" goes to formationName,
        // "knowledgeText" to barText, "nameText" to IQText. Renaming a child in the scene changes
        // its binding.
        switch (inStr)
        {
            case "BackBtn":
                return (int)eObjName.backBtn;
            case "backBtnText":
                return (int)eObjName.backBtnText;
            case "lvText":
                return (int)eObjName.formationName;
            case "webBtn":
                return (int)eObjName.webBtn;
            case "checkBtn":
                return (int)eObjName.checkBtn;
            case "pic":
                return (int)eObjName.formationNPC;
            case "helperMsgText":
                return (int)eObjName.helpMsgText;
            case "barText":
                return (int)eObjName.tutorialText;
            case "bar":
                return (int)eObjName.smartBar;
            case "knowledgeText":
                return (int)eObjName.barText;
            case "icon":
                return (int)eObjName.useBookIcon;
            case "useBookText":
                return (int)eObjName.UseBookText;
            case "useBookNumText":
                return (int)eObjName.hadBookAmount;
            case "studyBtn":
                return (int)eObjName.studyBtn;
            case "studyText":
                return (int)eObjName.studyBtnText;
            case "onBtnBg":
                return (int)eObjName.canUseBackground;
            case "offBtnBg":
                return (int)eObjName.noUseBackground;
            case "L_Formation_Info":
                return (int)eObjName.L_Formation_Info;
            case "lv_1":
                return (int)eObjName.LvOneNumber;
            case "lv_2":
                return (int)eObjName.LvTwoNumber;
            case "nameText":
                return (int)eObjName.IQText;
            case "studyNumText":
                return (int)eObjName.NeedItemAmount;
            case "L_Formation_2DAnim":
                return (int)eObjName.AnimationLayer;
            case "btn_Act":
                return (int)eObjName.Btn_AutoRead;
            case "actOff":
                return (int)eObjName.OffState_AutoRead;
            case "actON":
                return (int)eObjName.OnState_AutoRead;
            case "btnActText":
                return (int)eObjName.AutoReadText;
            case "btnActTextShadow":
                return (int)eObjName.AutoReadTextShadow;
            case "selected":
                return (int)eObjName.AuotReadSelected;
            default:
                return (int)eObjName.None;
        }
    }

    #endregion

    #region 增加經驗值狀態

    /// <summary> 增加經驗值狀態 </summary>
    private enum AddExpState
    {
        /// <summary> 無任何狀態 </summary>
        None = 0,
        /// <summary> 點擊後 </summary>
        Click = 1,
        /// <summary> 網路傳回來 </summary>
        Return = 2,
        /// <summary> 顯示Result結果 </summary>
        Reward = 3,
        /// <summary> 表演前的前置狀態  </summary>
        AddExp = 4,
        /// <summary> 升級 </summary>
        LevelUp = 5,
        /// <summary> 升級訊息出現 </summary>
        LevelUpMessage = 6,
        /// <summary> 教練升級動畫 </summary>
        LevelUpAnimation = 7,
        /// <summary> 教練升級動畫結束 </summary>
        LevelUpAnimationFinished = 8,
        /// <summary> 升級後獲得Gift後 </summary>
        LevelUpGiftMessage = 9,
        /// <summary> 換取新教練 </summary>
        LevelUpExchange = 10,
        /// <summary> 嘉獎的3D動畫 </summary>
        BattleEffect = 11,
        /// <summary> 升級嘉獎的3D動畫 </summary>
        LevelUpBattleEffect = 12,
        /// <summary> 結束 </summary>
        Finished = 13
    }

    #endregion

    #region 物件名稱

    /// <summary> UI物件名稱 </summary>
    public enum eObjName
    {
        /// <summary>
        /// None (-1) is the value GetEnumFromString gives for names it does not know.
        /// </summary>
        None = -1,
        backBtn = 0,
        backBtnText = 1,
        formationName = 2,
        webBtn = 3,
        checkBtn = 4,
        formationNPC = 5,
        helpMsgText = 6,
        tutorialText = 7,
        smartBar = 8,
        barText = 9,
        useBookIcon = 10,
        UseBookText = 11,
        hadBookAmount = 12,
        studyBtn = 13,
        studyBtnText = 14,
        studyText = studyBtnText,   // the child "studyText" (GetEnumFromString), as the main file names it
        canUseBackground = 15,
        noUseBackground = 16,
        L_Formation_Info = 17,
        LvOneNumber = 18,
        LvTwoNumber = 19,
        IQText = 20,
        NeedItemAmount = 21,
        AnimationLayer = 22,
        Btn_AutoRead = 23,
        OffState_AutoRead = 24,
        OnState_AutoRead = 25,
        AutoReadText = 26,
        AutoReadTextShadow = 27,
        AuotReadSelected = 28,
        /// <summary>
        /// MAX sizes m_objectList, so a new slot needs an index below MAX and MAX must be raised to
        /// match.
        /// </summary>
        MAX = 29
    }

    #endregion
}
