/// <summary>
/// Equip strengthen replies the strengthen page reads, under the eMsgCode numbers
/// PacketResponseModule sends them with (GAME_LOGIC_MESSAGE).
/// </summary>
public enum eMsgType
{
    MsgEquipStrengthen_Success = eMsgCode.EnchEquipRes,     //payload (bool critical, Equip before, Equip after, sbyte levels added)
    MsgEquipStrengthen_Failed = eMsgCode.EnchEquipError,
    MsgEquipStrengthen_MakeSuccess = eMsgCode.EvoEquipRes,  //the equip was made (evolved) on the detail page
}
