/// <summary>
/// Strings the screens pass where a text must not be empty.
/// </summary>
public static class TeldatiaStringHelper
{
    /// <summary>One space: the "no function name" of a dialog (IDialogController.ShowDialog iFunctionName).</summary>
    public const string Space = " ";
}
