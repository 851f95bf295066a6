/// <summary>
/// Keys of values the response modules keep in SafeManager between replies.
/// </summary>
public static class GameDefine
{
    public const string SAFE_KEY_MAIL_LAST_LIST = "Mail_LastMailList";                                  //the last mail list reply
    public const string SAFE_KEY_MAIL_IS_GET_SAMSUNG_ECOIN = "Mail_isGetSamsungECoin";                  //a parcel brought bought ecoins
    public const string SAFE_KEY_MAIL_LAST_ECOIN_COUNT = "Mail_LastECoin_FaceForeHead";                 //how many
    public const string SAFE_KEY_FUYING_WAGER_ECOIN_AMOUNT = "SAFE_KEY_FUYING_WAGER_ECOIN_AMOUNT";      //ecoins a wager still needs
}
