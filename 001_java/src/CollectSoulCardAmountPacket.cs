/// <summary>
/// A single packet carrying two short counts, one for collected soul cards and one for collected
/// combo skills.
/// </summary>
public class CollectSoulCardAmountPacket : GamePacket
{
    public short collectSoulCardAmount;
    public short collectComboSkillAmount;
}
