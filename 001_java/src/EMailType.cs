//郵寄
public enum eMailType
{
    /// <summary>
    /// Max is not a mail kind; it equals the count of real kinds, here 5.
    /// </summary>
    Bonus,    //獎勵
    Friend,   //朋友
    System,   //系統
    Activity, //活動 
    Attack,   //攻擊 (counted into the System badge)
    Max,
}
