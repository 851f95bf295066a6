/// <summary>
/// 对话框的模块的接口
/// </summary>
public interface IDialogModule
{
    /// <summary>
    /// Shows the dialog used when a resource runs short: the item ID and amount that are missing,
    /// plus the ecoin count that would cover them. The button commands default to empty.
    /// </summary>
    void ShowExchangePaymentDialog
        (string iTitle, string iContent, int iSourceNotEnough_ItemId, int iSourceNotEnoughNum, int iSupplyEcoinNum, string iBuyBtnText = "", string iBuyBtnCommand = "", string iLaterBtnCommand = "");

    /// <summary>
    /// 弹出一个对话框
    /// </summary>
    /// <param name="iTitle">标题</param>
    /// <param name="iContent">内容</param>
    /// <param name="iCancelText">按钮(左)的文字</param>
    /// <param name="iCancelCMD">点击(左)后，执行的CMD</param>
    /// <param name="iButtonText">按钮(右)的文字</param>
    /// <param name="iButtonCMD">点击(右)后，执行的CMD</param>
    /// <param name="iTipContent">Tip内容</param>
    void ShowDialog
        (string iTitle, string iContent, string iCancelText = "", string iCancelCMD = "", string iButtonText = "", string iButtonCMD = "", string iTipContent = "", int iPriority = 0, bool isUseCancel = false, string iIconAsset = "", string iQualityAsset = "", string iItemName = "", string iFunctionName = "开放系统", string iFunctionIconAsset = "");

    /// <summary>
    /// 关闭对话框
    /// </summary>
    void CloseDialog();

    /// <summary>
    /// 显示状态信息框
    /// </summary>
    /// <param name="iLoadingMsg">状态信息</param>
    void ShowLoading(string iLoadingMsg = "");
    /// <summary>
    /// 关闭状态信息框
    /// </summary>
    void CloseLoading();
    /// <summary>
    /// 显示更换动画
    /// </summary>
    void ShowAnimaEffect(AnimationEffectType iAnima);

    /// <summary>
    /// Closes whatever ShowAnimaEffect opened; call it once for each show.
    /// </summary>
    void CloseAnimaEffect();
}
/// <summary>
/// Lifecycle and pointer callbacks for a UI effect: Approach when it enters, Continued while it
/// runs, Exit when it leaves, then the four button events.
/// </summary>
public interface IEffect
{
    void Approach();
    void Continued();
    void Exit();
    void ButtonDown();
    void ButtonOver();
    void ButtonExit();
    void ButtonUp();
}
