/** 法陣裝備 **/
internal class FormationEquipResPacket : GamePacket
{
	public sbyte error_code;

	/// <summary>
	/// Only NONE (0) is defined; other error_code values have no named constant.
	/// </summary>
	public enum EquipFormationErrorCode : sbyte
	{
		NONE = 0,
	}
}
