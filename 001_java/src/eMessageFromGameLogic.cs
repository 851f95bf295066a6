/// <summary>
/// Messages DataModule sends about the player's data and the one it acts on itself. They share
/// the numbers of the module messages (eMsgCode) the listeners read.
/// </summary>
public enum eMessageFromGameLogic
{
    /// <summary>The player's values changed; Evnenia_Global_PlayerInfo reads it as eMsgCode.UpdatePlayerInfo.</summary>
    PlayerInfoChange = eMsgCode.UpdatePlayerInfo,

    /// <summary>
    /// Log in again: DataModule drops the connection and starts over (ReConnectiingServer sends it
    /// as Message.DataModule.LOGIN_SERVER). No eMsgCode names it, so it takes a code past theirs.
    /// </summary>
    ReLogin = 10002,
}
