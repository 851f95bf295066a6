/* friend find 2014/01/10 */

public class FriendFindPacket : GamePacket
{
		/// <summary>
		/// Name to search for among players.
		/// </summary>
		public string name;
}
