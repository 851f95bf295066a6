/// <summary>
/// MailOpenParcelResPacket.error_code: the result of claiming a mail's attachment. 0 and up
/// succeed (MailResponseModule turns a soul card under code 3 into soul fragments), below 0 fail.
/// </summary>
public enum MailError : sbyte
{
    RECEIVE_SUC = 0,                    //the attachment was added
    RECEIVE_SUC_ERN = 1,                //a formation the player had: it was upgraded
    RECEIVE_SUC_LVMAX = 2,              //a formation already at its top level: items came back instead
    RECEIVE_SUC_SOUL = 3,               //a soul card turned into soul fragments (item 500024)
    RECEIVE_FAIL_NOT_ITEM_ID = -1,      //the mail does not exist
    RECEIVE_FAIL_ALREADY = -2,          //not a parcel mail (any more): already claimed
    RECEIVE_FAIL_NOT_MONEY = -3,        //the bag is full
    RECEIVE_FAIL_GOODS_FULL_CARD = -5,  //the soul card bag is full
}
