/* ask to join 2014/01/10 */

public class FriendAskToJoinPacket : GamePacket
{
		/* 夥伴 ID */
		public int playerID;
}
