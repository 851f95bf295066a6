/// <summary>
/// The message the formation review list reads from DataModule, under the eMsgCode number
/// FormationService sends it with (ModuleMessage.equip_formation_response).
/// </summary>
public enum eMsg
{
    NET_RESPONSE_FORMATION_CHANGE = eMsgCode.FormationEquip,   //a formation was equipped: (sbyte error_code[, int formation id])
}
