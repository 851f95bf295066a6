/* friend list 2014/01/10 */

public class FriendListPacket : GamePacket
{
}
