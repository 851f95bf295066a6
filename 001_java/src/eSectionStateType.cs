public enum eSectionStateType
{

#region 
    /// <summary>
    /// Close is -1 so that a hidden section falls below every visible state.
    /// </summary>
    Close   = -1,   //不可見
    NewOpen = 0,    //新關卡
    Failure = 1,    //失敗
    Pass    = 2,    //通過
    OpenButLock = 3,//已開啟但不可挑戰
    /// <summary>
    /// Max follows OpenButLock and is 4, as an end marker rather than a state.
    /// </summary>
    Max             //終結標記
#endregion


}
