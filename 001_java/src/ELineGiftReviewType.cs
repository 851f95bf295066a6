/// <summary>
/// 狀態
/// </summary>
public enum eLineGiftReviewType
{
    /// <summary>
    /// 預設
    /// </summary>
    Review,
    /// <summary>
    /// 領取
    /// </summary>
    GetGift
}
