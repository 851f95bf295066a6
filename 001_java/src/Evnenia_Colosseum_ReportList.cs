/*
 * Fills the report screen. DoStart shows a loading dialog, subscribes OnMessageHandler to DC
 * messages, fills ObjectList, runs WuYingReportCommand and sets the fixed texts. When
 * MSG_RADE_UPDATE or MSG_LIST_WUYING_INFO arrives, UpdateMessageList sizes the slide list to the
 * reports plus one blank row, writes each report's text and result marker, binds replay buttons
 * and closes the loading dialog. DoDestroy unsubscribes the handler, so later messages no longer
 * reach this object.
 */
using UnityEngine;

/// <summary>
/// 战纹报告的屏
/// </summary>
public class Evnenia_Colosseum_ReportList : Evnenia_Base_Display, IDataCenterAdhesives
{
    /// <summary>
    /// 控件物体列表
    /// </summary>
    public GameObject[] ObjectList;

    /// <summary>
    /// 信息列表层中的信息
    /// </summary>
    TeldatiaLayerSlideAndExtern MsgList;

    /// <summary>
    /// 4个物体的从驼峰命名到枚举int值的转换
    /// </summary>
    public enum ObjectNameType : int
    {
        /// <summary>
        /// Values index ObjectList; MAX sizes it, and None is returned for child names
        /// GetEnumFromString does not map.
        /// </summary>
        None = -1,
        title = 0,                  //标题
        titleShadow = 1,            //标题阴影
        reportList = 2,             //战纹报告列表
        postTip = 3,                //战纹回放入口提示
        MAX = 4,
    };

    // Use this for initialization
    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        {
            //========================================================== 加载状态 ===================================
            {
                // Shows a random tip from the NPC chat data as the loading text, or an empty one
                // when none comes back.
                NpcChatData npcChat = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 4);
                string text = (npcChat == null) ? string.Empty : npcChat.context;
                DC.GetDialogController().ShowLoading(text);
            }
            //======================================================================================================
        }

        //实例化数地物体列表
        ObjectList = new GameObject[(int)ObjectNameType.MAX];
        SetUpData(datacenter, attentionData, targetObject);
        // DoDestroy removes this same handler.
        DC.OnMessageHandle += OnMessageHandler;

        // FindGameObject receives by reference the array allocated above, one slot per
        // ObjectNameType below MAX.
        FindGameObject(ref ObjectList, targetObject);

        GUICommandModule module = (GUICommandModule)TeldatiaModuleManager.Instance.FindModule<GUICommandModule>();
        // Rows are not filled here; they are built in UpdateMessageList once OnMessageHandler
        // receives one of its two codes.
        module.ExecuteCommand(typeof(WuYingReportCommand).ToString());
        UpdateStaticData();

        //代表阅读过新的战报
        DC.wuYingService.is_NewReport = (byte)0;

        //刷新pvp红点
        TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)steelconst.PVP_MSG_REFRESH_BUTTON);
    }

    /// <summary>
    /// 主时序接口
    /// </summary>
    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {

    }

    /// <summary>
    /// 销毁该类
    /// </summary>
    public void DoDestroy()
    {
        // Skipping when DC is null lets DoDestroy run even if no data center was set.
        if (DC != null)
        {
            DC.OnMessageHandle -= OnMessageHandler;
        }
    }

    /// <summary>
    /// 主数据监听，用于更新数据
    /// </summary>
    /// <param name="iMsgCode">标记值</param>
    /// <param name="iSender">发送者</param>
    /// <param name="iObject">附加参数</param>
    private void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        // Both codes rebuild the whole list; any other message is ignored.
        if (iMsgCode == (int)GlobalConst.eMessageID.MSG_RADE_UPDATE || iMsgCode == (int)GlobalConst.eMessageID.MSG_LIST_WUYING_INFO)
        {
            UpdateData();
        }
    }

    /// <summary>
    /// 以下是固定数据的更新
    /// </summary>
    private bool UpdateStaticData()
    {
        // ------------------------------ 随时间变动的文字图片更新 -------------------------------
        var id = DC.GetGameText(eGameText.WUYING_REPORT);
        // Title and its shadow receive the same text so they stay identical.
        ChangeText(id, ref ObjectList[(int)ObjectNameType.title]);
        ChangeText(id, ref ObjectList[(int)ObjectNameType.titleShadow]);
        ChangeText(DC.GetGameText(eGameText.WUYING_REPLAY_TIP), ref ObjectList[(int)ObjectNameType.postTip]);
        // The replay tip is shown unless fuYingService.isOpenReplay is 0.
        ObjectList[(int)ObjectNameType.postTip].SetActive(true);
        if (DC.fuYingService.isOpenReplay == 0)
            ObjectList[(int)ObjectNameType.postTip].SetActive(false);
        // ----------------------------------------------------------------------------------
        return true;
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    bool UpdateData()
    {
        // MsgList is assigned here, so UpdateMessageList and SetBtnLogic rely on UpdateData having
        // run first.
        MsgList = (TeldatiaLayerSlideAndExtern)ObjectList[(int)ObjectNameType.reportList].GetComponent<TeldatiaLayerSlideAndExtern>();
        UpdateMessageList();

        return true;
    }

    /// <summary>
    /// Report count at the last rebuild; -1 makes the first update size the list.
    /// </summary>
    int oldLength = -1;

    /// <summary>
    /// 完成列表
    /// </summary>
    void UpdateMessageList()
    {
        WuYingReport[] data = DC.allWuYingReport;

        //延长列表
        if (oldLength != data.Length)
        {
            // One row beyond the reports is kept for the blank bottom line written after the loop;
            // e.g. 6 reports give 7 rows.
            MsgList.exampleExternObjectCount = data.Length + 1;
            MsgList.SetExternObjectPosition();
        }

        //赋值
        int index = 0;
        GameObject temp = null;
        foreach (var report in data)
        {
            temp = ((TeldatiaUIText)MsgList.externObjects[index].transform.FindChild("report").GetComponentInChildren<TeldatiaUIText>()).gameObject;
            ChangeText(report.GetWord(), ref temp);

            // Types 0 and 3 both show the "lose" marker, 1 shows "winOther" and 2 "winSelf";
            // markers are only turned on here, never off.
            switch (report.type)
            {
                //失败
                case 0:
                    MsgList.externObjects[index].transform.FindChild("lose").gameObject.SetActive(true);
                    break;
                //胜方
                case 1:
                    MsgList.externObjects[index].transform.FindChild("winOther").gameObject.SetActive(true);
                    break;
                //败方
                case 2:
                    MsgList.externObjects[index].transform.FindChild("winSelf").gameObject.SetActive(true);
                    break;
                //和
                case 3:
                    MsgList.externObjects[index].transform.FindChild("lose").gameObject.SetActive(true);
                    break;
            }

            // With replay open the tip is shown and, for the first five rows whose serial id is
            // not -1, the play button is enabled, labelled and bound; otherwise the row's play
            // button and the tip are hidden.
            if (DC.fuYingService.isOpenReplay == 1)
            {
                ObjectList[(int)ObjectNameType.postTip].SetActive(true);

                //用于指定哪些是不用赋值的
                if (index < 5 & report.wyReportSerialID != -1)
                {
                    MsgList.externObjects[index].transform.FindChild("playBtn").gameObject.SetActive(true);
                    string replayButtonText = DC.GetGameText(eGameText.FUYING_REPLAY);
                    GameObject playText = MsgList.externObjects[index].transform.FindChild("playBtn").FindChild("playText").gameObject;
                    GameObject playTextShadow = MsgList.externObjects[index].transform.FindChild("playBtn").FindChild("playText_shadow").gameObject;
                    ChangeText(replayButtonText, ref playText);
                    ChangeText(replayButtonText, ref playTextShadow);
                    // The serial id becomes the value OnPVPReplayClick receives when this row's
                    // button is released.
                    SetBtnLogic(report.time, report.wyReportSerialID, index);
                }
            }
            else
            {
                MsgList.externObjects[index].transform.FindChild("playBtn").gameObject.SetActive(false);
                ObjectList[(int)ObjectNameType.postTip].SetActive(false);
            }

            index++;
        }

        //清空底线
        temp = ((TeldatiaUIText)MsgList.externObjects[index++].GetComponentInChildren<TeldatiaUIText>()).gameObject;
        // index now points at the extra row allocated above, whose text is cleared.
        ChangeText(string.Empty, ref temp);

        //--------------------------------------------------------------------------------
        //清空以前战纹报告数据
        DC.ClearFastReport();
        // The stored length changes only after the rows are written, so a repeat update with the
        // same count skips resizing.
        if (oldLength != data.Length)
        {
            oldLength = data.Length;
        }
        //--------------------------------------------------------------------------------

        {
            //关闭加载状态
            DC.GetDialogController().CloseLoading();
        }
    }

    /// <summary>
    /// 逻辑赋值
    /// </summary>
    void SetBtnLogic(long startTime, int mode, int listIndex)
    {
        // AddComponent reuses the button's handler component, so each update only sets its handler
        // again.
        var tempBtnLogic = this.AddComponent<OnButtonUpDelegateBtnLogic>(MsgList.externObjects[listIndex].transform.FindChild("playBtn").gameObject);
        // Release on the row's play button calls OnPVPReplayClick with this row's serial id.
        tempBtnLogic.OnButtonUpHandle = () => {
            OnPVPReplayClick(mode);
        };
    }

    public void OnPVPReplayClick(int iValue)
    {
        // A value of -1 requests nothing.
        if (iValue != -1)
        {
            // Sets "ClickPVPPageGoReplay" to 1 and shows a loading dialog before running
            // FuYingWagerPlayerDetailCommand with the id, the REPORT load type and RESEND.
            SafeManager.Instance.Set("ClickPVPPageGoReplay", (int)1);
            //--------------------------------------------------------------------------------
            {
                //显示加载状态
                DC.GetDialogController().ShowLoading(string.Empty);
            }
            //--------------------------------------------------------------------------------
            ExceCommand(typeof(FuYingWagerPlayerDetailCommand).ToString(), iValue, (byte)FuYingWagerPlayerDetailCommand.eLoadType.REPORT, (byte)FuYingWagerPlayerDetailCommand.eResendType.RESEND);
        }
    }

    //枚举编辑器处理
    override protected int GetEnumFromString(string inStr)
    {
        // The report list child is matched by the name V_WuYing_ReportContent, not reportList; any
        // other unknown name gives None.
        switch (inStr)
        {
            case "title":
                return (int)ObjectNameType.title;
            case "titleShadow":
                return (int)ObjectNameType.titleShadow;
            case "V_WuYing_ReportContent":
                return (int)ObjectNameType.reportList;
            case "postTip":
                return (int)ObjectNameType.postTip;
            default:
                return (int)ObjectNameType.None;
        }
    }
}
