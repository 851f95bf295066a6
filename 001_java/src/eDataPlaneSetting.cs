/// <summary>
/// Messages the settings commands broadcast to the settings screens; each is the eMsgCode member of
/// the same event.
/// </summary>
public enum eDataPlaneSetting
{
    /// <summary>The player confirmed the account reset; the player settings screen
    /// (Evnenia_Setting_Player, its eGameMessage.ReceiveID_Login_Verify) sends the reset request.</summary>
    ReSetAccount = eMsgCode.ResetAccount,
}
