									
/// <summary>
/// Login bonus message that lists the reward items granted.
/// </summary>
public class LoginBounsPacket : GamePacket
{
    public ItemStruct[] bounsItem; //奖励条目
}
