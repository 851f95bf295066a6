/// <summary>
/// Function ids of DataModule.gameFunctions (the unlocked functions, eSubFunction numbers) that
/// TianMingService looks for.
/// </summary>
public enum eDataGameFunctionType
{
    /// <summary>The activity book is unlocked (eSubFunction.ActivityBook).</summary>
    active = eSubFunction.ActivityBook,
}

/// <summary>
/// Kinds of the tip eMsgCode.ShowPreLevelUpTip asks for (sent as a byte), numbered as the tip
/// texts of eTips.
/// </summary>
public enum eTipsType
{
    TianMingPartner = eTips.TianMingTips,
}
