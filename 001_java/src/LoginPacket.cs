using TelnoRa.Framework;

/// <summary>
/// 客户端请求登录数据
/// </summary>
public class LoginPacket : GamePacket
{
    /// <summary>
    /// 账号
    /// </summary>
    public string account;

    /// <summary>
    /// 密码
    /// </summary>
    public string password;

    /// <summary>
    /// 设备信息
    /// </summary>
    public string deviceInfo;

    /// <summary>
    /// The client's operating system string.
    /// </summary>
    public string OS;
}
