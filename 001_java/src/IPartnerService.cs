/// <summary>
/// 伙伴服务
/// </summary>
public interface IPartnerService
{
    /// <summary>
    /// 玩家拥有的伙伴
    /// </summary>
    Partner[] partners { get; set; }

    /// <summary>
    /// 获取玩家的伙伴
    /// </summary>
    /// <param name="iPackID"></param>
    /// <returns></returns>
    Partner GetPartner(int iPackID);

    /// <summary>
    /// 增加伙伴
    /// </summary>
    /// <param name="iNewPartner"></param>
    void AddPartner(Partner iNewPartner);

    /// <summary>
    /// 清除新伙伴标记
    /// </summary>
    /// <param name="iNewPartner"></param>
    void RemoveNewPartner(Partner iNewPartner);

    /// <summary>
    /// 读取缓存列表
    /// </summary>
    void LoadNewPartnerList();

    /// <summary>
    /// 是否存在新伙伴
    /// </summary>
    /// <returns></returns>
    bool HasNewPartner();

    /// <summary>
    /// 获取玩家战力信息
    /// </summary>
    /// <returns></returns>
    int GetFightingCapacity();

    /// <summary>
    /// 几微软获得过最高的战力值
    /// </summary>
    /// <param name="highestOfFightingCapacity"></param>
    void SetHighestOfFightingCapacity(int highestOfFightingCapacity);
    /// <summary>
    /// 几微软获得过最高的战力值
    /// </summary>
    /// <returns></returns>
    int GetHighestOfFightingCapacity();
}
