/// <summary>
/// Platform channels stored as sbyte, numbered 1 to 6 explicitly.
/// </summary>
public enum eChannel_platform_type : sbyte
{
    IOS_APPSTORE        =   1,
    IOS_JB_CHANNEL      =   2,
    ANDROID_GOOGLEPLAY  =   3,
    ANDROID_CHANNELS    =   4,
    UNITY_EDITOR        =   5,
    ANDROID_MYCARD      =   6
}
