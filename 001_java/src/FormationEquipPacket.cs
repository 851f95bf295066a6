/** 法陣裝備 **/
internal class FormationEquipPacket : GamePacket
{
	/// <summary>
	/// Single pack ID; the class is internal, so only this assembly can use it.
	/// </summary>
	public int pack_id;
}
