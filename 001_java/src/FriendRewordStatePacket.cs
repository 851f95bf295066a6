/* Get Friend Reward Time State */

public class FriendRewordStatePacket : GamePacket
{
}
