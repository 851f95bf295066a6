/// <summary>
/// Effect phases and button events, counted from 0, with None last at 8.
/// </summary>
public enum EffectStatus
{
    Approach,
    Continued,
    Exit,
    ButtonDown,
    ButtonOver,
    ButtonExit,
    ButtonUp,
    Forced,
    None,
}
