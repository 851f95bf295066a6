/// <summary>
/// 请求！我的对战列表
/// </summary>
public class FuYingSelfListPacket : GamePacket
{

}
