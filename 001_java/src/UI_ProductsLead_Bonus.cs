/*
 * Claims a product-lead reward. It shows a loading dialog, then sends a GetProductsLeadReward
 * packet carrying the ID passed as the first argument. The reply handler closes the loading
 * dialog, shows a result dialog chosen by error code, and then runs CheckProductsLeadCommand.
 * Exceptions thrown while building the request, registering the handler or sending are logged, not
 * rethrown.
 */
using System;
using UnityEngine;

/// <summary>
/// 產品互導領獎事件
/// </summary>
public class UI_ProductsLead_Bonus : ICommand
{
    public void Execute(params object[] iArgs)
    {
        IDataForGUI dc = DataModule.GetDataCenterForGUI();
        INetworkModule iNetwork = TeldatiaModuleManager.Instance.FindModule<NetworkModule>() as INetworkModule;

        // The loading dialog shows before the send. Every reply closes it in the
        // handler.
        dc.GetDialogController().ShowLoading(string.Empty);

        try //封包請求
        {
            GetProductsLeadReward ProductsLeadReward = new GetProductsLeadReward();
            // iArgs[0] must be a boxed byte. A boxed int throws InvalidCastException, and an empty
            // array throws IndexOutOfRangeException. Both are caught below, but since the catch
            // does not close the loading dialog, it stays open.
            ProductsLeadReward.ProductsLeadID = (byte)iArgs[0];
            TeldatiaDebug.Log("送出的封包的產品互導編號ID：" + ProductsLeadReward.ProductsLeadID);

            //處理封包
            iNetwork.AddPacketHandler(PacketType.GetProductsLeadRewardRes, (iPacket) =>
            {
                GetProductsLeadRewardRes get = iPacket as GetProductsLeadRewardRes;
                TeldatiaDebug.Log("收到產品互導領獎封包囉****");

                // 0 means success, 1 means already claimed, 2 means no such event. Other codes are
                // logged.
                switch (get.errorCode)
                {
                   case 0:
                        dc.GetDialogController().CloseLoading();
                        // On success, the dialog body is the server's GetRewardMsg rather than a
                        // game-text entry.
                        dc.GetDialogController().ShowDialog(dc.GetGameText(eGameText.MSG_C_RECEIVE_SUCCESSFUL), get.GetRewardMsg, dc.GetGameText(eGameText.CONFIRM));
                        break;

                    case 1:
                        dc.GetDialogController().CloseLoading();
                        dc.GetDialogController().ShowDialog(dc.GetGameText(eGameText.ALREADY_RECEIVING), dc.GetGameText(eGameText.MSG_C_CONDITION_ALREADY_RECEIVING), dc.GetGameText(eGameText.CONFIRM));
                        break;
                    
                    case 2:
                        dc.GetDialogController().CloseLoading();
                        // The body for this code is a fixed literal string, not a game-text
                        // lookup.
                        dc.GetDialogController().ShowDialog(dc.GetGameText(eGameText.MSG_C_RECEIVE_FAILED), "您目前無此活動", dc.GetGameText(eGameText.CONFIRM));
                        dc.GetDialogController().CloseLoading();
                        break;

                    default:
                        dc.GetDialogController().CloseLoading();
                        TeldatiaDebug.Log("Error_Code：" + get.errorCode);
                        break;
                }

                // Runs after every branch, including unknown codes, so CheckProductsLeadCommand
                // follows any reply.
                TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(CheckProductsLeadCommand).ToString());
                
            }, CheckState.Once);

            TeldatiaDebug.Log("發送產品互導領獎封包===");
            iNetwork.SendPacket(ProductsLeadReward);

        }
        catch (Exception ex)
        {
            // The log names the concrete command type and includes the full exception text.
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), ex));
        }
    }
}
