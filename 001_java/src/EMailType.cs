//郵寄
public enum eMailType
{
    /// <summary>
    /// Max is not a mail kind; it equals the count of real kinds, here 4.
    /// </summary>
    Bonus,    //獎勵
    Friend,   //朋友
    System,   //系統
    Activity, //活動 
    Max,
}
