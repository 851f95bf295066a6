/*
 * Login failure reply with a numeric error code and error text.
 */
using TelnoRa.Framework;

/// <summary>
/// 登录失败
/// </summary>
public class LoginFailedPacket : GamePacket
{
    public byte error_code;

    public string error_string;
}
