/* friend find 2014/01/10 */

public class FriendFindResPacket : GamePacket
{
    /// <summary>
    /// Search results as an array of FriendStruct records.
    /// </summary>
    public FriendStruct[] friendStruct;
}
