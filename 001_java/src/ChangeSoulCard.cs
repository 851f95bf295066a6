/// <summary>
/// A request with a partner pack ID and a combo ID, answered by an error byte and an array of
/// Partner objects.
/// </summary>
class ChangeSoulCardPacket : GamePacket
{
	public int packPartnerID;
	public int comboID;
}

class ChangeSoulCardResPacket : GamePacket
{
	public byte errorCode;
	public Partner[] partners;
}
