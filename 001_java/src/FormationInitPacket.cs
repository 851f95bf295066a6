/** 法陣初始化 **/
internal class FormationInitPacket : GamePacket
{
	/// <summary>
	/// Unsigned byte error code first; equip_pack_id is the last field, after the study count.
	/// </summary>
	public byte error_code;
	/** 師父ID **/
	public int teacherID;
	/** 師父經驗值 **/
	public int teacherExp;
	/** 目前法陣一覽 **/
	public Formation[] formationIDList;
	/** 可鍛鍊次數 **/
	public short studyCount;
	public int equip_pack_id;
}
