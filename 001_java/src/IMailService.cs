/// <summary>
/// Mail store grouped by eMailType. Lookups by serial ID take no type, so a serial ID must be
/// unique across all types.
/// </summary>
public interface IMailService
{
    /// <summary>
    /// 添加邮件
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_mails"></param>
    void AddMail(eMailType iType,MailStruct[] iMails);

    /// <summary>
    /// 获取指定类型邮件
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    MailStruct[] GetMail(eMailType iType);

    /// <summary>
    /// 获取某条邮件
    /// </summary>
    /// <param name="_mailSerialID"></param>
    /// <returns></returns>
    MailStruct GetMail(int iMailSerialID);

    /// <summary>
    /// 设置邮件状态
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_mailSerialID"></param>
    /// <param name="_mailState"></param>
    void SetMailState(int iMailSerialID, byte iMailState);

    /// <summary>
    /// 设置未读邮件数量
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_count"></param>
    void SetUnreadMailCount(eMailType iType, int iCount, bool isClean = false);

    /// <summary>
    /// 获取未读邮件数量
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    int unreadMailCount { get; }

    /// <summary>
    /// 删除邮件
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_mailSerialID"></param>
    void DeleteMail(int iMailSerialID);
    /// <summary>
    /// 获取某个类型的邮件数量
    /// </summary>
    /// <param name="iType"></param>
    /// <returns></returns>
    int unreadMailCountByType(eMailType iType);
}
