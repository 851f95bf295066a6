/* 封魔戰 - 好友清單 */
public class FuMoFriendListPacket : GamePacket
{
}
