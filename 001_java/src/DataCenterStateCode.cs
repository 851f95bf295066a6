/// <summary>
/// DataModule messages the soul card strengthen page reads, under the codes their senders use.
/// </summary>
public static class DataCenterStateCode
{
    /// <summary>An activation reply (payload: byte hp, atk, def state, see ActivateType).</summary>
    public const int ACTIVE_SOUL_CARD = (int)eDataModule.ActivateSoulCard;
    /// <summary>A wake-up reply (payload: byte error code, and for E_RESOURCE_NOT_ENOUGH the ecoin needed).</summary>
    public const int WAKEUP_SOUL_CARD = (int)eDataModule.WakeupSoulCard;
    /// <summary>A screen waits for a reply (payload: byte WaitSocketType).</summary>
    public const int WAITING_SOCKET = (int)eMsgCode.WaitingSocket;
    /// <summary>The free activations changed (SoulCardService at midnight).</summary>
    public const int UPDATE_MY_RESOURCE_CHANGE = (int)eMsgCode.Event_SoulCardInfoChanged;
    /// <summary>The player's values changed (DataModule.SendUpdatePlayerInfoMessage).</summary>
    public const int UPDATE_ITEM = (int)eMessageFromGameLogic.PlayerInfoChange;
}
