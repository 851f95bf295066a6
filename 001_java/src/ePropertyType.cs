//屬性
public enum ePropertyType
{
    None = 0,   //無
    Hit = 1,
    Dodge = 2,
    Block = 3,
    Crit = 4,
    AtkPercent = 5,
    DefPercent = 6,
    AtkRate = 7,
    HPPercent = 8,
    /// <summary>
    /// MAX (9) is one past the last property, HPPercent (8).
    /// </summary>
    MAX = 9,    //占用者
}
