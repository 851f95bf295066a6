/// <summary>
/// VIP events broadcast to the modules; each is the eMsgCode the VIP views handle.
/// </summary>
public enum eVIPEventMessage
{
    UpdateVIPDailyState = eMsgCode.UpdateVipInfo,   //a purchase changed the VIP data
}
