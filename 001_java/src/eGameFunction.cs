/// <summary>
/// Game functions by their eSubFunction number, as GameFunctionTutorialFinishedCommand takes them.
/// </summary>
public enum eGameFunction
{
    FuYing = eSubFunction.FuYing,
}
