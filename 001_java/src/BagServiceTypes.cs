/// <summary>
/// ItemData.openEffectType: 1 opens with the box animation on its own (the bag lists these
/// first), 2 shows its message at once.
/// </summary>
public enum eOpenEffectType
{
    Auto = 1,
}

/// <summary>
/// OtherSettingsData ids the bag reads. The soul card space row is not among the ids eOtherSettings
/// names; it takes the first id eOtherSettings leaves free (24).
/// </summary>
public enum eOtherSettingsType
{
    SoulCard = 24,
}

/// <summary>
/// Settings ChatRoomService reads from the OtherSettingsData table.
/// </summary>
public enum eOtherVar
{
    eVal_ChatNeedLevel = eOtherSettings.CHAT_ROOM_NEED_LEVEL,
}
