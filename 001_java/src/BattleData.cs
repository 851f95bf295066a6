/// <summary>
/// Values the partner training screen hands on: the originator it passes to the item review (read
/// there as an eSubFunction, PartnerSkill opening the partner gift use) and the npc-chat condition
/// of its loading tip (0, the general tips the other loading screens use).
/// </summary>
public static class BattleData
{
	public enum eRoleStatus
	{
		REST = eSubFunction.PartnerSkill,
	}

	public enum eRandomNpcChatMode
	{
		HomeWaiting = 0,
	}
}
