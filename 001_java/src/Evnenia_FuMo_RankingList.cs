/*
 * Shows a ranking list. On start it sends the top-10 ranking command, resets the slide layer,
 * shows a loading dialog and blocks touch. When the data center posts FuMoUpdateData, UpdateData
 * sizes the slide layer to the ranking array. It queues every player ID whose cached detail is
 * missing or expired, and requests only the first. Each FuMoGetPlayerDetailSuccess message then
 * requests the next queued ID, so detail requests go out one at a time. The slide's completion
 * callback plays the list's entry sequence, and the end of that sequence re-enables touch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Evnenia_FuMo_RankingList : Evnenia_Base_Display, IDataCenterAdhesives
{
    public GameObject[] ObjectList;
    /// <summary>
    /// IDs waiting for a detail request, in ranking order. UpdateData fills it, and
    /// DownloadNextPlayerDeital takes one ID per call.
    /// </summary>
    Queue<int> PlayersIDs = new Queue<int>();

    public enum ObjectNameType
    {
        None = -1,
        rankList = 0,
        backBtnText,
        MAX,
    };

    #region 內部動畫
    TeldatiaLayerSlideAndExtern slide;
    public void IsCompleteIn()
    {
        // 設定可觸碰
        TeldatiaGUIManager.Instance.SetTouchStatus(true);
    }

    public void IsCompleteOut()
    {

    }
    #endregion

    // 產生完成後觸發
    public void IsCompleteExtern(bool s)
    {
        // Runs when the slide layer reports completion. It plays the rank list's entry sequence,
        // and IsCompleteIn re-enables touch when that sequence ends.
        if (slide != null)
        {
            ObjectList[(int)ObjectNameType.rankList].GetComponent<TeldatiaLayerSequence>().SequenceMovingIn(IsCompleteIn);
        }
    }
        
    #region 介面實作

    public void DoStart(GameObject targetObject, object datacenter, string attentionData)
    {
        // A new array is created on every start. MAX sizes it so that rankList and backBtnText
        // each index a slot for FindGameObject to fill.
        ObjectList = new GameObject[(int)ObjectNameType.MAX];

        SetUpData(datacenter, attentionData, targetObject);
        // DoDestroy removes this handler again, guarded by a null check on DC.
        DC.OnMessageHandle += OnMessageHandler;

       FindGameObject(ref ObjectList, targetObject);
       
       // Only sends the request. The ranking reply comes back later as FuMoUpdateData and is
       // handled by UpdateData.
       TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoRepTop10Command).ToString());

       // 可重複開啟(做內部刷新)
       slide = ObjectList[(int)ObjectNameType.rankList].GetComponent<TeldatiaLayerSlideAndExtern>();
       slide.MovingToStart(true);
       slide.AddCompleteListener(IsCompleteExtern);

       // 等待排行表產生
       NpcChatData ncData = DC.npcService.RandomNpcChatWithCondirion(eNPC.TipsText,2);
       string msg = ncData == null ? string.Empty : ncData.context;

       // The loading dialog and the touch block stay until UpdateData closes and lifts them. The
       // message is empty when no NPC chat is found.
       DC.GetDialogController().ShowLoading(msg); 
       TeldatiaGUIManager.Instance.SetTouchStatus(false);

       ChangeText(DC.GetGameText(eGameText.BACK),ref ObjectList[(int)ObjectNameType.backBtnText]);
    }

    public void DoGetMethod(GameObject targetObject, object datacenter, string attentionData)
    {
    }

    public void DoDestroy()
    {
        if (null != DC)
        {
            DC.OnMessageHandle -= OnMessageHandler;
        }
    }

    /// <summary>
    /// Data Center 中的訊息處理
    /// </summary>
    /// <param name="iMsgCode">訊息</param>
    /// <param name="iSender">是誰發送的</param>
    /// <param name="iObject">其他回傳的值</param>
    void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        switch ((eMsgCode)iMsgCode)
        {
            case eMsgCode.FuMoGetPlayerDetailSuccess:

                // Each successful detail reply triggers the next request. Once the queue is empty
                // the call does nothing, which ends the chain.
                DownloadNextPlayerDeital();

                break;

            case eMsgCode.FuMoUpdateData:
                {
                    UpdateData();  
                }
                break;
        }
    }

    bool UpdateData()
    {
        // StatusHandler removes itself on the next completion, so this listener fires once per
        // update.
        slide.AddCompleteListener(StatusHandler);

        // 重建表
        slide.exampleExternObjectCount = DC.fuMoService.FuMoRepTop10RankingList.Length;
        slide.SetExternObjectPosition();

        foreach (FuMoRepTop10RankingStruct data in DC.fuMoService.FuMoRepTop10RankingList)
        {
            WuYingPlayerDeitalResPacket packet = DC.GetOtherPlayerDeital(data.playerID);

            // Players whose cached detail is present and not expired are skipped. If every cached
            // detail is fresh, nothing is queued and no request is sent.
            if (packet == null || DC.CheckCacheIsExpired(packet))
            {
                PlayersIDs.Enqueue(data.playerID);
            }
        }

        // Starts the chain with the first ID only. The others go out as success messages arrive.
        DownloadNextPlayerDeital();

        // The loading dialog closes here without waiting for the queued detail requests to finish.
        DC.GetDialogController().CloseLoading();
        TeldatiaGUIManager.Instance.SetTouchStatus(true);

        return true;
    }

    /// <summary>
    /// 開啟排行榜指令觸發玩家明細指令
    /// </summary>
    void DownloadNextPlayerDeital()
    {
        // get player deital
        if (PlayersIDs.Count != 0)
        {
            GUICommandModule module = TeldatiaModuleManager.Instance.FindModule<GUICommandModule>() as GUICommandModule;

            // Dequeue removes the ID before the command runs, so each queued ID is requested once.
            module.ExecuteCommand(typeof(WuYingPlayerDeital).ToString(), PlayersIDs.Dequeue());
        }
    }
    #endregion

    public void StatusHandler(bool status)
    {
        // Removes itself so that the listener added in UpdateData fires only once.
        slide.RemoveCompleteListener(StatusHandler);
    }

    #region 實作抽象

    /// <summary>
    /// 取得物件Enum值
    /// </summary>
    /// <param name="inStr">此Adhesives要求ObjectEnum的Name</param>
    protected override int GetEnumFromString(string inStr)
    {
        // Maps object names from FindGameObject to ObjectList slots; the name "V_FuMo_RankList"
        // fills rankList. Unknown names return -1.
        switch (inStr)
        {
            case "V_FuMo_RankList":
                {
                    return (int)ObjectNameType.rankList;
                }
            case "backBtnText":
                {
                    return (int)ObjectNameType.backBtnText;
                }
            default:
                {
                    break;
                }
        }
        return -1;
    }
    #endregion
}
