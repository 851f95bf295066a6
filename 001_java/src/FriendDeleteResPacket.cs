/* friend delete 2014/01/10 */

public class FriendDeleteResPacket : GamePacket
{
		/// <summary>
		/// Reply to the delete, carrying only an error code.
		/// </summary>
		public byte error_code;
}
