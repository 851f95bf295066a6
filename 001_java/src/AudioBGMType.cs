/// <summary>
/// Background music tracks; Null is -1 and Max equals two, the track count.
/// </summary>
public enum AudioBGMType
{
    Null = -1,
    bgm_01,
    bgm_02,
    Max,
}
