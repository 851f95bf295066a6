/// <summary>
/// An empty request whose reply is an int array of collected combo skill IDs.
/// </summary>
public class CollectComboSkillListPacket : GamePacket
{
}

public class CollectComboSkillListResPacket : GamePacket
{
    public int[] collectComboSkillList;
    
}
