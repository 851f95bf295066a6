using TelnoRa.Framework;

public class MailOpenParcelResPacket : GamePacket
{
    /// <summary>
    /// 错误码: 
    /// 0：成功
    /// -1：邮件序列ID不存在
    /// -2：不是包裹邮件，不能进行此操作
    /// -3：背包已满 [已满，附件没有被领取，无法删除邮件]
    /// -4：该邮件已经过期
    /// </summary>    
    public sbyte error_code; //错误码: 0 成功

    public Equip equip;

    public SoulCard soulCard;

    public Item item;

    public Formation formation;
    
    /// <summary>
    /// The purchase type and serial, sent together with the VIP experience that was added.
    /// </summary>
    public sbyte iap_type;

    public int iap_serial_id;

    public int add_vipexp;
}
