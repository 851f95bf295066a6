public class PartnerGiftPacket : GamePacket
{
    /// <summary>
    /// Backpack ID of the partner whose gift is claimed.
    /// </summary>
    public int pack_partner_id; //要领取赠送的武将背包唯一id
    public byte type; //赠送类型
    public byte gift_index; //赠送的索引

}
