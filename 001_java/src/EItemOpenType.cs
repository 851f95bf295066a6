//打開道具是否打開
public enum eItemOpenType
{
    /// <summary>
    /// Null (-1) and Max (4) lie outside the states 0 to 3.
    /// </summary>
    Null = -1,
    CanNotUse = 0,
    CanUseAndBeOpen = 1,
    CaneUse = 2,
    MoneyFlow = 3,
    Max = 4,
}
