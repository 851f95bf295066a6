/*
 * Drives a title screen with three tab buttons and an area that shows either a join prompt or a
 * countdown. DoStart binds the mObjectList slots from the target object's children, hides the
 * global player-info and button UI, and fills the fixed labels. It then restores the last selected
 * tab from the SafeManager key "FuYing_Page_Type" and wires the tab, join and back buttons.
 * pageTypeNumber is the shared state: it picks the TPageView that is shown and, through
 * updateApply, which of the join and countdown layers is visible.
 */
using UnityEngine;
using System;

public class Evnenia_FuYing_Title : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// Slot indices into mObjectList; MAX sizes the array. btn_0, btn_1 and btn_2 must stay
    /// consecutive because SetBtnGroupAndBtnLogic reaches them as btn_0 + i.
    /// </summary>
    private enum eObjName
    {
        None = -1,
        btn_Group = 0,
        btn_0 = 1,
        btn_1 = 2,
        btn_2 = 3,
        joinLayer = 4,
        timeText = 5,
        timeText_shadow = 6,
        noText = 7,
        noText_shadow = 8,
        joinText = 9,
        joinText_shadow = 10,
        joinBtn = 11,
        timeLayer = 12,
        backBtn = 13,
        nojoinText = 14,
        nojoinText_shadow = 15,
        nojoinBtn = 16,
        cdTimeText = 17,
        Title = 18,
        backBtnText = 19,
        MAX,
    }

    /// <summary>
    /// Returns the eObjName slot for a child object name, or -1 when the name matches none of the
    /// listed ones.
    /// </summary>
    protected override int GetEnumFromString(string iObjectName)
    {
        if (iObjectName == "V_FuYing_BtnGroup")
        { return (int)eObjName.btn_Group; }
        else if (iObjectName == "L_FuYing_Btn0")
        { return (int)eObjName.btn_0; }
        else if (iObjectName == "L_FuYing_Btn1")
        { return (int)eObjName.btn_1; }
        else if (iObjectName == "L_FuYing_Btn2")
        { return (int)eObjName.btn_2; }
        else if (iObjectName == "L_FuYing_btn")
        { return (int)eObjName.joinLayer; }
        else if (iObjectName == "timeText")
        { return (int)eObjName.timeText; }
        else if (iObjectName == "timeText_shadow")
        { return (int)eObjName.timeText_shadow; }
        else if (iObjectName == "noText")
        { return (int)eObjName.noText; }
        else if (iObjectName == "noText_shadow")
        { return (int)eObjName.noText_shadow; }
        else if (iObjectName == "joinText")
        { return (int)eObjName.joinText; }
        else if (iObjectName == "joinText_shadow")
        { return (int)eObjName.joinText_shadow; }
        else if (iObjectName == "partBtn")
        { return (int)eObjName.joinBtn; }
        else if (iObjectName == "L_FuYing_time")
        { return (int)eObjName.timeLayer; }
        else if (iObjectName == "BackBtn")
        { return (int)eObjName.backBtn; }
        else if (iObjectName == "nojoinText")
        { return (int)eObjName.nojoinText; }
        else if (iObjectName == "nojoinText_shadow")
        { return (int)eObjName.nojoinText_shadow; }
        else if (iObjectName == "nopartBtn")
        { return (int)eObjName.nojoinBtn; }
        else if (iObjectName == "cdTimeText")
        { return (int)eObjName.cdTimeText; }
        else if (iObjectName == "Title")
        { return (int)eObjName.Title; }
        else if (iObjectName == "backBtnText")
        { return (int)eObjName.backBtnText; }

        return -1;
    }

    /// <summary>
    /// Holds one entry per eObjName value below MAX and is filled by FindGameObject in DoStart.
    /// ChangeText receives entries by ref, so it may replace them.
    /// </summary>
    private GameObject[] mObjectList = new GameObject[(int)eObjName.MAX];
    /// <summary>
    /// The selected tab as an FYtabEnum value. It is also used as an index into a three-element
    /// GroupMember array, so there it must be 0, 1 or 2.
    /// </summary>
    int pageTypeNumber;
	
    public void DoStart(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        SetUpData(iDataCenter);

        // Every method called below reads mObjectList, so the lookup must happen first.
        FindGameObject(ref mObjectList, iTargetObject);

        // Hides the global player info and global buttons while this screen is open; the back
        // button's handler shows them again.
        SetOtherModuleUISetActive(false);

        // Sets pageTypeNumber, which SetBtnGroupAndBtnLogic reads, so it must run before that
        // call.
        DisplayStatic();

        DisplayStaticJoin();

        SetBtnGroupAndBtnLogic();

        DC.OnMessageHandle += OnMessageHandle;

        // The back button gets this tutorial component here and an OnButtonUpDelegateBtnLogic
        // later in SetBtnGroupAndBtnLogic.
        AddComponent<Evnenia_Global_Tutorial_Btn>(mObjectList[(int)eObjName.backBtn]);

        // On the first visit after the function is flagged as new, this sends the
        // tutorial-finished command and then clears the flag, so it happens only once.
        if (DC.IsFunctionNew(eSubFunction.FuYing))
        {
            ExceCommand(typeof(GameFunctionTutorialFinishedCommand).ToString(), (int)eGameFunction.FuYing);
            DC.RemoveFunctionNew(eSubFunction.FuYing);
        }
    }

    /// <summary>
    /// Refreshes the join and countdown area on each call, except on the wager tab, where
    /// updateApply only hides both layers.
    /// </summary>
    public void DoGetMethod(GameObject iTargetObject, object iDataCenter, string iAttentionData)
    {
        if (pageTypeNumber != (int)FYtabEnum.WagerView)
        {
            updateApply();
        }
    }

    public void DoDestroy()
    {
        // Removes the handler added in DoStart, so the data center keeps no reference to this
        // screen.
        DC.OnMessageHandle -= OnMessageHandle;

    }

    public void OnMessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
    }

    void DisplayStatic()
    {
        // Restores the tab stored by a tab click. If the key is missing, the default is NONE, and
        // any negative value falls back to RuleView.
        pageTypeNumber = (int)SafeManager.Instance.Get("FuYing_Page_Type", (int)FYtabEnum.NONE);
        if (pageTypeNumber < 0)
        {
            pageTypeNumber = (int)FYtabEnum.RuleView;
        }

        // Writes the same caption into the button's "btnText" child and its "btnTextShadow" child,
        // so the text and its shadow always match.
        Action<eObjName, string> ChangeBtnText = (_iObjEnum, _iBtnName) =>
        {
            GameObject iBtnObj = mObjectList[(int)_iObjEnum].transform.FindTransform("btnText").gameObject;
            GameObject iBtnObj_Shadow = mObjectList[(int)_iObjEnum].transform.FindTransform("btnTextShadow").gameObject;
            ChangeText(_iBtnName, ref iBtnObj, false);
            ChangeText(_iBtnName, ref iBtnObj_Shadow, false);
        };

        ChangeBtnText(eObjName.btn_0, DC.GetGameText(eGameText.FUYING_RULE));
        ChangeBtnText(eObjName.btn_1, DC.GetGameText(eGameText.FUYING_FIGHT));
        ChangeBtnText(eObjName.btn_2, DC.GetGameText(eGameText.FUYING_WAGER_HERE));
        ChangeText(DC.GetGameText(eGameText.FUYING), ref mObjectList[(int)eObjName.Title], false);
        ChangeText(DC.GetGameText(eGameText.BACK), ref mObjectList[(int)eObjName.backBtnText], false);
        // Must run after pageTypeNumber is set above, because it branches on the selected tab.
        updateApply();

    }

    /// <summary>
    /// Chooses the visible layer. On the wager tab, both layers are hidden. If the player has not
    /// applied, the join layer shows either the join button (apply window open) or the nojoin
    /// button (window closed). If the player has applied, the countdown layer shows while time
    /// remains; otherwise the join layer shows with the nojoin button.
    /// </summary>
    void updateApply()
    {
        TimeSpan fireTime = DC.fuYingService.NextFireTime;

        if (pageTypeNumber == (int)FYtabEnum.WagerView)
        {
            mObjectList[(int)eObjName.joinLayer].SetActive(false);
            mObjectList[(int)eObjName.timeLayer].SetActive(false);
        }
        else if (!DC.fuYingService.IsApply)
        {
            if (DC.fuYingService.isApplyTimeOn)
            {
                mObjectList[(int)eObjName.joinLayer].SetActive(true);
                mObjectList[(int)eObjName.timeLayer].SetActive(false);
                mObjectList[(int)eObjName.joinBtn].SetActive(true);
                mObjectList[(int)eObjName.nojoinBtn].SetActive(false);
            }
            else
            {
                mObjectList[(int)eObjName.joinLayer].SetActive(true);
                mObjectList[(int)eObjName.joinBtn].SetActive(false);
                mObjectList[(int)eObjName.nojoinBtn].SetActive(true);
                mObjectList[(int)eObjName.timeLayer].SetActive(false);
            }
        }
        else
        {
            // A NextFireTime of zero or below counts as elapsed, so the countdown is replaced by
            // the join layer with the nojoin button.
            if (fireTime.TotalMilliseconds > 0)
            {
                mObjectList[(int)eObjName.joinLayer].SetActive(false);
                mObjectList[(int)eObjName.timeLayer].SetActive(true);
                // The countdown text is the interval label followed by the formatted time passed
                // through the COLOR_RED game text.
                ChangeText(DC.GetGameText(eGameText.FUYING_FIGHT_INTERVAL) + DC.GetGameText(eGameText.COLOR_RED, ActivityTimeWithCheck()), ref mObjectList[(int)eObjName.cdTimeText], false);
            }
            else
            {
                mObjectList[(int)eObjName.joinLayer].SetActive(true);
                mObjectList[(int)eObjName.joinBtn].SetActive(false);
                mObjectList[(int)eObjName.nojoinBtn].SetActive(true);
                mObjectList[(int)eObjName.timeLayer].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hours come from TotalHours cast to int, so spans longer than a day keep counting hours. For
    /// example, 1 day 2 h 5 min 9 s is formatted with 26, 5 and 9.
    /// </summary>
    private string ActivityTimeWithCheck()
    {
        TimeSpan fireTime = DC.fuYingService.NextFireTime;
        return DC.GetGameText(eGameText.TIME_FORMAT, (int)fireTime.TotalHours, fireTime.Minutes, fireTime.Seconds);
    }

    /// <summary>
    /// Fills the labels of the join area. Each shadow copy gets the same text, and the join and
    /// nojoin labels both use the next-week text.
    /// </summary>
    void DisplayStaticJoin()
    {
        ChangeText(DC.GetGameText(eGameText.FUYING_FIGHT_APPLY_DATE), ref mObjectList[(int)eObjName.timeText], false);
        ChangeText(DC.GetGameText(eGameText.FUYING_FIGHT_APPLY_DATE), ref mObjectList[(int)eObjName.timeText_shadow], false);
        ChangeText(DC.GetGameText(eGameText.FUYING_FIGHT_NOT_APPLY), ref mObjectList[(int)eObjName.noText], false);
        ChangeText(DC.GetGameText(eGameText.FUYING_FIGHT_NOT_APPLY), ref mObjectList[(int)eObjName.noText_shadow], false);
        ChangeText(DC.GetGameText(eGameText.FUYING_FIGHT_NEXTWEEK), ref mObjectList[(int)eObjName.joinText], false);
        ChangeText(DC.GetGameText(eGameText.FUYING_FIGHT_NEXTWEEK), ref mObjectList[(int)eObjName.joinText_shadow], false);
        ChangeText(DC.GetGameText(eGameText.FUYING_FIGHT_NEXTWEEK), ref mObjectList[(int)eObjName.nojoinText], false);
        ChangeText(DC.GetGameText(eGameText.FUYING_FIGHT_NEXTWEEK), ref mObjectList[(int)eObjName.nojoinText_shadow], false);
    }

    void SetBtnGroupAndBtnLogic()
    {
        ButtonGroup tBtnGroup = mObjectList[(int)eObjName.btn_Group].GetComponent<ButtonGroup>();

        // The loop below builds one GroupMember per tab button from btn_0 + i. The member at
        // pageTypeNumber starts selected.
        int btnNumber = 3;
        GroupMember[] tGroupMember = new GroupMember[btnNumber];

        for (int i = 0; i < btnNumber; i++)
        {
            tGroupMember[i] = new GroupMember();
            tGroupMember[i].groupObject = mObjectList[(int)(eObjName.btn_0 + i)];
        }
        tGroupMember[pageTypeNumber].groupStatus = true;

        tBtnGroup.SetGroupObject(tGroupMember);

        // Shows the page that matches the restored tab right away, before any click.
        TeldatiaGUIManager.Instance.ChangeView("TPageView", string.Empty, string.Empty, "FuYing", viewName(pageTypeNumber));

        // Each call captures its own iType. A click switches the page, updates pageTypeNumber,
        // refreshes the join and countdown area, and stores the tab so the next DoStart restores
        // it.
        Action<eObjName, int> SetButtonState = (iEnum, iType) =>
        {
            OnButtonUpDelegateBtnLogic tBtn = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)iEnum]);
            tBtn.OnButtonUpHandle = delegate()
            {
                TeldatiaGUIManager.Instance.ChangeView("TPageView", string.Empty, string.Empty, "FuYing", viewName(iType));
                pageTypeNumber = iType;
                updateApply();
                SafeManager.Instance.Set("FuYing_Page_Type", pageTypeNumber);
            };
        };

        SetButtonState(eObjName.btn_0, (int)FYtabEnum.RuleView);
        SetButtonState(eObjName.btn_1, (int)FYtabEnum.ApplyView);
        SetButtonState(eObjName.btn_2, (int)FYtabEnum.WagerView);

        OnButtonUpDelegateBtnLogic tJoinBtn = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.joinBtn]);
        // Resets the "FuYing_In_Web_Apply" flag that FuYing_OpenWeb sets to true. It then shows a
        // loading dialog with a random NPC tip (empty text if none is returned) and sends the
        // apply command.
        tJoinBtn.OnButtonUpHandle = delegate()
        {
            SafeManager.Instance.Set("FuYing_In_Web_Apply", false);
            NpcChatData iNpcChatData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (byte)(int)eNPCTextConditions.Loading);
            string iNpcText = iNpcChatData == null ? string.Empty : iNpcChatData.context;
            DC.GetDialogController().ShowLoading(iNpcText);
            ExceCommand(typeof(FuYingChallengeApplyCommand).ToString());
        };

        OnButtonUpDelegateBtnLogic tOffBtn = AddComponent<OnButtonUpDelegateBtnLogic>(mObjectList[(int)eObjName.backBtn]);
        // Leaving the screen shows the global UI again and asks the service to clear its data and
        // the player's own battle list.
        tOffBtn.OnButtonUpHandle = delegate()
        {
            SetOtherModuleUISetActive(true);
            DC.fuYingService.CanClearDataNow();
            DC.fuYingService.ClearBattleSelfList();
        };
    }

    /// <summary>
    /// Maps a tab value to its TPageView name. Any value other than ApplyView or WagerView,
    /// including RuleView, gives the rule page.
    /// </summary>
    string viewName(int iType)
    {
        switch (iType)
        {
            case (int)FYtabEnum.ApplyView: return "V_FuYing_War_TPageView";
            case (int)FYtabEnum.WagerView: return "V_FuYing_Play_TPageView";
            default: return "V_FuYing_Rule_TPageView";
        }
    }

    /// <summary>
    /// True shows the global UI, runs UI_Global_WuYing and stores it as the back command. False
    /// hides the global UI and stores UI_Global_FuYing as the back command, so back from this
    /// screen returns here.
    /// </summary>
    void SetOtherModuleUISetActive(bool iActive)
    {
        if (iActive)
        {
            TeldatiaModuleManager.Instance.SendMessage(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(), (int)eUI_GlobalMsgCode.OpenPlayerInfo, true);
            TeldatiaModuleManager.Instance.SendMessage(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(), (int)eUI_GlobalMsgCode_Global.MSGCODE_GLOBAL_BUTTON, true);
            TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_Global_WuYing).ToString());
            SafeManager.Instance.Set("UI_Global_Back_Command", typeof(UI_Global_WuYing).ToString());
        }
        else
        {
            TeldatiaModuleManager.Instance.SendMessage(typeof(UI_Global_OpenOrClosePlayerInfo).ToString(), (int)eUI_GlobalMsgCode.OpenPlayerInfo, false);
            TeldatiaModuleManager.Instance.SendMessage(typeof(UI_Global_OpenOrCloseGlobalButton).ToString(), (int)eUI_GlobalMsgCode_Global.MSGCODE_GLOBAL_BUTTON, false);
            SafeManager.Instance.Set("UI_Global_Back_Command", typeof(UI_Global_FuYing).ToString());
        }
    }
}
