/// <summary>
/// Handles two guide responses, a name change and a teaching-progress update, and passes each full
/// response packet to DataModule. OnMessageHandle dispatches by packet type and ignores all other
/// types.
/// </summary>
public class GuideResponseModule : ResponseBaseModule
{
    private void OnSetUserNameRes(GamePacket iPacket, GamePacket iResPacket)
    {
        SetUserNameResPacket resPacket = iResPacket as SetUserNameResPacket;

        ModuleMessage(typeof(DataModule), DataModule.SET_PLAYER_NAME_RESPONSE, resPacket);

        // Only this success code charges the configured name-change eCoin cost: the cost is logged
        // through BISDK and deducted locally, then the player info update is sent.
        if (resPacket.errorCode == (int)SetUserNameResPacket.eErrorCode.SUCCESS_NAME_BY_COLUMN_AND_ROW)
        {
            int change_name_eCoins_cost = dataCenter.GetOtherSettings(eOtherSettings.CHANGE_NAME_ECOINS_COST);
            BISDK.instance.OnECoinBuyGameItem_SendEvent(dataCenter.GetGameText(eGameText.MSG_T_NAME_SET), 1, change_name_eCoins_cost);

            dataCenter.AddECoin(-change_name_eCoins_cost, false);
            dataCenter.SendUpdatePlayerInfoMessage();
        }
    }

    private void OnSetTeachingProgressRes(GamePacket iPacket, GamePacket iResPacket)
    {
        SetTeachingProgressResPacket resPacket = iResPacket as SetTeachingProgressResPacket;

        ModuleMessage(typeof(DataModule), DataModule.SET_GUIDE_PROGRESS_RESPONSE, resPacket);
    }

    protected override void OnMessageHandle(PacketType iPacketType, GamePacket iSendPacket, GamePacket iResPacket)
    {
        switch (iPacketType)
        {
            case PacketType.SetUserNameResPacket:
                {
                    OnSetUserNameRes(iSendPacket, iResPacket);
                }
                break;

            case PacketType.SetTeachingProgressResPacket:
                {
                    OnSetTeachingProgressRes(iSendPacket, iResPacket);
                }
                break;
        }
    }
}
