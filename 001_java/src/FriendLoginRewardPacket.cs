/* Friend Login Reward */

public class FriendLoginRewardPacket : GamePacket
{
}
