public enum eEquipSort
{
    Main = 0,
    Quality = 1,
    Hit = 2,
    Dodge = 3,
    Block = 4,
    Crit = 5,
    CreateTime = 6,
    EnchLevel = 7,
    PropertyAdd = 8,    // by equipValue (the equipment's main value)
}
