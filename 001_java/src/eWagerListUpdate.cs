/// <summary>
/// The result FuYingService sends with the wager list update (EM_DATAMODULE.MESSAGE_UPDATE_FUYING_WAGER_LIST, an sbyte).
/// </summary>
public enum eWagerListUpdate
{
    Success = 0,
}
