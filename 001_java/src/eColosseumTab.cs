/// <summary>
/// Tabs of the colosseum page, by the index GUICommandRegisterModule gives ColosseumSelectTab
/// (0 challenge, 1 revenge, 2 message); the revenge tab lists the challenge log (report).
/// </summary>
public enum eColosseumTab
{
    _CHALLENGELOG = 1,
}
