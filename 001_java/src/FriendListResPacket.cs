/* friend list 2014/01/10 */

public class FriendListResPacket : GamePacket
{
    /// <summary>
    /// Friend list as an array of FriendStruct records, the same shape as search results.
    /// </summary>
    public FriendStruct[] friendStruct;
}
