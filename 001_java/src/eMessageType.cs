/// <summary>
/// DataModule message codes some screens compare their int message code with: each is the code
/// its sender (a response module or service) passes on.
/// </summary>
public static class eMessageType
{
    public const int PLAYER_CHECK_ATTRIBUTE = (int)eMsgTable.eChangePlayerIconIndex;  //payload (byte errorCode, 0 = icon changed)
    public const int UPDATE_FUYING_WAGER_PLAYER_DATA = (int)EM_DATAMODULE.MESSAGE_SET_FUYING_BATTLE_ID; //payload (int 0, -1 = no battle): FuYingService.SetFighterData
    public const int UPDATE_FUYING_WAGER = DataModule.FUYING_WAGER_RES;                //payload (int errorCode, int ecoins still needed)
}
