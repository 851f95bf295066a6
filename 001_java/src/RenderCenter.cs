/// <summary>
/// Display depths (dialog priorities) of the GUI layers. DialogModule reads a priority of -1 as
/// "replace the others"; any other value queues the dialog.
/// </summary>
public static class RenderCenter
{
    public enum eDepth
    {
        SYSTEM_MESSAGE = 1,
    }
}
