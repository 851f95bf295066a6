/// <summary>
/// Codes of the messages that reach the login module and the data center's listeners
/// (DataModule.OnMessageHandle); each is the code the sender or handler uses for it.
/// </summary>
public static class DataModuleMsgToKey
{
    public enum eType
    {
        sendAccountLogin = (int)eMsgCode.Login,                              //to LoginModule: (account, password)
        sysLineupResult = (int)GAME_LOGIC_MESSAGE.CHANGE_LINEUP,             //RoleResponseModule: (error_code)
        sysDataSetChanged = (int)eMsgCode.ChangeLineupLocal,                 //the lineup changed locally
        syslocalFormationMessage = (int)eMsgCode.FormationEquip,             //FormationService: (error_code[, formation id])
    }
}
