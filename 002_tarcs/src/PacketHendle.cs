/// <summary>
/// One receive handler: its check, callback, mode, and how many calls remain.
/// </summary>
public class PacketHendle<T>
{
	public IHendleCheck<T> HendleCheck;
	public ReceiveEventHandler<T> Callback;
	public eHendleMode Mode;
	public int Remnant = 1;

	public PacketHendle() { }
}
