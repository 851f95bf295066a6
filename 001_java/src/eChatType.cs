/// <summary>
/// Chat channels are positive, from 1 to 3; the negative values name error results.
/// </summary>
public enum eChatType
{
    eCT_World = 1,
    eCT_OneByOne = 2,
    eCT_Guild = 3,


    eCT_ErrorWord = -1,
    eCT_OtherChannel = -2,
    eCT_NeedECoin = -3,
    eCT_OverWord = -4,
    eCT_NeedLevel = -5
}
