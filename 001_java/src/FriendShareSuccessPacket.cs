/* Share Success*/

public class FriendShareSuccessPacket : GamePacket
{
}
