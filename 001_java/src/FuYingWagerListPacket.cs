/// <summary>
/// 请求！战斗下注列表
/// </summary>
public class FuYingWagerListPacket : GamePacket
{
}
