/// <summary>
/// The tabs of the FuYing (天命戰記) title bar, in button order (btn_0..btn_2); the last one is kept
/// in SafeManager under "FuYing_Page_Type".
/// </summary>
public enum FYtabEnum
{
    NONE = -1,
    RuleView = 0,
    ApplyView = 1,
    WagerView = 2,
}
