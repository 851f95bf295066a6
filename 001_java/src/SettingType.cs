/// <summary>
/// Five setting kinds, numbered from BGM at 0 to EXIT at 4.
/// </summary>
public enum SettingType
{
    BGM,
    SE,
    QUALITY,
    LOOP,
    EXIT

}
