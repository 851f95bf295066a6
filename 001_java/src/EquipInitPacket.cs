/* 裝備初始化 */
public class EquipInitPacket : GamePacket
{
    /// <summary>
    /// Space count, the equipment list and a byte named freeRepercenAmount.
    /// </summary>
    public short CurrentSpace;
    public Equip[] equips_data;
    public byte freeRepercenAmount;
}
