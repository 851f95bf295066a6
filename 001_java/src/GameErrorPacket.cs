/// <summary>
/// 客户端崩溃错误日志协议
/// </summary>
public class GameErrorPacket : GamePacket
{
    /// <summary>
    /// Sent as strings, including the player and server ids and the date.
    /// </summary>
    public string errorContext; //错误内容
    public string errorUIText;  //显示给玩家的错误内容
    public string serverId;     //服务器名
    public string playerId;     //玩家id
    public string date;         //时间
}
