/*
 * Opens a third-party transaction web view at the mail URL from game text. It passes the server
 * ID, the player ID, the store business type and the mid value as strings, with an empty
 * completion callback.
 */
using UnityEngine;

/// <summary>
/// Global的Service介面標籤事件
/// </summary>
public class UI_Global_Option_Service : ICommand
{
    public void Execute(params object[] iArgs)
    {
        var iData = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
        var nowPayService = iData.storeService.GetBusinesseType();
        var currentServerData = BeforeGameManager.instance.GetNowChoiceServer();
        // serv_id / acc_id / business_id / autoid
        SAMSUNGClient_PORPG.instance.OpenThirdTransactionWebView(iData.GetGameText(eGameText.MAIL_URL), false, () =>
        {
        }, currentServerData.server_id.ToString(), iData.playerID.ToString(), nowPayService.ToString(), LineSDK_PORPG.instance.mid.ToString());
    }
}
