/// <summary>
/// Home page badge counts (HomePageService.SetFunctionExclamation); a count above 0 shows the badge.
/// </summary>
public enum eRedPoint
{
    AvailableAll = 1,
}
