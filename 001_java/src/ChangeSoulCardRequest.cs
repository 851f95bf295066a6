/// <summary>
/// Like the change request with an added isChange byte; the reply adds partner pack IDs and the
/// requesting Partner.
/// </summary>
class ChangeSoulCardRequestPacket : GamePacket
{
	public int packPartnerID;
    public int comboID;
    public byte isChange;
    
}

class ChangeSoulCardRequestResPacket : GamePacket
{
	public byte errorCode;
	public int[] packPartnerID;
    public Partner RequestPartner;
}
