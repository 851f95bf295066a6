/// <summary>
/// [武影亂舞] battle reports [server -> client]: type 0 new reports, 1 fast reports.
/// </summary>
public class WuYingReportResPacket : GamePacket
{
    public byte type;                       //0 一般戰報 1 快速戰報
    public WuYingReport[] wuYingReport;     //戰報
}
