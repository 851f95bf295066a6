/*
 * Opens a player's detail view from the FuMo screen. A press subscribes to the data center's
 * messages and asks WuYingPlayerDeital for playerID. When MSG_WUYING_PLAYER_DETAIL_SUC arrives,
 * the handler unsubscribes, stores playerID under ColosseumSelectTarget, and switches the TDetail
 * layer to V_FuMo_Detail_TDetail.
 */
using UnityEngine;

public class FuMoLookButtonLogic : ButtonCustomLogic
{
    public int playerID;

    private IDataForGUI dc;
    private TeldatiaGUIManager teldatiaGUIManager;
    private ICommandSystem commandSystem;

    public FuMoLookButtonLogic() { }

    private void Awake()
    {
        dc = DataModule.GetDataCenterForGUI();
        commandSystem = TeldatiaGUIManager.Instance.GetCommandSys();
        teldatiaGUIManager = TeldatiaGUIManager.Instance;
    }

    public override void CustomLogic(params object[] iArgs)
    {
        // The handler is removed on a successful detail reply and before it is added again.
        dc.OnMessageHandle -= new DataModuleMsgHandle(OnMessageHandler);
        dc.OnMessageHandle += new DataModuleMsgHandle(OnMessageHandler);
        commandSystem.Execute(typeof(WuYingPlayerDeital).ToString(), playerID);
    }

    private void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        // Replies with any other code are ignored and keep the handler attached.
        if (iMsgCode == (int)MsgCode.MSG_WUYING_PLAYER_DETAIL_SUC)
        {
            dc.OnMessageHandle -= new DataModuleMsgHandle(OnMessageHandler);
            // The id is stored before ChangeView, so it is already in place when the view switch
            // starts.
            SafeManager.Instance.Set("ColosseumSelectTarget", playerID);
            teldatiaGUIManager.ChangeView("TDetail", string.Empty, string.Empty, "FuMo", "V_FuMo_Detail_TDetail");
        }
    }
}
