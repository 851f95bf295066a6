/// <summary>
/// State of a mail (MailStruct.mailState): 0 while its parcel is unclaimed, Read once opened.
/// </summary>
public enum eMailState
{
    Read = 1,
}
