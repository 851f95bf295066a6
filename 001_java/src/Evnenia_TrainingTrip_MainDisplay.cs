/*
 * Drives the 2D screen where a partner is sent on a timed training trip, and keeps it in step with
 * a 3D scene and the data module. DoStart hides the global UI and swaps in the currency icon, then
 * AfterDoStart reads the saved partner and button indices from TrainingTripModule, wires the
 * buttons, and picks a cooldown or ready layout. Clicks flow through OnPlayerClick_DoTrip into the
 * module or a confirm dialog. Results come back as numbered internal messages that
 * MessageHandle_FromDataModule routes through an animated EXP count-up and a reward box, then the
 * cooldown layout. DoDestroy writes the indices back and restores the global UI.
 */
using UnityEngine;
using System;
using System.Collections;

///
/// 表示 修羅旅行＿顯示, 使用 Adhesive (音避)
/// Display
/// 
public class Evnenia_TrainingTrip_MainDisplay : Evnenia_Base_Display, IDataCenterAdhesives
{
    //為了簡化物件名稱, 讓每個物件路徑 對照一個 enum
    private enum eControlObjName
    {
        /// <summary>
        /// Returned by GetEnumFromString for any object name that is not a member here, so that
        /// object is not stored in mControlObjS.
        /// </summary>
        None = -1,
        /// <summary>
        /// Each member name is matched against a GameObject name in GetEnumFromString, so renaming
        /// a member stops that object from being found.
        /// </summary>
        levelUp,
        btn,
        partner,
        backBtnText,
        titleText,
        rewardBtn,
        practiceBtn,
        cashText,
        ecoinCd_icon,
        freeBg,
        offBtnBg,
        OnBtnBg,
        L_TrainingTrip_Info,
        nowlvText,
        lvText,
        expText,
        expBar,
        nextText,
        next1Text,
        expnumberText,
        leftArrow,
        rightArrow,
        time,
        cdTimeText,

        /// <summary>
        /// The button group container and its four buttons; SetUIToolButtonGroup_init binds buttons
        /// 0 to 3 into groupMs slots 0 to 3 in this order.
        /// </summary>
        V_TrainingTrip_BtnGroup,
        L_TrainingTrip_Btn0,
        L_TrainingTrip_Btn1,
        L_TrainingTrip_Btn2,
        L_TrainingTrip_Btn3,

        //-----------------------
        MAX,
    }

    /// 
    /// 外面按鈕 DoTripBtn 可以依玩家當下選中的按鈕, 及是否在CD中, 來決定 按鈕外圍 的 UI 顯示狀態
    /// 
    private enum eDoTripBtnUIStatus
    {
        /// <summary>
        /// Default before a status is chosen; Set_DoTripBtn has no case for it and
        /// OnPlayerClick_DoTrip ignores it.
        /// </summary>
        None = 0,
        /// <summary>
        /// Checked first, so a running cooldown greys the button even when the stones are short or
        /// the trip is free.
        /// </summary>
        CdingGray,

        StoneNotEnough,

        /// <summary>
        /// Normal and Free both turn the button on; they differ only in whether the selected trip's
        /// cost is above zero.
        /// </summary>
        Normal,
        Free,
    }

    public Evnenia_TrainingTrip_MainDisplay() : base() { }

    /// <summary>
    /// Indexed by (int)eControlObjName; FindGameObject fills it and GetEnumFromString supplies the
    /// slot numbers, and any element can still be null if that object was not found.
    /// </summary>
    private GameObject[] mControlObjS = new GameObject[(int)eControlObjName.MAX];

    private TrainingTripModule cTrainingTripModule;
    /// <summary>
    /// Looked up from TeldatiaModuleManager on first use and cached. Because of the "as" cast, the
    /// result is null when the lookup yields nothing or another type.
    /// </summary>
    private TrainingTripModule mM
    {
        get
        {
            if (cTrainingTripModule == null)
            {
                cTrainingTripModule = TeldatiaModuleManager.Instance.FindModule(typeof(TrainingTripModule).ToString()) as TrainingTripModule;
            }

            return cTrainingTripModule;
        }
    }

    private TrainingCDRecoverModule cTrainingCDRecoverModule;
    /// <summary>
    /// Its CDTimeSpan decides cooldown state in isCDing, GetDoTripBtnUIStatus_BySelectedBtn,
    /// DoGetMethod and the cooldown layouts.
    /// </summary>
    private TrainingCDRecoverModule mTrainingCDRecoverModule
    {
        get
        {
            if (cTrainingCDRecoverModule == null)
            {
                cTrainingCDRecoverModule = TeldatiaModuleManager.Instance.FindModule(typeof(TrainingCDRecoverModule).ToString()) as TrainingCDRecoverModule;
            }

            return cTrainingCDRecoverModule;
        }
    }

    /// <summary>
    /// Zero-based partner position, wrapped into 0..mMaxPartner_index by IndexAroundTheBack; it is
    /// written back to the module in DoDestroy.
    /// </summary>
    private int mCurrentPartner_index;
    private int mMaxPartner_index;
    /// <summary>
    /// Which of the four trip buttons (0 to 3) is selected; every caller of Set_DoTripBtn passes
    /// this value or -1.
    /// </summary>
    private int mCurrentSelectedBtn_index;

    //
    //目前的作法是: 由 VIEW 主動 去找 Model去拿資料
    //
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        // Hides the player info and global buttons while this screen is open; DoDestroy shows them
        // again.
        SetOtherModuleUISetActive(false);

        SetUpData(iDataCenter, string.Empty, null);

        // This first lookup is what provides the ecoinCd_icon object used on the next line.
        FindGameObject(ref mControlObjS, iTargetObject, null);

        // Loads the little icon of item 500002 into the currency icon. The rest of the setup runs
        // only in the callback, after the icon change is done.
        TeldatiaThread.Start(ChangeIconList(new string[] { DC.GetItemFormSoureData(500002).assetLittleIcon }, new GameObject[] { mControlObjS[(int)eControlObjName.ecoinCd_icon] }, true, delegate()
        {
            AfterDoStart(iTargetObject);
        }, false));
    }
    private void AfterDoStart(GameObject iTargetObject)
    {
        // The control array is filled again after the icon change and before InitOnce reads any
        // element.
        FindGameObject(ref mControlObjS, iTargetObject, null);

        // Must come before the branch below, because both layouts read the indices that InitOnce
        // loads.
        InitOnce();//mCurrentPartner_index這欄位寫入了

        // If a cooldown is running, the partner info, arrows, EXP reward text and button checks
        // are hidden, the trip button is greyed, and the timer area is shown. Otherwise the
        // reverse, with new TimeSpan(-1) (one negative tick) hiding the timer.
        if (isCDing())
        {
            Set_PartnerInfoSection(-1);
            Set_LeftRightArrowSection(false);
            Set_ButtonGroupText(false);
            Set_ButtonGroupCheckState(-1);
            Set_DoTripBtn(-1);
            Set_TimeCDSection(mTrainingCDRecoverModule.CDTimeSpan);
        }
        else
        {
            Set_PartnerInfoSection(mCurrentPartner_index);
            Set_LeftRightArrowSection(true);
            Set_ButtonGroupText(true);
            Set_ButtonGroupCheckState(mCurrentSelectedBtn_index);
            Set_DoTripBtn(mCurrentSelectedBtn_index);
            Set_TimeCDSection(new TimeSpan(-1));
        }

        // Subscribed only after the UI is built, so messages cannot reach half-set controls;
        // DoDestroy removes the same handler.
        DC.OnMessageHandle += MessageHandle_FromDataModule;
    }
    /// <summary>
    /// Reads the indices saved by the last DoDestroy, so the screen reopens on the same partner and
    /// trip button, then binds and labels the buttons.
    /// </summary>
    private void InitOnce()
    {
        mCurrentPartner_index = mM.GetCurrentPartner_index();
        mMaxPartner_index = mM.GetMaxPartner_index();
        mCurrentSelectedBtn_index = mM.GetCurrentSelectedBtn_index();
        SetUIToolButtonGroup_init();

        SetBtnEventHandler_init();
        Set_MainUIText();
    }
    private void SetUIToolButtonGroup_init()
    {
        ButtonGroup cBg = mControlObjS[(int)eControlObjName.V_TrainingTrip_BtnGroup].GetComponent<ButtonGroup>();

        cBg.groupMs[0].groupObject = mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn0];
        cBg.groupMs[1].groupObject = mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn1];
        cBg.groupMs[2].groupObject = mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn2];
        cBg.groupMs[3].groupObject = mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn3];
    }
    private void Set_MainUIText()
    {
        ChangeText(GetReturnBtnStr(), ref mControlObjS[(int)eControlObjName.backBtnText], false);
        ChangeText(GetMainTitleStr(), ref mControlObjS[(int)eControlObjName.titleText], true);
    }

    /// <summary>
    /// Wraps an index into 0..iLength-1 in both directions, since C# % keeps the sign. For example
    /// -1 with length 4 gives -1 % 4 = -1, then 4 - 1 = 3, while 4 with length 4 gives 0.
    /// </summary>
    private int IndexAroundTheBack(int iIndex, int iLength)
    {
        iIndex %= iLength;

        if (iIndex < 0)
        {
            iIndex = iLength - Mathf.Abs(iIndex);
        }

        return iIndex;
    }

    /// <summary>
    /// Redraws the cooldown countdown text. It returns early while cdTimeText is not yet in the
    /// array or the module cannot be found.
    /// </summary>
    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        if (mControlObjS[(int)eControlObjName.cdTimeText] == null ||
            mTrainingCDRecoverModule == null)
        {
            return;
        }

        ChangeText(GetCDingTimeStr(mTrainingCDRecoverModule.CDTimeSpan),
            ref mControlObjS[(int)eControlObjName.cdTimeText], false);
    }

    public void DoDestroy()
    {
        // Clears the module's loading flag and stores both indices there, which InitOnce reads on
        // the next open.
        mM.Set_isLoadingParter_False();
        mM.SetCurrentPartner_index(mCurrentPartner_index);
        mM.SetCurrentSelectedBtn_index(mCurrentSelectedBtn_index);

        DC.OnMessageHandle -= MessageHandle_FromDataModule;
        SetOtherModuleUISetActive(true);
    }

    /// <summary>
    /// Used by the base class to map each found object's name to its mControlObjS slot; any unknown
    /// name maps to -1.
    /// </summary>
    protected override int GetEnumFromString(string iStr)
    {
        if (System.Enum.IsDefined(typeof(eControlObjName), iStr))
        {
            return (int)System.Enum.Parse(typeof(eControlObjName), iStr);
        }
        else
        {
            return (int)eControlObjName.None;
        }
    }

    private void MessageHandle_FromDataModule(int iMsgCode, string iToModule, params object[] iObject)
    {
        // Ignores every message not addressed to DataModule by its type name.
        if (iToModule != typeof(DataModule).ToString())
        {
            return;
        }

        switch (iMsgCode)
        {
            // On cooldown end, switches to the same ready layout that AfterDoStart builds when
            // there is no cooldown.
            case (int)eMsgCode.OnTrainingTripCDisOver_ModuleToEvnenia:

                Set_PartnerInfoSection(mCurrentPartner_index);
                Set_LeftRightArrowSection(true);
                Set_ButtonGroupText(true);
                Set_ButtonGroupCheckState(mCurrentSelectedBtn_index);
                Set_DoTripBtn(mCurrentSelectedBtn_index);
                Set_TimeCDSection(new TimeSpan(-1));

                break;

            //
            //內部訊息
            //
            case (int)eMsgCode.OnTrainingTrip_InternalMsg:

                // The first element of the payload is the step number; steps 2 and 5 also read
                // extra elements, shown below.
                TrainingTripModule.eInternalMsg cEvent = (TrainingTripModule.eInternalMsg)((int)iObject[0]);

                // Step 1: the trip has started, so the trip button is greyed and the partner
                // arrows are hidden.
                if (cEvent == TrainingTripModule.eInternalMsg.Module_To2DUI_1)
                {
                    Set_DoTripBtn(-1);
                    Set_LeftRightArrowSection(false);

                    return;
                }

                // Step 2: element 3 holds the reward items kept for step 5, element 1 the partner
                // pack id and element 2 the EXP to count up.
                if (cEvent == TrainingTripModule.eInternalMsg.ThreeDShow_To2DUI_2)
                {
                    SetWaitForShowUIBox_Data((Item[])iObject[3]);

                    this.BeginA_Show_Part1((int)iObject[1], (int)iObject[2]);

                    return;
                }
                // Step 3: the reward box was closed, so touch is blocked and the first request is
                // sent to DataModule.
                if (cEvent == TrainingTripModule.eInternalMsg.OnTripRewardBoxCloseCommand_3)
                {
                    OnPlayerClick_GetServerRewardBtn();//第一個Server指令送出

                    return;
                }
                // Step 5: clears the button checks, unblocks touch and opens the six-frame box
                // with the items stored in step 2, naming TrainingTrip_TripRewardUICommand as its
                // command.
                if (cEvent == TrainingTripModule.eInternalMsg.ThreeDShow_To2DUI_5)
                {
                    Set_ButtonGroupCheckState(-1);
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);

                    object[] param = new object[] { mRewardItems, null, null, typeof(TrainingTrip_TripRewardUICommand).ToString() };

                    TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(GUI_Global_SixFrameBox).ToString(), param);

                    return;
                }
                // Step 7: switches to the cooldown layout and hands control back to the 3D side.
                if (cEvent == TrainingTripModule.eInternalMsg.ThreeDShow_To2DUI_7)
                {
                    BeginA_Show_Part2();

                    return;
                }



                break;
        }
    }

    private void Set_LeftRightArrowSection(bool ibActive)
    {
        // The "btn" object is the parent toggled for the partner arrows; the arrows have their own
        // objects for click handlers.
        mControlObjS[(int)eControlObjName.btn].SetActive(ibActive);
    }

    private Item[] mRewardItems;
    /// <summary>
    /// Holds the items between step 2 and step 5, since the box is only opened at step 5.
    /// </summary>
    private void SetWaitForShowUIBox_Data(Item[] iRewardItems)
    {
        mRewardItems = iRewardItems;
    }
    /// <summary>
    /// Hides or shows the global player info and button modules with message codes 173 and 174.
    /// Showing also runs the UI_Global_Home command.
    /// </summary>
    private void SetOtherModuleUISetActive(bool iActive)
    {
        if (iActive)
        {
            TeldatiaModuleManager.Instance.SendMessage(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(), 173, true);

            TeldatiaModuleManager.Instance.SendMessage(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(), 174, true);

            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_Home).ToString(), new object[0]);
        }
        else if (false == iActive)
        {
            TeldatiaModuleManager.Instance.SendMessage(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(), 173, false);

            TeldatiaModuleManager.Instance.SendMessage(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(), 174, false);
        }
    }



    /// <summary>
    /// -1 unchecks all four buttons; any other value checks only that button through the group
    /// component.
    /// </summary>
    private void Set_ButtonGroupCheckState(int iChecked_BtnIndex)
    {
        ButtonGroup cBg = mControlObjS[(int)eControlObjName.V_TrainingTrip_BtnGroup].GetComponent<ButtonGroup>();

        if (iChecked_BtnIndex == -1)
        {
            cBg.SetAllGroupStatus(false);
        }
        else
        {
            cBg.SetOneButtonStatus(iChecked_BtnIndex, true);
        }
    }

    //判斷是否該顯示 時間CD 區域的UI
    private void Set_TimeCDSection(TimeSpan iTimeSpan)
    {
        // Only a strictly positive span shows the timer area; zero or negative spans such as new
        // TimeSpan(-1) hide it.
        if (iTimeSpan.TotalMilliseconds > 0)
        {
            mControlObjS[(int)eControlObjName.time].SetActive(true);
        }
        else
        {
            mControlObjS[(int)eControlObjName.time].SetActive(false);
        }
    }

    /// <summary>
    /// Priority runs cooldown, then stone shortage, then cost. For example, a cost of 50 with 30
    /// stones gives StoneNotEnough, and a cost of 0 with enough stones gives Free.
    /// </summary>
    private eDoTripBtnUIStatus GetDoTripBtnUIStatus_BySelectedBtn(int iIsCheck_BtnIndex)
    {
        int cost = mM.GetSelectedTripBtnCost(iIsCheck_BtnIndex);
        eDoTripBtnUIStatus result = eDoTripBtnUIStatus.None;

        if (isCDing())
        {
            //外面按鈕　是灰色的資訊圖案, 也不會顯示冰石錢量
            result = eDoTripBtnUIStatus.CdingGray;
        }
        else if (!isStoneEnough())
        {
            result = eDoTripBtnUIStatus.StoneNotEnough;
        }
        else
        {
            if (cost > 0)
            {
                result = eDoTripBtnUIStatus.Normal;
            }
            else
            {
                result = eDoTripBtnUIStatus.Free;
            }
        }

        return result;
    }

    private bool isCDing()
    {
        // Zero or negative remaining time counts as no cooldown.
        if (mTrainingCDRecoverModule.CDTimeSpan.TotalMilliseconds <= 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Passing -1 forces the grey state without checking cost or cooldown. It is used while a
    /// cooldown or trip show is running, when no button choice should count.
    /// </summary>
    private void Set_DoTripBtn(int iIsCheck_BtnIndex)
    {
        eDoTripBtnUIStatus doBtnUIStatus = eDoTripBtnUIStatus.None;
        if (iIsCheck_BtnIndex == -1)
        {
            doBtnUIStatus = eDoTripBtnUIStatus.CdingGray;
        }
        else
        {
            doBtnUIStatus = GetDoTripBtnUIStatus_BySelectedBtn(iIsCheck_BtnIndex);
        }


        switch (doBtnUIStatus)
        {
            case eDoTripBtnUIStatus.CdingGray:
                // Grey: off background, no icon and no price text.
                mControlObjS[(int)eControlObjName.offBtnBg].SetActive(true);
                mControlObjS[(int)eControlObjName.OnBtnBg].SetActive(false);
                mControlObjS[(int)eControlObjName.freeBg].SetActive(false);
                mControlObjS[(int)eControlObjName.ecoinCd_icon].SetActive(false);
                ChangeText(string.Empty, ref mControlObjS[(int)eControlObjName.cashText], false);
                break;

            case eDoTripBtnUIStatus.StoneNotEnough:
                // Short on stones: the button stays off, but the icon and the cost are shown, with
                // the cost wrapped in a rich-text color tag.
                mControlObjS[(int)eControlObjName.offBtnBg].SetActive(true);
                mControlObjS[(int)eControlObjName.OnBtnBg].SetActive(false);
                mControlObjS[(int)eControlObjName.freeBg].SetActive(false);
                mControlObjS[(int)eControlObjName.ecoinCd_icon].SetActive(true);
                ChangeText("<color=#ff0000ff>" + mM.GetSelectedTripBtnCost(iIsCheck_BtnIndex) + "</color>", ref mControlObjS[(int)eControlObjName.cashText], false);
                break;

            case eDoTripBtnUIStatus.Normal:
                // Payable: on background with the icon and the plain cost.
                mControlObjS[(int)eControlObjName.offBtnBg].SetActive(false);
                mControlObjS[(int)eControlObjName.OnBtnBg].SetActive(true);
                mControlObjS[(int)eControlObjName.freeBg].SetActive(false);
                mControlObjS[(int)eControlObjName.ecoinCd_icon].SetActive(true);
                ChangeText(mM.GetSelectedTripBtnCost(iIsCheck_BtnIndex).ToString(), ref mControlObjS[(int)eControlObjName.cashText], false);
                break;

            case eDoTripBtnUIStatus.Free:
                // Free: on background with the free overlay, and no icon or price.
                mControlObjS[(int)eControlObjName.offBtnBg].SetActive(false);
                mControlObjS[(int)eControlObjName.OnBtnBg].SetActive(true);
                mControlObjS[(int)eControlObjName.freeBg].SetActive(true);
                mControlObjS[(int)eControlObjName.ecoinCd_icon].SetActive(false);
                ChangeText(string.Empty, ref mControlObjS[(int)eControlObjName.cashText], false);
                break;
        }
    }

    private void SetExpBarProgress(float iPercent)
    {
        // barThumb takes the 0 to 1 fill fraction computed by the callers.
        mControlObjS[(int)eControlObjName.expBar].GetComponent<TeldatiaLayerDefaultBar>().barThumb = iPercent;
    }

    private void Set_PartnerInfoSection(int iPartner_index)
    {
        // -1 hides the whole info panel, and no partner data is read.
        if (iPartner_index == -1)
        {
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Info].SetActive(false);
        }
        else
        {
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Info].SetActive(true);

            // The fill is the EXP gained inside the current level divided by the EXP that level
            // needs; for example 30 of 120 gives 0.25.
            SetExpBarProgress(((float)mM.GetPartnerCurrentExp_InThisLv(iPartner_index)) / ((float)mM.GetPartnerLvUp_LvNeedExp_InThisLv(iPartner_index)));
            ChangeText(GetLvTitle_Str(), ref mControlObjS[(int)eControlObjName.nowlvText], false);

            ChangeText(GetLvStr_ByCurrentPartner(iPartner_index), ref mControlObjS[(int)eControlObjName.lvText], false);
            ChangeText(GetEXPTitle_Str(), ref mControlObjS[(int)eControlObjName.expText], false);
            ChangeText(GetLvUpNeedExpTitleStr_ByCurrentPartner(iPartner_index), ref mControlObjS[(int)eControlObjName.nextText], false);

            ChangeText(GetLvUpNeedExpStr_ByCurrentPartner(iPartner_index), ref mControlObjS[(int)eControlObjName.next1Text], false);
            ChangeText(GetExpProgressStr_ByCurrentPartner(iPartner_index), ref mControlObjS[(int)eControlObjName.expnumberText], false);
        }
    }

    /// <summary>
    /// Fills the three text children of each of the four trip buttons. Passing false leaves out the
    /// EXP part of the reward line, which is used in the cooldown and show layouts.
    /// </summary>
    private void Set_ButtonGroupText(bool isShowExpReward)
    {
        //設定 button 上的 "修行" 文字
        GameObject[] go0 = new GameObject[] { 
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn0].transform.Find("practiceText").gameObject,
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn1].transform.Find("practiceText").gameObject,
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn2].transform.Find("practiceText").gameObject,
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn3].transform.Find("practiceText").gameObject
        };
        for (int i = 0; i < go0.Length; i++)
        {
            ChangeText(GetTripTitleStr(), ref go0[i], false);
        }



        //設定 button 上的 修練需要時間 文字
        GameObject[] go1 = new GameObject[] { 
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn0].transform.Find("timeText").gameObject,
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn1].transform.Find("timeText").gameObject,
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn2].transform.Find("timeText").gameObject,
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn3].transform.Find("timeText").gameObject
        };
        for (int i = 0; i < go1.Length; i++)
        {
            // Button i gets the duration of trip i, so the button order must match the module's
            // trip order.
            ChangeText(GetTripNeedTimeStr(i), ref go1[i], true);
        }



        //設定 button 上的 獎勵 文字
        GameObject[] go2 = new GameObject[] { 
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn0].transform.Find("getText").gameObject,
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn1].transform.Find("getText").gameObject,
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn2].transform.Find("getText").gameObject,
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn3].transform.Find("getText").gameObject
        };
        for (int i = 0; i < go2.Length; i++)
        {
            if (isShowExpReward)
            {
                // The title part is empty, so the label is the box count text followed by the EXP
                // text.
                ChangeText(GetRewardTitleStr() + GetRewardItemCountStr(i) + GetRewardEXPStr(i), ref go2[i], false);
            }
            else
            {
                ChangeText(GetRewardTitleStr() + GetRewardItemCountStr(i), ref go2[i], false);
            }
        }
    }

    private string GetReturnBtnStr()
    {
        return DC.GetGameText(eGameText.BACK);// "返回";
    }

    private string GetMainTitleStr()
    {
        return DC.GetGameText(eGameText.ANOTHER_WORLD_PRACTICE);//異界修行
    }

    private string GetLvTitle_Str()
    {
        return DC.GetGameText(eGameText.CURRENT_LEVEL);//目前的等級
    }

    private string GetLvStr_ByCurrentPartner(int iPartner_index)
    {
        // Shows level over max level, for example Lv.7/30.
        String cLvFormat = "Lv.{0}/{1}";

        return String.Format(cLvFormat, mM.GetsPartnerLv(iPartner_index), mM.GetMaxPartnerLv());
    }

    private string GetEXPTitle_Str()
    {
        return DC.GetGameText(eGameText.EXP);//經驗值
    }

    private string GetLvUpNeedExpTitleStr_ByCurrentPartner(int iPartner_index)
    {
        string theString = DC.GetGameText(eGameText.NEXT_LEVEL_NEED_EXP);//升到下一等級需要經驗值

        // Formats the text with an empty argument, so any {0} placeholder in it disappears.
        return String.Format(theString, string.Empty);
    }

    private string GetLvUpNeedExpStr_ByCurrentPartner(int iPartner_index)
    {
        return mM.GetPartnerLvUp_RemainExp_InThisLv(iPartner_index).ToString();
    }

    private string GetExpProgressStr_ByCurrentPartner(int iPartner_index)
    {
        string theString = DC.GetGameText(eGameText.DIVIDE);//目前的經驗/需要的經驗值

        // Fills the text's two placeholders with the current-level EXP and the EXP that level
        // needs, the same pair that drives the bar.
        return String.Format(theString, mM.GetPartnerCurrentExp_InThisLv(iPartner_index), mM.GetPartnerLvUp_LvNeedExp_InThisLv(iPartner_index));
    }

    private string GetTripTitleStr()
    {
        return DC.GetGameText(eGameText.PRACTICE);//修行
    }

    /// <summary>
    /// Turns the trip's whole hours into words from the table. 0 to 10 are looked up directly. For
    /// 12, the digits 1 and 2 give table[1]+table[10]+table[2], and the leading digit word is then
    /// dropped. For 20, table[2]+table[10]+table[0] loses its trailing zero word.
    /// </summary>
    private string GetTripNeedTimeStr(int iCanBeSelectedBtn_index)
    {
        String cFormat = DC.GetGameText(eGameText.PRACTICE_HOUR);
        int num = mM.GetTripNeedTimeInHour(iCanBeSelectedBtn_index);
        String[] intNumSheet = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
        String intNumString = String.Empty;

        if (num < 10)
        {
            intNumString = intNumSheet[num];
        }
        else if (num == 10)
        {
            intNumString = intNumSheet[10];
        }
        else
        {
            int num0 = num / 10;
            int num1 = num % 10;
            intNumString = intNumSheet[num0] + intNumSheet[10] + intNumSheet[num1];

            if (num0 == 1)
            {
                intNumString = intNumString.Substring(1, intNumString.Length - 1);
            }

            if (num1 == 0)
            {
                intNumString = intNumString.Remove(intNumString.Length - 1, 1);
            }
        }

        // Trips shorter than an hour are shown in minutes instead of the hour format.
        if (num == 0)
        {
            return String.Format("{0}分鐘", mM.GetTripNeedTimeInMinute(iCanBeSelectedBtn_index));
        }

        return String.Format(cFormat, intNumString);
    }

    private string GetRewardTitleStr()
    {
        return string.Empty;//獎勵
    }

    private string GetRewardItemCountStr(int iCanBeSelectedBtn_index)
    {
        string theString = DC.GetGameText(eGameText.PRACTICE_BOX);
        return String.Format(theString, mM.GetTrip_RewardItemCount(iCanBeSelectedBtn_index));
    }

    private string GetRewardEXPStr(int iCanBeSelectedBtn_index)
    {
        string theString = DC.GetGameText(eGameText.PRACTICE_EXP);
        return String.Format(theString, mM.GetTrip_RewardEXPCount(iCanBeSelectedBtn_index));
    }

    private string GetCDingTimeStr(TimeSpan iTimeSpan)
    {
        string theString = DC.GetGameText(eGameText.ANOTHER_WORLD_SERVICES_CD);//異界支援CD時間：{0}

        // No cooldown shows "--" as is, without the text format.
        if (iTimeSpan.TotalMilliseconds <= 0)
        {
            return "--";
        }

        // Uses the hour, minute and second parts, for example 1h 5m 9s gives 01:05:09. Hours is
        // only the hour part of the span, so whole days are not counted.
        string showTimeString = iTimeSpan.Hours.ToString("00") + ":" + iTimeSpan.Minutes.ToString("00") + ":" + iTimeSpan.Seconds.ToString("00");

        return String.Format(theString, showTimeString);
    }
    
    private string GetLostEXPTitleStr()
    {
        return DC.GetGameText(eGameText.MSG_T_EXP_ARRIVAL_LIMIT);//目前獨角獸經驗值到達上限
    }
    
    private string GetLostEXPContentStr()
    {
        return DC.GetGameText(eGameText.MSG_C_EXP_ARRIVAL_LIMIT);
    }



    private void SetBtnEventHandler_init()
    {
        // Each button gets a handler component whose release callback carries that button's fixed
        // index or action.
        OnButtonUpDelegateBtnLogic _Tmp = this.AddComponent<OnButtonUpDelegateBtnLogic>(
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn0]);
        _Tmp.OnButtonUpHandle = () => { OnPlayerSelectBtn(0); };

        _Tmp = this.AddComponent<OnButtonUpDelegateBtnLogic>(
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn1]);
        _Tmp.OnButtonUpHandle = () => { OnPlayerSelectBtn(1); };

        _Tmp = this.AddComponent<OnButtonUpDelegateBtnLogic>(
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn2]);
        _Tmp.OnButtonUpHandle = () => { OnPlayerSelectBtn(2); };

        _Tmp = this.AddComponent<OnButtonUpDelegateBtnLogic>(
            mControlObjS[(int)eControlObjName.L_TrainingTrip_Btn3]);
        _Tmp.OnButtonUpHandle = () => { OnPlayerSelectBtn(3); };

        _Tmp = this.AddComponent<OnButtonUpDelegateBtnLogic>(
            mControlObjS[(int)eControlObjName.practiceBtn]);
        _Tmp.OnButtonUpHandle = () => { OnPlayerClick_DoTrip(); };

        _Tmp = this.AddComponent<OnButtonUpDelegateBtnLogic>(
            mControlObjS[(int)eControlObjName.partner]);
        _Tmp.OnButtonUpHandle = () => { OnPlayerClickChange_IdleAction(); };

        _Tmp = this.AddComponent<OnButtonUpDelegateBtnLogic>(
            mControlObjS[(int)eControlObjName.leftArrow]);
        // The left arrow moves the index by +1 and the right arrow by -1; the value is wrapped in
        // OnLeftRightClick.
        _Tmp.OnButtonUpHandle = () => { OnLeftRightClick(1); };

        _Tmp = this.AddComponent<OnButtonUpDelegateBtnLogic>(
            mControlObjS[(int)eControlObjName.rightArrow]);
        _Tmp.OnButtonUpHandle = () => { OnLeftRightClick(-1); };
    }

    private void OnLeftRightClick(int iIndexOffSet)
    {
        // Ignored while the module reports that a partner is loading, so a new load does not start
        // over a running one.
        if (mM.Get_IsLoadingParter())
        {
            return;
        }

        mCurrentPartner_index += iIndexOffSet;
        // Wraps into 0..mMaxPartner_index, so moving past either end loops around to the other.
        mCurrentPartner_index = IndexAroundTheBack(mCurrentPartner_index, (mMaxPartner_index + 1));
        mM.Fire_Evnenia3DLoadPartneFunction(mCurrentPartner_index);

        Set_PartnerInfoSection(mCurrentPartner_index);
    }

    private void OnPlayerSelectBtn(int iBtn_Index)
    {
        // Only changes the trip button; the group component handles the check mark itself.
        mCurrentSelectedBtn_index = iBtn_Index;

        Set_DoTripBtn(mCurrentSelectedBtn_index);
    }

    private void OnPlayerClick_DoTrip()
    {
        // Uses the same status as the drawn button, so the click matches what is shown. A grey
        // button does nothing here.
        eDoTripBtnUIStatus _DoTripBtnUIStatus = GetDoTripBtnUIStatus_BySelectedBtn(mCurrentSelectedBtn_index);
        switch (_DoTripBtnUIStatus)
        {
            case eDoTripBtnUIStatus.Normal:
            case eDoTripBtnUIStatus.Free:
                PlayerDoTrip();
                break;

            case eDoTripBtnUIStatus.StoneNotEnough:
                DC.GetDialogController().ShowDialog(
                    DC.GetGameText(eGameText.ANOTHER_WORLD_PRACTICE),
                    DC.GetGameText(eGameText.ECOIN_SHORT),
                    DC.GetGameText(eGameText.CONFIRM), string.Empty,
                    string.Empty, string.Empty, string.Empty);
                break;
        }
    }

    private void OnPlayerClickChange_IdleAction()
    {
        mM.Fire_Evnenia3DChangeIdleFunction();
    }

    private void PlayerDoTrip()
    {
        // Compares the trip's full EXP reward with what the module reports the partner will
        // actually get. A smaller value means part of the reward would be lost, so a warning is
        // shown first.
        int _TotalAdd = mM.GetTrip_RewardEXPCount(mCurrentSelectedBtn_index);

        int _WillAdd = mM.CountExpYouWillGet_FromServer(mCurrentPartner_index,
                                                        _TotalAdd);

        if (_WillAdd < _TotalAdd)
        {
            ShowLostEXP_Dialog(_WillAdd);
        }
        else
        {
            mM.DoTrainingTrip(mCurrentSelectedBtn_index, mCurrentPartner_index);
        }
    }

    private bool isStoneEnough()
    {
        // Cost is read for the stored selection, so the result follows mCurrentSelectedBtn_index
        // and not any argument.
        return (mM.GetStoneNum() >= mM.GetSelectedTripBtnCost(mCurrentSelectedBtn_index) ? true : false);
    }
    
    private void ShowLostEXP_Dialog(int iWillGetLessExp)
    {
        // Stores the button index as a byte and the partner pack id under a fixed key. The
        // dialog's confirm runs TrainingTrip_TrainingCommand, which then has these values
        // available.
        object[] _Tmp = { (byte)mCurrentSelectedBtn_index, mM.GetPartnersPack_id(mCurrentPartner_index) };
        SafeManager.Instance.Set("DoTrainingTrip_CommandParamseKey", _Tmp);

        DC.GetDialogController().ShowDialog(GetLostEXPTitleStr(),
            String.Format(GetLostEXPContentStr(), iWillGetLessExp),
            DC.GetGameText(eGameText.CANCEL),
            string.Empty,
            DC.GetGameText(eGameText.CONFIRM),
            typeof(TrainingTrip_TrainingCommand).ToString(),
            string.Empty);
    }

    private void OnPlayerClick_GetServerRewardBtn()
    {
        // Touch stays blocked until step 5 turns it on again.
        TeldatiaGUIManager.Instance.SetTouchStatus(false);

        TeldatiaModuleManager.Instance.SendMessage(typeof(DataModule).ToString(), 238, 6);
    }

    private void BeginA_Show_Part1(int iSendToServerPartnerPackID, int iServerResultAddExp)
    {
        // After the EXP count-up finishes, the reward EXP text and partner panel are hidden and
        // message 238 with value 4 goes to DataModule, which leads on toward step 5.
        this.Play_a_show_AddEXP(iSendToServerPartnerPackID, iServerResultAddExp,
            delegate()
            {
                //內部訊息 第一次  !
                //第一次收資料
                //執行 收 寶箱
                Set_ButtonGroupText(false);
                Set_PartnerInfoSection(-1);
                TeldatiaModuleManager.Instance.SendMessage(typeof(DataModule).ToString(), 238, 4);

            });
    }

    private void BeginA_Show_Part2()
    {
        //內部訊息 第二次 ! 執行 退出動畫
        Set_PartnerInfoSection(-1);
        Set_LeftRightArrowSection(false);
        Set_ButtonGroupText(false);
        Set_DoTripBtn(mCurrentSelectedBtn_index);
        Set_TimeCDSection(mTrainingCDRecoverModule.CDTimeSpan);

        // The 3D side gets step 8 through message 238 as an int, matching how step numbers are
        // read in the handler.
        TeldatiaModuleManager.Instance.SendMessage(typeof(TrainingTripModule).ToString(), 238, (int)TrainingTripModule.eInternalMsg.Module_To3D_8);
    }

    private void Play_a_show_AddEXP(int iSendToServerPartnerPackID, int iServerResultAddExp, Action iCallBack)
    {
        TeldatiaThread.Start(AddEXPRoutine_Sleep(iSendToServerPartnerPackID, iServerResultAddExp, iCallBack));
    }

    private IEnumerator AddEXPRoutine_Sleep(int iSendToServerPartnerPackID, int iServerResultAddExp, Action iCallBack)
    {
        // Waits half a second, then resets the shared count-up fields before the first frame. They
        // are fields, so one count-up runs with one set of counters.
        yield return new WaitForSeconds(0.5f);

        mPlay_a_show_TimeCounter = 0;
        // Overwrites the 0.5 default, so the count-up spreads over one second.
        mPlay_a_show_UseTime = 1.0f;
        

        mTotalReallyAddExp_inINT = 0;
        mNotYetAddExp_InFloat = 0;
                
        TeldatiaThread.Start(AddEXPRoutine(iSendToServerPartnerPackID, iServerResultAddExp, iCallBack));
    }

    private float mPlay_a_show_TimeCounter = 0;
    private float mPlay_a_show_UseTime = 0.5f;
    private int mTotalReallyAddExp_inINT;
    private float mNotYetAddExp_InFloat;
    /// <summary>
    /// Each run handles one frame and then starts a new copy of itself. The EXP for a frame is the
    /// total times deltaTime over the run time; for example 300 EXP with a 0.02 s frame gives 6.
    /// </summary>
    private IEnumerator AddEXPRoutine(int iSendToServerPartnerPackID, int iServerResultAddExp, Action iCallBack)
    {
        yield return null;

        mPlay_a_show_TimeCounter += Time.deltaTime;

        float _ThisRound_AddExpInFloat = iServerResultAddExp * Time.deltaTime / mPlay_a_show_UseTime;

        mNotYetAddExp_InFloat += _ThisRound_AddExpInFloat;

        // Only whole points are applied to the partner, and the fraction carries over. With 0.4
        // EXP per frame, the first point lands on the third frame.
        if (mNotYetAddExp_InFloat >= 1)
        {
            Partner _target_Partner = GetPartnersDataByPackID(iSendToServerPartnerPackID);
            int _progressOrgLv = _target_Partner.lv;
            
            int _thisRoundAddExp_inINT = (int)mNotYetAddExp_InFloat;

            // Never applies more than the server total; a step that would go past it is skipped
            // and left for the final top-up.
            if (mTotalReallyAddExp_inINT + _thisRoundAddExp_inINT <= iServerResultAddExp)
            {
                _target_Partner.AddExp(_thisRoundAddExp_inINT, false);

                // A level change plays the sound and shows the level-up object, or restarts its
                // animation if the object is already active.
                if (_progressOrgLv != _target_Partner.lv)
                {
                    PlaySE("se_ui_lvlup");

                    if (!mControlObjS[(int)eControlObjName.levelUp].activeSelf)
                    {
                        mControlObjS[(int)eControlObjName.levelUp].gameObject.SetActive(true);
                    }
                    else
                    {
                        if (mControlObjS[(int)eControlObjName.levelUp].transform.Find("leveup/leveup").animation.isPlaying)
                        {
                            mControlObjS[(int)eControlObjName.levelUp].transform.Find("leveup/leveup").animation.Stop();
                        }

                        mControlObjS[(int)eControlObjName.levelUp].transform.Find("leveup/leveup").animation.Play();
                    }
                }

                Set_PartnerInfoSection(mCurrentPartner_index);
                mTotalReallyAddExp_inINT += _thisRoundAddExp_inINT;
                mNotYetAddExp_InFloat -= _thisRoundAddExp_inINT;
            }
        }

        // Draws the bar with the fraction not yet applied, so it moves smoothly between whole
        // points.
        SetExpBarProgress((mNotYetAddExp_InFloat + mM.GetPartnerCurrentExp_InThisLv(mCurrentPartner_index)) / mM.GetPartnerLvUp_LvNeedExp_InThisLv(mCurrentPartner_index));

        // Ends when the total is reached or the run time is used up. Any shortfall is then added
        // at once, so the partner always ends with the full server amount.
        if (mTotalReallyAddExp_inINT >= iServerResultAddExp || mPlay_a_show_TimeCounter >= mPlay_a_show_UseTime)
        {
            if (mTotalReallyAddExp_inINT != iServerResultAddExp)
            {
                Partner _target_Partner = GetPartnersDataByPackID(iSendToServerPartnerPackID);
                _target_Partner.AddExp(iServerResultAddExp - mTotalReallyAddExp_inINT, false);
            }

            Set_PartnerInfoSection(mCurrentPartner_index);

            TeldatiaThread.Start(AddEXPRoutine_CompleteDelay(iCallBack));
            
            yield break;
        }
        else
        {
            TeldatiaThread.Start(AddEXPRoutine(iSendToServerPartnerPackID, iServerResultAddExp, iCallBack));
            yield break;
        }
        
    }

    private Partner GetPartnersDataByPackID(int iPartnerPackID)
    {
        return DC.GetPartner(iPartnerPackID);
    }

    /// <summary>
    /// Leaves the level-up effect visible for 1.3 seconds, hides it, then runs the callback from
    /// BeginA_Show_Part1.
    /// </summary>
    private IEnumerator AddEXPRoutine_CompleteDelay(Action iCallBack)
    {
        yield return new WaitForSeconds(1.3f);

        mControlObjS[(int)eControlObjName.levelUp].gameObject.SetActive(false);

        iCallBack();
    }
}
