/*
 * Queues three kinds of on-screen messages (confirm dialogs, loading windows and animation
 * effects) and shows at most one per queue at a time. Callers enqueue through ShowDialog,
 * ShowLoading, ShowAnimaEffect or ShowExchangePaymentDialog. The Close methods only raise a
 * per-queue close counter; the actual opening and closing happen in Update, which polls every
 * queue each frame. A queue opens its head only while its nowStatus flag is set, and MessageHandle
 * sets that flag when the matching window sends its out notice. Network errors reach ErrorHandler,
 * which Start subscribes and OnDisable unsubscribes.
 */
using UnityEngine;

/// <summary>
/// Each queue keeps its current message at index 0 while it is on screen, and only
/// SetListStatsClose removes it.
/// </summary>
public class DialogModule : LogicBaseModule, IDialogModule
{
    public enum eErrorCode
    {
        /// <summary>
        /// Codes count up from 400 in declaration order, so PORT_ERROR is 401 and
        /// THREAD_CREATE_FEILED is 410; ErrorHandler matches these integers.
        /// </summary>
        IP_FORMAT_ERROR = 400,
        PORT_ERROR,
        CONNECTING,
        CONNECTION_REPEAT,
        DISCONNECT_ERROR,
        CONNECTION_RETRY,
        CONNECT_FAILED,
        PACKETSELECT_NOT_FOUND,
        STREAM_WRITE_ERROR,
        STREAM_READ_ERROR,
        THREAD_CREATE_FEILED,
    }

    /// <summary>
    /// The "window out" notices the dialog screens send when their window goes (MessageHandle frees
    /// that queue); the numbers are eMsgTable's.
    /// </summary>
    public enum eMessageType
    {
        RunningDialogOver = eMsgTable.eLoadingWindowOut,    //the loading window is gone (Evnenia_Dialog_Loading)
        EndAnimation = eMsgTable.eAnimaWindowOut,           //the animation window is gone (Evnenia_Dialog_Anima)
    }

    /// <summary>The message dialog's notice (Evnenia_Dialog_Msg), under eMsgTable's number.</summary>
    public enum MethodType
    {
        /// <summary>
        /// MessageHandle answers this number by setting DialogList.nowStatus.
        /// </summary>
        CloseDailog = eMsgTable.eMessageWindowOut,
    }

    //Error処理を実装する際に必要な項目
    private bool isGotErrorMsg = false;

    /// <summary>
    /// There is one queue per message kind, and Update polls them in the order dialog, loading,
    /// animation.
    /// </summary>
    MsgListMember LoadList = new MsgListMember();
    MsgListMember DialogList = new MsgListMember();
    MsgListMember AnimaList = new MsgListMember();


    
    #region 初始化函数
    public DialogModule()
        : base()
    {

    }

    public void Start()
    {
        // The queues are replaced with fresh instances, so anything added to the field-initialized
        // lists before Start is dropped.
        DialogList = new MsgListMember();
        LoadList = new MsgListMember();
        AnimaList = new MsgListMember();

        // If no network module is found, network errors never reach ErrorHandler and produce no
        // dialog here.
        INetworkModule netModule = TeldatiaModuleManager.Instance.FindModule<NetworkModule>() as INetworkModule;

        if (netModule != null)
        {
            // Start must run before errors can be shown, because the subscription is made only
            // here.
            netModule.OnErrorHandler += ErrorHandler;
        }
    }
    

    /// <summary>
    /// 在回传错误值时用
    /// </summary>
    /// <param name="errorCode"></param>
    /// <param name="errorObject"></param>
    public void ErrorHandler(int errorCode, object errorObject)
    {
        // The browser is closed on every error, even when an error dialog is already pending.
        // isGotErrorMsg lets only the first error raise a dialog, and only OnDisable clears it, so
        // later errors are ignored until then.
        WebBrowser.Instance.CloseBrowser();
        //Error処理で必要な部分
        if (!isGotErrorMsg)
        {
            // The eTourialPointWindowClose and eLoadingOut messages go out for any code, including
            // codes outside 400–410, which match no case and raise no dialog.
            ModuleMessage((int)eMsgTable.eTourialPointWindowClose);
            ModuleMessage((int)eMsgTable.eLoadingOut);
            switch (errorCode)
            {
                // Every case passes the confirm text as the cancel text and the
                // ReConnectiingServer type name as the cancel command, these being ShowDialog's
                // third and fourth parameters. Each uses priority -1, so SetMsgMemeber trims the
                // dialog queue first. The content embeds the code, e.g. CONNECT_FAILED shows 406.
                case (int)eErrorCode.IP_FORMAT_ERROR:
                    isGotErrorMsg = true;
                    ShowDialog(
                        dataCenter.GetGameText(eGameText.MSG_T_CONNECT_FAIL),
                        dataCenter.GetGameText(eGameText.MSG_C_CONNECT_FAIL, errorCode.ToString()),
                        dataCenter.GetGameText(eGameText.CONFIRM),
                        typeof(ReConnectiingServer).ToString(),
                        string.Empty, string.Empty, string.Empty, -1
                    );
                    // Touch status is turned on after the dialog is queued; every case below does
                    // the same.
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
                case (int)eErrorCode.PORT_ERROR:
                    isGotErrorMsg = true;
                    ShowDialog(
                        dataCenter.GetGameText(eGameText.MSG_T_CONNECT_FAIL),
                        dataCenter.GetGameText(eGameText.MSG_C_CONNECT_FAIL, errorCode.ToString()),
                        dataCenter.GetGameText(eGameText.CONFIRM),
                        typeof(ReConnectiingServer).ToString(),
                        string.Empty, string.Empty, string.Empty, -1
                        );
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
                case (int)eErrorCode.CONNECTING:
                    isGotErrorMsg = true;
                    ShowDialog(
                        dataCenter.GetGameText(eGameText.MSG_T_CONNECT_FAIL),
                        dataCenter.GetGameText(eGameText.MSG_C_CONNECT_FAIL, errorCode.ToString()),
                        dataCenter.GetGameText(eGameText.CONFIRM),
                        typeof(ReConnectiingServer).ToString(),
                        string.Empty, string.Empty, string.Empty, -1
                        );
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
                // Unlike the other cases, CONNECTION_REPEAT uses a re-login text that does not
                // carry the error code.
                case (int)eErrorCode.CONNECTION_REPEAT:
                    isGotErrorMsg = true;
                    ShowDialog(
                        dataCenter.GetGameText(eGameText.MSG_T_CONNECT_FAIL),
                        dataCenter.GetGameText(eGameText.MSG_C_CONNECT_FAIL_RE_LOGIN_IN),
                        dataCenter.GetGameText(eGameText.CONFIRM),
                        typeof(ReConnectiingServer).ToString(),
                        string.Empty, string.Empty, string.Empty, -1
                        );
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
                case (int)eErrorCode.DISCONNECT_ERROR:
                    isGotErrorMsg = true;
                    ShowDialog(
                        dataCenter.GetGameText(eGameText.MSG_T_CONNECT_FAIL),
                        dataCenter.GetGameText(eGameText.MSG_C_CONNECT_FAIL, errorCode.ToString()),
                        dataCenter.GetGameText(eGameText.CONFIRM),
                        typeof(ReConnectiingServer).ToString(),
                        string.Empty, string.Empty, string.Empty, -1
                        );
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
                case (int)eErrorCode.CONNECTION_RETRY:
                    isGotErrorMsg = true;
                    ShowDialog(
                        dataCenter.GetGameText(eGameText.MSG_T_CONNECT_FAIL),
                        dataCenter.GetGameText(eGameText.MSG_C_CONNECT_FAIL, errorCode.ToString()),
                        dataCenter.GetGameText(eGameText.CONFIRM),
                        typeof(ReConnectiingServer).ToString(),
                        string.Empty, string.Empty, string.Empty, -1);
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
                case (int)eErrorCode.CONNECT_FAILED:
                    isGotErrorMsg = true;
                    ShowDialog(
                        dataCenter.GetGameText(eGameText.MSG_T_CONNECT_FAIL),
                        dataCenter.GetGameText(eGameText.MSG_C_CONNECT_FAIL, errorCode.ToString()),
                        dataCenter.GetGameText(eGameText.CONFIRM),
                        typeof(ReConnectiingServer).ToString(),
                        string.Empty, string.Empty, string.Empty, -1
                        );
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
                case (int)eErrorCode.PACKETSELECT_NOT_FOUND:
                    isGotErrorMsg = true;
                    ShowDialog(
                        dataCenter.GetGameText(eGameText.MSG_T_CONNECT_FAIL),
                        dataCenter.GetGameText(eGameText.MSG_C_CONNECT_FAIL, errorCode.ToString()),
                        dataCenter.GetGameText(eGameText.CONFIRM),
                        typeof(ReConnectiingServer).ToString(),
                        string.Empty, string.Empty, string.Empty, -1
                        );
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
                case (int)eErrorCode.STREAM_WRITE_ERROR:
                    isGotErrorMsg = true;
                    ShowDialog(
                        dataCenter.GetGameText(eGameText.MSG_T_CONNECT_FAIL),
                        dataCenter.GetGameText(eGameText.MSG_C_CONNECT_FAIL, errorCode.ToString()),
                        dataCenter.GetGameText(eGameText.CONFIRM),
                        typeof(ReConnectiingServer).ToString(),
                        string.Empty, string.Empty, string.Empty, -1
                        );
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
                case (int)eErrorCode.STREAM_READ_ERROR:
                    isGotErrorMsg = true;
                    ShowDialog(
                        dataCenter.GetGameText(eGameText.MSG_T_CONNECT_FAIL),
                        dataCenter.GetGameText(eGameText.MSG_C_CONNECT_FAIL, errorCode.ToString()),
                        dataCenter.GetGameText(eGameText.CONFIRM),
                        typeof(ReConnectiingServer).ToString(),
                        string.Empty, string.Empty, string.Empty, -1
                        );
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
                case (int)eErrorCode.THREAD_CREATE_FEILED:
                    isGotErrorMsg = true;
                    ShowDialog(
                        dataCenter.GetGameText(eGameText.MSG_T_CONNECT_FAIL),
                        dataCenter.GetGameText(eGameText.MSG_C_CONNECT_FAIL, errorCode.ToString()),
                        dataCenter.GetGameText(eGameText.CONFIRM),
                        typeof(ReConnectiingServer).ToString(),
                        string.Empty, string.Empty, string.Empty, -1
                        );
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    break;
            }
        }
    }

    //Destroy模块时呼叫的事件
    public void OnDisable()
    {
        // Clearing the flag lets the first error after the module is enabled again raise a dialog.
        isGotErrorMsg = false;

        var netModule = TeldatiaModuleManager.Instance.FindModule<NetworkModule>() as INetworkModule;
        if (netModule != null)
        {
            // Mirrors the subscription in Start; without it the network module's event would keep
            // calling this instance after disable.
            netModule.OnErrorHandler -= ErrorHandler;
        }
    }

    #endregion
    /// <summary>
    /// 表示用の更新処理
    /// </summary>
    public void Update()
    {
        // Each call runs at most one open or one close for its queue per frame.
        PollingForDialog(DialogList);
        PollingForDialog(LoadList);
        PollingForDialog(AnimaList);
    }

    //表示対象のMessageを出すDialog
    public void PollingForDialog(MsgListMember targetMsg)
    {
        //表示処理に移って無い場合は
        if (!targetMsg.lockStatus)
        {
            //リストが空ではないことをチェック
            if (targetMsg.msgList.Count > 0)
            {
                // An unlocked, non-empty queue tries to open its head, but ShowDialog does nothing
                // until nowStatus is set.
                ShowDialog(targetMsg);
            }
        }
        //閉じるフラグが立っていたら処理を発行する。
        else if (targetMsg.closeCount > 0)
        {
            // A locked queue closes its head only once a close has been requested; with closeCount
            // 0 it stays on screen.
            this.CloseDialog(targetMsg);
        }
    }

    public void ShowDialog(MsgListMember targetList)
    {
        
        // Indexing [0] relies on PollingForDialog having checked that the list is non-empty.
        MsgMember firstMsg = targetList.msgList[0] as MsgMember;

        // nowStatus works as a ready flag. Opening clears it, so the next open in this queue waits
        // for MessageHandle to set it again.
        if (targetList.nowStatus)
        {
            // Locking sends this queue to PollingForDialog's close branch on the following frames
            // instead of reopening it.
            targetList.lockStatus = true;
            targetList.nowStatus = false;

            if (firstMsg.msgType == MsgType.DiaLog)
            {

                // The head message is handed to the view through safeModule under a key for its
                // kind (DialogMember, LoadingMember or AnimaMember) before ChangeView switches to
                // that view.
                safeModule.Set("DialogMember", firstMsg);
                TeldatiaGUIManager.Instance.ChangeView("TMessage", string.Empty, string.Empty, "Global", "V_Global_TMessage", false, false);

            }
            else if (firstMsg.msgType == MsgType.Loading)
            {
                safeModule.Set("LoadingMember", firstMsg);
                TeldatiaGUIManager.Instance.ChangeView("TLoading", string.Empty, string.Empty, "Global", "V_Global_TLoading", false, false);
            }
            else if (firstMsg.msgType == MsgType.Anima)
            {
                safeModule.Set("AnimaMember", firstMsg);
                TeldatiaGUIManager.Instance.ChangeView("TUnsteady", string.Empty, string.Empty, "Global", "V_Global_TUnsteady", false, false);
            }

            //falseでここに戻らない
        }
    }

    /// <summary>
    /// LoadingのCloseKick
    /// </summary>
    public void AddCloseLoading()
    {
        // Pending closes are capped at the queue length: with three loading messages queued, at
        // most three requests build up, and a request on an empty queue is dropped.
        if (LoadList.msgList.Count > 0 && LoadList.closeCount < LoadList.msgList.Count)
            // Not yet when close signal is accumulated
            LoadList.closeCount++;
    }

    /// <summary>
    /// DilogのCloseKick
    /// </summary>
    public void AddCloseDialg()
    {
        // Same cap as AddCloseLoading, applied to DialogList.
        if (DialogList.msgList.Count > 0 && DialogList.closeCount < DialogList.msgList.Count)
            // Not yet when close signal is accumulated
            DialogList.closeCount++;
    }

    /// <summary>
    /// AnimaEffectのCloseKick
    /// </summary>
    public void AddCloseAnimaEffect()
    {
        // Same cap as AddCloseLoading, applied to AnimaList.
        if (AnimaList.msgList.Count > 0 && AnimaList.closeCount < AnimaList.msgList.Count)
            // Not yet when close signal is accumulated
            AnimaList.closeCount++;
    }

    //CloseのMsgを閉じる時のDialog
    public void CloseDialog(MsgListMember targetList)
    {
        // The head exists here because closeCount only rises while the list has items, and
        // clearing the list also resets closeCount.
        MsgMember firstMsg = targetList.msgList[0] as MsgMember;

        // With nowStatus set, ChangeView is called for the message's kind before the queue is
        // updated.
        if (targetList.nowStatus)
        {

            if (firstMsg.msgType == MsgType.DiaLog)
            {
                TeldatiaGUIManager.Instance.ChangeView("TMessage", string.Empty, string.Empty, "Global", "V_Global__TMessage", false, false);
                SetListStatsClose(targetList);
            }
            else if (firstMsg.msgType == MsgType.Loading)
            {
                TeldatiaGUIManager.Instance.ChangeView("TLoading", string.Empty, string.Empty, "Global", "V_Global__TLoading", false, false);
                // isCloseAll clears the whole loading queue, so a single close ends every pending
                // loading message at once.
                SetListStatsClose(targetList, true);
            }
            else if (firstMsg.msgType == MsgType.Anima)
            {
                TeldatiaGUIManager.Instance.ChangeView("TUnsteady", string.Empty, string.Empty, "Global", "V_Global__TUnsteady", false, false);
                SetListStatsClose(targetList);
            }

        }
        else
        {
            // Without nowStatus, a dialog or animation head is dropped with no view change. A
            // loading head is kept, and because closeCount stays above zero, the close is retried
            // on later frames.
            if (firstMsg.msgType == MsgType.DiaLog || firstMsg.msgType == MsgType.Anima)
            {
                SetListStatsClose(targetList);
            }


        }

    }

    //Message関連のリストメンバーのステータスを閉じる処理
    private void SetListStatsClose(MsgListMember targetList, bool isCloseAll = false)
    {
        // The next head in this queue cannot open until MessageHandle sets nowStatus again.
        targetList.nowStatus = false;

        if (isCloseAll)
        {
            targetList.msgList.Clear();
        }
        else
        {
            if (targetList.msgList.Count > 0)
                targetList.msgList.RemoveAt(0);

            // The remaining messages are re-sorted with a MsgMember as the comparer, so the next
            // head is chosen by that ordering rather than by arrival alone.
            targetList.msgList.Sort(new MsgMember());
        }

        targetList.lockStatus = false;
        // Zeroing the count ends the cycle. Extra close requests that built up while this message
        // was shown are discarded rather than applied to the next head.
        targetList.closeCount = 0;
    }






    /// <summary>
    /// 画面中央にダイアログを表示、ダイアログにはOKを表示
    /// </summary>
    /// <param name="iTitle">ダイアログタイトル</param>
    /// <param name="iContent">ダイアログ内容</param>
    /// <param name="iButtonText">ボタンの要素</param>
    /// <param name="iButtonCMD">ボタンを押した時のレスポンスコマンド</param>
    public void ShowDialog(
        string iTitle, string iContent, string iCancelText, string iCancelCMD,
        string iButtonText, string iButtonCMD, string iTipContent,
        int iPriority = 0, bool isUseCancel = false,
        string iIconAsset = "", string iQualityAsset = "", string iItemName = "", string iFunctionName = " ", string iFunctionIconAsset = "")
    {
        // This path always queues a dialog with openStatus true. The single-space iFunctionName
        // default matches SetMsgMemeber's own default.
        SetMsgMemeber(iTitle, iContent, iCancelText, iCancelCMD,
           iButtonText, iButtonCMD, MsgType.DiaLog, iTipContent, iPriority,
           true, isUseCancel, iIconAsset, iQualityAsset, iItemName, iFunctionName, iFunctionIconAsset);

    }

    public void ShowExchangePaymentDialog(string iTitle, string iContent,
        int iSourceNotEnough_ItemId, int iSourceNotEnoughNum, int iSupplyEcoinNum,
        string iBuyBtnText, string iBuyBtnCommand = "", string iLaterBtnCommand = "")
    {
        // The member is built here and appended straight to DialogList, skipping SetMsgMemeber.
        // Priority -1 trimming therefore never applies, and the text goes into content2 rather
        // than content.
        MsgMember member = new MsgMember()
        {
            title = iTitle,
            content2 = iContent,
            tip_content = string.Empty,
            buttonText = dataCenter.GetGameText(eGameText.AGIO_TO_BUY),
            buttonCmd = iBuyBtnCommand,
            cancelText = dataCenter.GetGameText(eGameText.GET_ME_SECOND),
            cancelCMD = iLaterBtnCommand,
            itemIcon = string.Empty,
            qualityFrame = string.Empty,
            iconNameText = string.Empty,
            sourceNotEnough_id = iSourceNotEnough_ItemId,
            sourceNotEnoughNum = iSourceNotEnoughNum,
            supplyEcoinNum = iSupplyEcoinNum,
        };

        // This replaces the AGIO_TO_BUY text set in the initializer, so buttonText ends up as the
        // caller's iBuyBtnText.
        member.buttonText = iBuyBtnText;
        // msgType must be DiaLog for ShowDialog(MsgListMember) to switch to the message view for
        // this member.
        member.msgType = MsgType.DiaLog;
        DialogList.msgList.Add(member);

    }

    //表示を行ったDialogを閉じる処理
    public void CloseDialog()
    {
        // This only requests a close; the dialog is removed on a later Update.
        AddCloseDialg();
    }

    /// <summary>
    /// アニメーション中に表示するウィンドウ
    /// </summary>
    /// <param name="iLoadingMsg">アニメーションになんらかの説明をする場合に入れる</param>
    public void ShowLoading(string iLoadingMsg)
    {
        // Loading messages carry only content; every button and asset field is empty.
        SetMsgMemeber(string.Empty, iLoadingMsg, string.Empty, string.Empty,
                   string.Empty, string.Empty, MsgType.Loading, "", 0, true, false, string.Empty, string.Empty, string.Empty, " ", string.Empty);

    }

    //表示を行ったLoadingMessageを閉じる処理
    public void CloseLoading()
    {
        AddCloseLoading();
    }

    /// <summary>
    /// 画面演出系を表示
    /// </summary>
    /// <param name="iAnima">演出のタイプ</param>
    public void ShowAnimaEffect(AnimationEffectType iAnima)
    {
        // Animation effects go around SetMsgMemeber, which has no branch for MsgType.Anima; only
        // msgType and animaType are set.
        MsgMember member = new MsgMember();
        member.msgType = MsgType.Anima;
        member.animaType = iAnima;

        AnimaList.msgList.Add(member);
    }

    //表示を行ったアニメーションを閉じる処理
    public void CloseAnimaEffect()
    {
        AddCloseAnimaEffect();
    }

    /// <summary>
    /// メッセージメンバーの値を取りまとめるメンバー
    /// </summary>
    /// <param name="iTitle"></param>
    /// <param name="iContent"></param>
    /// <param name="iCancelText"></param>
    /// <param name="iCancelCMD"></param>
    /// <param name="iButtonText"></param>
    /// <param name="iButtonCMD"></param>
    /// <param name="iMsgType"></param>
    /// <param name="iTipContent"></param>
    /// <param name="iPriority"></param>
    /// <param name="iisUseCancel"></param>
    public void SetMsgMemeber(
        string iTitle, string iContent,
        string iCancelText, string iCancelCMD,
        string iButtonText, string iButtonCMD,
        MsgType iMsgType, string iTipContent = "",
        int iPriority = 0, bool openStatus = true, bool isUseCancel = false,
        string iIconAssetID = "",
        string iQualityAssetID = "",
        string iItemName = "",
        string iFunctionName = " ",
        string iFunctionIconAsset = ""
        )
    {

        // With openStatus false, nothing is queued.
        if (openStatus)
        {
            MsgMember member = new MsgMember()
            {
                title = iTitle,
                content = iContent,
                tip_content = iTipContent,
                buttonText = iButtonText,
                buttonCmd = iButtonCMD,
                cancelText = iCancelText,
                cancelCMD = iCancelCMD,
                msgType = iMsgType,
                priority = iPriority,
                isUseCancel = isUseCancel,
                itemIcon = iIconAssetID,
                qualityFrame = iQualityAssetID,
                iconNameText = iItemName,
                newFunctionName = iFunctionName,
                FunctionIconAsset = iFunctionIconAsset
            };

            if (iMsgType == MsgType.DiaLog)
            {
                // Example for priority -1: with [A, B, C] queued, B and C are removed, CloseDialog
                // counts one close for A, and the new member E is appended to give [A, E], so E
                // opens once A closes. On an empty queue no close is counted and E is simply
                // added.
                if (iPriority == -1)
                {
                    if (DialogList.msgList.Count > 1)
                    {
                        DialogList.msgList.RemoveRange(1,
                            DialogList.msgList.Count - 1);
                        //already a Dialog running, just ignore
                    }
                    CloseDialog();
                }
                DialogList.msgList.Add(member);
            }
            else if (iMsgType == MsgType.Loading)
            {
                // Loading messages are appended without priority handling. A member of any other
                // msgType is built here but not queued.
                LoadList.msgList.Add(member);
            }
        }

    }

    /// <summary>
    /// Each out notice sets nowStatus on its own queue. That flag both allows the next open in
    /// ShowDialog and selects the ChangeView branch in CloseDialog. Other codes are ignored.
    /// </summary>
    public override void MessageHandle(int iMsgCode, string iSender, params object[] iObject)
    {
        if (iMsgCode == (int)eMsgTable.eLoadingWindowOut)
        {
            LoadList.nowStatus = true;
        }
        else if (iMsgCode == (int)eMsgTable.eMessageWindowOut)
        {
            DialogList.nowStatus = true;
        }
        else if (iMsgCode == (int)eMsgTable.eAnimaWindowOut)
        {
            AnimaList.nowStatus = true;
        }

    }

    /// <summary>
    /// （イベントで使用）すべでのメッセージが閉じられた時に呼ばれる
    /// loadingの空きを確認して存在しなければ次の処理へ。
    /// </summary>
    public bool isAllMsgCloseDown()
    {
        // A shown message stays at index 0 until it is closed, so true means nothing is on screen
        // or waiting in any queue.
        if (DialogList.msgList.Count == 0
                && LoadList.msgList.Count == 0
                && AnimaList.msgList.Count == 0)
        {
            return true;
        }

        return false;
    }
}
