/// <summary>
/// Two sources: LastTimeLogin at 0 and ThisTimeLogin at 1.
/// </summary>
public enum RankDataFrom
{
    LastTimeLogin,
    ThisTimeLogin
}
