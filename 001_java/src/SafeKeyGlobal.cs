/// <summary>
/// SafeManager keys shared by the screens.
/// </summary>
public static class SafeKeyGlobal
{
    /// <summary>The soul page the soul home opened (eSoulPageType as int).</summary>
    public const string Soul_Page_Type = "Soul_Page_Type";
}
