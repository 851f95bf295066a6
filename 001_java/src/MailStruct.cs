using System.Xml.Serialization;

/// <summary>
/// 信件的資訊
/// </summary>
public class MailStruct
{
    /// <summary>
    /// 信件伺服器序號
    /// </summary>
    public int mailSerialID;
    /// <summary>
    /// 寄件者
    /// </summary>
    public int senderPlayerID;
    /// <summary>
    /// 是否已讀信
    /// 0:未讀  1:已讀
    /// </summary>
    public byte isRead;
    /// <summary>
    /// 若東西已接收 則代表刪除信件
    /// </summary>
    public byte mailType;
    /// <summary>
    /// 代表道具領取狀態
    /// 1代表已領取  其餘則為未領取
    /// </summary>
    public byte mailState;
    /// <summary>
    /// 信件上icon(如為道具)
    /// </summary>
    public int iconID;
    /// <summary>
    /// 信件主旨
    /// </summary>
    public string title;
    /// <summary>
    /// 訊件內容
    /// </summary>
    public string context;
    /// <summary>
    /// 寄件時間
    /// </summary>
    public long sendTime;
    /// <summary>
    /// 刪除時間
    /// </summary>
    public long deleteTime;

    /// <summary>
    /// 取得不同於Long的寄信時間(方便開發)
    /// </summary>
    /// <returns></returns>
    public string GetSendTime()
    {
        // Send time shown as month/day-hour:minute, for example 03/7-14:05.
        IDataForLogic dataCenter = TeldatiaModuleManager.Instance.FindModule<DataModule>() as IDataForLogic;
        return dataCenter.ConvertLongToDateTime(this.sendTime).ToString("MM/d-HH:mm");
    }

    /// <summary>
    /// 取得Mail上道具的圖片ID
    /// </summary>
    /// <returns></returns>
    public string GetIconAssetID()
    {
        // Null means the icon id matches no item, and the mail shows no icon.
        BagGoods tmpGoods = EquipItemProxy.GetGoods(this.iconID);
        if (tmpGoods == null)
        {
            return null;
        }
        return tmpGoods.GetDetailProxy().assetLittleIcon;
    }

}
