/// <summary>
/// Messages FuYingService sends through DataModule, numbered as the eMsgCode members the FuYing
/// screens handle.
/// </summary>
public enum EM_DATAMODULE
{
    /// <summary>The wager list was replaced, payload ((sbyte)0 = success).</summary>
    MESSAGE_UPDATE_FUYING_WAGER_LIST = eMsgCode.UpdateWagerList,
    /// <summary>A wager was placed, payload (battle serial or -1, 0).</summary>
    MESSAGE_WAGER_FUYING_PLAYER = eMsgCode.FuYingWagerAction,
    /// <summary>Both fighters' details of a battle are stored, payload (0, or -1 for an unknown battle).</summary>
    MESSAGE_SET_FUYING_BATTLE_ID = eMsgCode.FuYingWagerPlayerDataRes,
    /// <summary>The battle list should be shown again.</summary>
    MESSAGE_UPDATE_BATTLE_LIST = eMsgCode.UpdateFuYingBattleList,
    /// <summary>The player's own battles changed (the screen asks for them again).</summary>
    MESSAGE_USER_FUYING_UPDATED = eMsgCode.FuYingUnderAttackUpdate,
    /// <summary>Whether replays may be watched changed (FuYingService.isOpenReplay).</summary>
    MESSAGE_FUYING_BATTLE_OPEN_REPLAY = eMsgCode.FightingRpSwitchUpdate,
}

/// <summary>
/// Constants of the data services.
/// </summary>
public static class DataModuleConstant
{
    /// <summary>
    /// The FuYing (天命戰記) notices among the server broadcasts (MsgCode.FUYING_MSG_INFORM):
    /// their eBroadcastType numbers.
    /// </summary>
    public enum FUYING_MSG_TYPE : byte
    {
        /// <summary>A new season: the wager list starts over.</summary>
        START_NEW_TOURNAMENT = eBroadcastType.FuYingNewSeason,
        /// <summary>The tournament's level text changes.</summary>
        START_TOURNAMENT_START = eBroadcastType.TianMingLvUpDate,
        /// <summary>The battle list changed: the player's own battles are asked for again.</summary>
        SEND_MY_BATTLE_LIST = eBroadcastType.FuYingBattleListUpdate,
        /// <summary>The tournament ended; the time is the next start (payload long).</summary>
        END_NEW_TOURNAMENT = eBroadcastType.FuYingRestartTime,
        /// <summary>Whether replays may be watched, in the status.</summary>
        OPEN_REPLAY_GAME = eBroadcastType.IsOpenReplay,
    }
}

/// <summary>
/// The FuYing deadlines FuYingService reads from DeadlineService.GetDailyFuYingDeadline, by
/// deadline id (FuYing's deadline ids are 3000 to 3999): the sign-up window first, then the list
/// window.
/// </summary>
public enum eFuYingDeadlineType
{
    FUYING_CLOSE_SIGNUP = 3000,
    FUYING_CLOSE_LIST = 3001,
}
