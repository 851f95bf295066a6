/// <summary>
/// Messages GUITutorialsModule handles, under its numbers.
/// </summary>
public enum GUITutorialsMessage
{
    /// <summary>Start the tutorial of the unlocked functions (payload: sbyte[] or an sbyte enum
    /// array of unlock function ids, Action after the first chat, Action at the end).</summary>
    Start = 218,
}
