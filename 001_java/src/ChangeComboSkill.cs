/// <summary>
/// A request pairing a partner pack ID with a combo skill ID, answered by a single error byte.
/// </summary>
public class ChangeComboSkillPacket : GamePacket
{
    public int partnerPackID;
    public int comboSkillID;
    
}

public class ChangeComboSkillResPacket : GamePacket
{
    //错误码, 0是成功
    public byte error_code;
}
