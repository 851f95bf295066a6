/*
 * Runs the arena top ranking list. DoStart requests the list, shows a loading dialog, blocks touch
 * and starts the slide layer. When ranking data arrives, UpdateData sizes the slide to the entry
 * count and queues player IDs whose details are missing or expired. It then downloads them one at
 * a time, each WuYingPlayerDeitalDataReady message triggering the next. Touch is unblocked there,
 * and again when the sequence animation that follows the slide completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using P31RestKit;
using P31SMLocalNotification;

public class Evnenia_Colosseum_RankingList : Evnenia_Base_Display, IDataCenterAdhesives
{
    #region ObjectNameType
    public enum ObjectNameType
    {
        None = -1,

        rankList,
        backBtnText,
        MAX
    }
    #endregion

    #region Definition Instance Variables
    public GameObject[] ObjectList;
    TeldatiaLayerSlideAndExtern slide;
    Queue<int> PlayersIDs = new Queue<int>();
    #endregion

    #region Buiid In Methods

    #endregion

    #region Implement of Interface
    public void IsCompleteIn()
    {
        TeldatiaGUIManager.Instance.SetTouchStatus( true );
    }
    public void IsCompleteOut()
    {
    }
    /// <summary>
    /// After the slide finishes, this runs the layer sequence on the list object, and IsCompleteIn
    /// re-enables touch when the sequence ends.
    /// </summary>
    public void IsCompleteExtern( bool s )
    {
        // 進場結束後，才搖，不然有點怪
        if ( slide != null )
        {
            ObjectList[0].GetComponent<TeldatiaLayerSequence> ()
            .SequenceMovingIn(new TeldatiaLayerSequence.isComplete(this.IsCompleteIn));
        }
    }
    /// <summary>
    /// IDataCenterAdhesives相關-一開始需執行
    /// </summary>
    /// <param name="targetObject">附加目標物件</param>
    /// <param name="datacenter">DataCenter</param>
    public void DoStart( GameObject targetObject, object datacenter, string attentionData )
    {
        //預設
        ObjectList = new GameObject[( int )ObjectNameType.MAX];

        SetUpData( datacenter, attentionData, targetObject );

        DC.OnMessageHandle += new DataModuleMsgHandle( OnMessageHandler );
        FindGameObject( ref ObjectList, targetObject );

        GUICommandModule guiCommandModule =  (GUICommandModule)TeldatiaModuleManager.Instance.FindModule<GUICommandModule>();
        guiCommandModule.ExecuteCommand(typeof(WuYingTopList).ToString(), new object[0]);

        // slide is assigned here, so IsCompleteExtern does nothing before DoStart has run.
        slide = ObjectList[0].GetComponent<TeldatiaLayerSlideAndExtern>();
        slide.MovingToStart ( true );
        slide.AddCompleteListener( IsCompleteExtern );

        NpcChatData npcData = DC.npcService.RandomNpcChatWithCondirion (eNPC.TipsText, (int)eNpcTypeData.w_TipsAndLoading);
        var tips = (npcData == null) ? string.Empty : npcData.context;

        DC.GetDialogController().ShowLoading(tips);
        TeldatiaGUIManager.Instance.SetTouchStatus(false);

        ChangeText( DC.GetGameText( eGameText.BACK ), ref ObjectList[( int )ObjectNameType.backBtnText] );
    }

    /// <summary>
    /// IDataCenterAdhesives相關
    /// </summary>
    /// <param name="targetObject">附加目標物件</param>
    /// <param name="datacenter">DataCenter</param>
    public void DoGetMethod( GameObject targetObject, object datacenter, string attentionData )
    {
    }

    /// <summary>
    /// IDataCenterAdhesives相關
    /// </summary>
    public void DoDestroy()
    {

        if ( DC != null )
        {
            DC.OnMessageHandle -= new DataModuleMsgHandle( OnMessageHandler );
        }
    }

    #endregion

    #region AdhesiveFunctions
    void OnMessageHandler( int iMsgCode, string iSender, params object[] iObject )
    {

        if ( (int)GUIMessages.WuYingPlayerDeitalDataReady == iMsgCode )
        {
            DownloadNextPlayerDeital();
        }
        else if ( (int)GameMessages.WuYingAllRankingInDataCenterIndataCenter == iMsgCode ||
                 (int)GameMessages.WuYingFunctionCheckNewReworad == iMsgCode )
        {
            UpdateData();
        }
    }
    //更新資料
    private bool UpdateData()
    {

        // StatusHandler removes itself on the first completion, so it listens once per UpdateData
        // call.
        slide.AddCompleteListener( StatusHandler );
        slide.exampleExternObjectCount = DC.allWuYingRankingStruct.Length;
        slide.SetExternObjectPosition();

        // Only IDs with no cached details, or with expired details, are queued.
        foreach (var item in DC.allWuYingRankingStruct) {
            var playerDeital =  DC.GetOtherPlayerDeital(item.playerID);
            if(playerDeital == null || DC.CheckCacheIsExpired(playerDeital))
            {
                PlayersIDs.Enqueue(item.playerID);
            }
        }
        DownloadNextPlayerDeital();
        DC.GetDialogController().CloseLoading();
        TeldatiaGUIManager.Instance.SetTouchStatus (true);
        return true;
    }

    /// <summary>
    /// Takes one ID per call and sends one detail request; an empty queue ends the chain.
    /// </summary>
    void DownloadNextPlayerDeital()
    {
        if (PlayersIDs.Count == 0) {
            return;
        }
        GUICommandModule guiCommandModule =  (GUICommandModule)TeldatiaModuleManager.Instance.FindModule<GUICommandModule>();
        guiCommandModule.ExecuteCommand(typeof(WuYingPlayerDeital).ToString(),PlayersIDs.Dequeue());
    }

    public void StatusHandler( bool status )
    {
        slide.RemoveCompleteListener( StatusHandler );
    }
    #endregion

    #region Functions
    protected override int GetEnumFromString( string inStr )
    {
        switch ( inStr )
        {
            // The list object is found by the name V_WuYing_RankList rather than by the enum name.
            case "V_WuYing_RankList":
                return ( int )ObjectNameType.rankList;
                
            case "backBtnText":
                return ( int )ObjectNameType.backBtnText;
        }

        return ( int )ObjectNameType.None;
    }
    #endregion
}
