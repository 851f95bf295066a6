/* ask to join 2014/01/10 */

public class FriendAskToJoinResPacket : GamePacket
{
		/// <summary>
		/// Reply to the join request, carrying only an error code.
		/// </summary>
		public byte error_code;
}
