using TelnoRa.Framework;

//请求哈密激活核验完成返回
public class HamiCheckOverPacketRes : GamePacket
{

}
