/// <summary>
/// The stat states of an activation reply (SoulResponseModule): each stat went down, up, or stayed.
/// </summary>
public enum ActivateType : byte
{
    NotWork = 2,    //the stat did not change (all three on a failed activation)
}

/// <summary>
/// The result byte of a soul card wake-up reply (WakeupSoulCardResPacket.error_code).
/// </summary>
public enum EC_ObligateType : byte
{
    Success = 0,
}

/// <summary>
/// The failures of a soul card wake-up reply (WakeupSoulCardResPacket.error_code).
/// </summary>
public enum WakeupResult : byte
{
    E_RESOURCE_NOT_ENOUGH = 3,  //not enough ecoin: the reply carries the amount needed
}

/// <summary>
/// How a soul card is woken up (WakeupSoulCardPacket.wakeUpType).
/// </summary>
public enum eSoulWakeUpType : byte
{
    UseEcoin = 2,   //paid with ecoin
}

/// <summary>
/// What a screen waits for, in DataCenterStateCode.WAITING_SOCKET.
/// </summary>
public enum WaitSocketType : byte
{
    Soul_AllResource = 0,   //the soul card resources
}

/// <summary>
/// The priority a dialog is queued with (IDialogController.ShowDialog iPriority).
/// </summary>
public enum ForceClientActionType
{
    NONE = 0,   //the default priority
}
