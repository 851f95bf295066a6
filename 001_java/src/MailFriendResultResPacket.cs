using TelnoRa.Framework;

public class MailFriendResultResPacket : GamePacket
{
    /// <summary>
    /// 错误码: 
    /// 0：成功
    /// -1：邮件序列ID不存在
    /// -2：邮件不是好友邮件，不能进行此操作
    /// -3：已经无法再接受好友状态，已经上限
    /// -4：该邮件已经过期
    /// </summary>    
    public sbyte error_code; //错误码: 0 成功
}
