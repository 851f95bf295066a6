using System;

/// <summary>
/// 福应服务
/// </summary>
public interface IFuYingService
{

    /// <summary>
    /// 福应军团信息
    /// </summary>
    MessageForPresentation[] messageForPresentations { get; set; }

    /// <summary>
    /// 剩余一次倒计时
    /// </summary>
    TimeSpan NextFireTime { get; }

    /// <summary>
    /// 是否报名
    /// </summary>
    bool IsApply { get; set; }

    /// <summary>
    /// 获取福应战报双方缓存列表
    /// </summary>
    /// <returns></returns>
    FuYingBattleData[] GetBattleList();
    /// <summary>
    /// 获取福应战报双方缓存列表
    /// </summary>
    /// <returns></returns>
    FuYingBattleData[] GetWagerList();
    /// <summary>
    /// 获取当前可押注数目
    /// </summary>
    int CanWagerAmount { get; }
    /// <summary>
    /// 通过serialId寻找竞猜具体信息
    /// </summary>
    /// <param name="iSerialId"></param>
    /// <returns></returns>
    FuYingBattleData GetWagerDataFromSerialId(int iSerialId);
    /// <summary>
    /// 是否获取相关数据
    /// </summary>
    /// <param name="iSerialId"></param>
    /// <returns></returns>
    bool IsPlayerDataReady(int iSerialId);
    /// <summary>
    /// 获取福应战报双方
    /// </summary>
    /// <param name="iSerialId"></param>
    /// <returns></returns>
    FuYingBattleData GetBattleData(int iSerialId);
    /// <summary>
    /// 开启回放
    /// </summary>
    /// <param name="iReplayPacket"></param>
    /// <param name="_messageForPresentations"></param>
    /// <param name="iCallback"></param>
    /// <returns></returns>
    bool ReplayGame(FuYingReplayResPacket iReplayPacket, MessageForPresentation[] _messageForPresentations, Action iCallback = null);
    /// <summary>
    /// 休息厅的回放
    /// </summary>
    /// <param name="iSerial"></param>
    /// <returns></returns>
    FuYingReplayResPacket GetReplayPacketData(int iSerial);
    /// <summary>
    /// 竞猜开始时间
    /// </summary>
    /// <param name="iSerialId"></param>
    /// <returns></returns>
    DateTime GetWagerStartTime(int iSerialId);
    /// <summary>
    /// 是否需要更新竞猜列表
    /// </summary>
    /// <returns></returns>
    bool NeedUpdateWagerList();
    /// <summary>
    /// 当前是否是竞猜时间
    /// </summary>
    /// <returns></returns>
    bool IsWagerTimeNow();

    /// <summary>
    /// 报名按钮时间是否销毁
    /// </summary>
    bool isApplyTimeOn { get; }

    /// <summary>
    /// 清除测试记录
    /// </summary>
    void ClearTest();

    /// <summary>
    /// 总押注物品数量
    /// </summary>
    /// <param name="iSerial"></param>
    /// <returns></returns>
    int GetWagerItemAmount(int iSerial);

    /// <summary>
    /// 兑换比例
    /// </summary>
    /// <param name="iNeedAmount"></param>
    /// <param name="iExchangeRatio"></param>
    /// <returns></returns>
    int GetExchangeAmount(int iNeedAmount, float iExchangeRatio);


    /// <summary>
    /// 福应战斗场景数据
    /// </summary>
    SceneData FuYingNewSceneData { get; }

    /// <summary>
    /// 是否需要刷新列表
    /// </summary>
    bool isListViewTimeOn { get; }

    /// <summary>
    /// 是否需要刷新界面
    /// </summary>
    int isListViewTotal(int listTotal);

    /// <summary>
    /// 清除数据(判断)
    /// </summary>
    void CanClearDataNow();


    /// <summary>
    /// 安装叉玩法没
    /// </summary>
    bool IsOpenFuYing { get; }


    /// <summary>
    /// 清除战报数据
    /// </summary>
    void ClearBattleSelfList();

    /// <summary>
    /// 打开回放界面缓存
    /// </summary>
    byte isOpenReplay { get; set; }

    /// <summary>
    /// 回放协议
    /// </summary> 
    FuYingReplayResPacket fuYingReplayResPacket { get; set; }

}


/// <summary>
/// 福应服务
/// </summary>
public interface IFuYingServiceForData
{

    /// <summary>
    /// 玩伴详细信息
    /// </summary>
    /// <param name="iPlayerID"></param>
    /// <returns></returns>
    Partner[] GetPartnerDataFromId(int iPlayerID);

    /// <summary>
    /// 福应阵法详细信息
    /// </summary>
    /// <param name="iId"></param>
    /// <returns></returns>
    FormationData GetFormationFormId(int iId);

    /// <summary>
    /// 单次押注信息
    /// </summary>
    /// <param name="iSerialId"></param>
    /// <returns></returns>
    FuYingWagerData GetWagerData(int iSerialId);

    /// <summary>
    /// 图像信息
    /// </summary>
    /// <param name="iSoulCardId"></param>
    /// <returns></returns>
    SoulCardData GetPlayerIcon(int iSoulCardId);

    /// <summary>
    /// 竞猜时间
    /// </summary>
    /// <param name="iSerialId"></param>
    /// <returns></returns>
    DateTime GetWagerStartTime(int iSerialId);
}
