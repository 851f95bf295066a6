/// <summary>
/// Messages Evnenia_Global_PlayerInfo handles, under the eMsgCode it reads them as.
/// </summary>
public enum eDataPlanePlayerInfo
{
    SHOW_TIP = eMsgCode.UpdateGlobalTipBar,     //show a tip in the top bar (payload: string)
}
