/// <summary>
/// Message codes shared by the GUI modules.
/// </summary>
public static class CommonDefineCode
{
    /// <summary>GUITutorialsModule's messages (its MessageHandle's case numbers).</summary>
    public enum GUI_Messages_222
    {
        GUILessonSystem_ConditionControl = 218,     //start the tutorials of the functions: (sbyte[] function IDs, Action after the first chat, Action at the end)
    }
}
