/// <summary>
/// Server states with explicit values: 1 is OK, 0 is maintenance, and -1 is maintenance that allows
/// a soft update.
/// </summary>
public enum ServerStatus
{
    ServerIsOK = 1 ,
    ServerMaintain = 0 ,
    ServerMaintainButSoftupdateOK = -1
}
