/// <summary>
/// Message codes the global UI commands broadcast; each equals the eMsgCode its receivers handle.
/// </summary>
public static class QCommand
{
    /// <summary>Shows or hides the global background (args: bool).</summary>
    public const int ABackground_Refresh = (int)eMsgCode.ShowGlobalBackground;
    /// <summary>Shows or hides the player info bar (args: bool).</summary>
    public const int APopInfo_Enable = (int)eMsgCode.OpenOrClosePlayerInfo;
    /// <summary>Shows or hides the bottom main buttons (args: bool).</summary>
    public const int AMainAcion_Enable = (int)eMsgCode.OpenOrCloseGlobalButton;
    /// <summary>A LINE show-off was blocked (no LINE token or binding).</summary>
    public const int TopTab_DisableLineB = (int)eMsgCode.BanShowOff;
    /// <summary>Not enough energy: offers the refill item (args: int item ID, int needed, int held,
    /// string command to run after the refill).</summary>
    public const int Account_TopSide__SetEnergy_Cur_Max = (int)eMsgCode.SHOW_CONSUMED_MSG;
}
