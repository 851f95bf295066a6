/// <summary>
/// How a dialog bubble joins the dialog queue: its value is the priority handed to
/// IDialogModule.ShowDialog (0 queues normally, as UIModalPanelWindow.PopupType.Dialog).
/// </summary>
public enum eBubbleType
{
    Normal = UIModalPanelWindow.PopupType.Dialog,
}
