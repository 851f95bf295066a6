/// <summary>
/// Five members, numbered 0 to 4 by their order.
/// </summary>
public enum eNickNameText
{
    NAME_1,
    NAME_2,
    NAME_3,
    WORD_SYMBOL,
    WORD_CHAR
}
