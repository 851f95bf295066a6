using TelnoRa.Framework;
using TelnoRa.Framework.Utility;

public class LineShowOffPacket : GamePacket
{
    /// <summary>
    /// 分享的类型
    /// </summary>
    public byte typeOfShowOff;

    /// <summary>
    /// Line的玩家ID
    /// </summary>
    public string LineID;
    /// <summary>
    /// Line的Access token
    /// </summary>
    public string LineAccessToken;
    /// <summary>
    /// 分享来源名称，用于统计
    /// </summary>
    public string ShowOffObjectName;
}
