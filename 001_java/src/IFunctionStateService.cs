/// <summary>
/// 功能状态（渠道没有</sumary>
public interface IFunctionStateService
{
    /// <summary>
    /// 移动广告
    /// </sumary>
    bool isAdvertisement { get; set; }
	
	/// <summary>
    /// 渠道无CODE
    /// </sumary>
	bool isStoreExchangeCode { get; set; }
	
	/// <summary>
    ///提交item保存
    /// </sumary>
	bool isSamsungCommit { get; set; }
	
	/// <summary>
    ///外部领取CODE	
    /// </sumary>
	bool isVisitCodeOpen{ get; set; }
	
	/// <summary>
    ///主界面tips
    /// </sumary>
	bool isHomepageAnnouncement{ get; set; }
	
	/// <summary>
    ///分享功能
    /// </sumary>
	bool isFBShare_Open{ get; set; }
	/// <summary>
	/// Turns the in-game web view on or off.
	/// </summary>
	bool isWebView_Switch{ get; set; }
	/// <summary>
	/// Master switch for every web feature, sitting above isWebView_Switch.
	/// </summary>
	bool isAllWeb_Switch{ get; set; }
	
}
