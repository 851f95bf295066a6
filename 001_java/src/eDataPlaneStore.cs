/// <summary>
/// Store messages the settings screen broadcasts, under the eMsgCode their receivers handle.
/// </summary>
public enum eDataPlaneStore
{
    CHECK_CODE = eMsgCode.EnterHamiLoginNumber,     //a Hami number was entered ("Store_Hami_Number"), as Evnenia_Store_Number sends it
}
