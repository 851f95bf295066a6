//更新任何頁面
public enum functionPageType
{
    /// <summary>
    /// Rule, War and Play take the implicit values 0, 1 and 2.
    /// </summary>
    Rule,
    War,
    Play,
}
