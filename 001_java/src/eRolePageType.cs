//來源的列表
public enum eRolePageType
{
    /// <summary>
    /// None (-1) lies below the pages, which are numbered 0 to 5.
    /// </summary>
    None = - 1,
    Review = 0,
    Skill = 1,
    Equip = 2,
    SellEquip = 3,
    StrengthenEquip = 4,
    BattleArray = 5, //布陣
}
