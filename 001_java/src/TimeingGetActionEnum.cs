/// <summary>
/// TimingGetActionPointPacket.state: 0 claims the timed action points (the button), 1 only asks
/// for the state (when the screen opens).
/// </summary>
public enum TimeingGetActionEnum
{
    discription = 0,
}
