/// <summary>
/// Game packet declaring no fields of its own.
/// </summary>
public class InviteFBFriendsCountPacket : GamePacket
{
}
