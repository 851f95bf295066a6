/// <summary>
/// Operations the stage modules ask of GUIModule. Broadcast like eMsgCode, so the value is kept
/// clear of eMsgCode's (and of the other message enums) to reach only the module that knows it.
/// </summary>
public enum eMsgOperate
{
    OnRecordInstanceProgress = 20000,   //a guide stage saved its progress and removed itself
}
