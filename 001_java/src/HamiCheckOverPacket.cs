using TelnoRa.Framework;

//请求哈密激活核验完成
public class HamiCheckOverPacket : GamePacket
{
}
