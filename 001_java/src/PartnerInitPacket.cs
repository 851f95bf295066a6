/// <summary>
/// Initial partner list; count gives the length of partners_data.
/// </summary>
public class PartnerInitPacket : GamePacket
{
    public short count;
    [NetArrayLength("count")] public Partner[] partners_data;
}
