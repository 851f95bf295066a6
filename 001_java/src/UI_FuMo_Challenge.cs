/*
 * Starts a FuMo boss challenge and reacts to its result. Execute subscribes to the data center's
 * messages, disables touch, shows a loading tip, runs FuMoChallengeCommand for
 * fuMoService.fuMoBossChallenged, and sends the camera message with false. The handler waits for
 * MSG_FUMO_CHALLENGE_SUCCESS, then unsubscribes and branches on fuMoChallengeResPacket.winLose.
 */
using UnityEngine;

public class UI_FuMo_Challenge : ICommand
{
    private IDataForGUI dc;

    public UI_FuMo_Challenge() { }

    public void Execute(params object[] iArgs)
    {
        dc = DataModule.GetDataCenterForGUI();
        // The handler is subscribed before the request goes out, so the reply is not missed. It
        // stays attached until a success code arrives.
        dc.OnMessageHandle += new DataModuleMsgHandle(OnMessageHandler);
        TeldatiaGUIManager.Instance.SetTouchStatus(false);
        NpcChatData npcChatData = dc.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, (int)Message.eTips.TIPS_FROM_UI_FUMO);
        string _context = (npcChatData != null) ? npcChatData.context : string.Empty;
        dc.GetDialogController().ShowLoading(_context);

        TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(FuMoChallengeCommand).ToString(), dc.fuMoService.fuMoBossChallenged);
        TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)MsgCode.MSG_CODE_FUMO_CLOSE_OPEN_CAMERA, false);
    }

    private void OnMessageHandler(int iMsgCode, string iSender, params object[] iObject)
    {
        if (iMsgCode == (int)MsgCode.MSG_FUMO_CHALLENGE_SUCCESS)
        {
            dc.OnMessageHandle -= new DataModuleMsgHandle(OnMessageHandler);
            int item_type_id = dc.fuMoChallengeResPacket.winLose;

            // winLose is matched against both error codes and challenge types. An unmatched value
            // does nothing, which leaves touch disabled and the loading overlay open.
            switch (item_type_id)
            {
                case (int)eFuMoChallengeErrorCode._ITEM_NOT_ENOUGH:
                    // The message carries the spirit-power item type id, the boss's required
                    // spirit power, the player's current spirit power, and this command's type
                    // name.
                    TeldatiaModuleManager.Instance.SendMessage(string.Empty, (int)MsgCode.MSG_CODE_ITEM_NOT_EOUGH, ((int)Item.eItemData.TYPEID.FUMO_SPIRITPOWER_ITEM_SERIAL), dc.fuMoService.fuMoBossSpiritPower, dc.spiritPower, typeof(UI_FuMo_Challenge).ToString());
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    dc.GetDialogController().CloseLoading();
                    break;
                case (int)eFuMoChallengeErrorCode._FUMO_ALLREADY_DEAD:
                    dc.GetDialogController().ShowDialog(
                            dc.GetGameText(eGameText.MSG_C_CANNOT_CHALLENGE_BOSS_IS_DEAD),
                            dc.GetGameText(eGameText.MSG_C_CANNOT_CHALLENGE_BOSS_IS_DEAD),
                            dc.GetGameText(eGameText.BACK), typeof(UI_FuMo_ResetFuMoList).ToString(),
                            string.Empty, string.Empty);
                    TeldatiaGUIManager.Instance.SetTouchStatus(true);
                    dc.GetDialogController().CloseLoading();
                    break;
                case (int)eFuMoChallengeType._FIRST_ATTACK:
                case (int)eFuMoChallengeType._OTHER_ATTACK:
                    // For an attack result, the back command is set to UI_Global_FuMo before the
                    // fighting view opens; touch and loading are not restored on this path.
                    SafeManager.Instance.Set("UI_Global_Back_Command", UI_CommandEnum.UI_Global_FuMo.ToString());
                    TeldatiaGUIManager.Instance.GetCommandSys().Execute(typeof(UI_FuMo_Fighting).ToString());
                    break;
                default:
                    break;
            }
        }
    }
}
