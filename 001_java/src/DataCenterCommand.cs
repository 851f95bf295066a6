/// <summary>
/// The messages the formation room reads from DataModule, under the numbers their senders use.
/// </summary>
public enum DataCenterCommand
{
    HomeFormationExercisePackage = eMsgCode.FormationAddExp,        //ModuleMessage.formation_add_exp_response: (sbyte error_code[, exp, study formation, its id, level-up formation, its state])
    AddExpFinished = MsgCode.MSG_FORMATION_CLOSE_SHOW_ADVISE,       //a study dialog closed (FormationMsgCommand)
    HomeFormationHMIsUpdated = eMsgCode.UpdatePlayerInfo,           //the player's values and items changed (SendUpdatePlayerInfoMessage)
}
