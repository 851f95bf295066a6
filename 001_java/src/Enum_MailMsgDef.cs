/// <summary>
/// Mail messages the mail list reads and sends, under the eMsgCode numbers of the same events.
/// </summary>
public enum Enum_MailMsgDef
{
    /// <summary>A claim reply came (payload: mail serial id, MailOpenParcelResPacket); its
    /// error_code tells success from failure.</summary>
    eMAIL_RECEIVE_PARCEL_MSG_RECEIVE_SUC = eMsgCode.MailOpenParcel,
    /// <summary>A claim could not be made at all; the list moves on to the next queued mail.</summary>
    eMAIL_RECEIVE_PARCEL_MSG_RECEIVE_FAIL = eMsgCode.MailOpenParcelFail,
    /// <summary>The mail list is shown again after a page or tab change.</summary>
    eMAIL_QUEST_MESSAGE_MSG_FORCE = eMsgCode.MailListUpdata,
}
