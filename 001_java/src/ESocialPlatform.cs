//社群平台
public enum eSocialPlatform
{
    /// <summary>
    /// NULL (-1) and MAX (3) lie outside the three platforms, 0 to 2.
    /// </summary>
    NULL = -1,
    FB = 0,
    TWITTER = 1,
    WEIBO = 2,
    MAX = 3,
}
