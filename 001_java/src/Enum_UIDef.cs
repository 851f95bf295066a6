/// <summary>
/// Show-off messages the mail list reads: each is the eMsgCode the sender uses.
/// </summary>
public enum Enum_UIDef
{
    /// <summary>A reward box or show-off message closed (Evnenia_Global_SixFrameReview's and
    /// Evnenia_GlobalActivity_ShowOffMessage's 269): show off the next rare good.</summary>
    eUI_DEF_COMMAND_CLOSE_PREVIEW_UI_MSG = eMsgCode.ShowOffOver,
    /// <summary>Showing off is not possible (QCommand.TopTab_DisableLineB): drop the queue.</summary>
    eUI_DEF_COMMAND_RECOVER_PREVIEW_UI_MSG = eMsgCode.BanShowOff,
}
