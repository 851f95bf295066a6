//天命任務狀態
public enum eTianMingStateType
{
#region 天命
    /// <summary>
    /// Close is -1, below None at 0; Max follows at 4 as an end marker.
    /// </summary>
    Close           = -1,   //沒開，沒看過
    None            =  0,
    NewOpen         =  1,   //新開啟
    AllFinish       =  2,   //已完成
    OpenButLock     =  3,       //已開啟但不可進行挑戰
    Max             ,       //終結標記
#endregion
}
