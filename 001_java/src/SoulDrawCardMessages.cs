/// <summary>
/// Draw messages the soul card draw screen reads from DataModule, under the codes their senders use.
/// </summary>
public static class MessageCenter
{
    /// <summary>The draw reply (payload: DrawSoulCardResPacket).</summary>
    public const int DrawSoulCardWithItemCommand = (int)eDataModule.DrawSummonerCard;
    /// <summary>The normal draw tutorial finished: the super draw one starts.</summary>
    public const int GameFunctionTutorialInitCommand = (int)eMsgCode.NormalDrawTutorialFinish;
}

/// <summary>
/// Collection messages SoulCardService broadcasts and the draw screen records.
/// </summary>
public static class UICarrierOfMainRefershedMsgCode
{
    /// <summary>A new soul card entered the collection (payload: SoulCard).</summary>
    public const int GetCardsResCommand = (int)eMsgCode.Event_CollectNewCard;
    /// <summary>New combo skills entered the collection (payload: ComboSkillData[], int card id).</summary>
    public const int GetNewComboSkillCommand = (int)eMsgCode.Event_CollectNewComboSkill;
    /// <summary>The player's items changed (summon stones used).</summary>
    public const int GetLocalItemDataCommand = (int)eMessageFromGameLogic.PlayerInfoChange;
}

/// <summary>
/// Messages the draw screen sends GUITutorialsModule.
/// </summary>
public static class UICarrierOfGUITutorialsModuleMsgCode
{
    public const int SHOW_TUTORIAL = (int)GUITutorialsMessage.Start;
}

/// <summary>
/// The draw functions whose tutorial the draw screen shows and ends, by eSubFunction.
/// </summary>
public enum eGameFunctionIsNewType
{
    NormalDrawCard = eSubFunction.NormalDrawCard,
    SuperDrawCard = eSubFunction.SuperDrawCard,
}
