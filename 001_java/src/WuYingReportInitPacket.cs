/// <summary>
/// [武影亂舞] battle reports at login [server -> client] (login push, flag 64).
/// Field order as LoginModule reads them; the server's order is not known from the client.
/// </summary>
public class WuYingReportInitPacket : GamePacket
{
    public WuYingReport[] wuYingReport;     //戰報
    public byte is_NewReport;               //最近有新的戰報
}
