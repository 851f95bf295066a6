internal class FormationStudyResPacket : GamePacket
{
	/// <summary>
	/// Result of one formation study: the experience gained plus what was learned or upgraded.
	/// </summary>
	public sbyte error_code;
	/** 增加經驗值 **/
	public short addExp;
	/** 學會的法陣 **/
	public Formation formationIDStudy;
	/** 學會升等的法陣 **/
	public Formation formationIDLevelUp;
	/** 戒指物品 **/
	public Item item;

	// error_code 0 and 1 both count as success (FormationService.OnAddExpResponse).
	public enum FormationStudyErrorCode : sbyte
	{
		NONE = 0,
		ITEM_NO_ENOUGH = 1,
	}
}
