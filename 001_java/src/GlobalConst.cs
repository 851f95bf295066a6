/// <summary>
/// Constants shared by the lineup and WuYing screens.
/// </summary>
public static class GlobalConst
{
    /// <summary>
    /// Messages the screens broadcast or listen for; each is the eMsgCode member of the same event.
    /// </summary>
    public enum eMessageID
    {
        /// <summary>The lineup array changed on the client (ChangeLineupBtnLogic).</summary>
        MSG_BATTLE_ARRAY = eMsgCode.ChangeLineupLocal,
        /// <summary>The WuYing ranking changed after a challenge.</summary>
        MSG_RADE_UPDATE = eMsgCode.WuYingUpdateRankingList,
        /// <summary>The WuYing report list arrived.</summary>
        MSG_LIST_WUYING_INFO = eMsgCode.WuYingUpdateReportFinish,
    }
}
