public enum enumOrderType
{
    /// <summary>
    /// None is 0 and is the default; Equip is 1 and Soul is 2.
    /// </summary>
    None,
    Equip,//装备
    Soul //战魂
}
