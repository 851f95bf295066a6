/// <summary>
/// The error codes of the formation equip reply (FormationEquipResPacket.error_code) the formation
/// review list tells apart; 0 is success (ReturnCode.CODE_OK), any other code shows the data error.
/// </summary>
public enum eERR
{
    FORMATION_NOT_EXIST = 1,    //no such formation
    FORMATION_NOT_OWNED = 2,    //the player does not own it
    FORMATION_IN_CD = 3,        //equipped too soon: wait
}
