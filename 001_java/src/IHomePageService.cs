/// <summary>
/// 大厅服务
/// </summary>
public interface IHomePageService
{

    #region 已开启模块
    /// <summary>
    /// 是否领取了首次对他的走马灯
    /// </summary>
    bool IsReceiveMarquees { get; set; }

    /// <summary>
    /// 系统已开启模块
    /// </summary>
    byte[] gameFunctions { get; set; }


    /// <summary>
    /// 缓存精力祝福走马灯
    /// </summary>
    IMarqueesInfo[] marqueesInfos { get; }

    /// <summary>
    /// 滚动文字
    /// </summary>
    string[] marqueesTexts { set; }

    #region 新功能开启
    /// <summary>
    /// 主界面功能设置
    /// </summary>
    /// <param name="targetFunctionType"></param>
    void SetHomePageFunctionData(eSubFunction targetFunctionType);

    /// <summary>
    /// 已开启功能集合
    /// </summary>
    UnlockFunctionData GetSubFunctionData();

    /// <summary>
    /// 对应功能数据
    /// </summary>
    UnlockFunctionData GetSubFunctionData(eSubFunction iFunctionID);

    /// <summary>
    /// Unlock data for the home page screen.
    /// </summary>
    UnlockFunctionData GetHomePageData();

    /// <summary>
    /// True when the sub-function is unlocked and may be entered.
    /// </summary>
    bool CanUseSubFunction(eSubFunction iFunctionID);

    /// <summary>
    /// 对应功能当前未读数量
    /// </summary>
    int GetFunctionExclamation(eSubFunction iFunction);

    /// <summary>
    /// 设置对应功能当前未读数量
    /// </summary>
    void SetFunctionExclamation(eSubFunction iFunction, int iCount);
    
    /// <summary>
    /// 功能小红点
    /// </summary>
    /// <param name="_SubFunction"></param>
    /// <returns></returns>
    bool isMianFunctionTeachingTips(eSubFunction _SubFunction);
    /// <summary>
    /// 程序缓存记录键
    /// </summary>
    /// <returns></returns>
    byte[] GetSubFunctionListInPlayerPrefs();
    /// <summary>
    /// 添加一个单用一次功能
    /// </summary>
    /// <param name="_SubFunction"></param>
    void addSubFunctionListInPlayerPrefs(eSubFunction _SubFunction);
    /// <summary>
    /// 删除一个单用一次功能
    /// </summary>
    /// <param name="_SubFunction"></param>
    void removeSubFunctionListInPlayerPrefs(eSubFunction _SubFunction);

    /// <summary>
    /// 是一个单用一次功能
    /// </summary>
    /// <param name="_SubFunction"></param>
    /// <returns></returns>
    bool isSubFunctionInPlayerPrefs(eSubFunction _SubFunction);

    /// <summary>
    /// 功能启动主界面按钮贴图
    /// </summary>
    /// <param name="iFunction"></param>
    /// <returns></returns>
    string GetMainBtnAssetID(eSubFunction iFunction);

    /// <summary>
    /// 功能启动主界面暗色
    /// </summary>
    /// <param name="iFunction"></param>
    /// <returns></returns>
    string GetMainBtnDarkAssetID(eSubFunction iFunction);

    /// <summary>
    /// 服务器指示产品线
    /// </summary>
    /// <param name="iProductsLeadList"></param>
    void SetProductsLead(ProductsLead[] iProductsLeadList);
    /// <summary>
    /// 服务器指示产品线
    /// </summary>
    IProductsLeadStruct[] ProductsLeadIconStructs { get; }

    /// <summary>
    /// 活动海报设置
    /// </summary>
    /// <param name="iActivityBansnerStructs"></param>
    IActivityBannerStruct[] ActivityBannerStructs { get; }

    /// <summary>
    /// Replaces the banners. Link and texture URLs are parallel arrays matched by index, so they
    /// must be the same length, and iVersion is stored as BannerVersion.
    /// </summary>
    void SetActivityBanners(int iVersion, string[] iLinkURLs, string[] iTextureURLs);

    /// <summary>
    /// 缓存Banner版本
    /// </summary>
    int BannerVersion
    {
        // The banner version last stored; compare it with the server value to decide whether to
        // fetch banners again.
        get;
        // Written by SetActivityBanners.
        set;
    }
    #endregion

    #endregion
    #region Samsung客户端显示控制
    /// <summary>
    /// Whether to show the Samsung-specific client features.
    /// </summary>
    bool isShowSamsung();
    /// <summary>
    /// Reports the Samsung step result to the server with the given error code.
    /// </summary>
    void SendSamsungFinish(byte error_code);
    #endregion
}
