/// <summary>
/// The store's payment channel (IStoreService.GetBusinesseType).
/// </summary>
public enum BusinesseType
{
    /// <summary>Points are bought outside the game (MyCard cards, the web store): the in-game
    /// packs are hidden. The channel this build uses.</summary>
    BTYPE_NATION_NEW_GOOGLE = 6,
}

/// <summary>
/// The store's payment channel (IStoreService.GetBusinesseType), as the month card pop-up names it.
/// </summary>
public enum eStorerBusinessType
{
    /// <summary>Bought outside the game: the buy button goes to Store_GoToOtherBuy.</summary>
    BlackMall = BusinesseType.BTYPE_NATION_NEW_GOOGLE,
}

/// <summary>
/// NpcChatData conditions of the store's loading tips, as eTips numbers.
/// </summary>
public enum TipsTextSection
{
    STORE = eTips.none,     //the general tips, as the store's other loadings use (0)
}
