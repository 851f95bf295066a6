using TelnoRa.Framework;

public class MailDeleteResPacket : GamePacket
{
    /// <summary>
    /// 错误码:
    /// 0：成功
    /// -1：邮件序列ID不存在
    /// </summary>    
    public sbyte error_code; //错误码: 0 成功


}
