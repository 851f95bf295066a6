/* friend delete 2014/01/10 */

public class FriendDeletePacket : GamePacket
{
		/* 夥伴 ID */
		public int playerID;
}
