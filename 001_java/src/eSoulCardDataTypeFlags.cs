using UnityEngine;

public enum eSoulCardDataTypeFlags
{
    /// <summary>
    /// Each grade and sort key is one bit, so filters combine with bitwise OR; bit 17 is left
    /// unused.
    /// </summary>
    E               = 1 << 0,
    D               = 1 << 1,
    C               = 1 << 2,
    B               = 1 << 3,
    A               = 1 << 4,
    S               = 1 << 5,
    NotRepeat       = 1 << 6,
    Quality         = 1 << 7,
    CreateTime      = 1 << 8,
    SoulCardID      = 1 << 9,
    ATK             = 1 << 10,
    DEF             = 1 << 11,
    HP              = 1 << 12,
	MaxATK          = 1 << 13,
	MaxDEF          = 1 << 14,
	MaxHP           = 1 << 15,
    /// <summary>
    /// Ascending is a direction bit combined with a key bit, e.g. ATK | Ascending = 1024 + 65536 =
    /// 66560.
    /// </summary>
    Ascending       = 1 << 16,
    Useing          = 1 << 18,
    Unused          = 1 << 19,
    WAREHOUSE       = Unused,   // in the bag, as eDataTypeFlags.WAREHOUSE (TextGUIModule)
    /// <summary>Every owned card, used or not, one per card id.</summary>
    Have_Active_Used_Able = Useing | Unused | NotRepeat,
}
