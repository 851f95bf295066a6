/// <summary>
/// Messages the soul home page sends and reads, under the codes their receivers and senders use.
/// </summary>
public enum ModuleCommand
{
    /// <summary>GUITutorialsModule: start the tutorial of the given unlock function ids.</summary>
    GUITutorials_Global_ShowGuide = GUITutorialsMessage.Start,
    /// <summary>Evnenia_Global_PlayerInfo: show a tip in the top bar (payload: string).</summary>
    Global_PlayerInfo_GuideToLv3 = eMsgCode.UpdateGlobalTipBar,
    /// <summary>The player's data changed (e.g. the free draw times came back): recount the draw badge.</summary>
    DataCenter_DrawUpdate = eMessageFromGameLogic.PlayerInfoChange,
}

/// <summary>
/// The soul card guides the soul home page starts, by unlock function id (eSubFunction).
/// </summary>
public enum eGuideSet : sbyte
{
    Soul_FirstEquip = (sbyte)eSubFunction.CardEquip,
    FirstActiveSoulGuide = (sbyte)eSubFunction.CardActiveTutorial,
}
