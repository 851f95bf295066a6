/// <summary>
/// Message codes that commands broadcast (TeldatiaModuleManager.SendMessage with no module name).
/// </summary>
public static class GameMessage
{
    /// <summary>
    /// A menu option's red badge was cleared (args: byte eTinfo1Index, bool shown). The home page,
    /// menu and player info redraw their badges on it.
    /// </summary>
    public const int SET_TINFO1_BUTTON_NOTIFICATION_ICON = (int)eMsgCode.UpdateHomePageMessageCount;

    /// <summary>
    /// Show a toast note (args: int eMemo, its values..., sender name). No eMsgCode stands for it,
    /// so it has a code of its own, clear of eMsgCode and the modules' raw codes.
    /// </summary>
    public const int SHOW_UI_TOAST = 1000;
}
