/* Enter Invite Code */

public class FriendJoinInviteCodeResPacket : GamePacket
{
    /// <summary>
    /// Name of the player who owns the invite code.
    /// </summary>
    public string name;
}
