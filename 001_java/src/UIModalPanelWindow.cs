/// <summary>
/// Modal popup kinds; a kind's value is the priority handed to IDialogModule.ShowDialog
/// (0 queues normally, -1 would replace the shown dialogs).
/// </summary>
public static class UIModalPanelWindow
{
	public enum PopupType
	{
		Dialog = 0,
	}
}
